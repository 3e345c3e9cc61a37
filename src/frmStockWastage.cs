using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Stock Wastage: shows the stock wastage (transaction type SW) of a store by its ref no, as
    /// the inventory ledger opens it (cboStore, txtRefNo, then fillMRN).
    /// </summary>
    public partial class frmStockWastage : Form
    {
        public frmStockWastage()
        {
            InitializeComponent();
        }

        private void frmStockWastage_Load(object sender, EventArgs e)
        {
            cboStore.DataSource = global.GetDataset("Select S_Code,S_Name from POS_STORE_MST order by S_Name", "tbl").Tables[0];
            cboStore.DisplayMember = "S_Name";
            cboStore.ValueMember = "S_Code";
        }

        /// <summary>
        /// Shows the document txtRefNo names in the store of cboStore: its stock bill row from
        /// POS_INV_BILL_TRN and its item lines from POS_INV_ITEM_TRN.
        /// </summary>
        public void fillMRN()
        {
            try
            {
                SqlDataAdapter da = new SqlDataAdapter("select a.DT from POS_INV_BILL_TRN a where a.Property_ID=@PropertyId and a.S_CODE=@Store and a.REF_NO=@RefNo and a.Trn_Type='SW'", global.conn);
                da.SelectCommand.Parameters.AddWithValue("@PropertyId", global.objmain.Get_PropertyId().ToString());
                da.SelectCommand.Parameters.AddWithValue("@Store", cboStore.SelectedValue.ToString());
                da.SelectCommand.Parameters.AddWithValue("@RefNo", txtRefNo.Text);
                DataTable dt = new DataTable();
                da.Fill(dt);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("Invalid Ref No", "Ref No");
                    return;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    dtpDate.Value = Convert.ToDateTime(dr["DT"]);
                }
                da = new SqlDataAdapter("select a.Code,b.Name,a.Qty,a.Rate,a.Qty*a.Rate as Amount,a.Remark from POS_INV_ITEM_TRN a left join POS_INV_ITEM_MST b on b.ID=a.Code " +
                    "where a.Property_ID=@PropertyId and a.S_CODE=@Store and a.REF_NO=@RefNo and a.Trn_Type='SW' order by a.Auto_ID", global.conn);
                da.SelectCommand.Parameters.AddWithValue("@PropertyId", global.objmain.Get_PropertyId().ToString());
                da.SelectCommand.Parameters.AddWithValue("@Store", cboStore.SelectedValue.ToString());
                da.SelectCommand.Parameters.AddWithValue("@RefNo", txtRefNo.Text);
                DataTable items = new DataTable();
                da.Fill(items);
                grdItems.DataSource = items;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
    }
}
