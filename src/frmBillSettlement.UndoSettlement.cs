/*
 * Undoes bill settlements and runs the smaller handlers of the bill settlement form. Choosing a
 * bill in the undo-settlement tab loads its header, table, covers, settlement lines and items. It
 * reads the live tables when the chosen date is the system date and the _HIS tables otherwise. The
 * OK button first checks for card payments, then refunds card balances and deletes the card rows,
 * and runs the UNDOSETT procedure, all in one transaction on the shared global.conn. The other
 * handlers give F1 bill pickers filtered by bill status, clear combo box text that matches no list
 * item, restrict amount boxes to decimal input, highlight the focused control, paint gradients and
 * load card details when the card number box loses focus.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using CrystalDecisions.Shared ;
using CrystalDecisions.CrystalReports.Engine ;
using QRCoder;
using System.Net.Mail;
using System.Net.Http;
using Newtonsoft.Json;


namespace Restaurant
{
    public partial class frmBillSettlement : System.Windows.Forms.Form
    {
        #region Undosettlement
        /// <summary>
        /// Runs when a bill is chosen, and also when btnbillhelpundosettlement_Click calls it after
        /// the picker. It needs an outlet. It then fills the header boxes, the settlement grid and
        /// the item grid from the same outlet, bill number and date.
        /// </summary>
        private void cboundosettleBill_SelectedIndexChanged(object sender, EventArgs e)
        {
            SqlCommand cmd = new SqlCommand();

            if (cboundosettlementpos.Text.ToString() == "")
            {
                MessageBox.Show("Select POS", "POS");
                return;
            }


            // The full DateTime values are compared, time part included. The live tables are read
            // only when the picker value equals Get_SYSDATE() exactly; any other value reads the
            // _HIS tables.
            if (global.objmain.Get_SYSDATE() == dtpundosettlement.Value)
            {
                cmd.CommandText = "select * from POS_BILL_TRN where POSID=@posid and Bill_No=@billno and dt=@dt";
                cmd.Connection = global.conn;
            }
            else
            {
                cmd.CommandText = "select * from POS_BILL_TRN_HIS where POSID=@posid and Bill_No=@billno and dt=@dt";
                cmd.Connection = global.conn;
            }
            cmd.Parameters.AddWithValue("@posid", Convert.ToString(cboundosettlementpos.SelectedValue));
            cmd.Parameters.AddWithValue("@billno", cboundosettleBill.Text);
            // Every query in this file binds the date as zero-padded year/month/day text with
            // slashes, not as a DateTime parameter.
            cmd.Parameters.AddWithValue("@dt", dtpundosettlement.Value.ToString("yyyy/MM/dd"));

            SqlDataReader Rs = cmd.ExecuteReader();
            // If no bill row matches, the header boxes keep their old text, but both grids below
            // are still cleared and refilled.
            if (Rs.Read())
            {
                txtundosettbillamt.Text = Rs["Total"].ToString();
                // "HH" is the 24-hour clock: 14:05:09 shows as 14:05:09.
                txtundosetttime.Text = Convert.ToDateTime(Rs["Time"].ToString()).ToString("HH:mm:ss");
                txtundosettuid.Text = Rs["UID"].ToString();
                Rs.Dispose();
                cmd.Dispose();

                // Table number and covers come from the bill's order row, chosen between live and
                // history by the same date test. Only the first matching order row is read.
                if (global.objmain.Get_SYSDATE() == dtpundosettlement.Value)
                {
                    cmd.CommandText = "Select Tbl,Pax from POS_ORDER_TRN where Bill_No=@billno and dt=@dt and POSID=@posid";
                    cmd.Connection = global.conn;
                    Rs = cmd.ExecuteReader();
                    if (Rs.Read())
                    {
                        txttableundosettle.Text = Rs["Tbl"].ToString();
                        txtundosettlecover.Text = Rs["Pax"].ToString();
                    }
                    Rs.Dispose();
                    cmd.Dispose();
                }
                else
                {
                    cmd.CommandText = "Select Tbl,Pax from POS_ORDER_TRN_HIS where Bill_No=@billno and dt=@dt and POSID=@posid";
                    cmd.Connection = global.conn;
                    Rs = cmd.ExecuteReader();
                    if (Rs.Read())
                    {
                        txttableundosettle.Text = Rs["Tbl"].ToString();
                        txtundosettlecover.Text = Rs["Pax"].ToString();
                    }
                    Rs.Dispose();
                    cmd.Dispose();
                }
            }

            Rs.Dispose();
            cmd.Dispose();

            string settQuery;
            // Only receipt rows of settlement type 'B' are listed. Each is joined to
            // POS_SETTLEMENT_MST through settid to get its description.
            if (global.objmain.Get_SYSDATE() == dtpundosettlement.Value)
                settQuery = "select Bill_No,Sett_Desc,Amount from pos_rec_trn a, POS_SETTLEMENT_MST b where a.settid=b.id and a.Sett_Typ='B' and a.BILL_NO =@billno and a.dt=@dt and a.POSID =@posid";
            else
                settQuery = "select Bill_No,Sett_Desc,Amount from pos_rec_trn_His a, POS_SETTLEMENT_MST b where a.settid=b.id  and a.Sett_Typ='B' and a.BILL_NO =@billno and a.dt=@dt and a.POSID =@posid";
            SqlDataAdapter sdaSett = new SqlDataAdapter(settQuery, global.conn);
            sdaSett.SelectCommand.Parameters.AddWithValue("@billno", cboundosettleBill.Text);
            sdaSett.SelectCommand.Parameters.AddWithValue("@dt", dtpundosettlement.Value.ToString("yyyy/MM/dd"));
            sdaSett.SelectCommand.Parameters.AddWithValue("@posid", cboundosettlementpos.SelectedValue.ToString());
            DataSet ds = new DataSet();
            sdaSett.Fill(ds, "tbl");
            // The grid is emptied first, so rows of a previously chosen bill do not stay.
            grdsettdetail.Rows.Clear();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Cloning the first row gives the new row the grid's columns and cell types. This
                // needs the grid to still hold a row after Clear.
                DataGridViewRow dgrow = (System.Windows.Forms.DataGridViewRow)grdsettdetail.Rows[0].Clone();
                dgrow.Cells[0].Value = dr["Bill_No"].ToString();
                dgrow.Cells[1].Value = dr["Sett_Desc"].ToString();
                // Amounts show two decimals: an amount of 250 shows as 250.00.
                dgrow.Cells[2].Value = Convert.ToDouble(dr["Amount"].ToString()).ToString("0.00");
                grdsettdetail.Rows.Add(dgrow);
            }

            SqlDataAdapter cmd1;
            // One row per item. The bill joins its orders on bill number, outlet and date, and
            // each order joins its items on order number, outlet and date. A bill with two orders
            // of three items each gives six rows.
            if (global.objmain.Get_SYSDATE() == dtpundosettlement.Value)
                cmd1 = new SqlDataAdapter("select * from POS_Bill_Trn a,POS_ORDER_TRN b , POS_ITEM_TRN c where a.Bill_No=b.Bill_No and a.POSID=b.POSID and a.DT=b.DT and b.ORDER_No=c.ORDER_NO and b.POSID=c.POSID and b.DT=c.DT and a.Bill_No=@billno and a.POSID=@posid and a.dt=@dt", global.conn);
            else
                cmd1 = new SqlDataAdapter("select * from POS_Bill_Trn_His a,POS_ORDER_TRN_His b , POS_ITEM_TRN_His c where a.Bill_No=b.Bill_No and a.POSID=b.POSID and a.DT=b.DT and b.ORDER_No=c.ORDER_NO and b.POSID=c.POSID and b.DT=c.DT and a.Bill_No=@billno and a.POSID=@posid and a.dt=@dt", global.conn);
            cmd1.SelectCommand.Parameters.AddWithValue("@billno", cboundosettleBill.Text);
            cmd1.SelectCommand.Parameters.AddWithValue("@posid", cboundosettlementpos.SelectedValue.ToString());
            cmd1.SelectCommand.Parameters.AddWithValue("@dt", dtpundosettlement.Value.ToString("yyyy/MM/dd"));
            DataSet ds1 = new DataSet();
            cmd1.Fill(ds1);
            int sno = 1;

            grdundosettlement.Rows.Clear();
            foreach (DataRow dr in ds1.Tables[0].Rows)
            {
                DataGridViewRow dgrow = (System.Windows.Forms.DataGridViewRow)grdundosettlement.Rows[0].Clone();
                dgrow.Cells[0].Value = sno;
                dgrow.Cells[1].Value = dr["ITEMID"].ToString();
                // The name column comes from finditemName, which gets the item id, outlet, order
                // number and the item's S_NO.
                dgrow.Cells[2].Value = finditemName(Convert.ToInt32(dr["ITEMID"]), dr["POSID"].ToString(), dr["Order_No"].ToString(), dr["S_NO"].ToString());
                // Column 3 is always left blank.
                dgrow.Cells[3].Value = "";
                dgrow.Cells[4].Value = dr["ITEM_QTY"].ToString();
                dgrow.Cells[5].Value = Convert.ToDouble(dr["ITEM_RATE"].ToString()).ToString("0.00");
                // The line amount is computed here, not read from the table: rate 120.5 times
                // quantity 3 shows as 361.50.
                dgrow.Cells[6].Value = (Convert.ToDouble(dr["ITEM_RATE"]) * Convert.ToDouble(dr["ITEM_QTY"])).ToString("0.00");
                dgrow.Cells[7].Value = dr["ITEM_REMARK"].ToString();
                grdundosettlement.Rows.Add(dgrow);
            }
        }

        /// <summary>
        /// Paints the tab page background as a vertical gradient, then draws a raised border.
        /// </summary>
        private void tabPage5_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Any exception while building the brush or filling is ignored, so the border below is
            // still drawn.
            try
            {
                // The rectangle is the form's client area, not the tab page's. An angle of 90
                // degrees runs the colours from the back colour at the top to the fore colour at
                // the bottom.
                using (System.Drawing.Drawing2D.LinearGradientBrush br = new System.Drawing.Drawing2D.LinearGradientBrush(
               this.ClientRectangle, global.objmain.Get_bakcolor(), global.objmain.Get_forcolor(),
                  90f))
                {
                    e.Graphics.FillRectangle(br, this.ClientRectangle);
                }
            }
            catch
            {
            }

            // Draws a 2-pixel Outset border in ControlDarkDark on all four sides of the tab page.
            ControlPaint.DrawBorder(e.Graphics, tabPage5.ClientRectangle, SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset);
        }

        /// <summary>
        /// Paints each data cell with a diagonal gradient from the grid colours.
        /// </summary>
        private void grdundosettlement_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Row index -1 is the column header row and column index -1 is the row header, so both
            // keep the grid's default painting.
            if (e.RowIndex >= 0 && e.ColumnIndex != -1)
            {
                // ForwardDiagonal runs the gradient from each cell's upper-left corner to its
                // lower-right corner.
                Brush gridbackcolor = new LinearGradientBrush(e.CellBounds, global.objmain.Get_grdbackcolor(), global.objmain.Get_grdforecolor(), LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(gridbackcolor, e.CellBounds);
                // The grid paints only the border and the foreground content, so the gradient
                // stays visible behind the text. Setting Handled stops the default painting from
                // covering it.
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Undoes the settlement of the chosen bill in this order: check outlet and bill, scan the
        /// bill's settlement types, open a transaction, refund card payments when there are any,
        /// run UNDOSETT, commit, then clear the tab.
        /// </summary>
        private void btnokundosettlement_Click(object sender, EventArgs e)
        {
            SqlTransaction trn = null;
            try
            {
                if (cboundosettlementpos.Text == "")
                {
                    MessageBox.Show("select Outlet", "Outlet");
                    return;
                }


                if (cboundosettleBill.Text == "")
                {
                    MessageBox.Show("Select Bill Number", "Bill Number");
                    return;
                }
                // Set to "Y" when the bill has at least one card ('P') settlement on the current
                // date. This flag decides whether card refunds run.
                string check_card = "";

                SqlCommand cmd11 = new SqlCommand();
                // Both dates are turned into year/month/day text and back, so the time of day is
                // dropped and only the calendar day picks live or history receipts.
                if (Convert.ToDateTime(dtpundosettlement.Value.ToString("yyyy/MM/dd")) == Convert.ToDateTime(global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd")))
                    cmd11.CommandText = "select b.SETT_TYP from POS_REC_TRN a,POS_SETTLEMENT_MST b where a.SETTID=b.ID and a.Bill_No=@billno and a.DT=@dt and a.POSID=@posid";
                else
                    cmd11.CommandText = "select b.SETT_TYP from POS_REC_TRN_HIS a,POS_SETTLEMENT_MST b where a.SETTID=b.ID and a.Bill_No=@billno and a.DT=@dt and a.POSID=@posid";
                cmd11.Parameters.AddWithValue("@billno", cboundosettleBill.Text);
                cmd11.Parameters.AddWithValue("@dt", dtpundosettlement.Value.ToString("yyyy/MM/dd"));
                cmd11.Parameters.AddWithValue("@posid", Convert.ToString(cboundosettlementpos.SelectedValue));
                cmd11.Connection = global.conn;
                // This reader is closed before BeginTransaction. A SqlConnection allows one open
                // reader at a time unless multiple active result sets are enabled.
                SqlDataReader dr11 = cmd11.ExecuteReader();
                // Every settlement row of the bill is examined. A card settlement ('P') can be
                // undone only on the current date; for an earlier date the method stops before
                // touching any card or bill.
                while (dr11.Read())
                {
                    if (dr11["SETT_TYP"].ToString() == "P")
                    {
                        if (Convert.ToDateTime(dtpundosettlement.Value.ToString("yyyy/MM/dd")) == Convert.ToDateTime(global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd")))
                            check_card = "Y";
                        else
                        {
                            MessageBox.Show("Can't Do this Operation", "Card Settlement");
                            dr11.Dispose();
                            cmd11.Dispose();
                            return;
                        }
                    }
                }
                dr11.Dispose();
                cmd11.Dispose();
                // Set to "Y" once any card's master row is found and refunded. If it is still
                // empty after the loop, the undo stops.
                string check_card1 = "";
                // The card refunds below and UNDOSETT run in one transaction, committed after
                // UNDOSETT succeeds. An exception part way through rolls back the balance updates
                // and deletes already done, and the catch shows the message.
                trn = global.conn.BeginTransaction();
                // This block runs only for current-date card settlements. Bills paid without a
                // card go straight to UNDOSETT.
                if (check_card == "Y")
                {
                    // POS_CARD_TRN has no outlet: only the cards among this outlet's receipts of
                    // the bill are taken, so another outlet's bill of the same number and date
                    // keeps its card payments. Card undo runs only on the current date, so the
                    // receipts are in the live POS_REC_TRN.
                    SqlDataAdapter sdaCard = new SqlDataAdapter("Select * from POS_CARD_TRN where TRN_REFNO=@billno and DT=@dt and C_No in (select CC_No from POS_REC_TRN where Bill_No=@billno and DT=@dt and POSID=@posid)", global.conn);
                    // Every command on global.conn is given trn. SqlClient refuses to run a
                    // command without it while the connection has a pending local transaction.
                    sdaCard.SelectCommand.Transaction = trn;
                    sdaCard.SelectCommand.Parameters.AddWithValue("@billno", cboundosettleBill.Text);
                    sdaCard.SelectCommand.Parameters.AddWithValue("@dt", dtpundosettlement.Value.ToString("yyyy/MM/dd"));
                    sdaCard.SelectCommand.Parameters.AddWithValue("@posid", Convert.ToString(cboundosettlementpos.SelectedValue));
                    DataSet ds = new DataSet();
                    sdaCard.Fill(ds, "tbl");
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The master row is picked by card number and by the session stored on the
                        // card transaction, so each session's balance is handled on its own.
                        SqlDataAdapter sdaMaster = new SqlDataAdapter("Select * from POS_CARD_Master where Card_No=@cardno and Session=@session", global.conn);
                        sdaMaster.SelectCommand.Transaction = trn;
                        sdaMaster.SelectCommand.Parameters.AddWithValue("@cardno", dr["C_No"].ToString());
                        sdaMaster.SelectCommand.Parameters.AddWithValue("@session", dr["Session"].ToString());
                        DataSet ds1 = new DataSet();
                        sdaMaster.Fill(ds1, "tbl");
                        foreach (DataRow dr1 in ds1.Tables[0].Rows)
                        {
                            check_card1 = "Y";
                            // The card payment goes back onto the balance: a balance of 500 with a
                            // Pay of 120 becomes 620. Every matching master row of that card and
                            // session is raised.
                            SqlCommand cmdBalance = new SqlCommand("update POS_Card_Master Set Balance=Balance + @pay where Card_No=@cardno and Session=@session", global.conn);
                            cmdBalance.Transaction = trn;
                            cmdBalance.Parameters.AddWithValue("@pay", Convert.ToDouble(dr["Pay"]));
                            cmdBalance.Parameters.AddWithValue("@cardno", dr["C_No"].ToString());
                            cmdBalance.Parameters.AddWithValue("@session", dr["Session"].ToString());
                            cmdBalance.ExecuteNonQuery();
                            cmdBalance.Dispose();
                            // The card row is deleted by card, session, its own Ref_No and its DT,
                            // with DT reformatted to year/month/day text.
                            SqlCommand cmdDelete = new SqlCommand("Delete From  POS_CARD_TRN  where C_No=@cardno and Session=@session and Ref_No=@refno and DT=@dt", global.conn);
                            cmdDelete.Transaction = trn;
                            cmdDelete.Parameters.AddWithValue("@cardno", dr["C_No"].ToString());
                            cmdDelete.Parameters.AddWithValue("@session", dr["Session"].ToString());
                            cmdDelete.Parameters.AddWithValue("@refno", dr["Ref_No"].ToString());
                            cmdDelete.Parameters.AddWithValue("@dt", Convert.ToDateTime(dr["DT"]).ToString("yyyy/MM/dd"));
                            cmdDelete.ExecuteNonQuery();
                            cmdDelete.Dispose();
                        }
                    }
                    // Card settlements were found but no master row matched. No balance was
                    // changed, the transaction is rolled back and UNDOSETT does not run.
                    if (check_card1 == "")
                    {
                        trn.Rollback();
                        MessageBox.Show("Card is Not Active", "Card");
                        return;
                    }
                }

                // UNDOSETT gets the user id, bill number, property id, outlet and the picker's
                // full DateTime. Unlike the queries above, the date is not turned into text here.
                SqlCommand cmd = new SqlCommand("UNDOSETT", global.conn);
                cmd.Transaction = trn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@uid", SqlDbType.NVarChar).Value = global.objmain.GetUID();
                cmd.Parameters.Add("@BillNo", SqlDbType.NVarChar).Value = cboundosettleBill.Text;
                cmd.Parameters.Add("@propertyid", SqlDbType.Int).Value = global.objmain.Get_PropertyId();
                cmd.Parameters.Add("@POS", SqlDbType.NVarChar).Value = cboundosettlementpos.SelectedValue;
                cmd.Parameters.Add("@dt", SqlDbType.DateTime).Value = dtpundosettlement.Value;
                cmd.ExecuteNonQuery();
                // One commit covers the card refunds and UNDOSETT together.
                trn.Commit();
                // The tab is cleared only after a successful commit, so a failed undo leaves the
                // chosen bill on screen.
                btnclearundosettlement_Click(this, new EventArgs());
            }
            catch (Exception ex)
            {
                // Every failure in this method ends here and is shown as a message, not rethrown.
                // An open transaction is rolled back first.
                if (trn != null && trn.Connection != null) trn.Rollback();
                MessageBox.Show(ex.Message.ToString(), "Error");
            }

        }

        #endregion

        #region Bill Settlement


        /// <summary>
        /// Opens a picker of status 'B' bills for the settlement tab, filtered by date and outlet,
        /// then loads the chosen bill through cboSettBillNo_SelectedIndexChanged.
        /// </summary>
        private void btnbillhepsett_Click(object sender, EventArgs e)
        {
            String posId = "";

            // With no outlet selected, posId stays empty and the filter matches only bills with an
            // empty POSID.
            if (cboSettPOS.SelectedValue != null)
                posId = cboSettPOS.SelectedValue.ToString();

            // The filter reaches Help_OneColum as text, with the date in the same year/month/day
            // form as the queries.
            cboSettBillNo.Text = global.objmain.Help_OneColum("POS_Bill_Trn_Data", "Bill_No", "Bill Number", "Bill Help", 100, 100, "DT='" + dtpSettDate.Value.ToString("yyyy/MM/dd") + "' and POSID='" + posId + "' and sts='B'");
            cboSettBillNo_SelectedIndexChanged(this, new EventArgs());
        }

        #endregion

        #region Bill Update

        /// <summary>
        /// This handler has no body, so pressing F1 in cbobillnoupdate does nothing.
        /// </summary>
        private void btnbillhelpupdate_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region Cancel Bill
        /// <summary>
        /// Opens a picker of status 'B' bills for the cancel tab. It needs typed outlet text and a
        /// selected outlet value; without a selected value it does nothing and shows no message.
        /// </summary>
        private void btnbillhelpcancel_Click(object sender, EventArgs e)
        {
            if (cboCancelPos.Text == "")
            {
                MessageBox.Show("Select Outlet", "Outlet");
            }
            else
            {
                if (cboCancelPos.SelectedValue != null)
                {
                    cboCancelBillNo.Text = global.objmain.Help_OneColum("POS_Bill_Trn_DATA", "Bill_No", "Bill Number", "Bill Help", 100, 100, "DT='" + dtpCancelDate.Value.ToString("yyyy/MM/dd") + "' and POSID='" + cboCancelPos.SelectedValue.ToString() + "' and sts='B'");
                    // Loads the chosen bill into the cancel tab.
                    cboCancelBillNo_SelectedIndexChanged(this, new EventArgs());
                }
            }

        }
        #endregion


        private void cboupdatepos_Leave(object sender, EventArgs e)
        {

        }

        private void cbobillnoupdate_Leave(object sender, EventArgs e)
        {

        }

        private void cboupdatesett_Leave(object sender, EventArgs e)
        {

        }

        private void cbosettUpdate_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Resets the highlight. Text that matches no list item (SelectedIndex -1) is rejected with
        /// a message and cleared; empty text is accepted.
        /// </summary>
        private void cboposundo_Leave(object sender, EventArgs e)
        {
            cboposundo.BackColor = Color.White;
            if (cboposundo.Text != "")
            {
                if (cboposundo.SelectedIndex == -1)
                {
                    MessageBox.Show("Incorrect POS", "Wrong Input");
                    cboposundo.Text = "";
                }
            }
        }

        /// <summary>
        /// Same rule for the undo bill number: typed text that matches no list entry is cleared.
        /// </summary>
        private void cbobillnoundo_Leave(object sender, EventArgs e)
        {
            cbobillnoundo.BackColor = Color.White;
            if (cbobillnoundo.Text != "")
            {
                if (cbobillnoundo.SelectedIndex == -1)
                {
                    MessageBox.Show("Incorrect Bill Number", "Wrong Input");
                    cbobillnoundo.Text = "";
                }
            }

        }

        /// <summary>
        /// Same rule for the undo-settlement outlet, so cboundosettleBill_SelectedIndexChanged and
        /// the OK button see either an outlet from the list or empty text.
        /// </summary>
        private void cboundosettlementpos_Leave(object sender, EventArgs e)
        {
            cboundosettlementpos.BackColor = Color.White;
            if (cboundosettlementpos.Text != "")
            {
                if (cboundosettlementpos.SelectedIndex == -1)
                {
                    MessageBox.Show("Incorrect POS", "Wrong Input");
                    cboundosettlementpos.Text = "";
                }
            }
        }

        /// <summary>
        /// Same rule for the undo-settlement bill number.
        /// </summary>
        private void cboundosettleBill_Leave(object sender, EventArgs e)
        {
            cboundosettleBill.BackColor = Color.White;
            if (cboundosettleBill.Text != "")
            {
                if (cboundosettleBill.SelectedIndex == -1)
                {
                    MessageBox.Show("Incorrect Bill Number", "Wrong Input");
                    cboundosettleBill.Text = "";
                }
            }
        }

        /// <summary>
        /// Escape asks for confirmation before closing the form. The form's KeyPress sees keys
        /// typed in a child control only when KeyPreview is on.
        /// </summary>
        private void frmBillSettlement_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                DialogResult dr = MessageBox.Show("Sure to Exit", "Exit", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                    Close();
            }
        }

        /// <summary>
        /// F1 calls the update bill picker handler. Enter is suppressed, so the combo box never
        /// receives it.
        /// </summary>
        private void cbobillnoupdate_KeyDown(object sender, KeyEventArgs e)
        {


            if (e.KeyCode == Keys.F1)
                btnbillhelpupdate_Click(this, new EventArgs());
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// F1 opens the cancel bill picker. Enter is suppressed, as in the other bill boxes.
        /// </summary>
        private void cboCancelBillNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                btnbillhelpcancel_Click(this, new EventArgs());
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Needs outlet text. Without it, the handler shows a message and opens no picker.
        /// </summary>
        private void btnundobillhelp_Click(object sender, EventArgs e)
        {
            if (cboposundo.Text == "")
            {
                MessageBox.Show("Select POS", "POS");
            }
            else
            {
                // Lists status 'C' bills of the undo date.
                cbobillnoundo.Text = global.objmain.Help_OneColum("POS_Bill_Trn_DATA", "Bill_No", "Bill Number", "Bill Help", 100, 100, "DT='" + dtpundo.Value.ToString("yyyy/MM/dd") + "' and POSID='" + cboposundo.SelectedValue.ToString() + "' and sts='C'");
                // Loads the chosen bill into the undo tab.
                cbobillnoundo_SelectedIndexChanged(this, new EventArgs());
            }
        }
        private void cbobillnoundo_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.F1)
                btnundobillhelp_Click(this, new EventArgs());
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Lists status 'P' bills of the undo-settlement date and outlet, then loads the chosen
        /// bill's details.
        /// </summary>
        private void btnbillhelpundosettlement_Click(object sender, EventArgs e)
        {
            if (cboundosettlementpos.Text == "")
            {
                MessageBox.Show("Select POS", "POS");
            }
            else
            {
                cboundosettleBill.Text = global.objmain.Help_OneColum("POS_Bill_Trn_DATA", "Bill_No", "Bill Number", "Bill Help", 100, 100, "DT='" + dtpundosettlement.Value.ToString("yyyy/MM/dd") + "' and POSID='" + cboundosettlementpos.SelectedValue.ToString() + "' and sts='P'");
                cboundosettleBill_SelectedIndexChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// F1 opens the undo-settlement bill picker. Enter is suppressed.
        /// </summary>
        private void cboundosettleBill_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.F1)
                btnbillhelpundosettlement_Click(this, new EventArgs());
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
            }
        }


        private void txtSettAmt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, control keys such as Backspace, and '.' get through. The next check
            // rejects a second '.'. Typing 1, 2, ., 5, . leaves "12.5".
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }

            // only allow one decimal point
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }


        private void txtTipAmt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same decimal-only key filter for the tip amount.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }

            // only allow one decimal point
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        private void txtsettupdate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same decimal-only key filter for the settlement amount on the update tab.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
            // only allow one decimal point
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }
        private void txttipupdate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same decimal-only key filter for the tip amount on the update tab.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
            // only allow one decimal point
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Changing the outlet empties the bill number list. Any exception from clearing is
        /// ignored.
        /// </summary>
        private void cboSettPOS_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {                
                cboSettBillNo.Items.Clear();
            }
            catch { }
        }

        #region Color
        /// <summary>
        /// Each button's Enter handler passes that button to ColorButtonfocus. The matching Leave
        /// handlers below call ColorButton with no argument.
        /// </summary>
        private void btnOK_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnOK);
        }

        private void btnClearSettlement_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnClearSettlement);
        }

        private void btnclose_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnclose);
        }

        /// <summary>
        /// The update tab's three Enter handlers have no body, but their Leave handlers still call
        /// ColorButton.
        /// </summary>
        private void btnsettupdateok_Enter(object sender, EventArgs e)
        {

        }

        private void btnsettupdateclear_Enter(object sender, EventArgs e)
        {

        }

        private void btnupdateclose_Enter(object sender, EventArgs e)
        {

        }

        private void btnokCancel_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnokCancel);
        }

        private void btnclearcancel_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnclearcancel);
        }

        private void btncloseCancel_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btncloseCancel);
        }

        private void btnokundocancel_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnokundocancel);
        }

        private void btnclearunocancel_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnclearunocancel);
        }

        private void btncloseundocancel_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btncloseundocancel);
        }

        private void btnokundosettlement_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnokundosettlement);
        }

        private void btnclearundosettlement_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnclearundosettlement);
        }

        private void btnundosettclose_Enter(object sender, EventArgs e)
        {
            ColorButtonfocus(btnundosettclose);
        }

        private void btnOK_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnClearSettlement_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnclose_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnsettupdateok_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnsettupdateclear_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnupdateclose_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnokCancel_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnclearcancel_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btncloseCancel_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnokundocancel_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnclearunocancel_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btncloseundocancel_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnokundosettlement_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnclearundosettlement_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }

        private void btnundosettclose_Leave(object sender, EventArgs e)
        {
            ColorButton();
        }
        #endregion

        /// <summary>
        /// Enter in the reason box moves focus to the cancel OK button without pressing it, and the
        /// key itself is suppressed.
        /// </summary>
        private void txtReason_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                btnokCancel.Focus();
            }
        }

        /// <summary>
        /// Same per-cell diagonal gradient painting as grdundosettlement, for this grid.
        /// </summary>
        private void grdundocanbills_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex != -1)
            {
                Brush gridbackcolor = new LinearGradientBrush(e.CellBounds, global.objmain.Get_grdbackcolor(), global.objmain.Get_grdforecolor(), LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(gridbackcolor, e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same per-cell diagonal gradient painting, for the settlement bills grid.
        /// </summary>
        private void grdsettbills_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex != -1)
            {
                Brush gridbackcolor = new LinearGradientBrush(e.CellBounds, global.objmain.Get_grdbackcolor(), global.objmain.Get_grdforecolor(), LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(gridbackcolor, e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        private void tabPage5_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// A new settlement date refills the outlet list through fillsettPos.
        /// </summary>
        private void dtpSettDate_ValueChanged(object sender, EventArgs e)
        {
            fillsettPos();
        }

        private void txtccNo_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Returns true when POS_CARD_Block holds at least one row with this card number. A null
        /// argument is bound as an empty string, not as a database null.
        /// </summary>
        private bool checkBlockCard(string CardNo)
        {
            bool _status = false;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "select * from POS_CARD_Block where card_No=@cardno";
            cmd.Parameters.AddWithValue("@cardno", CardNo ?? "");
            cmd.Connection = global.conn;
            // Only the first row matters, since its presence alone makes the result true.
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                _status = true;
            }
            dr.Dispose();
            cmd.Dispose();

            return _status;
        }

        private void txtccNo_Leave(object sender, EventArgs e)
        {
            try
            {
                txtccNo.BackColor = Color.White;
                // Card details load only when settmode is "P" and a card number was typed. Other
                // settlement modes leave the fields alone.
                if (settmode == "P")
                {
                    if (txtccNo.Text != "")
                    {
                        // A blocked card is cleared and the lookup stops, so balance, session and
                        // guest are not filled.
                        if (checkBlockCard(txtccNo.Text))
                        {
                            MessageBox.Show("Card is Blocked", "Blocked Card");
                            txtccNo.Text = "";
                            return;
                        }
                        // The master is searched by card number alone, across all sessions. If
                        // several rows match, the last row's balance, session and guest stay on
                        // screen.
                        SqlDataAdapter sda = new SqlDataAdapter("Select * from POS_Card_Master where Card_No=@cardno", global.conn);
                        sda.SelectCommand.Parameters.AddWithValue("@cardno", txtccNo.Text);
                        DataSet ds = new DataSet();
                        sda.Fill(ds);
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            lblBalance.Text = Convert.ToDouble(dr["Balance"]).ToString("0.00");
                            // Stores the card's session in the form field session.
                            session = dr["Session"].ToString();
                            // The card's Guest value is a POS_Guest ID, shown in txtcode and used
                            // for the name lookup below.
                            txtcode.Text = dr["Guest"].ToString();
                            SqlCommand sql = new SqlCommand();
                            sql.CommandText = "select * from POS_Guest where ID=@guestid";
                            sql.Parameters.AddWithValue("@guestid", txtcode.Text);
                            sql.Connection = global.conn;
                            SqlDataReader check = sql.ExecuteReader();
                            // The card's guest name comes from POS_Guest.
                            if (check.Read())
                            {
                                txtDescription.Text = check["GuestName"].ToString();
                            }

                            check.Dispose();
                            sql.Dispose();



                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup is shown as a message, and the fields already filled
                // stay as they are.
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }

        private void txtupdtcc_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Focused input boxes get the pale highlight colour (238, 248, 194), and their Leave
        /// handlers set them back to white.
        /// </summary>
        private void txtSettAmt_Enter(object sender, EventArgs e)
        {
            txtSettAmt.BackColor = Color.FromArgb(238, 248, 194);
        }

        private void txtSettAmt_Leave(object sender, EventArgs e)
        {
            txtSettAmt.BackColor = Color.White;
        }

        /// <summary>
        /// Both settlement mode combo boxes are highlighted when they get focus.
        /// </summary>
        private void cboSettMode_Enter(object sender, EventArgs e)
        {
            cboSettMode.BackColor = Color.FromArgb(238, 248, 194);
        }

        private void txtSettRemark_Enter(object sender, EventArgs e)
        {
            txtSettRemark.BackColor = Color.FromArgb(238, 248, 194);
        }

        private void txtSettRemark_Leave(object sender, EventArgs e)
        {
            txtSettRemark.BackColor = Color.White;
        }

        private void txtccNo_Enter(object sender, EventArgs e)
        {
            txtccNo.BackColor = Color.FromArgb(238, 248, 194);
        }

        private void txtTipAmt_Enter(object sender, EventArgs e)
        {
            txtTipAmt.BackColor = Color.FromArgb(238, 248, 194);
        }

        private void txtTipAmt_Leave(object sender, EventArgs e)
        {
            txtTipAmt.BackColor = Color.White;
        }

        private void cboSettModeTip_Enter(object sender, EventArgs e)
        {
            cboSettModeTip.BackColor = Color.FromArgb(238, 248, 194);
        }

        private void txtRemarkTip_Enter(object sender, EventArgs e)
        {
            txtRemarkTip.BackColor = Color.FromArgb(238, 248, 194);
        }

        private void txtRemarkTip_Leave(object sender, EventArgs e)
        {
            txtRemarkTip.BackColor = Color.White;
        }

        private void txtCCNoTip_Enter(object sender, EventArgs e)
        {
            txtCCNoTip.BackColor = Color.FromArgb(238, 248, 194);
        }

        private void txtCCNoTip_Leave(object sender, EventArgs e)
        {
            txtCCNoTip.BackColor = Color.White;
        }
        #region Update Bill 
        /// <summary>
        /// The update tab's Enter and Leave handlers have no body.
        /// </summary>
        private void cboupdatepos_Enter(object sender, EventArgs e)
        {

        }

        private void txtsettupdate_Enter(object sender, EventArgs e)
        {

        }

        private void txtsettupdate_Leave(object sender, EventArgs e)
        {

        }

        private void cboupdatesett_Enter(object sender, EventArgs e)
        {

        }
        #endregion

    }
}
