namespace Restaurant
{
    partial class frmChangeBillDate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.ComboBox cboPOS;
        public System.Windows.Forms.DateTimePicker dtpFrom;
        public System.Windows.Forms.TextBox txtBillNo;
        public System.Windows.Forms.DateTimePicker dtpTo;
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
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cboPOS = new System.Windows.Forms.ComboBox();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.txtBillNo = new System.Windows.Forms.TextBox();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1 .. label4
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.Text = "Outlet";
            this.label2.Location = new System.Drawing.Point(12, 47);
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.Text = "Bill Date";
            this.label3.Location = new System.Drawing.Point(12, 79);
            this.label3.Size = new System.Drawing.Size(90, 20);
            this.label3.Text = "Bill No.";
            this.label4.Location = new System.Drawing.Point(12, 111);
            this.label4.Size = new System.Drawing.Size(90, 20);
            this.label4.Text = "New Date";
            // 
            // cboPOS
            // 
            this.cboPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPOS.Location = new System.Drawing.Point(108, 12);
            this.cboPOS.Name = "cboPOS";
            this.cboPOS.Size = new System.Drawing.Size(200, 24);
            // 
            // dtpFrom
            // 
            this.dtpFrom.CustomFormat = "dd/MM/yyyy";
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Location = new System.Drawing.Point(108, 44);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(120, 24);
            // 
            // txtBillNo
            // 
            this.txtBillNo.Location = new System.Drawing.Point(108, 76);
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.Size = new System.Drawing.Size(120, 24);
            // 
            // dtpTo
            // 
            this.dtpTo.CustomFormat = "dd/MM/yyyy";
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Location = new System.Drawing.Point(108, 108);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(120, 24);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(108, 146);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 32);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(213, 146);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 32);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmChangeBillDate
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(322, 192);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cboPOS);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.txtBillNo);
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmChangeBillDate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bill Date Change";
            this.Load += new System.EventHandler(this.frmChangeBillDate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
