namespace Restaurant
{
    partial class frmShowBill
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox txtBill;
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
            this.txtBill = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtBill
            // 
            this.txtBill.Font = new System.Drawing.Font("Courier New", 9F);
            this.txtBill.Location = new System.Drawing.Point(8, 8);
            this.txtBill.Multiline = true;
            this.txtBill.Name = "txtBill";
            this.txtBill.ReadOnly = true;
            this.txtBill.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtBill.Size = new System.Drawing.Size(380, 560);
            this.txtBill.WordWrap = false;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(303, 574);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 30);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmShowBill
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(396, 612);
            this.Controls.Add(this.txtBill);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmShowBill";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Preview";
            this.Load += new System.EventHandler(this.frmShowBill_Load);
            this.ResumeLayout(false);
        }
    }
}
