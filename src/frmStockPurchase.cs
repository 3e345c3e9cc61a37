using System;
using System.Data;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Stock Purchase: shows the stock purchase (transaction type SP) of a store by its ref no, as
    /// the inventory ledger opens it (cboStore, txtRefNo, then fillMRN).
    /// </summary>
    public partial class frmStockPurchase : Form
    {
        public frmStockPurchase()
        {
            InitializeComponent();
        }

        private void frmStockPurchase_Load(object sender, EventArgs e)
        {
            StockDocument.FillStores(cboStore);
        }

        /// <summary>
        /// Shows the document txtRefNo names in the store of cboStore: its stock bill row from
        /// POS_INV_BILL_TRN and its item lines from POS_INV_ITEM_TRN.
        /// </summary>
        public void fillMRN()
        {
            try
            {
                DataTable dt = StockDocument.Read("select a.DT,a.Supp_RefNo,b.Name from POS_INV_BILL_TRN a left join POS_Vendor_MST b on b.ID=a.VendorID where a.Property_ID=@PropertyId and a.S_CODE=@Store and a.REF_NO=@RefNo and a.Trn_Type='SP'", cboStore.SelectedValue.ToString(), txtRefNo.Text);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("Invalid Ref No", "Ref No");
                    return;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    dtpDate.Value = Convert.ToDateTime(dr["DT"]);
                    txtVendor.Text = dr["Name"].ToString();
                    txtSuppRefNo.Text = dr["Supp_RefNo"].ToString();
                }
                grdItems.DataSource = StockDocument.Items(cboStore.SelectedValue.ToString(), txtRefNo.Text, "SP");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
    }
}
