namespace Restaurant
{
    partial class frmCopyRatetoAnotherPOS
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox cboFromPOS;
        public System.Windows.Forms.ComboBox cboToPOS;
        private System.Windows.Forms.Button btnOK;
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboFromPOS = new System.Windows.Forms.ComboBox();
            this.cboToPOS = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1, label2
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.Text = "From";
            this.label2.Location = new System.Drawing.Point(12, 47);
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.Text = "To";
            // 
            // cboFromPOS
            // 
            this.cboFromPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFromPOS.Location = new System.Drawing.Point(108, 12);
            this.cboFromPOS.Name = "cboFromPOS";
            this.cboFromPOS.Size = new System.Drawing.Size(200, 24);
            // 
            // cboToPOS
            // 
            this.cboToPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboToPOS.Location = new System.Drawing.Point(108, 44);
            this.cboToPOS.Name = "cboToPOS";
            this.cboToPOS.Size = new System.Drawing.Size(200, 24);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(108, 82);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 32);
            this.btnOK.Text = "Copy";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(213, 82);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 32);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmCopyRatetoAnotherPOS
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(322, 126);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboFromPOS);
            this.Controls.Add(this.cboToPOS);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmCopyRatetoAnotherPOS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Copy Rate to Another POS";
            this.Load += new System.EventHandler(this.frmCopyRatetoAnotherPOS_Load);
            this.ResumeLayout(false);
        }
    }
}
