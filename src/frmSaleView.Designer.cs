namespace Restaurant
{
    partial class frmSaleView
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label lblDate;
        public System.Windows.Forms.DataGridView grdBills;
        public System.Windows.Forms.DataGridView grdSettlement;
        public System.Windows.Forms.DataGridView grdOrders;
        public System.Windows.Forms.TextBox txtNetSale;
        public System.Windows.Forms.TextBox txtTaxes;
        public System.Windows.Forms.TextBox txtDiscount;
        public System.Windows.Forms.TextBox txtTotal;
        public System.Windows.Forms.TextBox txtCovers;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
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
            this.grdBills = new System.Windows.Forms.DataGridView();
            this.grdSettlement = new System.Windows.Forms.DataGridView();
            this.grdOrders = new System.Windows.Forms.DataGridView();
            this.txtNetSale = new System.Windows.Forms.TextBox();
            this.txtTaxes = new System.Windows.Forms.TextBox();
            this.txtDiscount = new System.Windows.Forms.TextBox();
            this.txtTotal = new System.Windows.Forms.TextBox();
            this.txtCovers = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdBills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSettlement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOrders)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDate
            // 
            this.lblDate.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblDate.Location = new System.Drawing.Point(12, 9);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(400, 25);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(200, 18);
            this.label6.Text = "Bills";
            // 
            // grdBills
            // 
            this.grdBills.AllowUserToAddRows = false;
            this.grdBills.ReadOnly = true;
            this.grdBills.Location = new System.Drawing.Point(12, 60);
            this.grdBills.Name = "grdBills";
            this.grdBills.Size = new System.Drawing.Size(600, 330);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(630, 40);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(200, 18);
            this.label7.Text = "Settlement";
            // 
            // grdSettlement
            // 
            this.grdSettlement.AllowUserToAddRows = false;
            this.grdSettlement.ReadOnly = true;
            this.grdSettlement.Location = new System.Drawing.Point(630, 60);
            this.grdSettlement.Name = "grdSettlement";
            this.grdSettlement.Size = new System.Drawing.Size(380, 160);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 400);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(200, 18);
            this.label8.Text = "Open Orders";
            // 
            // grdOrders
            // 
            this.grdOrders.AllowUserToAddRows = false;
            this.grdOrders.ReadOnly = true;
            this.grdOrders.Location = new System.Drawing.Point(12, 420);
            this.grdOrders.Name = "grdOrders";
            this.grdOrders.Size = new System.Drawing.Size(600, 230);
            // 
            // label1 .. label5, txtNetSale .. txtCovers
            // 
            this.label1.Location = new System.Drawing.Point(630, 240);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 20);
            this.label1.Text = "Net Sale";
            this.txtNetSale.Location = new System.Drawing.Point(760, 240);
            this.txtNetSale.Name = "txtNetSale";
            this.txtNetSale.ReadOnly = true;
            this.txtNetSale.Size = new System.Drawing.Size(150, 20);
            this.label2.Location = new System.Drawing.Point(630, 270);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 20);
            this.label2.Text = "Taxes";
            this.txtTaxes.Location = new System.Drawing.Point(760, 270);
            this.txtTaxes.Name = "txtTaxes";
            this.txtTaxes.ReadOnly = true;
            this.txtTaxes.Size = new System.Drawing.Size(150, 20);
            this.label3.Location = new System.Drawing.Point(630, 300);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 20);
            this.label3.Text = "Discount";
            this.txtDiscount.Location = new System.Drawing.Point(760, 300);
            this.txtDiscount.Name = "txtDiscount";
            this.txtDiscount.ReadOnly = true;
            this.txtDiscount.Size = new System.Drawing.Size(150, 20);
            this.label4.Location = new System.Drawing.Point(630, 330);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 20);
            this.label4.Text = "Total";
            this.txtTotal.Location = new System.Drawing.Point(760, 330);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.ReadOnly = true;
            this.txtTotal.Size = new System.Drawing.Size(150, 20);
            this.label5.Location = new System.Drawing.Point(630, 360);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 20);
            this.label5.Text = "Covers";
            this.txtCovers.Location = new System.Drawing.Point(760, 360);
            this.txtCovers.Name = "txtCovers";
            this.txtCovers.ReadOnly = true;
            this.txtCovers.Size = new System.Drawing.Size(150, 20);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(890, 610);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(120, 40);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmSaleView
            // 
            this.ClientSize = new System.Drawing.Size(1024, 662);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.grdBills);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.grdSettlement);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.grdOrders);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtNetSale);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtTaxes);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDiscount);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtTotal);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtCovers);
            this.Controls.Add(this.btnClose);
            this.Name = "frmSaleView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sale View";
            this.Load += new System.EventHandler(this.frmSaleView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdBills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSettlement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOrders)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
