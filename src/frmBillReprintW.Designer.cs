namespace Restaurant
{
    partial class frmBillReprintW
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblPOS;
        private System.Windows.Forms.Label lblBillNo;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.ComboBox cboPOS;
        private System.Windows.Forms.ComboBox cboBillNo;
        private System.Windows.Forms.Button btnPrint;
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
            this.lblDate = new System.Windows.Forms.Label();
            this.lblPOS = new System.Windows.Forms.Label();
            this.lblBillNo = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.cboPOS = new System.Windows.Forms.ComboBox();
            this.cboBillNo = new System.Windows.Forms.ComboBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(12, 15);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(80, 20);
            this.lblDate.Text = "Date";
            // 
            // lblPOS
            // 
            this.lblPOS.Location = new System.Drawing.Point(12, 48);
            this.lblPOS.Name = "lblPOS";
            this.lblPOS.Size = new System.Drawing.Size(80, 20);
            this.lblPOS.Text = "Outlet";
            // 
            // lblBillNo
            // 
            this.lblBillNo.Location = new System.Drawing.Point(12, 81);
            this.lblBillNo.Name = "lblBillNo";
            this.lblBillNo.Size = new System.Drawing.Size(80, 20);
            this.lblBillNo.Text = "Bill No";
            // 
            // dtpDate
            // 
            this.dtpDate.CustomFormat = "dd/MM/yyyy";
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDate.Location = new System.Drawing.Point(100, 12);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(200, 22);
            this.dtpDate.ValueChanged += new System.EventHandler(this.FillBills);
            // 
            // cboPOS
            // 
            this.cboPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPOS.Location = new System.Drawing.Point(100, 45);
            this.cboPOS.Name = "cboPOS";
            this.cboPOS.Size = new System.Drawing.Size(200, 22);
            this.cboPOS.SelectedIndexChanged += new System.EventHandler(this.FillBills);
            // 
            // cboBillNo
            // 
            this.cboBillNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBillNo.Location = new System.Drawing.Point(100, 78);
            this.cboBillNo.Name = "cboBillNo";
            this.cboBillNo.Size = new System.Drawing.Size(200, 22);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(124, 118);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(85, 30);
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(215, 118);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 30);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmBillReprintW
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(314, 160);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblPOS);
            this.Controls.Add(this.lblBillNo);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.cboPOS);
            this.Controls.Add(this.cboBillNo);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBillReprintW";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bill Reprint";
            this.Load += new System.EventHandler(this.frmBillReprintW_Load);
            this.ResumeLayout(false);
        }
    }
}
