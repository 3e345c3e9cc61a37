namespace Restaurant
{
    partial class frmposBilling
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblPOS;
        public System.Windows.Forms.ComboBox cboPOS;
        private System.Windows.Forms.Label lblTable;
        public System.Windows.Forms.TextBox txtTable;
        private System.Windows.Forms.Label lblSteward;
        public System.Windows.Forms.ComboBox cboSteward;
        private System.Windows.Forms.Label lblCovers;
        public System.Windows.Forms.TextBox txtCovers;
        private System.Windows.Forms.Label lblBillNo;
        public System.Windows.Forms.TextBox txtBillNo;
        public System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Label lblItem;
        public System.Windows.Forms.ComboBox cboItem;
        private System.Windows.Forms.Label lblVariant;
        public System.Windows.Forms.ComboBox cboVariant;
        private System.Windows.Forms.Label lblQty;
        public System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.Label lblRate;
        public System.Windows.Forms.TextBox txtRate;
        private System.Windows.Forms.Label lblRemark;
        public System.Windows.Forms.TextBox txtRemark;
        public System.Windows.Forms.Button btnAdd;
        public System.Windows.Forms.DataGridView grdItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItemID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDisc;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRemark;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVariant;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrderNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVariantID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTaxID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSNo;
        public System.Windows.Forms.Label lblBill;
        public System.Windows.Forms.Button btnSave;
        public System.Windows.Forms.Button btnBill;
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
            this.lblPOS = new System.Windows.Forms.Label();
            this.cboPOS = new System.Windows.Forms.ComboBox();
            this.lblTable = new System.Windows.Forms.Label();
            this.txtTable = new System.Windows.Forms.TextBox();
            this.lblSteward = new System.Windows.Forms.Label();
            this.cboSteward = new System.Windows.Forms.ComboBox();
            this.lblCovers = new System.Windows.Forms.Label();
            this.txtCovers = new System.Windows.Forms.TextBox();
            this.lblBillNo = new System.Windows.Forms.Label();
            this.txtBillNo = new System.Windows.Forms.TextBox();
            this.btnLoad = new System.Windows.Forms.Button();
            this.lblItem = new System.Windows.Forms.Label();
            this.cboItem = new System.Windows.Forms.ComboBox();
            this.lblVariant = new System.Windows.Forms.Label();
            this.cboVariant = new System.Windows.Forms.ComboBox();
            this.lblQty = new System.Windows.Forms.Label();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.lblRate = new System.Windows.Forms.Label();
            this.txtRate = new System.Windows.Forms.TextBox();
            this.lblRemark = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.grdItems = new System.Windows.Forms.DataGridView();
            this.colItemID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDisc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRemark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVariant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrderNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVariantID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTaxID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblBill = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnBill = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPOS
            // 
            this.lblPOS.Location = new System.Drawing.Point(12, 15);
            this.lblPOS.Size = new System.Drawing.Size(60, 20);
            this.lblPOS.Name = "lblPOS";
            this.lblPOS.Text = "Outlet";
            // 
            // cboPOS
            // 
            this.cboPOS.Location = new System.Drawing.Point(80, 12);
            this.cboPOS.Size = new System.Drawing.Size(150, 23);
            this.cboPOS.Name = "cboPOS";
            this.cboPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblTable
            // 
            this.lblTable.Location = new System.Drawing.Point(245, 15);
            this.lblTable.Size = new System.Drawing.Size(50, 20);
            this.lblTable.Name = "lblTable";
            this.lblTable.Text = "Table";
            // 
            // txtTable
            // 
            this.txtTable.Location = new System.Drawing.Point(300, 12);
            this.txtTable.Size = new System.Drawing.Size(70, 23);
            this.txtTable.Name = "txtTable";
            // 
            // lblSteward
            // 
            this.lblSteward.Location = new System.Drawing.Point(385, 15);
            this.lblSteward.Size = new System.Drawing.Size(70, 20);
            this.lblSteward.Name = "lblSteward";
            this.lblSteward.Text = "Steward";
            // 
            // cboSteward
            // 
            this.cboSteward.Location = new System.Drawing.Point(460, 12);
            this.cboSteward.Size = new System.Drawing.Size(140, 23);
            this.cboSteward.Name = "cboSteward";
            this.cboSteward.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblCovers
            // 
            this.lblCovers.Location = new System.Drawing.Point(615, 15);
            this.lblCovers.Size = new System.Drawing.Size(60, 20);
            this.lblCovers.Name = "lblCovers";
            this.lblCovers.Text = "Covers";
            // 
            // txtCovers
            // 
            this.txtCovers.Location = new System.Drawing.Point(680, 12);
            this.txtCovers.Size = new System.Drawing.Size(50, 23);
            this.txtCovers.Name = "txtCovers";
            // 
            // lblBillNo
            // 
            this.lblBillNo.Location = new System.Drawing.Point(12, 49);
            this.lblBillNo.Size = new System.Drawing.Size(60, 20);
            this.lblBillNo.Name = "lblBillNo";
            this.lblBillNo.Text = "Bill No";
            // 
            // txtBillNo
            // 
            this.txtBillNo.Location = new System.Drawing.Point(80, 46);
            this.txtBillNo.Size = new System.Drawing.Size(100, 23);
            this.txtBillNo.Name = "txtBillNo";
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(190, 45);
            this.btnLoad.Size = new System.Drawing.Size(80, 26);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // lblItem
            // 
            this.lblItem.Location = new System.Drawing.Point(12, 85);
            this.lblItem.Size = new System.Drawing.Size(60, 20);
            this.lblItem.Name = "lblItem";
            this.lblItem.Text = "Item";
            // 
            // cboItem
            // 
            this.cboItem.Location = new System.Drawing.Point(80, 82);
            this.cboItem.Size = new System.Drawing.Size(200, 23);
            this.cboItem.Name = "cboItem";
            this.cboItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboItem.SelectedIndexChanged += new System.EventHandler(this.cboItem_SelectedIndexChanged);
            // 
            // lblVariant
            // 
            this.lblVariant.Location = new System.Drawing.Point(292, 85);
            this.lblVariant.Size = new System.Drawing.Size(60, 20);
            this.lblVariant.Name = "lblVariant";
            this.lblVariant.Text = "Variant";
            // 
            // cboVariant
            // 
            this.cboVariant.Location = new System.Drawing.Point(355, 82);
            this.cboVariant.Size = new System.Drawing.Size(125, 23);
            this.cboVariant.Name = "cboVariant";
            this.cboVariant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblQty
            // 
            this.lblQty.Location = new System.Drawing.Point(492, 85);
            this.lblQty.Size = new System.Drawing.Size(35, 20);
            this.lblQty.Name = "lblQty";
            this.lblQty.Text = "Qty";
            // 
            // txtQty
            // 
            this.txtQty.Location = new System.Drawing.Point(530, 82);
            this.txtQty.Size = new System.Drawing.Size(50, 23);
            this.txtQty.Name = "txtQty";
            this.txtQty.Text = "1";
            // 
            // lblRate
            // 
            this.lblRate.Location = new System.Drawing.Point(590, 85);
            this.lblRate.Size = new System.Drawing.Size(40, 20);
            this.lblRate.Name = "lblRate";
            this.lblRate.Text = "Rate";
            // 
            // txtRate
            // 
            this.txtRate.Location = new System.Drawing.Point(632, 82);
            this.txtRate.Size = new System.Drawing.Size(70, 23);
            this.txtRate.Name = "txtRate";
            // 
            // lblRemark
            // 
            this.lblRemark.Location = new System.Drawing.Point(12, 119);
            this.lblRemark.Size = new System.Drawing.Size(60, 20);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Text = "Remark";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(80, 116);
            this.txtRemark.Size = new System.Drawing.Size(400, 23);
            this.txtRemark.Name = "txtRemark";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(492, 115);
            this.btnAdd.Size = new System.Drawing.Size(90, 26);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // grdItems
            // 
            this.grdItems.Location = new System.Drawing.Point(12, 152);
            this.grdItems.Size = new System.Drawing.Size(796, 330);
            this.grdItems.Name = "grdItems";
            this.grdItems.AllowUserToAddRows = false;
            this.grdItems.AllowUserToDeleteRows = true;
            this.grdItems.RowHeadersWidth = 24;
            this.grdItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colItemID,
            this.colItem,
            this.colQty,
            this.colRate,
            this.colDisc,
            this.colRemark,
            this.colVariant,
            this.colOrderNo,
            this.colVariantID,
            this.colTaxID,
            this.colActRate,
            this.colSNo});
            // 
            // colItemID
            // 
            this.colItemID.Name = "colItemID";
            this.colItemID.HeaderText = "Item ID";
            this.colItemID.Visible = false;
            // 
            // colItem
            // 
            this.colItem.Name = "colItem";
            this.colItem.HeaderText = "Item";
            this.colItem.Width = 210;
            this.colItem.ReadOnly = true;
            // 
            // colQty
            // 
            this.colQty.Name = "colQty";
            this.colQty.HeaderText = "Qty";
            this.colQty.Width = 60;
            // 
            // colRate
            // 
            this.colRate.Name = "colRate";
            this.colRate.HeaderText = "Rate";
            this.colRate.Width = 70;
            // 
            // colDisc
            // 
            this.colDisc.Name = "colDisc";
            this.colDisc.HeaderText = "Disc %";
            this.colDisc.Width = 60;
            // 
            // colRemark
            // 
            this.colRemark.Name = "colRemark";
            this.colRemark.HeaderText = "Remark";
            this.colRemark.Width = 170;
            // 
            // colVariant
            // 
            this.colVariant.Name = "colVariant";
            this.colVariant.HeaderText = "Variant";
            this.colVariant.Width = 110;
            this.colVariant.ReadOnly = true;
            // 
            // colOrderNo
            // 
            this.colOrderNo.Name = "colOrderNo";
            this.colOrderNo.HeaderText = "Order";
            this.colOrderNo.Width = 70;
            this.colOrderNo.ReadOnly = true;
            // 
            // colVariantID
            // 
            this.colVariantID.Name = "colVariantID";
            this.colVariantID.HeaderText = "Variant ID";
            this.colVariantID.ReadOnly = true;
            this.colVariantID.Visible = false;
            // 
            // colTaxID
            // 
            this.colTaxID.Name = "colTaxID";
            this.colTaxID.HeaderText = "Tax";
            this.colTaxID.ReadOnly = true;
            this.colTaxID.Visible = false;
            // 
            // colActRate
            // 
            this.colActRate.Name = "colActRate";
            this.colActRate.HeaderText = "Master Rate";
            this.colActRate.ReadOnly = true;
            this.colActRate.Visible = false;
            // 
            // colSNo
            // 
            this.colSNo.Name = "colSNo";
            this.colSNo.HeaderText = "S No";
            this.colSNo.ReadOnly = true;
            this.colSNo.Visible = false;
            // 
            // lblBill
            // 
            this.lblBill.Location = new System.Drawing.Point(12, 498);
            this.lblBill.Size = new System.Drawing.Size(420, 24);
            this.lblBill.Name = "lblBill";
            this.lblBill.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(448, 492);
            this.btnSave.Size = new System.Drawing.Size(115, 36);
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Save && KOT";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnBill
            // 
            this.btnBill.Location = new System.Drawing.Point(571, 492);
            this.btnBill.Size = new System.Drawing.Size(115, 36);
            this.btnBill.Name = "btnBill";
            this.btnBill.Text = "Bill";
            this.btnBill.Click += new System.EventHandler(this.btnBill_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(694, 492);
            this.btnClose.Size = new System.Drawing.Size(115, 36);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmposBilling
            // 
            this.ClientSize = new System.Drawing.Size(820, 540);
            this.Controls.Add(this.lblPOS);
            this.Controls.Add(this.cboPOS);
            this.Controls.Add(this.lblTable);
            this.Controls.Add(this.txtTable);
            this.Controls.Add(this.lblSteward);
            this.Controls.Add(this.cboSteward);
            this.Controls.Add(this.lblCovers);
            this.Controls.Add(this.txtCovers);
            this.Controls.Add(this.lblBillNo);
            this.Controls.Add(this.txtBillNo);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.lblItem);
            this.Controls.Add(this.cboItem);
            this.Controls.Add(this.lblVariant);
            this.Controls.Add(this.cboVariant);
            this.Controls.Add(this.lblQty);
            this.Controls.Add(this.txtQty);
            this.Controls.Add(this.lblRate);
            this.Controls.Add(this.txtRate);
            this.Controls.Add(this.lblRemark);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.grdItems);
            this.Controls.Add(this.lblBill);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnBill);
            this.Controls.Add(this.btnClose);
            this.Name = "frmposBilling";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Billing";
            this.Load += new System.EventHandler(this.frmposBilling_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
