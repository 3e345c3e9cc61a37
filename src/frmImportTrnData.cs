/*
 * Copies one date's transaction rows from the connlocal database into the main connection. All
 * five tables are read from connlocal first, each from its live and _HIS table together. Then,
 * inside one transaction on global.conn, each table in the listed order has its matching rows
 * deleted and the fetched rows inserted. Any exception rolls back every table, so a failed import
 * leaves the target as it was.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Tools > Import Trn Data: brings a date's orders, items, bills, taxes and receipts from the
    /// second database (global.connlocal) into this one, in the live tables for the business
    /// date and in _HIS for any other. An order or bill of the same number on that date is
    /// replaced; the others stay.
    /// </summary>
    public partial class frmImportTrnData : Form
    {
        public frmImportTrnData()
        {
            InitializeComponent();
        }

        private void frmImportTrnData_Load(object sender, EventArgs e)
        {
            dtpDate.Value = global.objmain.Get_SYSDATE();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The target suffix depends on whether the picked date equals the business date; the
            // source is always read from both live and _HIS.
            string sfx = dtpDate.Value.Date == global.objmain.Get_SYSDATE() ? "" : "_HIS";
            string[] tables = { "POS_ORDER_TRN", "POS_ITEM_TRN", "POS_BILL_TRN", "POS_TAX_TRN", "POS_REC_TRN" };
            SqlTransaction trn = null;
            try
            {
                global.ConnectionOpenLocal();
                DataSet ds = new DataSet();
                foreach (string t in tables)
                {
                    // union all needs the live and _HIS tables to match in column count and order;
                    // the filled DataTable takes its column names from the first select.
                    SqlDataAdapter da = new SqlDataAdapter("select * from " + t + " where DT=@dt union all select * from " + t + "_HIS where DT=@dt", global.connlocal);
                    da.SelectCommand.Parameters.AddWithValue("@dt", dtpDate.Value.ToString("yyyy/MM/dd"));
                    da.Fill(ds, t);
                }
                trn = global.conn.BeginTransaction();
                foreach (string t in tables)
                {
                    // Orders and their items are keyed by ORDER_NO and the bill-side tables by
                    // BILL_NO; together with DT and POSID, this key decides which target rows a
                    // fetched row replaces.
                    string key = t == "POS_ORDER_TRN" || t == "POS_ITEM_TRN" ? "ORDER_NO" : "BILL_NO";
                    string cols = "", vals = "";
                    foreach (DataColumn c in ds.Tables[t].Columns)
                    {
                        cols += (cols == "" ? "" : ",") + c.ColumnName;
                        vals += (vals == "" ? "" : ",") + "@" + c.ColumnName;
                    }
                    // All deletes for a table run before any insert. If they were interleaved, an
                    // order with two item rows would have its first inserted row removed by the
                    // delete issued for the second.
                    foreach (DataRow dr in ds.Tables[t].Rows)
                    {
                        SqlCommand cmd = new SqlCommand("delete from " + t + sfx + " where DT=@dt and POSID=@pos and " + key + "=@key", global.conn, trn);
                        cmd.Parameters.AddWithValue("@dt", dtpDate.Value.ToString("yyyy/MM/dd"));
                        cmd.Parameters.AddWithValue("@pos", dr["POSID"]);
                        cmd.Parameters.AddWithValue("@key", dr[key]);
                        cmd.ExecuteNonQuery();
                    }
                    foreach (DataRow dr in ds.Tables[t].Rows)
                    {
                        // The column list and parameter names come from the fetched DataTable, so
                        // the target table must have columns with the same names.
                        SqlCommand cmd = new SqlCommand("insert into " + t + sfx + "(" + cols + ") values(" + vals + ")", global.conn, trn);
                        foreach (DataColumn c in ds.Tables[t].Columns) cmd.Parameters.AddWithValue("@" + c.ColumnName, dr[c]);
                        cmd.ExecuteNonQuery();
                    }
                }
                trn.Commit();
                // The count covers bill rows fetched from both the live and the _HIS source
                // tables.
                MessageBox.Show(ds.Tables["POS_BILL_TRN"].Rows.Count + " Bills Imported", "Import Trn Data");
            }
            catch (Exception ex)
            {
                if (trn != null) trn.Rollback();
                MessageBox.Show(ex.Message, "Import Trn Data");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
