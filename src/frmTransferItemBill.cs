/*
 * Lists the tables of the chosen outlet that have running orders, shows their items with a tick
 * box each, and moves the ticked items in one database transaction. Load and the outlet box refill
 * the table list, and that refills the item grid; the table box refills only the grid. The field
 * items backs the grid and is what SaveTransfer reads, so the ticks are its only input besides the
 * two table boxes. After a successful save, the Transfer button prints one kitchen notice per
 * returned order and reloads the lists.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Transfer Item: moves the ticked items of a table's running orders (POS_ORDER_TRN STS 'O'
    /// of the business date) to another table. An order whose items are all ticked moves as a
    /// whole; other ticked items join the running order of the table they go to. Then
    /// OrderPrint.PrintTableTransfer tells the kitchens.
    /// </summary>
    public partial class frmTransferItemBill : Form
    {
        /// <summary>
        /// Rebuilt by every FillItems call; Move is added before Fill, so it comes first, defaults
        /// to false and is the only column the grid lets the user edit.
        /// </summary>
        DataTable items = new DataTable();

        public frmTransferItemBill()
        {
            InitializeComponent();
        }

        private void frmTransferItemBill_Load(object sender, EventArgs e)
        {
            // While no outlet is selected, FillTables returns with an empty table list.
            global.FillOutlets(cboPOS);
            FillTables();
        }

        private void cboPOS_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillTables();
        }

        /// <summary>
        /// The outlet's tables that have a running order today.
        /// </summary>
        private void FillTables()
        {
            // Clearing first means a changed outlet never keeps the previous outlet's tables.
            cboFromTable.Items.Clear();
            cboFromTable.Text = "";
            if (cboPOS.SelectedValue == null)
                return;
            SqlDataAdapter da = new SqlDataAdapter("select distinct Tbl from POS_ORDER_TRN where DT=@DT and POSID=@POS and STS='O' order by Tbl", global.conn);
            // The business date from Get_SYSDATE, not the clock, picks today's orders; every query
            // in this form passes it as a yyyy/MM/dd string.
            da.SelectCommand.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            da.SelectCommand.Parameters.AddWithValue("@POS", cboPOS.SelectedValue.ToString());
            DataTable dt = new DataTable();
            da.Fill(dt);
            foreach (DataRow dr in dt.Rows)
                cboFromTable.Items.Add(dr["Tbl"].ToString());
            // Adding items selects none of them, so the table box stays blank and the grid is
            // refilled for that blank table rather than left showing the old table's items.
            FillItems();
        }

        private void cboFromTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillItems();
        }

        private void FillItems()
        {
            SqlDataAdapter da = new SqlDataAdapter("select a.Order_No,a.S_No,b.Item_Desc,a.Item_Qty from POS_ITEM_TRN a,POS_ITEM_MST b where a.ItemID=b.ID and a.DT=@DT and a.POSID=@POS " +
                "and a.Order_No in(select Order_No from POS_ORDER_TRN where DT=@DT and POSID=@POS and Tbl=@Tbl and STS='O') order by a.Order_No,a.S_No", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            // With no outlet chosen, the query runs with outlet "0".
            da.SelectCommand.Parameters.AddWithValue("@POS", cboPOS.SelectedValue == null ? "0" : cboPOS.SelectedValue.ToString());
            da.SelectCommand.Parameters.AddWithValue("@Tbl", cboFromTable.Text);
            items = new DataTable();
            items.Columns.Add("Move", typeof(bool)).DefaultValue = false;
            da.Fill(items);
            grdItems.DataSource = items;
            // Only the Move tick box stays editable; the queried columns are shown read-only.
            foreach (DataGridViewColumn c in grdItems.Columns)
                c.ReadOnly = c.Name != "Move";
        }

        /// <summary>
        /// Moves the ticked items and returns the orders whose kitchens must be told, or null
        /// when an entry is missing or the move fails.
        /// </summary>
        private ArrayList SaveTransfer()
        {
            // The destination is typed, so it is trimmed and must differ from the source; it is
            // not checked against any table list.
            string from = cboFromTable.Text, to = txtToTable.Text.Trim();
            string dt = global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd");
            string pos = cboPOS.SelectedValue == null ? "" : cboPOS.SelectedValue.ToString();
            string missing = "";
            if (from == "") missing = "Select the table to transfer from";
            else if (to == "" || to == from) missing = "Enter the table to transfer to";
            if (missing != "")
            {
                MessageBox.Show(missing, "Transfer Item");
                return null;
            }
            // Orders with every item ticked move whole; the others give up their ticked items.
            ArrayList wholeOrders = new ArrayList(), partOrders = new ArrayList();
            foreach (DataRow dr in items.Rows)
            {
                string ord = dr["Order_No"].ToString();
                // Each order is classified once, at its first row.
                if (wholeOrders.Contains(ord) || partOrders.Contains(ord))
                    continue;
                // Compares this order's ticked rows with all its rows. For an order with three
                // items, three ticked makes it whole, one ticked makes it partial, and none leaves
                // it untouched.
                int ticked = items.Select("Order_No='" + ord + "' and Move=true").Length;
                if (ticked == items.Select("Order_No='" + ord + "'").Length)
                    wholeOrders.Add(ord);
                else if (ticked > 0)
                    partOrders.Add(ord);
            }
            if (wholeOrders.Count == 0 && partOrders.Count == 0)
            {
                MessageBox.Show("Tick the items to transfer", "Transfer Item");
                return null;
            }
            string toOrder = "";
            SqlCommand cmd = new SqlCommand("select min(Order_No) from POS_ORDER_TRN where DT=@DT and POSID=@POS and Tbl=@To and STS='O'", global.conn);
            cmd.Parameters.AddWithValue("@DT", dt);
            cmd.Parameters.AddWithValue("@POS", pos);
            cmd.Parameters.AddWithValue("@To", to);
            // A min over no rows comes back as DBNull, whose ToString is "", so an empty toOrder
            // means the destination has no running order.
            toOrder = cmd.ExecuteScalar().ToString();
            // The first whole order moves to the destination in this same save, so it takes the
            // partial items. Example: order 7 has every item ticked and order 9 has one; sent to
            // an empty table, 7 moves and 9's ticked item joins 7.
            if (toOrder == "" && wholeOrders.Count > 0)
                toOrder = wholeOrders[0].ToString();
            // Partial items need an order to join, so without a whole order or an existing
            // destination order nothing is saved.
            if (toOrder == "" && partOrders.Count > 0)
            {
                MessageBox.Show("Table " + to + " has no running order to take the items: tick all the items of the order", "Transfer Item");
                return null;
            }

            ArrayList printOrders = new ArrayList();
            // All updates share one transaction, so a failure part way leaves no order half moved.
            SqlTransaction tr = global.conn.BeginTransaction();
            try
            {
                foreach (string ord in wholeOrders)
                {
                    // A whole order keeps its number and items; only its table changes.
                    cmd = new SqlCommand("update POS_ORDER_TRN set Tbl=@To where DT=@DT and POSID=@POS and Order_No=@Order", global.conn, tr);
                    cmd.Parameters.AddWithValue("@To", to);
                    cmd.Parameters.AddWithValue("@DT", dt);
                    cmd.Parameters.AddWithValue("@POS", pos);
                    cmd.Parameters.AddWithValue("@Order", ord);
                    cmd.ExecuteNonQuery();
                    printOrders.Add(ord);
                }
                foreach (DataRow dr in items.Rows)
                {
                    if (!partOrders.Contains(dr["Order_No"].ToString()) || !Convert.ToBoolean(dr["Move"]))
                        continue;
                    // The item, with its variants, takes the next line number of the order it joins.
                    cmd = new SqlCommand("select ISNULL(max(S_No),0)+1 from POS_ITEM_TRN where DT=@DT and POSID=@POS and Order_No=@ToOrder", global.conn, tr);
                    cmd.Parameters.AddWithValue("@DT", dt);
                    cmd.Parameters.AddWithValue("@POS", pos);
                    cmd.Parameters.AddWithValue("@ToOrder", toOrder);
                    // Read inside the transaction for each item, so successive items get
                    // consecutive numbers: if the destination's highest S_No is 4, the first item
                    // becomes 5 and the next 6.
                    string sno = cmd.ExecuteScalar().ToString();
                    foreach (string tbl in new string[] { "POS_ITEM_TRN", "POS_Variant_Trn" })
                    {
                        // The item row and its variant rows are matched by the old order and line
                        // number, and both get the new pair, so the variants stay with their item.
                        cmd = new SqlCommand("update " + tbl + " set Order_No=@ToOrder,S_No=@NewSNo where DT=@DT and POSID=@POS and Order_No=@Order and S_No=@SNo", global.conn, tr);
                        cmd.Parameters.AddWithValue("@ToOrder", toOrder);
                        cmd.Parameters.AddWithValue("@NewSNo", sno);
                        cmd.Parameters.AddWithValue("@DT", dt);
                        cmd.Parameters.AddWithValue("@POS", pos);
                        cmd.Parameters.AddWithValue("@Order", dr["Order_No"].ToString());
                        cmd.Parameters.AddWithValue("@SNo", dr["S_No"].ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
                tr.Commit();
            }
            catch (Exception ex)
            {
                // Any error undoes every update made so far, and the user sees the database
                // message.
                tr.Rollback();
                MessageBox.Show(ex.Message, "Transfer Item");
                return null;
            }
            // The order that received partial items is notified once, even when it is also one of
            // the moved whole orders.
            if (partOrders.Count > 0 && !printOrders.Contains(toOrder))
                printOrders.Add(toOrder);
            return printOrders;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a tick still being edited before the save reads the rows of items.
            grdItems.EndEdit();
            // The table names are kept for the printouts before FillTables and the cleared text
            // box change the boxes.
            string from = cboFromTable.Text, to = txtToTable.Text.Trim();
            ArrayList orders = SaveTransfer();
            if (orders == null)
                return;
            foreach (string ord in orders)
                new OrderPrint().PrintTableTransfer(global.objmain.Get_SYSDATE(), cboPOS.SelectedValue.ToString(), ord, from, to);
            txtToTable.Text = "";
            // Refilling shows only the tables that still have running orders after the move.
            FillTables();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
