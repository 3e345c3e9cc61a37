namespace Restaurant
{
    partial class frmChangeTaxStructure
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox cboFromTax;
        public System.Windows.Forms.ComboBox cboToTax;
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
            this.cboFromTax = new System.Windows.Forms.ComboBox();
            this.cboToTax = new System.Windows.Forms.ComboBox();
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
            // cboFromTax
            // 
            this.cboFromTax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFromTax.Location = new System.Drawing.Point(108, 12);
            this.cboFromTax.Name = "cboFromTax";
            this.cboFromTax.Size = new System.Drawing.Size(200, 24);
            // 
            // cboToTax
            // 
            this.cboToTax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboToTax.Location = new System.Drawing.Point(108, 44);
            this.cboToTax.Name = "cboToTax";
            this.cboToTax.Size = new System.Drawing.Size(200, 24);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(108, 82);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 32);
            this.btnOK.Text = "Change";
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
            // frmChangeTaxStructure
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(322, 126);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboFromTax);
            this.Controls.Add(this.cboToTax);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmChangeTaxStructure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Tax Structure";
            this.Load += new System.EventHandler(this.frmChangeTaxStructure_Load);
            this.ResumeLayout(false);
        }
    }
}
