/*
 * Replaces one outlet's item rates in POS_ITEM_RATE with a copy of another outlet's rates. Both
 * lists load POS_POS_MST into separate tables, showing POS_DESC and carrying ID as the value. Copy
 * reuses one command inside one transaction: it deletes every rate row of the target outlet, then
 * inserts the source outlet's rows under the target's POSID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Copies the item rates of one outlet (POS_ITEM_RATE) to another, replacing that one's.
    /// </summary>
    public partial class frmCopyRatetoAnotherPOS : Form
    {
        public frmCopyRatetoAnotherPOS()
        {
            InitializeComponent();
        }

        private void frmCopyRatetoAnotherPOS_Load(object sender, EventArgs e)
        {
            cboFromPOS.DataSource = global.GetDataset("select ID,POS_DESC from POS_POS_MST order by ID", "tbl").Tables[0];
            cboFromPOS.DisplayMember = "POS_DESC";
            cboFromPOS.ValueMember = "ID";
            cboToPOS.DataSource = global.GetDataset("select ID,POS_DESC from POS_POS_MST order by ID", "tbl").Tables[0];
            cboToPOS.DisplayMember = "POS_DESC";
            cboToPOS.ValueMember = "ID";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SqlCommand cmd = new SqlCommand("delete from POS_ITEM_RATE where POSID=@to", global.conn);
            // Both parameters are added now because the same command, with its parameter list, is
            // reused for the insert below, where @from is needed.
            cmd.Parameters.AddWithValue("@from", Convert.ToInt32(cboFromPOS.SelectedValue));
            cmd.Parameters.AddWithValue("@to", Convert.ToInt32(cboToPOS.SelectedValue));
            cmd.Transaction = global.conn.BeginTransaction();
            cmd.ExecuteNonQuery();
            cmd.CommandText = "insert into POS_ITEM_RATE(POSID,ITEMID,ITEM_RATE) select @to,ITEMID,ITEM_RATE from POS_ITEM_RATE where POSID=@from";
            // n holds only the count of inserted rows, and that count is what the message shows.
            int n = cmd.ExecuteNonQuery();
            // The commit comes after both statements, so the deletion and the copy take effect
            // together.
            cmd.Transaction.Commit();
            MessageBox.Show(n + " Rates Copied", "Copy Rate to Another POS");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
