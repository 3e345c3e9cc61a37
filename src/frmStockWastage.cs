using System;
using System.Data;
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
                DataTable dt = StockDocument.Read("select a.DT from POS_INV_BILL_TRN a where a.Property_ID=@PropertyId and a.S_CODE=@Store and a.REF_NO=@RefNo and a.Trn_Type='SW'", cboStore.SelectedValue.ToString(), txtRefNo.Text);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("Invalid Ref No", "Ref No");
                    return;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    dtpDate.Value = Convert.ToDateTime(dr["DT"]);
                }
                grdItems.DataSource = StockDocument.Items(cboStore.SelectedValue.ToString(), txtRefNo.Text, "SW");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
    }
}
