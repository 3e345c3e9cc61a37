namespace Restaurant
{
    partial class frmStockPurchase
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox cboStore;
        public System.Windows.Forms.TextBox txtRefNo;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.TextBox txtVendor;
        private System.Windows.Forms.TextBox txtSuppRefNo;
        private System.Windows.Forms.Label lblStore;
        private System.Windows.Forms.Label lblRefNo;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblVendor;
        private System.Windows.Forms.Label lblSuppRefNo;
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
            this.txtVendor = new System.Windows.Forms.TextBox();
            this.lblVendor = new System.Windows.Forms.Label();
            this.txtSuppRefNo = new System.Windows.Forms.TextBox();
            this.lblSuppRefNo = new System.Windows.Forms.Label();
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
            this.lblVendor.AutoSize = true;
            this.lblVendor.Location = new System.Drawing.Point(12, 105);
            this.lblVendor.Text = "Vendor";
            this.txtVendor.Location = new System.Drawing.Point(100, 102);
            this.txtVendor.Name = "txtVendor";
            this.txtVendor.Size = new System.Drawing.Size(200, 23);
            this.txtVendor.ReadOnly = true;
            this.lblSuppRefNo.AutoSize = true;
            this.lblSuppRefNo.Location = new System.Drawing.Point(12, 135);
            this.lblSuppRefNo.Text = "Supp. Ref No";
            this.txtSuppRefNo.Location = new System.Drawing.Point(100, 132);
            this.txtSuppRefNo.Name = "txtSuppRefNo";
            this.txtSuppRefNo.Size = new System.Drawing.Size(200, 23);
            this.txtSuppRefNo.ReadOnly = true;
            this.grdItems.AllowUserToAddRows = false;
            this.grdItems.ReadOnly = true;
            this.grdItems.Location = new System.Drawing.Point(12, 168);
            this.grdItems.Name = "grdItems";
            this.grdItems.Size = new System.Drawing.Size(560, 218);
            this.ClientSize = new System.Drawing.Size(584, 400);
            this.Controls.Add(this.lblStore);
            this.Controls.Add(this.cboStore);
            this.Controls.Add(this.lblRefNo);
            this.Controls.Add(this.txtRefNo);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.lblVendor);
            this.Controls.Add(this.txtVendor);
            this.Controls.Add(this.lblSuppRefNo);
            this.Controls.Add(this.txtSuppRefNo);
            this.Controls.Add(this.grdItems);
            this.Name = "frmStockPurchase";
            this.Text = "Stock Purchase";
            this.Load += new System.EventHandler(this.frmStockPurchase_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
