namespace Restaurant
{
    partial class frmGuestReceipt
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox cboGuest;
        public System.Windows.Forms.Label lblDues;
        public System.Windows.Forms.TextBox txtAmount;
        public System.Windows.Forms.ComboBox cboSettMode;
        public System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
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
            this.cboGuest = new System.Windows.Forms.ComboBox();
            this.lblDues = new System.Windows.Forms.Label();
            this.txtAmount = new System.Windows.Forms.TextBox();
            this.cboSettMode = new System.Windows.Forms.ComboBox();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1, cboGuest, lblDues
            // 
            this.label1.ForeColor = System.Drawing.Color.Brown;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Guest/Company";
            this.cboGuest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGuest.Location = new System.Drawing.Point(120, 12);
            this.cboGuest.Name = "cboGuest";
            this.cboGuest.Size = new System.Drawing.Size(250, 21);
            this.lblDues.Location = new System.Drawing.Point(120, 38);
            this.lblDues.Name = "lblDues";
            this.lblDues.Size = new System.Drawing.Size(250, 18);
            // 
            // label2, txtAmount
            // 
            this.label2.ForeColor = System.Drawing.Color.Brown;
            this.label2.Location = new System.Drawing.Point(12, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Amount";
            this.txtAmount.Location = new System.Drawing.Point(120, 60);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Size = new System.Drawing.Size(150, 20);
            // 
            // label3, cboSettMode
            // 
            this.label3.Location = new System.Drawing.Point(12, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Payment Mode";
            this.cboSettMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSettMode.Location = new System.Drawing.Point(120, 90);
            this.cboSettMode.Name = "cboSettMode";
            this.cboSettMode.Size = new System.Drawing.Size(150, 21);
            // 
            // label4, txtRemark
            // 
            this.label4.Location = new System.Drawing.Point(12, 123);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.Text = "Remark";
            this.txtRemark.Location = new System.Drawing.Point(120, 120);
            this.txtRemark.MaxLength = 200;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(250, 20);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(150, 155);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(105, 32);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(265, 155);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(105, 32);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmGuestReceipt
            // 
            this.ClientSize = new System.Drawing.Size(384, 199);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboGuest);
            this.Controls.Add(this.lblDues);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtAmount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboSettMode);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmGuestReceipt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Guest Receipt";
            this.Load += new System.EventHandler(this.frmGuestReceipt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
