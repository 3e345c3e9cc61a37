/*
 * Handles two tabs of the bill settlement form: settling a bill and cancelling a bill or making it
 * complimentary. Each lookup chooses between the current tables (POS_BILL_TRN, POS_ORDER_TRN,
 * POS_ITEM_TRN, POS_REC_Trn) and their _HIS copies by testing whether the picked date equals
 * Get_SYSDATE(). Settlement checks the fields according to settmode, builds one or two rows in the
 * table from global.Settlement(), passes them to the stored procedure OSSETTN, then reloads the
 * receipt grid and clears the tab. Cancellation can first ask for a one-time code sent through
 * global helpers, then calls BillComplimentary or BillCancellation, and StockOperationCancel when
 * global.StockOnline is set. Every command uses the shared global.conn, which must already be open
 * for ExecuteReader and ExecuteNonQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace Restaurant
{
    public partial class frmBillSettlement : Form
    {
        #region Properties
        /// <summary>
        /// Reloads the settlement bill list each time the combo gets focus, listing only bills with
        /// STS 'B' for the chosen outlet and date in Bill_No order. Any failure, such as a query
        /// error, is swallowed by the empty catch blocks, and the combo keeps whatever list it had
        /// before.
        /// </summary>
        private void cboSettBillNo_Enter(object sender, EventArgs e)
        {

            try
            {
                // Light highlight marking the focused combo.
                cboSettBillNo.BackColor = Color.FromArgb(238, 248, 194);
                DataTable dtrec = new DataTable();
                SqlDataAdapter aprec;
                // Only when the picked date equals Get_SYSDATE() under == is POS_BILL_TRN read;
                // every other date reads POS_BILL_TRN_HIS. The date goes to the server as a
                // "yyyy/MM/dd" string, so the match relies on the server converting that text for
                // the dt comparison.
                if (global.objmain.Get_SYSDATE() == dtpSettDate.Value)
                {
                    try
                    {
                        // With no outlet selected, nothing is queried and the old list stays.
                        if (cboSettPOS.SelectedValue != null)
                        {
                            aprec = new SqlDataAdapter("Select Bill_No from POS_BILL_TRN where STS='B' and dt=@dt and POSID=@posid order by Bill_No", global.conn);
                            aprec.SelectCommand.Parameters.AddWithValue("@dt", dtpSettDate.Value.ToString("yyyy/MM/dd"));
                            aprec.SelectCommand.Parameters.AddWithValue("@posid", cboSettPOS.SelectedValue.ToString());
                            aprec.Fill(dtrec);
                            cboSettBillNo.DisplayMember = "Bill_No";
                            cboSettBillNo.ValueMember = "Bill_No";
                            // DisplayMember and ValueMember are set before DataSource so that the
                            // binding uses the Bill_No column from the start. Binding a non-empty
                            // table normally makes the first bill current, and this branch leaves
                            // that selection in place, while the history branch below clears it.
                            cboSettBillNo.DataSource = dtrec;
                        }
                    }
                    catch { }
                }
                else
                {
                    if (cboSettPOS.SelectedValue != null)
                    {
                        try
                        {
                            if (cboSettPOS.SelectedValue != null)
                            {
                                aprec = new SqlDataAdapter("Select Bill_No from POS_BILL_TRN_HIS where STS='B' and dt=@dt  and POSID=@posid order by Bill_No", global.conn);
                                aprec.SelectCommand.Parameters.AddWithValue("@dt", dtpSettDate.Value.ToString("yyyy/MM/dd"));
                                aprec.SelectCommand.Parameters.AddWithValue("@posid", cboSettPOS.SelectedValue.ToString());
                                aprec.Fill(dtrec);
                                cboSettBillNo.DisplayMember = "Bill_No";
                                cboSettBillNo.ValueMember = "Bill_No";
                                cboSettBillNo.DataSource = dtrec;
                                // The history list starts with nothing selected, so no bill is
                                // picked until the user chooses one.
                                cboSettBillNo.SelectedIndex = -1;
                            }
                        }
                        catch { }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves focus to the next control in tab order when Return is pressed. GetNextControl
        /// returns null past the last control, and focus then stays where it is.
        /// </summary>
        private void frmBillSettlement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Control nextCtrl = this.GetNextControl(this.ActiveControl, true);
                if (nextCtrl != null)
                    nextCtrl.Focus();
            }
        }

        /// <summary>
        /// Same reload as cboSettBillNo_Enter, for the cancel tab. There is no null check on
        /// cboCancelPos.SelectedValue, so with no outlet the ToString call throws and the empty
        /// catch leaves the list unchanged. Neither branch resets SelectedIndex.
        /// </summary>
        private void cboCancelBillNo_Enter(object sender, EventArgs e)
        {
            try
            {
                cboCancelBillNo.BackColor = Color.FromArgb(238, 248, 194);
                DataTable dtrec = new DataTable();
                SqlDataAdapter aprec;
                if (global.objmain.Get_SYSDATE() == dtpCancelDate.Value)
                {
                    aprec = new SqlDataAdapter("Select Bill_No from POS_BILL_TRN where STS='B' and dt=@dt and POSID=@posid order by Bill_No", global.conn);
                    aprec.SelectCommand.Parameters.AddWithValue("@dt", dtpCancelDate.Value.ToString("yyyy/MM/dd"));
                    aprec.SelectCommand.Parameters.AddWithValue("@posid", cboCancelPos.SelectedValue.ToString());
                    aprec.Fill(dtrec);
                    cboCancelBillNo.DisplayMember = "Bill_No";
                    cboCancelBillNo.ValueMember = "Bill_No";
                    cboCancelBillNo.DataSource = dtrec;
                }
                else
                {
                    aprec = new SqlDataAdapter("Select Bill_No from POS_BILL_TRN_HIS where STS='B' and dt=@dt  and POSID=@posid  order by Bill_No", global.conn);
                    aprec.SelectCommand.Parameters.AddWithValue("@dt", dtpCancelDate.Value.ToString("yyyy/MM/dd"));
                    aprec.SelectCommand.Parameters.AddWithValue("@posid", cboCancelPos.SelectedValue.ToString());
                    aprec.Fill(dtrec);
                    cboCancelBillNo.DisplayMember = "Bill_No";
                    cboCancelBillNo.ValueMember = "Bill_No";
                    cboCancelBillNo.DataSource = dtrec;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the cancel tab for the chosen bill in three steps. First it reads the total, time
        /// and user from the bill table. Then it reads the table and covers from the order table.
        /// Last it loads the item lines, joined bill to order to item, into grdcancel. Each step
        /// picks the current or _HIS table with the same date test. There is no try/catch here, so
        /// a query or conversion error propagates out of the event.
        /// </summary>
        private void cboCancelBillNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            SqlCommand cmd = new SqlCommand();
            // A blank outlet shows a message and leaves every field as it was.
            if (cboCancelPos.Text == "")
            {
                MessageBox.Show("Select POS", "POS");
                return;
            }
            if (global.objmain.Get_SYSDATE() == dtpCancelDate.Value)
            {
                cmd.CommandText = "select * from POS_BILL_TRN where posid=@posid and Bill_No=@billno and dt=@dt";
                cmd.Connection = global.conn;
            }
            else
            {
                cmd.CommandText = "select * from POS_BILL_TRN_HIS where posid=@posid and Bill_No=@billno and dt=@dt";
                cmd.Connection = global.conn;
            }
            // The ?. and ?? "" turn a null SelectedValue into an empty outlet id, so the query
            // finds no bill. The grid query further down calls SelectedValue.ToString() directly.
            cmd.Parameters.AddWithValue("@posid", cboCancelPos.SelectedValue?.ToString() ?? "");
            cmd.Parameters.AddWithValue("@billno", cboCancelBillNo.Text);
            cmd.Parameters.AddWithValue("@dt", dtpCancelDate.Value.ToString("yyyy/MM/dd"));
            // A connection without multiple active result sets allows only one open reader, so
            // each reader is disposed before the next ExecuteReader on global.conn.
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                // Total is shown with two decimals, so 1234.5 becomes "1234.50". Time is parsed
                // from its string form and shown as 24-hour time, for example "14:05:09".
                txtBillAmountCancel.Text = (Convert.ToDouble(dr["Total"])).ToString("0.00");
                txtTimeCancel.Text = (Convert.ToDateTime(dr["Time"].ToString()).ToString("HH:mm:ss"));
                txtUidcancel.Text = dr["UID"].ToString();
                dr.Dispose();
                cmd.Dispose();
                // The parameters are cleared and added again because the order query uses the same
                // names under a new command text.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@billno", cboCancelBillNo.Text);
                cmd.Parameters.AddWithValue("@dt", dtpCancelDate.Value.ToString("yyyy/MM/dd"));
                cmd.Parameters.AddWithValue("@posid", cboCancelPos.SelectedValue?.ToString() ?? "");
                if (global.objmain.Get_SYSDATE() == dtpCancelDate.Value)
                {
                    // Only the first order row read supplies table and covers, so a bill spanning
                    // several orders shows the values of whichever row comes first.
                    cmd.CommandText = "Select Tbl,Pax from POS_ORDER_TRN where Bill_No=@billno and dt=@dt and posid=@posid";
                    cmd.Connection = global.conn;
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        txtTableCancel.Text = dr["Tbl"].ToString();
                        txtCoversCancel.Text = dr["Pax"].ToString();
                    }
                    dr.Dispose();
                    cmd.Dispose();
                }
                else
                {
                    cmd.CommandText = "Select Tbl,Pax from POS_ORDER_TRN_HIS where Bill_No=@billno and dt=@dt and posid=@posid";
                    cmd.Connection = global.conn;
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        txtTableCancel.Text = dr["Tbl"].ToString();
                        txtCoversCancel.Text = dr["Pax"].ToString();
                    }
                    dr.Dispose();
                    cmd.Dispose();
                }
            }
            // When no bill header matched, the first reader is still open at this point, and this
            // call closes it before the grid query runs.
            dr.Dispose();
            cmd.Dispose();
            SqlDataAdapter dacan;
            // Bill joins order on bill number, outlet and date, and order joins item on order
            // number, outlet and date. This gives one row for each item line across all orders of
            // the bill.
            if (global.objmain.Get_SYSDATE() == dtpCancelDate.Value)
                dacan = new SqlDataAdapter("select * from POS_Bill_Trn a,POS_ORDER_TRN b , POS_ITEM_TRN c where a.Bill_No=b.Bill_No and a.posid=b.posid and a.DT=b.DT and b.ORDER_No=c.ORDER_NO and b.posid=c.posid and b.DT=c.DT and a.Bill_No=@billno and a.posid=@posid and a.dt=@dt", global.conn);
            else
                dacan = new SqlDataAdapter("select * from POS_Bill_Trn_His a,POS_ORDER_TRN_His b , POS_ITEM_TRN_His c where a.Bill_No=b.Bill_No and a.posid=b.posid and a.DT=b.DT and b.ORDER_No=c.ORDER_NO and b.posid=c.posid and b.DT=c.DT and a.Bill_No=@billno and a.posid=@posid and a.dt=@dt", global.conn);
            dacan.SelectCommand.Parameters.AddWithValue("@billno", cboCancelBillNo.Text);
            dacan.SelectCommand.Parameters.AddWithValue("@posid", cboCancelPos.SelectedValue.ToString());
            dacan.SelectCommand.Parameters.AddWithValue("@dt", dtpCancelDate.Value.ToString("yyyy/MM/dd"));
            DataSet dscan = new DataSet();
            dacan.Fill(dscan);
            int i = 1;
            grdcancel.Rows.Clear();
            foreach (DataRow dr1 in dscan.Tables[0].Rows)
            {
                // Each new row is a clone of row 0, which copies the grid's column layout. A row 0
                // has to exist after Rows.Clear, and it does when the grid keeps its new-row
                // placeholder.
                DataGridViewRow row = (DataGridViewRow)grdcancel.Rows[0].Clone();
                row.Cells[0].Value = i;
                row.Cells[1].Value = dr1["ITEMid"].ToString();
                // The item name comes from finditemName, given the item id, outlet, order number
                // and S_NO of that line.
                row.Cells[2].Value = finditemName(Convert.ToInt32(dr1["ITEMID"]), dr1["POSID"].ToString(), dr1["Order_No"].ToString(), dr1["S_NO"].ToString());
                row.Cells[3].Value = "";
                row.Cells[4].Value = dr1["ITEM_QTY"].ToString();
                row.Cells[5].Value = Convert.ToDouble(dr1["ITEM_RATE"].ToString()).ToString("0.00");
                // The line amount is rate times quantity. For example, rate 120 and quantity 3
                // give "360.00".
                row.Cells[6].Value = ((Convert.ToDouble(dr1["ITEM_RATE"])) * (Convert.ToDouble(dr1["ITEM_QTY"]))).ToString("0.00");
                row.Cells[7].Value = dr1["ITEM_REMARK"].ToString();
                grdcancel.Rows.Add(row);
            }
        }

        /// <summary>
        /// Return moves to the settlement amount and suppresses the keypress. F1 opens the bill
        /// help through btnbillhepsett_Click.
        /// </summary>
        private void cboSettBillNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtSettAmt.Focus();
                e.SuppressKeyPress = true;
            }
            if (e.KeyCode == Keys.F1)
                btnbillhepsett_Click(this, new EventArgs());
        }

        /// <summary>
        /// Return picks the next field from what is visible. The room number comes first when
        /// panelroom shows. Otherwise it is the tip amount when groupBox2 shows, and the OK button
        /// when neither does.
        /// </summary>
        private void txtccNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (panelroom.Visible)
                {
                    txtroomNo.Focus();
                }
                else
                {
                    if (groupBox2.Visible)
                        txtTipAmt.Focus();
                    else
                        btnOK.Focus();
                }
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Return on the tip card number jumps straight to OK.
        /// </summary>
        private void txtCCNoTip_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOK.Focus();
                e.SuppressKeyPress = true;
            }
        }
        #endregion
        #region Clearings

        /// <summary>
        /// Resets the settlement tab. btnOK_Click also calls it after a successful settlement. The
        /// outlet text is only refilled, not cleared, and only when Get_POSCOUNT() is 1. With
        /// several outlets, cboSettPOS keeps the outlet already chosen.
        /// </summary>
        private void btnClearSettlement_Click(object sender, EventArgs e)
        {
            panel1.Visible = false;
            lblBalance.Text = "";
            txtcode.Text = "";
            txtDescription.Text = "";
            cboSettBillNo.Text = "";
            global.ClearCombo(cboSettMode, cboSettModeTip);
            txtSettAmt.Text = "";
            txtSettBalAmt.Text = "";
            txtccNo.Text = "";
            txtSettRemark.Text = "";
            txtTipAmt.Text = "";
            txtCCNoTip.Text = "";
            txtRemarkTip.Text = "";
            txtSettTable.Text = "";
            txtSettTime.Text = "";
            txtSettUid.Text = "";
            if (global.objmain.Get_POSCOUNT() == 1)
                cboSettPOS.Text = global.objmain.Get_strPosName();
            cboSettBillNo.Focus();
            // Focusing the bill box runs its Enter handler, which rebinds the list and can select
            // a bill, so the selection is cleared again afterwards.
            cboSettBillNo.SelectedIndex = -1;
        }

        /// <summary>
        /// Resets the cancel tab. global.ClearCombo clears the outlet, and it is refilled with the
        /// sole outlet name when Get_POSCOUNT() is 1. txtBillAmountCancel is not cleared here.
        /// </summary>
        private void btnclearcancel_Click(object sender, EventArgs e)
        {
            cboCancelBillNo.Text = "";
            global.ClearCombo(cboCancelPos);
            txtTableCancel.Text = "";
            txtTimeCancel.Text = "";
            txtReason.Text = "";
            txtCoversCancel.Text = "";
            txtUidcancel.Text = "";
            if (global.objmain.Get_POSCOUNT() == 1)
                cboCancelPos.Text = global.objmain.Get_strPosName();
            grdcancel.Rows.Clear();
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();

                if (txtSettAmt.Text == "")
                    txtSettAmt.Text = "0";
                if (txtSettBalAmt.Text == "")
                    txtSettBalAmt.Text = "0";

                if (cboSettBillNo.Text == "")
                {
                    MessageBox.Show("Select Bill Number", "Bill Number");
                    cboSettBillNo.Focus();
                    return;
                }
                // The amount may equal the balance but not exceed it. Amount 500 against balance
                // 450 stops here, while 450 against 450 passes.
                if (Convert.ToDouble(txtSettAmt.Text) > Convert.ToDouble(txtSettBalAmt.Text))
                {
                    MessageBox.Show("Settlement Amount Can't be Greater Than Balance Amount", "Amount");
                    return;
                }
                // settmode selects the extra checks. Mode P needs a card number and a card balance
                // in lblBalance at least equal to the amount. A blank balance counts as 0, so any
                // positive amount fails, for example a balance of 0 against 200.
                if (settmode == "P")
                {
                    if (txtccNo.Text == "")
                    {
                        MessageBox.Show("Enter Card Number", "Card Number");
                        txtccNo.Focus();
                        return;
                    }
                    if (lblBalance.Text == "")
                        lblBalance.Text = "0";
                    if (Convert.ToDouble(lblBalance.Text) < Convert.ToDouble(txtSettAmt.Text))
                    {
                        MessageBox.Show("Insufficient Card Balance", "Insufficient Card Balance");
                        return;
                    }
                }
                // Modes A and B both require txtcode and differ only in the message shown.
                if(settmode=="A")
                {
                    if (txtcode.Text == "")
                    {
                        MessageBox.Show("Select Guest/Buyer Code", "Guest/Buyer Code");
                        txtcode.Focus();
                        return;
                    }
                }
                if (settmode == "B")
                {
                    if (txtcode.Text == "")
                    {
                        MessageBox.Show("Select Company Code", "Company Code");
                        txtcode.Focus();
                        return;
                    }
                }
                // Mode S needs a room number and a non-empty lblRoomGuest.
                if (settmode == "S")
                {
                    if (txtroomNo.Text == "")
                    {
                        MessageBox.Show("Room No. Can't be Blank", "Room No.");
                        txtroomNo.Focus();
                        return;
                    }
                    if (lblRoomGuest.Text == "")
                    {
                        MessageBox.Show("Guest Name Can't be Blank", "Guest Name");
                        return;
                    }
                }
               
                // A blank tip counts as zero, so a settlement with only an amount produces one
                // row.
                if (txtTipAmt.Text == "")
                {
                    txtTipAmt.Text = "0";
                }
                if (cboSettPOS.Text == "")
                {
                    MessageBox.Show("Settlement Outlet Can't be Blank", "POS");
                    cboSettPOS.Focus();
                    return;
                }
                if (cboSettBillNo.Text == "")
                {
                    MessageBox.Show("Bill No Can't be Blank", "Bill No");
                    cboSettBillNo.Focus();
                    return;
                }
                // A zero amount skips the mode check, which allows a tip-only settlement. If the
                // amount and tip are both zero, OSSETTN is still called, with an empty table.
                if (Convert.ToDouble(txtSettAmt.Text) != 0)
                {
                    if (cboSettMode.Text == "")
                    {
                        MessageBox.Show("Settlement Mode Can't be Blank", "Settlement Mode");
                        cboSettMode.Focus();
                        return;
                    }
                }
                if (Convert.ToDouble(txtTipAmt.Text) != 0)
                {
                    if (cboSettModeTip.Text == "")
                    {
                        MessageBox.Show("Tip Settlement Mode Can't be Blank", "Settlement Mode");
                        cboSettModeTip.Focus();
                        return;
                    }
                }

                // The table from global.Settlement() is sent as @tmpsett. AddWithValue with a
                // DataTable maps it to a table-valued (Structured) parameter.
                DataTable tmpsett = global.Settlement();
                if (Convert.ToDouble(txtSettAmt.Text) != 0)
                {
                    DataRow rec = tmpsett.NewRow();
                    rec["Bill_No"] = cboSettBillNo.Text;
                    rec["Tender"] = Convert.ToDouble(txtSettAmt.Text);
                    // SETT_Code takes the combo's bound SelectedValue, not its displayed text.
                    rec["SETT_Code"] = cboSettMode.SelectedValue;
                    rec["Card_No"] = txtccNo.Text;
                    rec["Remark"] = txtSettRemark.Text;
                    rec["Type"] = "B";
                    rec["BillAmt"] = Convert.ToDouble(txtSettAmt.Text);
                    // GuestID is filled only when a code was entered; otherwise that column is
                    // left unset.
                    if (txtcode.Text != "")
                        rec["GuestID"] = txtcode.Text;
                    tmpsett.Rows.Add(rec);
                }
                // The tip row carries its own card number and remark, and no GuestID. BillAmt is
                // the settlement amount, not the tip. For example, amount 450 and tip 50 give a B
                // row with Tender 450 and a T row with Tender 50, both with BillAmt 450.
                if (Convert.ToDouble(txtTipAmt.Text) != 0)
                {
                    DataRow rec1 = tmpsett.NewRow();
                    rec1["Bill_No"] = cboSettBillNo.Text;
                    rec1["Tender"] = Convert.ToDouble(txtTipAmt.Text);
                    rec1["SETT_Code"] = cboSettModeTip.SelectedValue;
                    rec1["Card_No"] = txtCCNoTip.Text;
                    rec1["Remark"] = txtRemarkTip.Text;
                    rec1["Type"] = "T";
                    rec1["BillAmt"] = Convert.ToDouble(txtSettAmt.Text);
                    tmpsett.Rows.Add(rec1);
                }

                // OSSETTN receives the user, a fixed "G" flag, the room text (empty unless
                // entered), the property id, outlet, date, IP address and the row table. @pos is
                // typed Int but is given the SelectedValue string, so the conversion happens when
                // the command runs and a non-numeric value fails there.
                SqlCommand auth_Settle = new SqlCommand("OSSETTN", global.conn);
                auth_Settle.CommandType = CommandType.StoredProcedure;
                auth_Settle.Parameters.Add("@uid", SqlDbType.NVarChar).Value = global.objmain.GetUID();
                auth_Settle.Parameters.Add("@GFlag", SqlDbType.NVarChar).Value = "G";
                auth_Settle.Parameters.Add("@room", SqlDbType.NVarChar).Value = txtroomNo.Text;
                auth_Settle.Parameters.Add("@Propertyid", SqlDbType.Int).Value = global.objmain.getPropertyID();
                auth_Settle.Parameters.Add("@pos", SqlDbType.Int).Value = cboSettPOS.SelectedValue.ToString();
                auth_Settle.Parameters.Add("@dt", SqlDbType.DateTime).Value = dtpSettDate.Value;
                auth_Settle.Parameters.Add("@IPADD", SqlDbType.NVarChar).Value = global.objmain.Get_IPADD();
                auth_Settle.Parameters.AddWithValue("@tmpsett", tmpsett);
                auth_Settle.ExecuteNonQuery();
                // The grid reload must come before the clear. Clearing empties cboSettBillNo.Text,
                // and bindgridsettlement does nothing when that text is blank.
                bindgridsettlement();
                btnClearSettlement_Click(this, new EventArgs());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Settlement");
            }
        }

        /// <summary>
        /// Lists the receipt rows of the chosen bill from POS_REC_Trn or POS_REC_Trn_HIS, joined to
        /// POS_SETTLEMENT_MST for the mode description. It returns without touching the grid when
        /// no outlet is selected or the bill text is blank.
        /// </summary>
        private void bindgridsettlement()
        {
            if (cboSettPOS.SelectedValue == null)
                return;
            if (cboSettBillNo.Text.ToString() != "")
            {
                SqlDataAdapter da;
                if (global.objmain.Get_SYSDATE() == dtpSettDate.Value)
                {
                    da = new SqlDataAdapter("select a.DT,a.Bill_no,a.Amount,b.SETT_DESC,a.SETT_Typ,a.SETT_Date,a.UID from POS_REC_Trn a,POS_SETTLEMENT_MST b where a.SETTID=b.ID and a.Bill_No=@billno and a.POSID=@posid and a.dt=@dt", global.conn);
                }
                else
                {
                    da = new SqlDataAdapter("select a.DT,a.Bill_no,a.Amount,b.SETT_DESC,a.SETT_Typ,a.SETT_Date,a.UID from POS_REC_Trn_HIS a,POS_SETTLEMENT_MST b where a.SETTID=b.ID and a.Bill_No=@billno and a.POSID=@posid and a.dt=@dt", global.conn);
                }
                da.SelectCommand.Parameters.AddWithValue("@billno", cboSettBillNo.Text);
                da.SelectCommand.Parameters.AddWithValue("@posid", cboSettPOS.SelectedValue.ToString());
                da.SelectCommand.Parameters.AddWithValue("@dt", dtpSettDate.Value.ToString("yyyy/MM/dd"));
                DataSet ds = new DataSet();
                da.Fill(ds);
                grdsettlement.Rows.Clear();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    DataGridViewRow row = (DataGridViewRow)grdsettlement.Rows[0].Clone();
                    row.Cells[0].Value = (Convert.ToDateTime(dr["DT"].ToString()).ToString("dd/MM/yyyy"));
                    row.Cells[1].Value = dr["Bill_no"].ToString();
                    // SETT_Typ "B" puts the amount in column 2 and "T" puts it in column 4; any
                    // other type leaves both blank. For example, a B row of 450 shows "450.00" in
                    // column 2, and a T row of 50 shows "50.00" in column 4.
                    if (dr["SETT_Typ"].ToString() == "B")
                    {
                        row.Cells[2].Value = Convert.ToDouble(dr["Amount"]).ToString("0.00");
                    }
                    else
                        row.Cells[2].Value = "";
                    row.Cells[3].Value = dr["SETT_DESC"].ToString();
                    if (dr["SETT_Typ"].ToString() == "T")
                        row.Cells[4].Value = Convert.ToDouble(dr["Amount"]).ToString("0.00");
                    else
                        row.Cells[4].Value = "";
                    // SETT_DATE is split into a date column and a time column.
                    row.Cells[5].Value = Convert.ToDateTime(dr["SETT_DATE"]).ToString("dd/MM/yyyy");
                    row.Cells[6].Value = Convert.ToDateTime(dr["SETT_DATE"]).ToString("HH:mm:ss");
                    row.Cells[7].Value = dr["UID"].ToString();
                    grdsettlement.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Checks outlet, bill and reason in that order and focuses the first blank one. Then it
        /// reads the code settings from POS_config, may demand a one-time code, and calls the
        /// matching procedure. After success it clears the tab and refills the outlet list.
        /// </summary>
        private void btnokCancel_Click(object sender, EventArgs e)
        {
            if (cboCancelPos.Text == "")
            {
                MessageBox.Show("POS Can't be Blank", "POS");
                cboCancelPos.Focus();
            }
            else if (cboCancelBillNo.Text == "")
            {
                MessageBox.Show("Bill No Can't be Blank", "Bill No");
                cboCancelBillNo.Focus();
            }
            else if (txtReason.Text == "")
            {
                MessageBox.Show("Reason Can't be Blank", "Reason");
                txtReason.Focus();
            }
            else
            {
                #region Whatsapp
                bool OtpAuth = false;
                bool OTPBillCancel = false;
                bool WhatsappBillCancel = false;
                string Mobileno = "";
                string Resname = "";
                // Every POS_config row is read in turn, and a later row overwrites the values
                // taken from an earlier one. Resname is taken from Branch_Name on every row, even
                // when it is blank.
                DataSet dsrestuarant = global.GetDataset("select * from POS_config", "tbl");
                foreach (DataRow dr in dsrestuarant.Tables[0].Rows)
                {
                    if (dr["Otp_Auth"].ToString() != "")
                        OtpAuth = Convert.ToBoolean(dr["Otp_Auth"]);
                    if (dr["Otp_Operation"].ToString() != "")
                    {
                        // The value returned by Decrypt_Password is split on '#'. Field 1 turns on
                        // the code check for cancellation and field 6 turns on the notice message;
                        // each is read as an integer, and any non-zero value counts as true. The
                        // text needs at least seven fields, and this block sits outside the try
                        // below.
                        string Op = global.objmain.Decrypt_Password(dr["Otp_Operation"].ToString());
                        string[] arrR = Op.Split('#');
                        OTPBillCancel = Convert.ToBoolean(Convert.ToInt32(arrR[1]));
                        WhatsappBillCancel = Convert.ToBoolean(Convert.ToInt32(arrR[6]));
                    }
                    if (dr["Otp_Mobile"].ToString() != "")
                        Mobileno = global.objmain.Decrypt_Password(dr["Otp_Mobile"].ToString());
                    Resname = dr["Branch_Name"].ToString();
                }
                string checkvariable = "";
                // Both the code check and the notice run only when Otp_Auth is true;
                // WhatsappBillCancel on its own does nothing otherwise.
                if (OtpAuth == true)
                {
                    string otp;
                    // The six-digit code comes from four random bytes read as an unsigned number,
                    // reduced modulo 1,000,000 and zero-padded. For example, 42 gives "000042" and
                    // 3,000,123,456 gives "123456".
                    using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    {
                        byte[] buf = new byte[4];
                        rng.GetBytes(buf);
                        otp = (BitConverter.ToUInt32(buf, 0) % 1000000).ToString("D6");
                    }
                    if (OTPBillCancel == true)
                    {
                        // Each comma-separated number gets the same code, and the keypad opens
                        // once for each number. The first wrong entry stops the whole cancellation
                        // before anything is written. An empty Mobileno still splits into one
                        // empty entry, so one send and one prompt still happen.
                        string[] mlist = Mobileno.Split(',');
                        foreach (string mb in mlist)
                        {
                            global.sendWhatsappBillCancel(mb, Resname, cboCancelBillNo.Text, txtBillAmountCancel.Text, global.objmain.GetUID(), txtReason.Text, otp);
                            global.objmain.Set_NumkeyVal("");
                            // Set_NumkeyVal("") clears the stored entry before the keypad opens.
                            // If nothing is stored when it closes, the comparison is against ""
                            // and fails.
                            frmnumberkeyPad n = new frmnumberkeyPad();
                            global.objmain.Set_TrnType("OTP");
                            global.objmain.Set_Numkey("OTP");
                            n.ShowDialog();
                            if (otp == global.objmain.Get_NumkeyVal())
                            {
                            }
                            else
                            {
                                MessageBox.Show("Incorrect Otp", "Try Again..");
                                return;
                            }
                        }
                    }
                    if (WhatsappBillCancel == true)
                    {
                        // The notice goes to each number without a code, and no input is needed.
                        string[] mlist = Mobileno.Split(',');
                        foreach (string mb in mlist)
                        {
                            global.sendWhatsappBillCancelMessage(mb, Resname, cboCancelBillNo.Text, txtBillAmountCancel.Text, global.objmain.GetUID(), txtReason.Text);
                            global.objmain.Set_NumkeyVal("");
                        }
                    }
                }
                #endregion
                try
                {
                    // When checked, the bill is made complimentary through BillComplimentary
                    // instead of being cancelled. The NC type is picked in frmselectNCType and
                    // read back through Get_ReturnValue, and a blank value stops the operation.
                    if (chkChangeBilltoComplimentary.Checked)
                    {
                        string NCType = "";
                        frmselectNCType f = new frmselectNCType();
                        f.ShowDialog();
                        NCType = global.objmain.Get_ReturnValue();
                        if (NCType == "")
                        {
                            MessageBox.Show("Select NC Type", "NC Type");
                            return;
                        }
                        // A type longer than 50 characters is cut to its first 49, so a
                        // 60-character value is sent as 49 characters.
                        if (NCType.Length > 50)
                            NCType = NCType.Substring(0, 49);
                        SqlCommand cmdComp = new SqlCommand("BillComplimentary", global.conn);
                        cmdComp.CommandType = CommandType.StoredProcedure;
                        cmdComp.Parameters.Add("@IPADD", SqlDbType.NVarChar).Value = global.objmain.Get_IPADD();
                        cmdComp.Parameters.Add("@uid", SqlDbType.NVarChar).Value = global.objmain.GetUID();
                        cmdComp.Parameters.Add("@BillNo", SqlDbType.NVarChar).Value = cboCancelBillNo.Text;
                        cmdComp.Parameters.Add("@propertyid", SqlDbType.Int).Value = global.objmain.Get_PropertyId();
                        cmdComp.Parameters.Add("@POS", SqlDbType.NVarChar).Value = cboCancelPos.SelectedValue;
                        cmdComp.Parameters.Add("@Remark", SqlDbType.NVarChar).Value = txtReason.Text;
                        // This call passes the date as a DateTime value. BillCancellation below
                        // passes the "yyyy/MM/dd" string instead, which is converted when the
                        // command runs.
                        cmdComp.Parameters.Add("@dt", SqlDbType.DateTime).Value = dtpCancelDate.Value;
                        cmdComp.Parameters.Add("@compguest", SqlDbType.NVarChar).Value = NCType;
                        cmdComp.ExecuteNonQuery();
                    }
                    else
                    {
                        SqlCommand cmdcancel = new SqlCommand("BillCancellation", global.conn);
                        cmdcancel.CommandType = CommandType.StoredProcedure;
                        cmdcancel.Parameters.Add("@uid", SqlDbType.NVarChar).Value = global.objmain.GetUID();
                        cmdcancel.Parameters.Add("@BillNo", SqlDbType.NVarChar).Value = cboCancelBillNo.Text;
                        cmdcancel.Parameters.Add("@propertyid", SqlDbType.Int).Value = global.objmain.Get_PropertyId();
                        cmdcancel.Parameters.Add("@POS", SqlDbType.NVarChar).Value = cboCancelPos.SelectedValue;
                        cmdcancel.Parameters.Add("@Remark", SqlDbType.NVarChar).Value = txtReason.Text;
                        cmdcancel.Parameters.Add("@dt", SqlDbType.DateTime).Value = dtpCancelDate.Value.ToString("yyyy/MM/dd");
                        cmdcancel.ExecuteNonQuery();
                        // Stock reversal runs only for a real cancellation, and only when
                        // global.StockOnline is set. It is a separate call with no transaction
                        // around it here. If it fails after BillCancellation succeeded, the
                        // cancellation stands and the catch shows the error.
                        if (global.StockOnline == true)
                        {
                            SqlCommand cmd1 = new SqlCommand("StockOperationCancel", global.conn);
                            cmd1.CommandType = CommandType.StoredProcedure;
                            cmd1.Parameters.Add("@propertyid", SqlDbType.Int).Value = global.objmain.getPropertyID();
                            cmd1.Parameters.Add("@dt", SqlDbType.DateTime).Value = dtpCancelDate.Value.ToString("yyyy/MM/dd");
                            cmd1.Parameters.Add("@BillNo", SqlDbType.NVarChar).Value = cboCancelBillNo.Text;
                            cmd1.Parameters.Add("@UID", SqlDbType.NVarChar).Value = global.objmain.GetUID();
                            cmd1.ExecuteNonQuery();
                        }
                    }
                    // After either procedure succeeds, the tab is cleared and fillCancelPos
                    // reloads the outlet list.
                    btnclearcancel_Click(this, new EventArgs());
                    fillCancelPos();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString(), "Bill Cancel");
                }
            }
        }
        /// <summary>
        /// Highlights the outlet combo while it has focus; cboSettPOS_Leave sets it back to white.
        /// </summary>
        private void cboSettPOS_Enter(object sender, EventArgs e)
        {
            cboSettPOS.BackColor = Color.FromArgb(238, 248, 194);
        }
        #region graidpaint
        /// <summary>
        /// Paints body cells with a diagonal gradient from Get_grdbackcolor() to
        /// Get_grdforecolor(), then draws only the border and content on top. Header cells, where
        /// the row or column index is -1, keep the default painting. Setting Handled stops the
        /// default painting, which would otherwise cover the gradient.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                Brush backColorBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, global.objmain.Get_grdbackcolor(), global.objmain.Get_grdforecolor(), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(backColorBrush, e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same gradient painting as dataGridView1_CellPainting.
        /// </summary>
        private void dataGridView2_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                Brush backColorBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, global.objmain.Get_grdbackcolor(), global.objmain.Get_grdforecolor(), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(backColorBrush, e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same gradient painting as dataGridView1_CellPainting.
        /// </summary>
        private void dataGridView3_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                Brush backColorBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, global.objmain.Get_grdbackcolor(), global.objmain.Get_grdforecolor(), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(backColorBrush, e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }
        #endregion
        #region leav

        /// <summary>
        /// Typed text that matches no list item leaves SelectedIndex at -1. Such text is rejected
        /// with a message and cleared, while a blank value is allowed.
        /// </summary>
        private void cboSettPOS_Leave(object sender, EventArgs e)
        {
            cboSettPOS.BackColor = Color.White;
            if (cboSettPOS.Text != "")
            {
                if (cboSettPOS.SelectedIndex == -1)
                {
                    MessageBox.Show("Incorrect Outlet", "Wrong Input");
                    cboSettPOS.Text = "";
                }
            }
        }

        /// <summary>
        /// Rejects and clears typed text that matches no bill in the list; a blank value is
        /// allowed.
        /// </summary>
        private void cboSettBillNo_Leave(object sender, EventArgs e)
        {

            if (cboSettBillNo.Text != "")
            {
                if (cboSettBillNo.SelectedIndex == -1)
                {
                    MessageBox.Show("Incorrect Bill Number", "Wrong Input");
                    cboSettBillNo.Text = "";
                }
            }
        }

        /// <summary>
        /// Rejects and clears a settlement mode that is not in the list, and resets the highlight.
        /// </summary>
        private void cboSettMode_Leave(object sender, EventArgs e)
        {
            cboSettMode.BackColor = Color.White;
            if (cboSettMode.Text != "")
            {
                if (cboSettMode.SelectedIndex == -1)
                {
                    MessageBox.Show("Incorrect Settlement Mode", "Wrong Input");
                    cboSettMode.Text = "";
                }
            }
        }

        /// <summary>
        /// Same check as cboSettMode_Leave, for the tip mode.
        /// </summary>
        private void cboSettModeTip_Leave(object sender, EventArgs e)
        {
            cboSettModeTip.BackColor = Color.White;
            if (cboSettModeTip.Text != "")
            {
                if (cboSettModeTip.SelectedIndex == -1)
                {
                    MessageBox.Show("Incorrect Settlement Mode", "Wrong Input");
                    cboSettModeTip.Text = "";
                }
            }
        }

        /// <summary>
        /// Rejects and clears an unlisted outlet on the cancel tab, and resets the highlight.
        /// </summary>
        private void cboCancelPos_Leave(object sender, EventArgs e)
        {
            cboCancelPos.BackColor = Color.White;
            if (cboCancelPos.Text != "")
            {
                if (cboCancelPos.SelectedIndex == -1)
                {
                    MessageBox.Show("Incorrect Outlet", "Wrong Input");
                    cboCancelPos.Text = "";
                }
            }
        }
        #endregion
    }
}
