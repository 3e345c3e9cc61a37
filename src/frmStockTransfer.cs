using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Stock Transfer: shows the stock transfer (transaction type ST) of a store by its ref no, as
    /// the inventory ledger opens it (cbofromstore, txtRefno, then fillMRN).
    /// </summary>
    public partial class frmStockTransfer : Form
    {
        public frmStockTransfer()
        {
            InitializeComponent();
        }

        private void frmStockTransfer_Load(object sender, EventArgs e)
        {
            cbofromstore.DataSource = global.GetDataset("Select S_Code,S_Name from POS_STORE_MST order by S_Name", "tbl").Tables[0];
            cbofromstore.DisplayMember = "S_Name";
            cbofromstore.ValueMember = "S_Code";
        }

        /// <summary>
        /// Shows the document txtRefno names in the store of cbofromstore: its stock bill row from
        /// POS_INV_BILL_TRN and its item lines from POS_INV_ITEM_TRN.
        /// </summary>
        public void fillMRN()
        {
            try
            {
                SqlDataAdapter da = new SqlDataAdapter("select a.DT,b.S_Name from POS_INV_BILL_TRN a left join POS_STORE_MST b on b.S_Code=a.VendorID where a.Property_ID=@PropertyId and a.S_CODE=@Store and a.REF_NO=@RefNo and a.Trn_Type='ST'", global.conn);
                da.SelectCommand.Parameters.AddWithValue("@PropertyId", global.objmain.Get_PropertyId().ToString());
                da.SelectCommand.Parameters.AddWithValue("@Store", cbofromstore.SelectedValue.ToString());
                da.SelectCommand.Parameters.AddWithValue("@RefNo", txtRefno.Text);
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
                    txtToStore.Text = dr["S_Name"].ToString();
                }
                da = new SqlDataAdapter("select a.Code,b.Name,a.Qty,a.Rate,a.Qty*a.Rate as Amount,a.Remark from POS_INV_ITEM_TRN a left join POS_INV_ITEM_MST b on b.ID=a.Code " +
                    "where a.Property_ID=@PropertyId and a.S_CODE=@Store and a.REF_NO=@RefNo and a.Trn_Type='ST' order by a.Auto_ID", global.conn);
                da.SelectCommand.Parameters.AddWithValue("@PropertyId", global.objmain.Get_PropertyId().ToString());
                da.SelectCommand.Parameters.AddWithValue("@Store", cbofromstore.SelectedValue.ToString());
                da.SelectCommand.Parameters.AddWithValue("@RefNo", txtRefno.Text);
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
