namespace Main
{
    partial class frmHelp
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.DataGridView grdHelp;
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
            this.grdHelp = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // grdHelp
            // 
            this.grdHelp.AllowUserToAddRows = false;
            this.grdHelp.ReadOnly = true;
            this.grdHelp.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdHelp.Location = new System.Drawing.Point(8, 8);
            this.grdHelp.Name = "grdHelp";
            this.grdHelp.Size = new System.Drawing.Size(420, 300);
            this.grdHelp.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdHelp_CellDoubleClick);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(252, 316);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(343, 316);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 30);
            this.btnClose.Text = "Close";
            // 
            // frmHelp
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(436, 354);
            this.Controls.Add(this.grdHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmHelp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.grdHelp)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
