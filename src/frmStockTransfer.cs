using System;
using System.Data;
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
            StockDocument.FillStores(cbofromstore);
        }

        /// <summary>
        /// Shows the document txtRefno names in the store of cbofromstore: its stock bill row from
        /// POS_INV_BILL_TRN and its item lines from POS_INV_ITEM_TRN.
        /// </summary>
        public void fillMRN()
        {
            try
            {
                DataTable dt = StockDocument.Read("select a.DT,b.S_Name from POS_INV_BILL_TRN a left join POS_STORE_MST b on b.S_Code=a.VendorID where a.Property_ID=@PropertyId and a.S_CODE=@Store and a.REF_NO=@RefNo and a.Trn_Type='ST'", cbofromstore.SelectedValue.ToString(), txtRefno.Text);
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
                grdItems.DataSource = StockDocument.Items(cbofromstore.SelectedValue.ToString(), txtRefno.Text, "ST");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
    }
}
