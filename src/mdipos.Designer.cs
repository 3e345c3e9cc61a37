namespace Restaurant
{
    partial class mdipos
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        public System.Windows.Forms.ToolStripMenuItem mnuBilling;
        public System.Windows.Forms.ToolStripMenuItem mnuManager;
        public System.Windows.Forms.ToolStripMenuItem mnuTools;
        public System.Windows.Forms.ToolStripMenuItem mnuInventoryLedger;
        public System.Windows.Forms.ToolStripMenuItem mnuHourlySale;
        public System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuBilling = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuManager = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInventoryLedger = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHourlySale = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBilling,
            this.mnuManager,
            this.mnuTools,
            this.mnuInventoryLedger,
            this.mnuHourlySale,
            this.mnuExit});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            // 
            // mnuBilling
            // 
            this.mnuBilling.Name = "mnuBilling";
            this.mnuBilling.Text = "Billing";
            this.mnuBilling.Click += new System.EventHandler(this.mnuBilling_Click);
            // 
            // mnuManager
            // 
            this.mnuManager.Name = "mnuManager";
            this.mnuManager.Text = "Manager";
            this.mnuManager.Click += new System.EventHandler(this.mnuManager_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Text = "Tools";
            this.mnuTools.Click += new System.EventHandler(this.mnuTools_Click);
            // 
            // mnuInventoryLedger
            // 
            this.mnuInventoryLedger.Name = "mnuInventoryLedger";
            this.mnuInventoryLedger.Text = "Inventory Ledger";
            this.mnuInventoryLedger.Click += new System.EventHandler(this.mnuInventoryLedger_Click);
            // 
            // mnuHourlySale
            // 
            this.mnuHourlySale.Name = "mnuHourlySale";
            this.mnuHourlySale.Text = "Hourly Sale Report";
            this.mnuHourlySale.Click += new System.EventHandler(this.mnuHourlySale_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            // 
            // mdipos
            // 
            this.ClientSize = new System.Drawing.Size(1024, 746);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "mdipos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Restaurant POS";
            this.Load += new System.EventHandler(this.mdipos_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.mdipos_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
