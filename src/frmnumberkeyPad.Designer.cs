namespace Restaurant
{
    partial class frmnumberkeyPad
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox txtNumber;
        private System.Windows.Forms.Button btn1;
        private System.Windows.Forms.Button btn2;
        private System.Windows.Forms.Button btn3;
        private System.Windows.Forms.Button btn4;
        private System.Windows.Forms.Button btn5;
        private System.Windows.Forms.Button btn6;
        private System.Windows.Forms.Button btn7;
        private System.Windows.Forms.Button btn8;
        private System.Windows.Forms.Button btn9;
        private System.Windows.Forms.Button btn0;
        private System.Windows.Forms.Button btnClear;
        public System.Windows.Forms.Button btnOK;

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
            this.txtNumber = new System.Windows.Forms.TextBox();
            this.btn1 = new System.Windows.Forms.Button();
            this.btn2 = new System.Windows.Forms.Button();
            this.btn3 = new System.Windows.Forms.Button();
            this.btn4 = new System.Windows.Forms.Button();
            this.btn5 = new System.Windows.Forms.Button();
            this.btn6 = new System.Windows.Forms.Button();
            this.btn7 = new System.Windows.Forms.Button();
            this.btn8 = new System.Windows.Forms.Button();
            this.btn9 = new System.Windows.Forms.Button();
            this.btn0 = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtNumber
            // 
            this.txtNumber.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.txtNumber.Location = new System.Drawing.Point(12, 10);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Size = new System.Drawing.Size(204, 32);
            // 
            // digits
            // 
            this.btn1.Location = new System.Drawing.Point(12, 50);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(64, 50);
            this.btn1.Text = "1";
            this.btn1.Click += new System.EventHandler(this.btnDigit_Click);
            this.btn2.Location = new System.Drawing.Point(82, 50);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(64, 50);
            this.btn2.Text = "2";
            this.btn2.Click += new System.EventHandler(this.btnDigit_Click);
            this.btn3.Location = new System.Drawing.Point(152, 50);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(64, 50);
            this.btn3.Text = "3";
            this.btn3.Click += new System.EventHandler(this.btnDigit_Click);
            this.btn4.Location = new System.Drawing.Point(12, 105);
            this.btn4.Name = "btn4";
            this.btn4.Size = new System.Drawing.Size(64, 50);
            this.btn4.Text = "4";
            this.btn4.Click += new System.EventHandler(this.btnDigit_Click);
            this.btn5.Location = new System.Drawing.Point(82, 105);
            this.btn5.Name = "btn5";
            this.btn5.Size = new System.Drawing.Size(64, 50);
            this.btn5.Text = "5";
            this.btn5.Click += new System.EventHandler(this.btnDigit_Click);
            this.btn6.Location = new System.Drawing.Point(152, 105);
            this.btn6.Name = "btn6";
            this.btn6.Size = new System.Drawing.Size(64, 50);
            this.btn6.Text = "6";
            this.btn6.Click += new System.EventHandler(this.btnDigit_Click);
            this.btn7.Location = new System.Drawing.Point(12, 160);
            this.btn7.Name = "btn7";
            this.btn7.Size = new System.Drawing.Size(64, 50);
            this.btn7.Text = "7";
            this.btn7.Click += new System.EventHandler(this.btnDigit_Click);
            this.btn8.Location = new System.Drawing.Point(82, 160);
            this.btn8.Name = "btn8";
            this.btn8.Size = new System.Drawing.Size(64, 50);
            this.btn8.Text = "8";
            this.btn8.Click += new System.EventHandler(this.btnDigit_Click);
            this.btn9.Location = new System.Drawing.Point(152, 160);
            this.btn9.Name = "btn9";
            this.btn9.Size = new System.Drawing.Size(64, 50);
            this.btn9.Text = "9";
            this.btn9.Click += new System.EventHandler(this.btnDigit_Click);
            this.btn0.Location = new System.Drawing.Point(82, 215);
            this.btn0.Name = "btn0";
            this.btn0.Size = new System.Drawing.Size(64, 50);
            this.btn0.Text = "0";
            this.btn0.Click += new System.EventHandler(this.btnDigit_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(12, 215);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(64, 50);
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(152, 215);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 50);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmnumberkeyPad
            // 
            this.ClientSize = new System.Drawing.Size(228, 277);
            this.Controls.Add(this.txtNumber);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.btn4);
            this.Controls.Add(this.btn5);
            this.Controls.Add(this.btn6);
            this.Controls.Add(this.btn7);
            this.Controls.Add(this.btn8);
            this.Controls.Add(this.btn9);
            this.Controls.Add(this.btn0);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmnumberkeyPad";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmnumberkeyPad_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
