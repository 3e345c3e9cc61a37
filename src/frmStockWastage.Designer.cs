namespace Restaurant
{
    partial class frmStockWastage
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox cboStore;
        public System.Windows.Forms.TextBox txtRefNo;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.Label lblStore;
        private System.Windows.Forms.Label lblRefNo;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.DataGridView grdItems;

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
            this.cboStore = new System.Windows.Forms.ComboBox();
            this.lblStore = new System.Windows.Forms.Label();
            this.txtRefNo = new System.Windows.Forms.TextBox();
            this.lblRefNo = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.lblDate = new System.Windows.Forms.Label();
            this.grdItems = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
            this.SuspendLayout();
            this.lblStore.AutoSize = true;
            this.lblStore.Location = new System.Drawing.Point(12, 15);
            this.lblStore.Text = "Store";
            this.cboStore.Location = new System.Drawing.Point(100, 12);
            this.cboStore.Name = "cboStore";
            this.cboStore.Size = new System.Drawing.Size(200, 23);
            this.lblRefNo.AutoSize = true;
            this.lblRefNo.Location = new System.Drawing.Point(12, 45);
            this.lblRefNo.Text = "Ref No";
            this.txtRefNo.Location = new System.Drawing.Point(100, 42);
            this.txtRefNo.Name = "txtRefNo";
            this.txtRefNo.Size = new System.Drawing.Size(200, 23);
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(12, 75);
            this.lblDate.Text = "Date";
            this.dtpDate.Location = new System.Drawing.Point(100, 72);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(200, 23);
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate.Enabled = false;
            this.grdItems.AllowUserToAddRows = false;
            this.grdItems.ReadOnly = true;
            this.grdItems.Location = new System.Drawing.Point(12, 108);
            this.grdItems.Name = "grdItems";
            this.grdItems.Size = new System.Drawing.Size(560, 278);
            this.ClientSize = new System.Drawing.Size(584, 400);
            this.Controls.Add(this.lblStore);
            this.Controls.Add(this.cboStore);
            this.Controls.Add(this.lblRefNo);
            this.Controls.Add(this.txtRefNo);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.grdItems);
            this.Name = "frmStockWastage";
            this.Text = "Stock Wastage";
            this.Load += new System.EventHandler(this.frmStockWastage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
