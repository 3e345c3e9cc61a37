/*
 * Lists the day's open orders of the chosen outlet that have a complimentary guest, shows the
 * chosen order's items with only the quantity column editable, and on Save keeps a copy of the
 * order and then rewrites its items. Choosing an outlet refills the order list and reloads the
 * grid through the order handler, which replaces the items table that SaveModify later walks.
 * SaveModify runs one transaction on global.conn: it numbers the copy, copies the order header and
 * then the item rows into the _MOD tables, and then updates or deletes each item. The "M" print
 * and the grid reload happen only when SaveModify returns true.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// NC KOT Modify: changes the item quantities of a running complimentary (NC) order of the
    /// business date (POS_ORDER_TRN with a Comp_Guest); a quantity of 0 removes the item. The
    /// order as it stood is kept in the _MOD tables first, so OrderPrint.PrintOrder's "M" ticket
    /// prints only the changes.
    /// </summary>
    public partial class frmNCKotModify : Form
    {
        /// <summary>
        /// Rows of the order on show, bound to grdItems. The grid edits these rows in place, so
        /// SaveModify reads the typed quantities straight from it. The table is replaced, not
        /// cleared, each time an order is chosen.
        /// </summary>
        DataTable items = new DataTable();

        public frmNCKotModify()
        {
            InitializeComponent();
        }

        private void frmNCKotModify_Load(object sender, EventArgs e)
        {
            global.FillOutlets(cboPOS);
        }

        private void cboPOS_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboOrderNo.Items.Clear();
            cboOrderNo.Text = "";
            // With no outlet chosen, the order list stays empty.
            if (cboPOS.SelectedValue == null)
                return;
            // STS 'O' and a non-empty Comp_Guest limit the list to open complimentary orders. The
            // date is the system business date, passed as yyyy/MM/dd text.
            SqlDataAdapter da = new SqlDataAdapter("select Order_No from POS_ORDER_TRN where DT=@DT and POSID=@POS and STS='O' and Comp_Guest<>'' order by Order_No", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            da.SelectCommand.Parameters.AddWithValue("@POS", cboPOS.SelectedValue.ToString());
            DataTable dt = new DataTable();
            da.Fill(dt);
            foreach (DataRow dr in dt.Rows)
                cboOrderNo.Items.Add(dr["Order_No"].ToString());
            // Reloads the grid for the now empty order text, so items of the previous outlet's
            // order are not left on show.
            cboOrderNo_SelectedIndexChanged(sender, e);
        }

        private void cboOrderNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            SqlDataAdapter da = new SqlDataAdapter("select a.S_No,b.Item_Desc,a.Item_Qty from POS_ITEM_TRN a,POS_ITEM_MST b where a.ItemID=b.ID and a.DT=@DT and a.POSID=@POS and a.Order_No=@Order order by a.S_No", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            // A missing outlet maps to "0", so the query still runs and returns no rows.
            da.SelectCommand.Parameters.AddWithValue("@POS", cboPOS.SelectedValue == null ? "0" : cboPOS.SelectedValue.ToString());
            da.SelectCommand.Parameters.AddWithValue("@Order", cboOrderNo.Text);
            items = new DataTable();
            da.Fill(items);
            grdItems.DataSource = items;
            // Only Item_Qty stays editable, because SaveModify matches rows on S_No and writes
            // back only the quantity.
            foreach (DataGridViewColumn c in grdItems.Columns)
                c.ReadOnly = c.Name != "Item_Qty";
        }

        /// <summary>
        /// Keeps the order as it stood (next modification number) and writes the new quantities.
        /// False when no order is chosen or the write fails.
        /// </summary>
        private bool SaveModify()
        {
            if (cboOrderNo.Text == "")
            {
                MessageBox.Show("Select the order", "NC KOT Modify");
                return false;
            }
            string dt = global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd");
            string pos = cboPOS.SelectedValue.ToString();
            SqlTransaction tr = global.conn.BeginTransaction();
            try
            {
                // The copy number is one past the highest SN stored for this order, so the first
                // modification gets 1 and the next gets 2. ISNULL turns the empty-set max into 0.
                SqlCommand cmd = new SqlCommand("select ISNULL(max(SN),0)+1 from POS_ITEM_TRN_MOD where DT=@DT and POSID=@POS and Order_No=@Order", global.conn, tr);
                cmd.Parameters.AddWithValue("@DT", dt);
                cmd.Parameters.AddWithValue("@POS", pos);
                cmd.Parameters.AddWithValue("@Order", cboOrderNo.Text);
                int sn = Convert.ToInt32(cmd.ExecuteScalar());
                // The same command and its parameters are reused for both copy inserts. @SN is
                // added once, after the number is known.
                cmd.Parameters.AddWithValue("@SN", sn);
                // Copies the header and then the items, both before any item is changed, so the
                // _MOD rows hold the order as it stood. The header's copy column is SNO; the
                // items' column is SN.
                cmd.CommandText = "insert into POS_ORDER_TRN_MOD(DT,Property_ID,POSID,Order_No,Tbl,UID,Time,Bill_No,SNO) " +
                    "select DT,Property_ID,POSID,Order_No,Tbl,UID,Time,Bill_No,@SN from POS_ORDER_TRN where DT=@DT and POSID=@POS and Order_No=@Order";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "insert into POS_ITEM_TRN_MOD(DT,Property_ID,POSID,Order_No,S_No,ItemID,Item_Qty,Item_Rate,Item_Disc,Bill_No,SN) " +
                    "select DT,Property_ID,POSID,Order_No,S_No,ItemID,Item_Qty,Item_Rate,Item_Disc,Bill_No,@SN from POS_ITEM_TRN where DT=@DT and POSID=@POS and Order_No=@Order";
                cmd.ExecuteNonQuery();
                foreach (DataRow dr in items.Rows)
                {
                    // A quantity above 0 updates the row. A quantity of 0 or below deletes the
                    // item row and its variant rows. For example, 2 is stored as 2, and 0 removes
                    // that S_No together with its variants.
                    double qty = Convert.ToDouble(dr["Item_Qty"]);
                    foreach (string sql in qty > 0 ? new string[] { "update POS_ITEM_TRN set Item_Qty=@Qty" }
                        : new string[] { "delete from POS_ITEM_TRN", "delete from POS_Variant_Trn" })
                    {
                        cmd = new SqlCommand(sql + " where DT=@DT and POSID=@POS and Order_No=@Order and S_No=@SNo", global.conn, tr);
                        cmd.Parameters.AddWithValue("@Qty", qty);
                        cmd.Parameters.AddWithValue("@DT", dt);
                        cmd.Parameters.AddWithValue("@POS", pos);
                        cmd.Parameters.AddWithValue("@Order", cboOrderNo.Text);
                        cmd.Parameters.AddWithValue("@SNo", dr["S_No"].ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
                // Commits only after every item is written. Any failure also rolls back the copy,
                // so no _MOD row stays without its change.
                tr.Commit();
                return true;
            }
            catch (Exception ex)
            {
                tr.Rollback();
                MessageBox.Show(ex.Message, "NC KOT Modify");
                return false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Pushes a pending cell edit into items; without this, the last typed quantity would
            // not reach SaveModify.
            grdItems.EndEdit();
            if (!SaveModify())
                return;
            // Printing reads the committed rows, so it runs only after SaveModify succeeds.
            new OrderPrint().PrintOrder(global.objmain.Get_SYSDATE(), cboPOS.SelectedValue.ToString(), cboOrderNo.Text, false, "M");
            // Reloads the grid, so deleted items drop out and quantities show as stored.
            cboOrderNo_SelectedIndexChanged(sender, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
