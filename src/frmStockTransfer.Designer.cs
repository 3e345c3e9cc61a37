namespace Restaurant
{
    partial class frmStockTransfer
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox cbofromstore;
        public System.Windows.Forms.TextBox txtRefno;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.TextBox txtToStore;
        private System.Windows.Forms.Label lblfromstore;
        private System.Windows.Forms.Label lblRefno;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblToStore;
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
            this.cbofromstore = new System.Windows.Forms.ComboBox();
            this.lblfromstore = new System.Windows.Forms.Label();
            this.txtRefno = new System.Windows.Forms.TextBox();
            this.lblRefno = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.lblDate = new System.Windows.Forms.Label();
            this.txtToStore = new System.Windows.Forms.TextBox();
            this.lblToStore = new System.Windows.Forms.Label();
            this.grdItems = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
            this.SuspendLayout();
            this.lblfromstore.AutoSize = true;
            this.lblfromstore.Location = new System.Drawing.Point(12, 15);
            this.lblfromstore.Text = "From Store";
            this.cbofromstore.Location = new System.Drawing.Point(100, 12);
            this.cbofromstore.Name = "cbofromstore";
            this.cbofromstore.Size = new System.Drawing.Size(200, 23);
            this.lblRefno.AutoSize = true;
            this.lblRefno.Location = new System.Drawing.Point(12, 45);
            this.lblRefno.Text = "Ref No";
            this.txtRefno.Location = new System.Drawing.Point(100, 42);
            this.txtRefno.Name = "txtRefno";
            this.txtRefno.Size = new System.Drawing.Size(200, 23);
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(12, 75);
            this.lblDate.Text = "Date";
            this.dtpDate.Location = new System.Drawing.Point(100, 72);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(200, 23);
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate.Enabled = false;
            this.lblToStore.AutoSize = true;
            this.lblToStore.Location = new System.Drawing.Point(12, 105);
            this.lblToStore.Text = "To Store";
            this.txtToStore.Location = new System.Drawing.Point(100, 102);
            this.txtToStore.Name = "txtToStore";
            this.txtToStore.Size = new System.Drawing.Size(200, 23);
            this.txtToStore.ReadOnly = true;
            this.grdItems.AllowUserToAddRows = false;
            this.grdItems.ReadOnly = true;
            this.grdItems.Location = new System.Drawing.Point(12, 138);
            this.grdItems.Name = "grdItems";
            this.grdItems.Size = new System.Drawing.Size(560, 248);
            this.ClientSize = new System.Drawing.Size(584, 400);
            this.Controls.Add(this.lblfromstore);
            this.Controls.Add(this.cbofromstore);
            this.Controls.Add(this.lblRefno);
            this.Controls.Add(this.txtRefno);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.lblToStore);
            this.Controls.Add(this.txtToStore);
            this.Controls.Add(this.grdItems);
            this.Name = "frmStockTransfer";
            this.Text = "Stock Transfer";
            this.Load += new System.EventHandler(this.frmStockTransfer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
