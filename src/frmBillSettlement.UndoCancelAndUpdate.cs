/*
 * Handles the cancel, undo-cancel and undo-settlement tabs of the bill settlement form, plus the
 * settlement-mode controls and grid painting. On each tab the user picks a date and an outlet.
 * Entering the bill box lists that outlet's bills for that date, filtered by status ('C' for
 * undo-cancel, 'P' for undo-settlement). Choosing a bill fills the header fields and the item
 * grid. The OK button runs the UndoCancellation stored procedure and then clears the tab. Every
 * query uses the shared connection @global.conn. When the picker equals the value from
 * Get_SYSDATE, the queries read the live tables; on any other value they read the _HIS tables. The
 * settmode field and the lblcode caption carry the chosen settlement mode from
 * cboSettMode_SelectedIndexChanged to btncodehelp_Click.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Restaurant;

namespace Restaurant
{
    public partial class frmBillSettlement : Form
    {
        /// <summary>
        /// Restores the normal background on leaving the box. Typed text that matches no list entry
        /// leaves SelectedIndex at -1, so it is rejected with a message and cleared. An empty box
        /// passes without a message.
        /// </summary>
        private void cboCancelBillNo_Leave(object sender, System.EventArgs e)
        {
            cboCancelBillNo.BackColor = System.Drawing.Color.White;
            if (cboCancelBillNo.Text != "" && cboCancelBillNo.SelectedIndex == -1)
            {
                System.Windows.Forms.MessageBox.Show("Incorrect Bill Number", "Wrong Input");
                cboCancelBillNo.Text = "";
            }
        }

        private void frmBillSettlement_Activated(object sender, System.EventArgs e)
        {
        }

        private void btncloseundocancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnupdateclose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnsettupdateclear_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Resets the undo-cancel tab to its empty state.
        /// </summary>
        private void btnclearunocancel_Click(object sender, System.EventArgs e)
        {
            global.ClearCombo(cboposundo);
            cbobillnoundo.Text = "";
            txttableundo.Text = "";
            txttimeundo.Text = "";
            txtcoversundo.Text = "";
            txtuidundo.Text = "";
            // With exactly one outlet, the outlet box is set back to that outlet's name, so the
            // user has nothing to pick. With more than one outlet, it stays blank after
            // ClearCombo.
            if (@global.objmain.Get_POSCOUNT() == 1)
                cboposundo.Text = @global.objmain.Get_strPosName();
            grdundo.Rows.Clear();
        }

        /// <summary>
        /// Clicking a tab reloads that tab's outlet list through its fill method.
        /// </summary>
        private void tabPage2_Click(object sender, System.EventArgs e)
        {
            fillUpdatePos();
        }

        private void tabPage3_Click(object sender, System.EventArgs e)
        {
            fillCancelPos();
        }

        private void tabPage4_Click(object sender, System.EventArgs e)
        {
            fillUndoPos();
        }

        private void cbobillnoupdate_Enter(object sender, System.EventArgs e)
        {
        }

        private void cbobillnoundo_Enter(object sender, System.EventArgs e)
        {
            try
            {
                cbobillnoundo.BackColor = System.Drawing.Color.FromArgb(238, 248, 194);
                System.Data.DataTable dt = new System.Data.DataTable();
                // Chooses the table: a picker equal to Get_SYSDATE reads POS_BILL_TRN, and any
                // other value reads POS_BILL_TRN_HIS. The two branches differ only in that table
                // name.
                if (@global.objmain.Get_SYSDATE() == dtpundo.Value)
                {
                    System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter("Select Bill_No from POS_BILL_TRN where STS='C' and dt='" + dtpundo.Value.ToString("yyyy/MM/dd") + "' and  POSID=@POSID", @global.conn);
                    // With no outlet chosen, SelectedValue is null and ToString throws. The empty
                    // catch below then swallows it, so the bill list keeps whatever it held
                    // before.
                    da.SelectCommand.Parameters.AddWithValue("@POSID", cboposundo.SelectedValue.ToString());
                    da.Fill(dt);
                    // Bill_No serves as both the shown text and the value, so Text and
                    // SelectedValue carry the same bill number.
                    cbobillnoundo.DisplayMember = "Bill_No";
                    cbobillnoundo.ValueMember = "Bill_No";
                    cbobillnoundo.DataSource = dt;
                }
                else
                {
                    System.Data.SqlClient.SqlDataAdapter da2 = new System.Data.SqlClient.SqlDataAdapter("Select Bill_No from POS_BILL_TRN_HIS where STS='C' and dt='" + dtpundo.Value.ToString("yyyy/MM/dd") + "' and  POSID=@POSID", @global.conn);
                    da2.SelectCommand.Parameters.AddWithValue("@POSID", cboposundo.SelectedValue.ToString());
                    da2.Fill(dt);
                    cbobillnoundo.DisplayMember = "Bill_No";
                    cbobillnoundo.ValueMember = "Bill_No";
                    cbobillnoundo.DataSource = dt;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads one chosen bill in three steps on the shared connection. First the bill header
        /// (amount, time, user), then the table and covers from its first order row, then one grid
        /// row per item line.
        /// </summary>
        private void cbobillnoundo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            // Without an outlet nothing is queried; only the message is shown.
            if (cboposundo.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("Select POS", "POS");
            }
            else
            {
                // A null outlet value is sent as an empty string here, so this header query runs
                // and matches nothing instead of throwing.
                cmd.Parameters.AddWithValue("@POSID", cboposundo.SelectedValue?.ToString() ?? "");
                cmd.Parameters.AddWithValue("@BillNo", cbobillnoundo.Text);
                if (@global.objmain.Get_SYSDATE() == dtpundo.Value)
                {
                    cmd.CommandText = "select * from POS_BILL_TRN where POSID=@POSID and Bill_No=@BillNo and dt='" + dtpundo.Value.ToString("yyyy/MM/dd") + "'";
                    cmd.Connection = @global.conn;
                }
                else
                {
                    cmd.CommandText = "select * from POS_BILL_TRN_HIS where POSID=@POSID and Bill_No=@BillNo and dt='" + dtpundo.Value.ToString("yyyy/MM/dd") + "'";
                    cmd.Connection = @global.conn;
                }
                System.Data.SqlClient.SqlDataReader r = cmd.ExecuteReader();
                // Only the first matching bill row is read. Total is shown with two decimals, so
                // 1234.5 appears as "1234.50".
                if (r.Read())
                {
                    txtbillamtundo.Text = System.Convert.ToDouble(r["Total"].ToString()).ToString("0.00");
                    // "HH" is the 24-hour clock; for example, 14:05:09 shows as "14:05:09".
                    txttimeundo.Text = System.Convert.ToDateTime(r["Time"].ToString()).ToString("HH:mm:ss");
                    txtuidundo.Text = r["UID"].ToString();
                    // The header reader is closed before the same command runs again, because an
                    // open reader on the shared connection would block the next ExecuteReader.
                    r.Dispose();
                    cmd.Dispose();
                    // The order row gives the table number (Tbl) and the covers (Pax). The date
                    // test again picks the live or the history order table.
                    if (@global.objmain.Get_SYSDATE() == dtpundo.Value)
                    {
                        cmd.CommandText = "Select * from POS_ORDER_TRN where Bill_No=@BillNo and dt='" + dtpundo.Value.ToString("yyyy/MM/dd") + "' and POSID=@POSID";
                        cmd.Connection = @global.conn;
                        r = cmd.ExecuteReader();
                        if (r.Read())
                        {
                            txttableundo.Text = r["Tbl"].ToString();
                            txtcoversundo.Text = r["Pax"].ToString();
                        }
                        r.Dispose();
                        cmd.Dispose();
                    }
                    else
                    {
                        cmd.CommandText = "Select * from POS_ORDER_TRN_HIS where Bill_No=@BillNo and dt='" + dtpundo.Value.ToString("yyyy/MM/dd") + "' and POSID=@POSID";
                        cmd.Connection = @global.conn;
                        r = cmd.ExecuteReader();
                        if (r.Read())
                        {
                            txttableundo.Text = r["Tbl"].ToString();
                            txtcoversundo.Text = r["Pax"].ToString();
                        }
                        r.Dispose();
                        cmd.Dispose();
                    }
                }
                // On the path where no bill row was found, this is where the header reader closes.
                // After the order lookup, these calls repeat on already-disposed objects, which
                // Dispose permits.
                r.Dispose();
                cmd.Dispose();
                System.Data.SqlClient.SqlDataAdapter da;
                // Joins bill, order and item rows on bill number, outlet and date, then on order
                // number. The result holds one row per item line across every order on the bill,
                // from the live or the history set.
                if (@global.objmain.Get_SYSDATE() == dtpundo.Value)
                {
                    da = new System.Data.SqlClient.SqlDataAdapter("select * from POS_Bill_Trn a,POS_ORDER_TRN b , POS_ITEM_TRN c where a.Bill_No=b.Bill_No and a.POSID=b.POSID and a.DT=b.DT and b.ORDER_No=c.ORDER_NO and b.POSID=c.POSID and b.DT=c.DT and a.Bill_No=@BillNo and a.POSID=@POSID and a.dt='" + dtpundo.Value.ToString("yyyy/MM/dd") + "'", @global.conn);
                }
                else
                {
                    da = new System.Data.SqlClient.SqlDataAdapter("select * from POS_Bill_Trn_HIS a,POS_ORDER_TRN_HIS b , POS_ITEM_TRN_HIS c where a.Bill_No=b.Bill_No and a.POSID=b.POSID and a.DT=b.DT and b.ORDER_No=c.ORDER_NO and b.POSID=c.POSID and b.DT=c.DT and a.Bill_No=@BillNo and a.POSID=@POSID and a.dt='" + dtpundo.Value.ToString("yyyy/MM/dd") + "'", @global.conn);
                }
                da.SelectCommand.Parameters.AddWithValue("@BillNo", cbobillnoundo.Text);
                // Unlike the header query, this binding calls ToString on SelectedValue directly.
                da.SelectCommand.Parameters.AddWithValue("@POSID", cboposundo.SelectedValue.ToString());
                System.Data.DataSet ds = new System.Data.DataSet();
                da.Fill(ds);
                int j = 1;
                grdundo.Rows.Clear();
                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                {
                    // Each new row is a clone of the grid's row 0 so it gets the grid's cell
                    // layout. This relies on the grid still having a row at index 0 after the
                    // Clear above.
                    System.Windows.Forms.DataGridViewRow row = (System.Windows.Forms.DataGridViewRow)grdundo.Rows[0].Clone();
                    row.Cells[0].Value = j;
                    row.Cells[1].Value = dr["ITEMID"].ToString();
                    // The item text comes from finditemName, which gives open items their
                    // per-order description instead of the master name.
                    row.Cells[2].Value = finditemName(System.Convert.ToInt32(dr["ITEMID"]), dr["POSID"].ToString(), dr["Order_No"].ToString(), dr["S_NO"].ToString());
                    row.Cells[3].Value = "";
                    row.Cells[4].Value = dr["ITEM_QTY"].ToString();
                    row.Cells[5].Value = System.Convert.ToDouble(dr["ITEM_RATE"].ToString()).ToString("0.00");
                    // The amount is rate times quantity. For example, a rate of 45.5 and a
                    // quantity of 2 give "91.00".
                    row.Cells[6].Value = (System.Convert.ToDouble(dr["ITEM_RATE"]) * System.Convert.ToDouble(dr["ITEM_QTY"])).ToString("0.00");
                    row.Cells[7].Value = dr["ITEM_REMARK"].ToString();
                    grdundo.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Before loading outlets, checks right "SU" with codes "S" and "AD". A user without it
        /// goes through CheckUserPermission, which takes the same codes in a different order.
        /// </summary>
        private void tabPage2_Enter(object sender, System.EventArgs e)
        {
            // The admin value "VELRITOR" skips the right check entirely.
            if (@global.objmain.GetUserAdmin() == "VELRITOR")
            {
            }
            else if (!@global.objmain.Get_UserRight(@global.objmain.GetUID(), "SU", "S", "AD"))
            {
                // The returned ID replaces the shared current-user ID. An empty result means no
                // permission, so the outlets are not loaded.
                @global.g_strCurrentUID = @global.CheckUserPermission("S", "SU", "AD");
                if (@global.g_strCurrentUID == "")
                {
                    return;
                }
            }
            fillUpdatePos();
        }

        private void tabPage3_Enter(object sender, System.EventArgs e)
        {

            // Mono raises a tab page's Enter on every focus move inside it as well, and on the
            // Focus() after a message box closes: the outlets load only when the active control
            // is outside the page (the tabs, on a change of tab), so the chosen outlet and bill
            // stay (so on the other tabs).
            if (tabPage3.Contains(ActiveControl))
                return;
            // Same right check as the update tab, here for right "BC".
            if (@global.objmain.GetUserAdmin() == "VELRITOR")
            {
            }
            else if (!@global.objmain.Get_UserRight(@global.objmain.GetUID(), "BC", "S", "AD"))
            {
                // An empty result ends the handler before fillCancelPos, so the cancel tab's
                // outlet list is left as it was.
                @global.g_strCurrentUID = @global.CheckUserPermission("S", "BC", "AD");
                if (@global.g_strCurrentUID == "")
                {
                    return;
                }
            }
            fillCancelPos();
        }

        private void tabPage4_Enter(object sender, System.EventArgs e)
        {
            // Same focus guard as the cancel tab. This tab checks no user right before loading its
            // outlets.
            if (tabPage4.Contains(ActiveControl))
                return;
            fillUndoPos();
        }

        /// <summary>
        /// Checks the outlet first, then the bill number, focusing the first empty box. Then it
        /// calls UndoCancellation with the logged-in user, bill, property, outlet, an empty remark
        /// and the picked date.
        /// </summary>
        private void btnokundocancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (cboposundo.Text == "")
                {
                    System.Windows.Forms.MessageBox.Show("POS Can't be Blank", "POS");
                    cboposundo.Focus();
                }
                else
                {
                    if (cbobillnoundo.Text == "")
                    {
                        System.Windows.Forms.MessageBox.Show("Bill No Can't be Blank", "Bill No");
                        cbobillnoundo.Focus();
                    }
                    else
                    {
                        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("UndoCancellation", @global.conn);
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.Add("@uid", System.Data.SqlDbType.NVarChar).Value = @global.objmain.GetUID();
                        cmd.Parameters.Add("@BillNo", System.Data.SqlDbType.NVarChar).Value = cbobillnoundo.Text;
                        cmd.Parameters.Add("@propertyid", System.Data.SqlDbType.Int).Value = @global.objmain.Get_PropertyId();
                        cmd.Parameters.Add("@POS", System.Data.SqlDbType.NVarChar).Value = cboposundo.SelectedValue;
                        cmd.Parameters.Add("@Remark", System.Data.SqlDbType.NVarChar).Value = "";
                        // The whole picker value, including its time part, is sent as @dt.
                        cmd.Parameters.Add("@dt", System.Data.SqlDbType.DateTime).Value = dtpundo.Value;
                        cmd.ExecuteNonQuery();
                        // After a successful call, the tab is cleared the same way as the Clear
                        // button. On any exception, only its message is shown and the fields stay
                        // filled.
                        btnclearunocancel_Click(this, new System.EventArgs());
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }

        private void btnsettupdateok_Click(object sender, System.EventArgs e)
        {
        }

        private void grdupdate_Click(object sender, System.EventArgs e)
        {
        }

        private void grdupdate_RowHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
        }

        private void grdupdate_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Hides every mode-specific control and restores the default captions first. Then it shows
        /// only the controls that match the chosen mode's SETT_TYP.
        /// </summary>
        private void cboSettMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            panel1.Visible = false;
            panelroom.Visible = false;
            txtroomNo.Text = "";
            lblBalance.Visible = false;
            label14.Text = "CC/Cheque No";
            lblBal.Visible = false;
            // Cleared (no mode chosen): only the reset above.
            if (cboSettMode.SelectedIndex == -1)
                return;
            // Reads the mode type from the settlement master by the chosen mode's ID.
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.CommandText = "select SETT_TYP from POS_SETTLEMENT_MST where ID=@ID";
            cmd.Parameters.AddWithValue("@ID", cboSettMode.SelectedValue.ToString());
            cmd.Connection = @global.conn;
            System.Data.SqlClient.SqlDataReader r = cmd.ExecuteReader();
            // With no matching row, settmode keeps its earlier value, and the branches below act
            // on that earlier type.
            if (r.Read())
            {
                settmode = r["SETT_TYP"].ToString();
            }
            r.Dispose();
            cmd.Dispose();
            // Mapping of settlement type to controls: "A" shows panel1 with buyer or guest
            // captions, "B" company captions, "P" the balance labels with "Card No", "S" the room
            // panel, and "M" member captions. Any other type leaves only the reset.
            if (settmode == "A")
            {
                panel1.Visible = true;
                // Operation types "O", "G" and "T" get buyer captions; every other type gets guest
                // captions. The caption set here decides which lookup btncodehelp_Click runs.
                if (@global.objmain.Get_OperationType() == "O" || @global.objmain.Get_OperationType() == "G" || @global.objmain.Get_OperationType() == "T")
                {
                    lblcode.Text = "Buyer Code";
                    lblname.Text = "Buyer Name";
                }
                else
                {
                    lblcode.Text = "Guest Code";
                    lblname.Text = "Guest Name";
                }
            }
            else if (settmode == "B")
            {
                panel1.Visible = true;
                lblcode.Text = "Company Code";
                lblname.Text = "Company Name";
            }
            else if (settmode == "P")
            {
                lblBalance.Visible = true;
                label14.Text = "Card No";
                lblBal.Visible = true;
            }
            else if (settmode == "S")
            {
                panelroom.Visible = true;
                // The room number starts as the settlement table's text and can be edited.
                txtroomNo.Text = txtSettTable.Text;
            }
            else if (settmode == "M")
            {
                panel1.Visible = true;
                lblcode.Text = "Member Code";
                lblname.Text = "Member Name";
            }
        }

        /// <summary>
        /// Branches on the lblcode caption set in cboSettMode_SelectedIndexChanged, so any caption
        /// change there must match the strings here. A caption outside these four does nothing.
        /// </summary>
        private void btncodehelp_Click(object sender, System.EventArgs e)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            System.Data.SqlClient.SqlDataReader r;
            if (lblcode.Text == "Buyer Code")
            {
                System.Collections.ArrayList w = new System.Collections.ArrayList();
                w.Add("a.ID");
                w.Add("a.GuestName");
                w.Add("a.Phone");
                System.Collections.ArrayList H = new System.Collections.ArrayList();
                H.Add("Guest ID");
                H.Add("Guest Name");
                H.Add("Phone");
                System.Collections.ArrayList Widths = new System.Collections.ArrayList();
                // The widths match w and H by position: 100 for ID, 200 for name and 120 for
                // phone.
                Widths.Add(100);
                Widths.Add(200);
                Widths.Add(120);
                // The select list is the single character with code 1, not column names; the
                // column names are passed separately in w.
                string _SQL = "select " + System.Convert.ToChar(1).ToString() + "  from POS_Guest a  where   a.Flag='D'";
                // The ID picked in the help window goes into txtcode.
                txtcode.Text = @global.objmain.Help_MultiColumn(_SQL, w, H, "Guest Help", 100, 300, Widths);
                // The name is then read back by that ID. If no row matches, txtDescription keeps
                // its old text.
                cmd.CommandText = "Select * from POS_Guest where ID=@ID and flag='D'";
                cmd.Parameters.AddWithValue("@ID", txtcode.Text);
                cmd.Connection = @global.conn;
                r = cmd.ExecuteReader();
                if (r.Read())
                {
                    txtDescription.Text = r["GuestName"].ToString();
                }
                r.Dispose();
                cmd.Dispose();
            }
            else if (lblcode.Text == "Company Code")
            {
                // Companies are POS_Guest rows with flag 'C' and use the two-column help; the
                // other three captions read flag 'D'.
                txtcode.Text = @global.objmain.Help_TwoColumn("POS_Guest", "ID", "GuestName", "Company ID", "Company Name", "Company Help", 100, 100, "flag='C'");
                cmd.CommandText = "Select * from POS_Guest where ID=@ID and flag='C'";
                cmd.Parameters.AddWithValue("@ID", txtcode.Text);
                cmd.Connection = @global.conn;
                r = cmd.ExecuteReader();
                if (r.Read())
                {
                    txtDescription.Text = r["GuestName"].ToString();
                }
                r.Dispose();
                cmd.Dispose();
            }
            else if (lblcode.Text == "Member Code")
            {
                // Member lookup runs the same guest query, with flag 'D', as the buyer branch.
                System.Collections.ArrayList w2 = new System.Collections.ArrayList();
                w2.Add("a.ID");
                w2.Add("a.GuestName");
                w2.Add("a.Phone");
                System.Collections.ArrayList H2 = new System.Collections.ArrayList();
                H2.Add("Guest ID");
                H2.Add("Guest Name");
                H2.Add("Phone");
                System.Collections.ArrayList Widths2 = new System.Collections.ArrayList();
                Widths2.Add(100);
                Widths2.Add(200);
                Widths2.Add(120);
                string _SQL2 = "select " + System.Convert.ToChar(1).ToString() + "  from POS_Guest a  where   a.Flag='D'";
                txtcode.Text = @global.objmain.Help_MultiColumn(_SQL2, w2, H2, "Guest Help", 100, 300, Widths2);
                cmd.CommandText = "Select * from POS_Guest where ID=@ID and flag='D'";
                cmd.Parameters.AddWithValue("@ID", txtcode.Text);
                cmd.Connection = @global.conn;
                r = cmd.ExecuteReader();
                if (r.Read())
                {
                    txtDescription.Text = r["GuestName"].ToString();
                }
                r.Dispose();
                cmd.Dispose();
            }
            else if (lblcode.Text == "Guest Code")
            {
                // Guest lookup is again the same guest query as the buyer branch.
                System.Collections.ArrayList w3 = new System.Collections.ArrayList();
                w3.Add("a.ID");
                w3.Add("a.GuestName");
                w3.Add("a.Phone");
                System.Collections.ArrayList H3 = new System.Collections.ArrayList();
                H3.Add("Guest ID");
                H3.Add("Guest Name");
                H3.Add("Phone");
                System.Collections.ArrayList Widths3 = new System.Collections.ArrayList();
                Widths3.Add(100);
                Widths3.Add(200);
                Widths3.Add(120);
                string _SQL3 = "select " + System.Convert.ToChar(1).ToString() + "  from POS_Guest a  where   a.Flag='D'";
                txtcode.Text = @global.objmain.Help_MultiColumn(_SQL3, w3, H3, "Guest Help", 100, 300, Widths3);
                cmd.CommandText = "Select * from POS_Guest where ID=@ID and flag='D'";
                cmd.Parameters.AddWithValue("@ID", txtcode.Text);
                cmd.Connection = @global.conn;
                r = cmd.ExecuteReader();
                if (r.Read())
                {
                    txtDescription.Text = r["GuestName"].ToString();
                }
                r.Dispose();
                cmd.Dispose();
            }
        }

        private void cboupdatesett_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void btnupdatecodehelp_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Paints data cells only; the header row (-1) and header column (-1) keep default
        /// painting. Each cell gets a diagonal gradient between the grid back and fore colours. The
        /// grid then draws just the border and content, so its own background and selection fill
        /// are not drawn over the gradient.
        /// </summary>
        private void grdsettlement_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                System.Drawing.Brush gridBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, @global.objmain.Get_grdbackcolor(), @global.objmain.Get_grdforecolor(), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(gridBrush, e.CellBounds);
                e.Paint(e.CellBounds, System.Windows.Forms.DataGridViewPaintParts.Border | System.Windows.Forms.DataGridViewPaintParts.ContentForeground);
                // Handled stops the grid's default painting, which would otherwise cover the
                // gradient.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same cell painting as grdsettlement_CellPainting, for the update grid.
        /// </summary>
        private void grdupdate_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                System.Drawing.Brush gridBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, @global.objmain.Get_grdbackcolor(), @global.objmain.Get_grdforecolor(), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(gridBrush, e.CellBounds);
                e.Paint(e.CellBounds, System.Windows.Forms.DataGridViewPaintParts.Border | System.Windows.Forms.DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same cell painting as grdsettlement_CellPainting, for the cancel grid.
        /// </summary>
        private void grdcancel_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                System.Drawing.Brush gridBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, @global.objmain.Get_grdbackcolor(), @global.objmain.Get_grdforecolor(), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(gridBrush, e.CellBounds);
                e.Paint(e.CellBounds, System.Windows.Forms.DataGridViewPaintParts.Border | System.Windows.Forms.DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same cell painting as grdsettlement_CellPainting, for the undo grid.
        /// </summary>
        private void grdundo_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                System.Drawing.Brush gridBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, @global.objmain.Get_grdbackcolor(), @global.objmain.Get_grdforecolor(), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(gridBrush, e.CellBounds);
                e.Paint(e.CellBounds, System.Windows.Forms.DataGridViewPaintParts.Border | System.Windows.Forms.DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Fills the tab with a vertical (90°) gradient, sized from the form's client area rather
        /// than the tab's. It then draws a 2-pixel outset border on all four sides.
        /// </summary>
        private void tabPage4_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                // LinearGradientBrush throws on an empty rectangle, for example while the form is
                // minimised. The catch skips the fill in that case, and the border is still drawn.
                using (System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, @global.objmain.Get_bakcolor(), @global.objmain.Get_forcolor(), 90f))
                {
                    e.Graphics.FillRectangle(b, this.ClientRectangle);
                }
            }
            catch
            {
            }
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, tabPage4.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 2, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 2, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 2, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 2, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnundosettclose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Resets the undo-settlement tab, refilling the outlet name when exactly one outlet
        /// exists.
        /// </summary>
        private void btnclearundosettlement_Click(object sender, System.EventArgs e)
        {
            global.ClearCombo(cboundosettlementpos);
            cboundosettleBill.Text = "";
            txtundosettbillamt.Text = "";
            txttableundosettle.Text = "";
            txtundosettlecover.Text = "";
            txtundosetttime.Text = "";
            txtundosettuid.Text = "";
            if (@global.objmain.Get_POSCOUNT() == 1)
                cboundosettlementpos.Text = @global.objmain.Get_strPosName();
            grdundosettlement.Rows.Clear();
        }

        /// <summary>
        /// Lists only outlets that have at least one settled bill (STS='P') on the picked date. It
        /// reads the live or the history bill table by the same date test.
        /// </summary>
        private void undosettpos()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            System.Data.SqlClient.SqlDataAdapter da;
            if (@global.objmain.Get_SYSDATE() == dtpundosettlement.Value)
            {
                da = new System.Data.SqlClient.SqlDataAdapter("Select ID,POS_DESC from POS_POS_MST where ID in (Select POSID from POS_BILL_TRN where STS='P' and dt='" + dtpundosettlement.Value.ToString("yyyy/MM/dd") + "')", @global.conn);
                da.Fill(dt);
                cboundosettlementpos.DisplayMember = "POS_DESC";
                cboundosettlementpos.ValueMember = "ID";
                cboundosettlementpos.DataSource = dt;
            }
            else
            {
                da = new System.Data.SqlClient.SqlDataAdapter("Select ID,POS_DESC from POS_POS_MST where ID in (Select POSID from POS_BILL_TRN_HIS where STS='P' and dt='" + dtpundosettlement.Value.ToString("yyyy/MM/dd") + "')", @global.conn);
                da.Fill(dt);
                cboundosettlementpos.DisplayMember = "POS_DESC";
                cboundosettlementpos.ValueMember = "ID";
                cboundosettlementpos.DataSource = dt;
            }
        }

        private void tabControl1_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Under the same focus guard as the other tabs, loads the outlet list. It then fills a
        /// grid with every settled bill from the live table, with no date or outlet filter.
        /// </summary>
        private void tabPage5_Enter(object sender, System.EventArgs e)
        {
            if (tabPage5.Contains(ActiveControl))
                return;
            undosettpos();
            // The column aliases become the grid's headers.
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter("select b.pos_desc as [Outlet],a.Bill_no as [Bill Number],a.Uid as [User ID],a.total as [Amount] from POS_bill_trn a,POS_pos_mst b where a.POSID=b.ID and a.sts='P'", @global.conn);
            System.Data.DataTable dt = new System.Data.DataTable();
            da.Fill(dt);
            grdsettbills.DataSource = dt;
        }

        /// <summary>
        /// Highlights the box and lists the picked outlet's settled bills for the date, ordered by
        /// Bill_No.
        /// </summary>
        private void cboundosettleBill_Enter(object sender, System.EventArgs e)
        {
            try
            {
                cboundosettleBill.BackColor = System.Drawing.Color.FromArgb(238, 248, 194);
                System.Data.DataTable dt = new System.Data.DataTable();
                System.Data.SqlClient.SqlDataAdapter da;
                // The live branch has no null check on the outlet. A missing outlet throws there
                // and is swallowed by the empty catch; the history branch skips the query instead.
                if (@global.objmain.Get_SYSDATE() == dtpundosettlement.Value)
                {
                    da = new System.Data.SqlClient.SqlDataAdapter("Select Bill_No from POS_BILL_TRN where STS='P' and dt='" + dtpundosettlement.Value.ToString("yyyy/MM/dd") + "'  and  POSID=@POSID order by Bill_No", @global.conn);
                    da.SelectCommand.Parameters.AddWithValue("@POSID", cboundosettlementpos.SelectedValue.ToString());
                    da.Fill(dt);
                    cboundosettleBill.DisplayMember = "Bill_No";
                    cboundosettleBill.ValueMember = "Bill_No";
                    cboundosettleBill.DataSource = dt;
                }
                else
                {
                    if (cboundosettlementpos.SelectedValue != null)
                    {
                        da = new System.Data.SqlClient.SqlDataAdapter("Select Bill_No from POS_BILL_TRN_HIS where STS='P' and dt='" + dtpundosettlement.Value.ToString("yyyy/MM/dd") + "'  and  POSID=@POSID  order by Bill_No", @global.conn);
                        da.SelectCommand.Parameters.AddWithValue("@POSID", cboundosettlementpos.SelectedValue.ToString());
                        da.Fill(dt);
                        cboundosettleBill.DisplayMember = "Bill_No";
                        cboundosettleBill.ValueMember = "Bill_No";
                        cboundosettleBill.DataSource = dt;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the item's master description. For items whose Item_Open flag is set, that is
        /// replaced by the description stored in POS_Item_Deviation for this outlet, order, item
        /// and serial number.
        /// </summary>
        private string finditemName(int itemid, string posid, string orderno, string sno)
        {
            string itemname = "";
            // With no master row, the loop does not run and an empty string is returned.
            System.Data.DataSet ds = @global.GetDataset("select * from POS_ITEM_MST where ID='" + itemid.ToString() + "'", "tbl");
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                itemname = dr["Item_Desc"].ToString();
                if (System.Convert.ToBoolean(dr["Item_Open"]))
                {
                    System.Data.DataSet ds2 = new System.Data.DataSet();
                    using (System.Data.SqlClient.SqlDataAdapter da2 = new System.Data.SqlClient.SqlDataAdapter("select Item_Desc from POS_Item_Deviation where Posid=@Posid and order_no=@OrderNo and itemid=@ItemId and S_No=@SNo", @global.conn))
                    {
                        da2.SelectCommand.Parameters.AddWithValue("@Posid", posid);
                        da2.SelectCommand.Parameters.AddWithValue("@OrderNo", orderno);
                        da2.SelectCommand.Parameters.AddWithValue("@ItemId", itemid.ToString());
                        da2.SelectCommand.Parameters.AddWithValue("@SNo", sno);
                        // The deviation query binds all four keys as parameters.
                        da2.Fill(ds2, "tblo");
                    }
                    // If several deviation rows match, the last one read is the name returned. If
                    // none match, the master description stands.
                    foreach (System.Data.DataRow dr2 in ds2.Tables[0].Rows)
                    {
                        itemname = dr2["Item_Desc"].ToString();
                    }
                }
            }
            return itemname;
        }
    }
}
