namespace Main
{
    partial class frmExpenseEntry
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox cboType;
        public System.Windows.Forms.TextBox txtAmount;
        public System.Windows.Forms.TextBox txtRemark;
        public System.Windows.Forms.DataGridView grdEntries;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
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
            this.cboType = new System.Windows.Forms.ComboBox();
            this.txtAmount = new System.Windows.Forms.TextBox();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.grdEntries = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries)).BeginInit();
            this.SuspendLayout();
            // 
            // label1, cboType
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Type";
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.Items.AddRange(new object[] { "Receipt", "Payout" });
            this.cboType.Location = new System.Drawing.Point(100, 12);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(150, 21);
            // 
            // label2, txtAmount
            // 
            this.label2.ForeColor = System.Drawing.Color.Brown;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Amount";
            this.txtAmount.Location = new System.Drawing.Point(100, 42);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Size = new System.Drawing.Size(150, 20);
            // 
            // label3, txtRemark
            // 
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 20);
            this.label3.Text = "Remark";
            this.txtRemark.Location = new System.Drawing.Point(100, 72);
            this.txtRemark.MaxLength = 200;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(290, 20);
            // 
            // grdEntries
            // 
            this.grdEntries.AllowUserToAddRows = false;
            this.grdEntries.ReadOnly = true;
            this.grdEntries.Location = new System.Drawing.Point(12, 105);
            this.grdEntries.Name = "grdEntries";
            this.grdEntries.Size = new System.Drawing.Size(378, 180);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(170, 295);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(105, 32);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(285, 295);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(105, 32);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmExpenseEntry
            // 
            this.ClientSize = new System.Drawing.Size(402, 339);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtAmount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.grdEntries);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmExpenseEntry";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Receipt/Payout Entry";
            this.Load += new System.EventHandler(this.frmExpenseEntry_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
