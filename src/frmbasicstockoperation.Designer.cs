namespace Restaurant
{
    partial class frmbasicstockoperation
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox cboTrnType;
        public System.Windows.Forms.ComboBox cboVendor;
        public System.Windows.Forms.DataGridView grdItems;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSave;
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
            this.cboTrnType = new System.Windows.Forms.ComboBox();
            this.cboVendor = new System.Windows.Forms.ComboBox();
            this.grdItems = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
            this.SuspendLayout();
            // 
            // label1, cboTrnType
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Type";
            this.cboTrnType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTrnType.Items.AddRange(new object[] { "Receipt", "Issue", "Waste" });
            this.cboTrnType.Location = new System.Drawing.Point(100, 12);
            this.cboTrnType.Name = "cboTrnType";
            this.cboTrnType.Size = new System.Drawing.Size(150, 21);
            // 
            // label2, cboVendor
            // 
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Vendor";
            this.cboVendor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVendor.Location = new System.Drawing.Point(100, 42);
            this.cboVendor.Name = "cboVendor";
            this.cboVendor.Size = new System.Drawing.Size(250, 21);
            // 
            // grdItems
            // 
            this.grdItems.AllowUserToAddRows = false;
            this.grdItems.AllowUserToDeleteRows = false;
            this.grdItems.Location = new System.Drawing.Point(12, 75);
            this.grdItems.Name = "grdItems";
            this.grdItems.Size = new System.Drawing.Size(460, 300);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(252, 385);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(105, 32);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(367, 385);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(105, 32);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmbasicstockoperation
            // 
            this.ClientSize = new System.Drawing.Size(484, 429);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboTrnType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboVendor);
            this.Controls.Add(this.grdItems);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmbasicstockoperation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Stock Entry";
            this.Load += new System.EventHandler(this.frmbasicstockoperation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
