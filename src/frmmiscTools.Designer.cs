namespace Restaurant
{
    partial class frmmiscTools
    {
        private System.ComponentModel.IContainer components = null;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnResetBill = new System.Windows.Forms.Button();
            this.btnImportData = new System.Windows.Forms.Button();
            this.btntallydata = new System.Windows.Forms.Button();
            this.btnBillModify = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnChangeBillDate = new System.Windows.Forms.Button();
            this.btnClearOperation = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.btnClearOperation);
            this.panel1.Controls.Add(this.btnResetBill);
            this.panel1.Controls.Add(this.btnImportData);
            this.panel1.Controls.Add(this.btntallydata);
            this.panel1.Controls.Add(this.btnBillModify);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnChangeBillDate);
            this.panel1.Location = new System.Drawing.Point(7, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(873, 54);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // btnResetBill
            // 
            this.btnResetBill.BackColor = System.Drawing.Color.Silver;
            this.btnResetBill.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 210, 206);
            this.btnResetBill.FlatAppearance.BorderSize = 4;
            this.btnResetBill.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(245, 250, 211);
            this.btnResetBill.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btnResetBill.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(214, 151, 247);
            this.btnResetBill.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnResetBill.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnResetBill.ForeColor = System.Drawing.Color.Black;
            this.btnResetBill.Location = new System.Drawing.Point(499, 3);
            this.btnResetBill.Name = "btnResetBill";
            this.btnResetBill.Size = new System.Drawing.Size(120, 42);
            this.btnResetBill.TabIndex = 13;
            this.btnResetBill.Text = "Reset Bill No.";
            this.btnResetBill.UseVisualStyleBackColor = false;
            this.btnResetBill.Click += new System.EventHandler(this.btnResetBill_Click);
            this.btnResetBill.Paint += new System.Windows.Forms.PaintEventHandler(this.btnResetBill_Paint);
            // 
            // btnImportData
            // 
            this.btnImportData.BackColor = System.Drawing.Color.Silver;
            this.btnImportData.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 210, 206);
            this.btnImportData.FlatAppearance.BorderSize = 4;
            this.btnImportData.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(245, 250, 211);
            this.btnImportData.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btnImportData.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(214, 151, 247);
            this.btnImportData.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnImportData.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportData.ForeColor = System.Drawing.Color.Black;
            this.btnImportData.Location = new System.Drawing.Point(375, 3);
            this.btnImportData.Name = "btnImportData";
            this.btnImportData.Size = new System.Drawing.Size(120, 42);
            this.btnImportData.TabIndex = 12;
            this.btnImportData.Text = "Import Trn Data";
            this.btnImportData.UseVisualStyleBackColor = false;
            this.btnImportData.Click += new System.EventHandler(this.btnImportData_Click);
            this.btnImportData.Paint += new System.Windows.Forms.PaintEventHandler(this.btnImportData_Paint);
            // 
            // btntallydata
            // 
            this.btntallydata.BackColor = System.Drawing.Color.Silver;
            this.btntallydata.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 210, 206);
            this.btntallydata.FlatAppearance.BorderSize = 4;
            this.btntallydata.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(245, 250, 211);
            this.btntallydata.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btntallydata.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(214, 151, 247);
            this.btntallydata.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btntallydata.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btntallydata.ForeColor = System.Drawing.Color.Black;
            this.btntallydata.Location = new System.Drawing.Point(251, 3);
            this.btntallydata.Name = "btntallydata";
            this.btntallydata.Size = new System.Drawing.Size(120, 42);
            this.btntallydata.TabIndex = 10;
            this.btntallydata.Text = "Tally Data Posting";
            this.btntallydata.UseVisualStyleBackColor = false;
            this.btntallydata.Click += new System.EventHandler(this.btntallydata_Click);
            this.btntallydata.Paint += new System.Windows.Forms.PaintEventHandler(this.btntallydata_Paint);
            // 
            // btnBillModify
            // 
            this.btnBillModify.BackColor = System.Drawing.Color.Silver;
            this.btnBillModify.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 210, 206);
            this.btnBillModify.FlatAppearance.BorderSize = 4;
            this.btnBillModify.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(245, 250, 211);
            this.btnBillModify.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btnBillModify.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(214, 151, 247);
            this.btnBillModify.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBillModify.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBillModify.ForeColor = System.Drawing.Color.Black;
            this.btnBillModify.Location = new System.Drawing.Point(127, 3);
            this.btnBillModify.Name = "btnBillModify";
            this.btnBillModify.Size = new System.Drawing.Size(120, 42);
            this.btnBillModify.TabIndex = 8;
            this.btnBillModify.Text = "Bill Modify";
            this.btnBillModify.UseVisualStyleBackColor = false;
            this.btnBillModify.Click += new System.EventHandler(this.btnBillModify_Click);
            this.btnBillModify.Paint += new System.Windows.Forms.PaintEventHandler(this.btnBillModify_Paint);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Brown;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(200, 210, 181);
            this.btnClose.FlatAppearance.BorderSize = 4;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(251, 254, 222);
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(747, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(120, 42);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.Paint += new System.Windows.Forms.PaintEventHandler(this.btnClose_Paint);
            // 
            // btnChangeBillDate
            // 
            this.btnChangeBillDate.BackColor = System.Drawing.Color.Silver;
            this.btnChangeBillDate.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 210, 206);
            this.btnChangeBillDate.FlatAppearance.BorderSize = 4;
            this.btnChangeBillDate.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(245, 250, 211);
            this.btnChangeBillDate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btnChangeBillDate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(214, 151, 247);
            this.btnChangeBillDate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnChangeBillDate.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangeBillDate.ForeColor = System.Drawing.Color.Black;
            this.btnChangeBillDate.Location = new System.Drawing.Point(3, 3);
            this.btnChangeBillDate.Name = "btnChangeBillDate";
            this.btnChangeBillDate.Size = new System.Drawing.Size(120, 42);
            this.btnChangeBillDate.TabIndex = 4;
            this.btnChangeBillDate.Text = "Bill Date Change ";
            this.btnChangeBillDate.UseVisualStyleBackColor = false;
            this.btnChangeBillDate.Click += new System.EventHandler(this.btnChangeBillDate_Click);
            this.btnChangeBillDate.Paint += new System.Windows.Forms.PaintEventHandler(this.btnChangeBillDate_Paint);
            // 
            // btnClearOperation
            // 
            this.btnClearOperation.BackColor = System.Drawing.Color.Silver;
            this.btnClearOperation.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 210, 206);
            this.btnClearOperation.FlatAppearance.BorderSize = 4;
            this.btnClearOperation.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(245, 250, 211);
            this.btnClearOperation.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btnClearOperation.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(214, 151, 247);
            this.btnClearOperation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnClearOperation.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearOperation.ForeColor = System.Drawing.Color.Black;
            this.btnClearOperation.Location = new System.Drawing.Point(623, 3);
            this.btnClearOperation.Name = "btnClearOperation";
            this.btnClearOperation.Size = new System.Drawing.Size(120, 42);
            this.btnClearOperation.TabIndex = 14;
            this.btnClearOperation.Text = "Clear Operation Log";
            this.btnClearOperation.UseVisualStyleBackColor = false;
            this.btnClearOperation.Click += new System.EventHandler(this.btnClearOperation_Click);
            this.btnClearOperation.Paint += new System.Windows.Forms.PaintEventHandler(this.btnClearOperation_Paint);
            // 
            // frmmiscTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(886, 65);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmmiscTools";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Miscellaneous Tool";
            this.Load += new System.EventHandler(this.frmmiscTools_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmmiscTools_Paint);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnChangeBillDate;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnBillModify;
        private System.Windows.Forms.Button btntallydata;
        private System.Windows.Forms.Button btnImportData;
        private System.Windows.Forms.Button btnResetBill;
        private System.Windows.Forms.Button btnClearOperation;
    }
}
