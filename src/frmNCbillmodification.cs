/*
 * Lists the day's complimentary bills of the chosen outlet, shows the chosen bill's guest and the
 * items of every order billed on it, and on Save rewrites the guest and quantities and then the
 * figures. Choosing an outlet refills the bill list and reloads through the bill handler, which
 * replaces the items table bound to the grid. SaveBill runs one transaction on global.conn: it
 * writes the guest, then updates or deletes each item, then calls Recalculate. Recalculate reads
 * back the remaining items and rewrites the item taxes, POS_TAX_TRN and the bill row. btnOK_Click
 * reads the stored Total only after the commit and passes it to the print.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// NC Bill Modify: changes the guest (the complimentary guest kept in Reason) and the item
    /// quantities of a complimentary bill (POS_BILL_TRN STS 'Q') of the business date; a
    /// quantity of 0 removes the item. The item taxes, POS_TAX_TRN and the bill's totals are
    /// worked out again from the items, then BillPrint.PrintBill reprints it.
    /// </summary>
    public partial class frmNCbillmodification : Form
    {
        /// <summary>
        /// Items of all orders on the chosen bill, bound to grdItems. It carries Order_No as well
        /// as S_No because one bill can span several orders, and S_No can repeat across them.
        /// </summary>
        DataTable items = new DataTable();

        public frmNCbillmodification()
        {
            InitializeComponent();
        }

        private void frmNCbillmodification_Load(object sender, EventArgs e)
        {
            global.FillOutlets(cboPOS);
        }

        private void cboPOS_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboBillNo.Items.Clear();
            cboBillNo.Text = "";
            // With no outlet chosen, the bill list stays empty.
            if (cboPOS.SelectedValue == null)
                return;
            // STS 'Q' limits the list to complimentary bills of the business date.
            SqlDataAdapter da = new SqlDataAdapter("select Bill_No from POS_BILL_TRN where DT=@DT and POSID=@POS and STS='Q' order by Bill_No", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            da.SelectCommand.Parameters.AddWithValue("@POS", cboPOS.SelectedValue.ToString());
            DataTable dt = new DataTable();
            da.Fill(dt);
            foreach (DataRow dr in dt.Rows)
                cboBillNo.Items.Add(dr["Bill_No"].ToString());
            // Reloads the guest and grid for the now empty bill text, clearing what the previous
            // outlet's bill showed.
            cboBillNo_SelectedIndexChanged(sender, e);
        }

        private void cboBillNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A missing outlet maps to "0", so both queries still run and return no rows.
            string pos = cboPOS.SelectedValue == null ? "0" : cboPOS.SelectedValue.ToString();
            SqlDataAdapter da = new SqlDataAdapter("select Reason from POS_BILL_TRN where DT=@DT and POSID=@POS and Bill_No=@Bill", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            da.SelectCommand.Parameters.AddWithValue("@POS", pos);
            da.SelectCommand.Parameters.AddWithValue("@Bill", cboBillNo.Text);
            DataTable dt = new DataTable();
            da.Fill(dt);
            // When no bill row matches, such as with empty text, the guest box is cleared.
            txtGuest.Text = dt.Rows.Count > 0 ? dt.Rows[0]["Reason"].ToString() : "";

            // Items are reached through POS_ORDER_TRN.Bill_No, so every order linked to the bill
            // contributes its rows, sorted by order and then S_No.
            da = new SqlDataAdapter("select a.Order_No,a.S_No,b.Item_Desc,a.Item_Qty,a.Item_Rate from POS_ITEM_TRN a,POS_ITEM_MST b where a.ItemID=b.ID and a.DT=@DT and a.POSID=@POS " +
                "and a.Order_No in(select Order_No from POS_ORDER_TRN where DT=@DT and POSID=@POS and Bill_No=@Bill) order by a.Order_No,a.S_No", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            da.SelectCommand.Parameters.AddWithValue("@POS", pos);
            da.SelectCommand.Parameters.AddWithValue("@Bill", cboBillNo.Text);
            items = new DataTable();
            da.Fill(items);
            grdItems.DataSource = items;
            // Only Item_Qty is editable; the save matches each row by its Order_No and S_No.
            foreach (DataGridViewColumn c in grdItems.Columns)
                c.ReadOnly = c.Name != "Item_Qty";
        }

        /// <summary>
        /// Writes the guest and the quantities and works the bill out again. False when an entry
        /// is missing or the write fails.
        /// </summary>
        private bool SaveBill()
        {
            string missing = "";
            // The bill is checked before the guest, so only the first missing entry is reported.
            if (cboBillNo.Text == "") missing = "Select the bill";
            else if (txtGuest.Text.Trim() == "") missing = "Enter the guest";
            if (missing != "")
            {
                MessageBox.Show(missing, "NC Bill Modify");
                return false;
            }
            string dt = global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd");
            string pos = cboPOS.SelectedValue.ToString();
            SqlTransaction tr = global.conn.BeginTransaction();
            try
            {
                // Stores the trimmed text, the same value the check above tested, so a guest of
                // only blanks never reaches Reason.
                SqlCommand cmd = new SqlCommand("update POS_BILL_TRN set Reason=@Guest where DT=@DT and POSID=@POS and Bill_No=@Bill", global.conn, tr);
                cmd.Parameters.AddWithValue("@Guest", txtGuest.Text.Trim());
                cmd.Parameters.AddWithValue("@DT", dt);
                cmd.Parameters.AddWithValue("@POS", pos);
                cmd.Parameters.AddWithValue("@Bill", cboBillNo.Text);
                cmd.ExecuteNonQuery();
                foreach (DataRow dr in items.Rows)
                {
                    double qty = Convert.ToDouble(dr["Item_Qty"]);
                    // A quantity above 0 updates the row. A quantity of 0 or below deletes the
                    // item and its variant rows.
                    foreach (string sql in qty > 0 ? new string[] { "update POS_ITEM_TRN set Item_Qty=@Qty" }
                        : new string[] { "delete from POS_ITEM_TRN", "delete from POS_Variant_Trn" })
                    {
                        cmd = new SqlCommand(sql + " where DT=@DT and POSID=@POS and Order_No=@Order and S_No=@SNo", global.conn, tr);
                        cmd.Parameters.AddWithValue("@Qty", qty);
                        cmd.Parameters.AddWithValue("@DT", dt);
                        cmd.Parameters.AddWithValue("@POS", pos);
                        // Order_No comes from the row itself, since the same S_No can appear in
                        // more than one order of the bill.
                        cmd.Parameters.AddWithValue("@Order", dr["Order_No"].ToString());
                        cmd.Parameters.AddWithValue("@SNo", dr["S_No"].ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
                // Runs in the same transaction after the item writes, so it sees the new
                // quantities and leaves deleted items out of the totals. A failure inside it also
                // undoes the guest and quantity changes.
                Recalculate(tr, dt, pos, cboBillNo.Text);
                tr.Commit();
                return true;
            }
            catch (Exception ex)
            {
                tr.Rollback();
                MessageBox.Show(ex.Message, "NC Bill Modify");
                return false;
            }
        }

        /// <summary>
        /// Item taxes with objmain.CalculateTax; each item's and the bill's Tax1-4 hold its taxes in
        /// the order of its tax structure, as billing places them; POS_TAX_TRN gets one row per tax; Total = Sub_Total - Disc +
        /// the taxes.
        /// </summary>
        private void Recalculate(SqlTransaction tr, string dt, string pos, string bill)
        {
            SqlDataAdapter da = new SqlDataAdapter("select Order_No,S_No,Item_Qty,Item_Rate,Item_Disc,TaxID from POS_ITEM_TRN where DT=@DT and POSID=@POS " +
                "and Order_No in(select Order_No from POS_ORDER_TRN where DT=@DT and POSID=@POS and Bill_No=@Bill)", global.conn);
            // The select must join the open transaction on this connection; reading inside it also
            // sees the not yet committed quantities.
            da.SelectCommand.Transaction = tr;
            da.SelectCommand.Parameters.AddWithValue("@DT", dt);
            da.SelectCommand.Parameters.AddWithValue("@POS", pos);
            da.SelectCommand.Parameters.AddWithValue("@Bill", bill);
            DataTable it = new DataTable();
            da.Fill(it);

            // Running sums over all the bill's items. names keeps tax names in first-seen order;
            // taxable and tax hold per-name sums of the amount taxed and the tax.
            double subTotal = 0, disc = 0, taxes = 0;
            double[] billTax = new double[4];
            ArrayList names = new ArrayList();
            Hashtable taxable = new Hashtable(), tax = new Hashtable();
            SqlCommand cmd;
            foreach (DataRow dr in it.Rows)
            {
                // For example, qty 2 at rate 150 gives amt 300, and an Item_Disc of 10 percent
                // gives d 30, so the sub-total grows by 300 and the discount by 30.
                double amt = Convert.ToDouble(dr["Item_Qty"]) * Convert.ToDouble(dr["Item_Rate"]);
                double d = amt * Convert.ToDouble(dr["Item_Disc"]) / 100;
                subTotal += amt;
                disc += d;
                double[] itemTax = new double[4];
                // The result is split into records on char 2 and fields on char 1. As read below,
                // field 0 is the tax name, field 1 the tax amount and field 2 the amount it was
                // charged on.
                string[] recs = global.objmain.CalculateTax(dr["TaxID"].ToString(), amt.ToString(), d.ToString(), null).Split(Convert.ToChar(2));
                for (int k = 0; k < recs.Length; k++)
                {
                    if (recs[k] == "")
                        continue;
                    string[] f = recs[k].Split(Convert.ToChar(1));
                    // A name seen for the first time starts both of its sums at 0.0, so the casts
                    // to double below always find a value.
                    if (!names.Contains(f[0]))
                    {
                        names.Add(f[0]);
                        taxable[f[0]] = 0.0;
                        tax[f[0]] = 0.0;
                    }
                    taxable[f[0]] = (double)taxable[f[0]] + Convert.ToDouble(f[2]);
                    tax[f[0]] = (double)tax[f[0]] + Convert.ToDouble(f[1]);
                    taxes += Convert.ToDouble(f[1]);
                    // Only the first four record positions feed Tax1-4, and k also counts skipped
                    // empty records. A fifth or later tax still adds to taxes and POS_TAX_TRN.
                    if (k < 4)
                    {
                        itemTax[k] += Convert.ToDouble(f[1]);
                        billTax[k] += Convert.ToDouble(f[1]);
                    }
                }
                // All four item tax columns are overwritten, so an item with fewer taxes gets 0 in
                // the rest.
                cmd = new SqlCommand("update POS_ITEM_TRN set Item_Tax1=@T1,Item_Tax2=@T2,Item_Tax3=@T3,Item_Tax4=@T4 where DT=@DT and POSID=@POS and Order_No=@Order and S_No=@SNo", global.conn, tr);
                for (int n = 0; n < 4; n++)
                    cmd.Parameters.AddWithValue("@T" + (n + 1), itemTax[n]);
                cmd.Parameters.AddWithValue("@DT", dt);
                cmd.Parameters.AddWithValue("@POS", pos);
                cmd.Parameters.AddWithValue("@Order", dr["Order_No"].ToString());
                cmd.Parameters.AddWithValue("@SNo", dr["S_No"].ToString());
                cmd.ExecuteNonQuery();
            }

            // The old tax rows go first, so the bill ends with exactly one row for each name in
            // names.
            cmd = new SqlCommand("delete from POS_TAX_TRN where DT=@DT and POSID=@POS and Bill_No=@Bill", global.conn, tr);
            cmd.Parameters.AddWithValue("@DT", dt);
            cmd.Parameters.AddWithValue("@POS", pos);
            cmd.Parameters.AddWithValue("@Bill", bill);
            cmd.ExecuteNonQuery();
            foreach (string name in names)
            {
                double on = (double)taxable[name], amt = (double)tax[name];
                // TaxID is looked up by name, taking the smallest ID when several codes share a
                // name.
                cmd = new SqlCommand("insert into POS_TAX_TRN(DT,Property_ID,POSID,Bill_No,TaxID,TaxOnAmt,TaxAmt,Tax_Per) " +
                    "values(@DT,@Prop,@POS,@Bill,(select min(ID) from POS_TAXCODE where TaxName=@Name),@On,@Amt,@Per)", global.conn, tr);
                cmd.Parameters.AddWithValue("@DT", dt);
                cmd.Parameters.AddWithValue("@Prop", global.objmain.getPropertyID());
                cmd.Parameters.AddWithValue("@POS", pos);
                cmd.Parameters.AddWithValue("@Bill", bill);
                cmd.Parameters.AddWithValue("@On", on);
                cmd.Parameters.AddWithValue("@Amt", amt);
                // The rate is derived from the sums. For example, 15 on 270 gives 5.56 after
                // rounding; a taxable amount of 0 gives a rate of 0.
                cmd.Parameters.AddWithValue("@Per", on == 0 ? 0 : Math.Round(amt * 100 / on, 2));
                cmd.Parameters.AddWithValue("@Name", name);
                cmd.ExecuteNonQuery();
            }
            // RoundOff is reset to 0, so Total is the plain net rounded to two places. For
            // example, sub 300, disc 30 and taxes 15 give 285.
            cmd = new SqlCommand("update POS_BILL_TRN set Sub_Total=@Sub,Disc=@Disc,Tax1=@T1,Tax2=@T2,Tax3=@T3,Tax4=@T4,RoundOff=0,Total=@Total where DT=@DT and POSID=@POS and Bill_No=@Bill", global.conn, tr);
            cmd.Parameters.AddWithValue("@Sub", subTotal);
            // Only Disc and Total are rounded; Sub_Total and Tax1-4 are stored as summed.
            cmd.Parameters.AddWithValue("@Disc", Math.Round(disc, 2));
            for (int n = 0; n < 4; n++)
                cmd.Parameters.AddWithValue("@T" + (n + 1), billTax[n]);
            cmd.Parameters.AddWithValue("@Total", Math.Round(subTotal - disc + taxes, 2));
            cmd.Parameters.AddWithValue("@DT", dt);
            cmd.Parameters.AddWithValue("@POS", pos);
            cmd.Parameters.AddWithValue("@Bill", bill);
            cmd.ExecuteNonQuery();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            grdItems.EndEdit();
            if (!SaveBill())
                return;
            // Total is read back from the table because Recalculate does not return it.
            SqlCommand cmd = new SqlCommand("select Total from POS_BILL_TRN where DT=@DT and POSID=@POS and Bill_No=@Bill", global.conn);
            cmd.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            cmd.Parameters.AddWithValue("@POS", cboPOS.SelectedValue.ToString());
            cmd.Parameters.AddWithValue("@Bill", cboBillNo.Text);
            double total = Convert.ToDouble(cmd.ExecuteScalar());
            new BillPrint().PrintBill(global.objmain.Get_SYSDATE(), cboPOS.SelectedValue.ToString(), cboBillNo.Text, false, total);
            // Reloads the grid, so deleted items drop out and the stored quantities show.
            cboBillNo_SelectedIndexChanged(sender, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
