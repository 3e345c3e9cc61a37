/*
 * OK first checks that the bill exists on the old date and not yet on the new one. Then, in one
 * transaction, it rewrites DT in the five tables. When only one of the two dates is the business
 * date, it also copies the rows into the other table set and deletes them from the source. The log
 * entry and the confirmation come only after a commit.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Tools > Bill Date Change: moves one bill, with its orders, items, taxes and receipts, from
    /// one date to another. The business date's rows stand in the live tables, any other date's
    /// in _HIS, so the rows move between them when the dates say so.
    /// </summary>
    public partial class frmChangeBillDate : Form
    {
        public frmChangeBillDate()
        {
            InitializeComponent();
        }

        private void frmChangeBillDate_Load(object sender, EventArgs e)
        {
            cboPOS.DataSource = global.GetDataset("select ID,POS_DESC from POS_POS_MST order by ID", "tbl").Tables[0];
            cboPOS.DisplayMember = "POS_DESC";
            cboPOS.ValueMember = "ID";
            dtpFrom.Value = global.objmain.Get_SYSDATE();
            // By default the form moves a bill from the business date, in the live tables, to the
            // day before, in _HIS.
            dtpTo.Value = global.objmain.Get_SYSDATE().AddDays(-1);
        }

        private string Suffix(DateTime dt)
        {
            // Any date other than the business date, earlier or later, maps to _HIS.
            return dt.Date == global.objmain.Get_SYSDATE() ? "" : "_HIS";
        }

        // The bill's rows of date d in table t (+ sfx); the items through the bill's orders.
        private string Where(string t, string sfx, string d)
        {
            // d is a parameter name, such as "@from", that is spliced into the SQL. Item rows have
            // no bill number, so they are matched through the bill's orders in the same table set
            // on that same date.
            if (t == "POS_ITEM_TRN")
                return " where POSID=@pos and DT=" + d + " and ORDER_NO in (select ORDER_NO from POS_ORDER_TRN" + sfx + " where BILL_NO=@bill and POSID=@pos and DT=" + d + ")";
            return " where BILL_NO=@bill and POSID=@pos and DT=" + d;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string src = Suffix(dtpFrom.Value), tgt = Suffix(dtpTo.Value);
            SqlCommand cmd = new SqlCommand("select count(*) from POS_BILL_TRN" + src + Where("POS_BILL_TRN", src, "@from"), global.conn);
            cmd.Parameters.AddWithValue("@pos", cboPOS.SelectedValue.ToString());
            cmd.Parameters.AddWithValue("@bill", txtBillNo.Text.Trim());
            cmd.Parameters.AddWithValue("@from", dtpFrom.Value.ToString("yyyy/MM/dd"));
            // Both dates are bound once on the shared command, so every later statement can refer
            // to either one.
            cmd.Parameters.AddWithValue("@to", dtpTo.Value.ToString("yyyy/MM/dd"));
            if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
            {
                MessageBox.Show("Bill No. " + txtBillNo.Text + " not found on " + dtpFrom.Value.ToString("dd/MM/yyyy"), "Bill Date Change");
                return;
            }
            cmd.CommandText = "select count(*) from POS_BILL_TRN" + tgt + Where("POS_BILL_TRN", tgt, "@to");
            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
            {
                MessageBox.Show("Bill No. " + txtBillNo.Text + " already exists on " + dtpTo.Value.ToString("dd/MM/yyyy"), "Bill Date Change");
                return;
            }
            // Items first: their rows are found through the orders, which must still be there.
            string[] tables = { "POS_ITEM_TRN", "POS_ORDER_TRN", "POS_BILL_TRN", "POS_TAX_TRN", "POS_REC_TRN" };
            cmd.Transaction = global.conn.BeginTransaction();
            try
            {
                foreach (string t in tables)
                {
                    // Each source table is filtered on @from. After this loop the bill's rows
                    // still sit in the source tables, now carrying DT=@to.
                    cmd.CommandText = "update " + t + src + " set DT=@to" + Where(t, src, "@from");
                    cmd.ExecuteNonQuery();
                }
                // When both dates map to the same table set, for example two history dates, the
                // update alone completes the move.
                if (src != tgt)
                {
                    foreach (string t in tables)
                    {
                        // Rows are now selected on @to, because the update has rewritten their DT.
                        // Items come before orders, so they are still found through orders that
                        // have not yet been deleted from the source. select * needs the same
                        // column layout in both table sets.
                        cmd.CommandText = "insert into " + t + tgt + " select * from " + t + src + Where(t, src, "@to");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "delete from " + t + src + Where(t, src, "@to");
                        cmd.ExecuteNonQuery();
                    }
                }
                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                // The rollback undoes every update, insert and delete made so far, and nothing is
                // logged.
                cmd.Transaction.Rollback();
                MessageBox.Show(ex.Message, "Bill Date Change");
                return;
            }
            // The two dates are logged as yyyy/MM/dd values joined by a hyphen.
            global.InsertTransactionLog("UPDATE", "BILL DATE CHANGE", dtpFrom.Value.ToString("yyyy/MM/dd") + "-" + dtpTo.Value.ToString("yyyy/MM/dd"), txtBillNo.Text, "S", "T");
            MessageBox.Show("Bill Date Changed", "Bill Date Change");
            // Only the bill number is cleared, so the outlet and both dates stay set for the next
            // bill.
            txtBillNo.Text = "";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
