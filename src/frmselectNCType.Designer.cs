namespace Restaurant
{
    partial class frmselectNCType
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ListBox lstNCType;
        public System.Windows.Forms.Button btnOK;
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
            this.lstNCType = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstNCType
            // 
            this.lstNCType.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lstNCType.Location = new System.Drawing.Point(12, 12);
            this.lstNCType.Name = "lstNCType";
            this.lstNCType.Size = new System.Drawing.Size(260, 200);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(92, 222);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 35);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(187, 222);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 35);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmselectNCType
            // 
            this.ClientSize = new System.Drawing.Size(284, 269);
            this.Controls.Add(this.lstNCType);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmselectNCType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NC Type";
            this.Load += new System.EventHandler(this.frmselectNCType_Load);
            this.ResumeLayout(false);
        }
    }
}
