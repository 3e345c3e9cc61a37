namespace Restaurant
{
    partial class frmselectSteward
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblSteward;
        public System.Windows.Forms.ComboBox cboSteward;
        public System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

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
            this.lblSteward = new System.Windows.Forms.Label();
            this.cboSteward = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSteward
            // 
            this.lblSteward.Location = new System.Drawing.Point(12, 18);
            this.lblSteward.Name = "lblSteward";
            this.lblSteward.Size = new System.Drawing.Size(70, 20);
            this.lblSteward.Text = "Steward";
            // 
            // cboSteward
            // 
            this.cboSteward.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSteward.Location = new System.Drawing.Point(88, 15);
            this.cboSteward.Name = "cboSteward";
            this.cboSteward.Size = new System.Drawing.Size(200, 23);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(88, 55);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 32);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(193, 55);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 32);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmselectSteward
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(304, 100);
            this.Controls.Add(this.lblSteward);
            this.Controls.Add(this.cboSteward);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmselectSteward";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Steward";
            this.Load += new System.EventHandler(this.frmselectSteward_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmselectSteward_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
