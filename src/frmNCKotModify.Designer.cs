namespace Restaurant
{
    partial class frmNCKotModify
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboPOS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboOrderNo;
        private System.Windows.Forms.DataGridView grdItems;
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
            this.cboPOS = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboOrderNo = new System.Windows.Forms.ComboBox();
            this.grdItems = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Outlet";
            // 
            // cboPOS
            // 
            this.cboPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPOS.Location = new System.Drawing.Point(95, 12);
            this.cboPOS.Name = "cboPOS";
            this.cboPOS.Size = new System.Drawing.Size(160, 21);
            this.cboPOS.SelectedIndexChanged += new System.EventHandler(this.cboPOS_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "NC Order";
            // 
            // cboOrderNo
            // 
            this.cboOrderNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOrderNo.Location = new System.Drawing.Point(95, 42);
            this.cboOrderNo.Name = "cboOrderNo";
            this.cboOrderNo.Size = new System.Drawing.Size(160, 21);
            this.cboOrderNo.SelectedIndexChanged += new System.EventHandler(this.cboOrderNo_SelectedIndexChanged);
            // 
            // grdItems
            // 
            this.grdItems.AllowUserToAddRows = false;
            this.grdItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdItems.AllowUserToDeleteRows = false;
            this.grdItems.Location = new System.Drawing.Point(12, 75);
            this.grdItems.Name = "grdItems";
            this.grdItems.Size = new System.Drawing.Size(400, 200);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(202, 285);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 32);
            this.btnOK.Text = "Save";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(312, 285);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 32);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmNCKotModify
            // 
            this.ClientSize = new System.Drawing.Size(424, 329);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboPOS);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboOrderNo);
            this.Controls.Add(this.grdItems);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmNCKotModify";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NC KOT Modify";
            this.Load += new System.EventHandler(this.frmNCKotModify_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
