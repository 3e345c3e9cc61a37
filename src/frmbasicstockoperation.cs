using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Stock entry on the business date: the items given a quantity are received (Rec, with an
    /// optional vendor of POS_Online_Mst Flag 'VR'), issued or wasted (Iss) in
    /// POS_Stock_Operation, then the day's slip of that type prints on the bill printer.
    /// </summary>
    public partial class frmbasicstockoperation : Form
    {
        public frmbasicstockoperation()
        {
            InitializeComponent();
        }

        private void frmbasicstockoperation_Load(object sender, EventArgs e)
        {
            cboTrnType.SelectedIndex = 0;
            cboVendor.DataSource = global.GetDataset("Select ID,Description from POS_Online_Mst where Flag='VR' order by Description", "tbl").Tables[0];
            cboVendor.DisplayMember = "Description";
            cboVendor.ValueMember = "ID";
            cboVendor.SelectedIndex = -1;
            DataTable dt = global.GetDataset("select ID,Item_Desc as Item,Rate from POS_ITEM_MST where Status='A' order by Item_Desc", "tbl").Tables[0];
            dt.Columns.Add("Qty", typeof(double));
            grdItems.DataSource = dt;
            grdItems.Columns["ID"].Visible = false;
            grdItems.Columns["Item"].ReadOnly = true;
        }

        /// <summary>
        /// R for Receipt, I for Issue, W for Waste.
        /// </summary>
        private string TrnType()
        {
            return cboTrnType.Text.Substring(0, 1);
        }

        /// <summary>
        /// The vendor's description for a receipt with a vendor chosen, else "".
        /// </summary>
        private string VendorName()
        {
            return TrnType() == "R" && cboVendor.SelectedIndex >= 0 ? cboVendor.Text : "";
        }

        /// <summary>
        /// Writes a row per item given a quantity and clears the quantities; false when no item
        /// has one.
        /// </summary>
        private bool SaveStock()
        {
            grdItems.EndEdit();
            DataTable dt = (DataTable)grdItems.DataSource;
            if (dt.Select("Qty > 0").Length == 0)
            {
                MessageBox.Show("Enter Quantity", "Stock Entry");
                return false;
            }
            string vendor = VendorName() == "" ? "" : cboVendor.SelectedValue.ToString();
            foreach (DataRow dr in dt.Select("Qty > 0"))
            {
                SqlCommand cmd = new SqlCommand("Insert into POS_Stock_Operation(DT,ItemID,Rec,Iss,Rate,Vendor,Trn_Type) values(@DT,@ItemID,@Rec,@Iss,@Rate,@Vendor,@TrnType)", global.conn);
                cmd.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
                cmd.Parameters.AddWithValue("@ItemID", dr["ID"]);
                cmd.Parameters.AddWithValue("@Rec", TrnType() == "R" ? dr["Qty"] : 0);
                cmd.Parameters.AddWithValue("@Iss", TrnType() == "R" ? 0 : dr["Qty"]);
                cmd.Parameters.AddWithValue("@Rate", dr["Rate"].ToString() == "" ? 0 : dr["Rate"]);
                cmd.Parameters.AddWithValue("@Vendor", vendor);
                cmd.Parameters.AddWithValue("@TrnType", TrnType());
                cmd.ExecuteNonQuery();
                dr["Qty"] = DBNull.Value;
            }
            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveStock())
            {
                BillPrint bp = new BillPrint();
                bp.PrintStockReceipt(global.objmain.Get_SYSDATE(), TrnType(), VendorName(), false);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
