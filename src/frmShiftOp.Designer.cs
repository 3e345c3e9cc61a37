namespace Restaurant
{
    partial class frmShiftOp
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.DataGridView grdShift;
        public System.Windows.Forms.Label lblShift;
        public System.Windows.Forms.Button btnOpenShift;
        public System.Windows.Forms.Button btnCloseShift;
        private System.Windows.Forms.Button btnClose;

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
            this.grdShift = new System.Windows.Forms.DataGridView();
            this.lblShift = new System.Windows.Forms.Label();
            this.btnOpenShift = new System.Windows.Forms.Button();
            this.btnCloseShift = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdShift)).BeginInit();
            this.SuspendLayout();
            // 
            // grdShift
            // 
            this.grdShift.AllowUserToAddRows = false;
            this.grdShift.ReadOnly = true;
            this.grdShift.Location = new System.Drawing.Point(12, 40);
            this.grdShift.Name = "grdShift";
            this.grdShift.Size = new System.Drawing.Size(330, 180);
            // 
            // lblShift
            // 
            this.lblShift.Location = new System.Drawing.Point(12, 12);
            this.lblShift.Name = "lblShift";
            this.lblShift.Size = new System.Drawing.Size(330, 20);
            // 
            // btnOpenShift
            // 
            this.btnOpenShift.Location = new System.Drawing.Point(12, 230);
            this.btnOpenShift.Name = "btnOpenShift";
            this.btnOpenShift.Size = new System.Drawing.Size(105, 32);
            this.btnOpenShift.Text = "Open Shift";
            this.btnOpenShift.Click += new System.EventHandler(this.btnOpenShift_Click);
            // 
            // btnCloseShift
            // 
            this.btnCloseShift.Location = new System.Drawing.Point(125, 230);
            this.btnCloseShift.Name = "btnCloseShift";
            this.btnCloseShift.Size = new System.Drawing.Size(105, 32);
            this.btnCloseShift.Text = "Close Shift";
            this.btnCloseShift.Click += new System.EventHandler(this.btnCloseShift_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(237, 230);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(105, 32);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmShiftOp
            // 
            this.ClientSize = new System.Drawing.Size(354, 274);
            this.Controls.Add(this.grdShift);
            this.Controls.Add(this.lblShift);
            this.Controls.Add(this.btnOpenShift);
            this.Controls.Add(this.btnCloseShift);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmShiftOp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Shift";
            this.Load += new System.EventHandler(this.frmShiftOp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdShift)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
