/*
 * Drives the settlement screen through its own event handlers, as a manager would, and checks the
 * result in the database tables as well as on screen. Each test rebuilds the database and signs in
 * through Start, then opens the form inside Dialogs.Run. Message boxes raised there are closed and
 * come back as "title: text" strings for the assertions to compare. Handlers and controls are
 * reached by reflection through TestDb.Call and TestDb.Field, whatever their access. Each test
 * ends with Close, which keeps the main window alive so the next test can run in the same process;
 * tests run one at a time, as the assembly attribute requires.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Restaurant.Tests
{
    /// <summary>
    /// Manager → Sett./Cancel: settle, void, complimentary, undo cancellation, undo settlement,
    /// on the sample bills (B301-B304 today, B306 yesterday in the archive).
    /// </summary>
    public class SettlementTests
    {
        /// <summary>
        /// The form under test. Open sets it, or the Manager test finds it among the open forms. C,
        /// Call, Focus and Help all act on it, so one of these must set it before the helpers run.
        /// </summary>
        frmBillSettlement f;

        /// <summary>The program's start (signed in, main window), then the settlement screen.</summary>
        static void Start()
        {
            // Drops and recreates the database from its template and signs in as ADMIN, so every
            // test starts from the same sample bills, whatever an earlier test settled or voided.
            TestDb.Reset();
            frmWelcome w = new frmWelcome();
            // The Load handler is invoked by reflection without showing the welcome form, with the
            // form itself as sender, as WinForms would pass it.
            TestDb.Call(w, "frmWelcome_Load", w, EventArgs.Empty);
            // Takes up the quit an earlier test's Application.Exit left, which would end the
            // next modal dialog at once.
            Application.DoEvents();
        }

        void Open()
        {
            Start();
            f = new frmBillSettlement();
            // Show, not ShowDialog, so Dialogs.Run returns once the form is up. Any message raised
            // while loading is closed by the timer and dropped, since the list it returns is
            // ignored here.
            Dialogs.Run(() => f.Show());
        }

        // The main window is only hidden: closing it ends the application (Application.Exit).
        void Close()
        {
            // Both steps run inside Dialogs.Run, so any message box raised while closing is
            // answered instead of blocking the test.
            Dialogs.Run(() => { f.Close(); global.MDIPOS.Hide(); });
        }

        /// <summary>
        /// Reads a control field by name; an unknown name makes GetField return null, so the read
        /// then throws.
        /// </summary>
        T C<T>(string name) { return TestDb.Field<T>(f, name); }

        List<string> Call(string handler)
        {
            // Invokes the handler with the form as sender and empty arguments, as a click would.
            // It returns the message boxes raised; an empty list means the handler made no
            // complaint, which most assertions check.
            return Dialogs.Run(() => TestDb.Call(f, handler, f, EventArgs.Empty));
        }

        /// <summary>
        /// Gives the first column of the first row as a string. A DBNull value becomes an empty
        /// string, and a query with no rows throws.
        /// </summary>
        static string Sql(string sql) { return Convert.ToString(TestDb.Scalar(sql)); }

        // Moves focus as a click or Tab does on the shown form: the Enter events of the control
        // and of the tab page run (Mono raises the page's on every move inside it).
        void Focus(string name)
        {
            // Moving focus must raise no message box. Focus's own false result, when the control
            // can't take focus, is not checked.
            Assert.Empty(Dialogs.Run(() => C<Control>(name).Focus()));
        }

        /// <summary>Picks a row in the Help dialog (F1) the handler opens.</summary>
        List<string> Help(string handler, string value)
        {
            // The handler opens the Help grid modally. The callback makes the row whose first cell
            // equals value the current one, then presses the grid's OK.
            return Dialogs.Run(() => TestDb.Call(f, handler, f, EventArgs.Empty), form =>
            {
                Main.frmHelp help = (Main.frmHelp)form;
                foreach (DataGridViewRow r in help.grdHelp.Rows)
                    if (Convert.ToString(r.Cells[0].Value) == value) help.grdHelp.CurrentCell = r.Cells[0];
                TestDb.Call(help, "btnOK_Click", help, EventArgs.Empty);
                // Returning true tells Dialogs.Run the callback has dealt with the dialog, so it
                // does not close the dialog itself.
                return true;
            });
        }

        void PickSettBill(string bill)
        {
            // Outlet 1 is set again on every pick, so a pick made after another change still looks
            // the bill up under that outlet.
            f.cboSettPOS.SelectedValue = 1;
            Assert.Empty(Help("btnbillhepsett_Click", bill));
        }

        [Fact]
        public void SettlesTodaysBillInCashAndByCardAndItIsPaid()
        {
            Open();
            PickSettBill("B301");
            // The balance is the whole bill before any payment. Paying 100 in cash leaves 200,
            // which the second pick shows.
            Assert.Equal("300.00", C<TextBox>("txtSettBalAmt").Text);
            Assert.Equal("14:05:09", C<TextBox>("txtSettTime").Text);
            // Cash, the list's first mode, picked as a click on it does
            C<ComboBox>("cboSettMode").SelectedIndex = 0;
            C<TextBox>("txtSettAmt").Text = "100";
            Assert.Empty(Call("btnOK_Click"));
            // A part payment leaves the bill at status B. Only the second payment, covering the
            // remaining 200, moves it to P.
            Assert.Equal("B", Sql("select sts from pos_bill_trn where bill_no='B301'"));

            PickSettBill("B301");
            Assert.Equal("200.00", C<TextBox>("txtSettBalAmt").Text);
            // Mode 3 takes a card. Leaving the card-number box looks the card up and shows its
            // balance of 1000 and its holder.
            C<ComboBox>("cboSettMode").SelectedValue = 3;
            C<TextBox>("txtccNo").Text = "C301";
            Assert.Empty(Call("txtccNo_Leave"));
            Assert.Equal("1000.00", C<Label>("lblBalance").Text);
            Assert.Equal("Card Guest", C<Label>("txtDescription").Text);
            C<TextBox>("txtSettAmt").Text = "200";
            Assert.Empty(Call("btnOK_Click"));

            Assert.Equal("P", Sql("select sts from pos_bill_trn where bill_no='B301'"));
            // There is one receipt row per mode, each of settlement type B. The card's 1000 drops
            // by the 200 paid to 800, and a card transaction records that payment against the
            // bill.
            Assert.Equal("1:100.00:B|3:200.00:B", Sql("select string_agg(settid || ':' || amount || ':' || sett_typ, '|' order by settid) from pos_rec_trn where bill_no='B301'"));
            Assert.Equal("800.00", Sql("select balance from pos_card_master where card_no='C301'"));
            Assert.Equal("200.00", Sql("select pay from pos_card_trn where trn_refno='B301' and c_no='C301'"));
            // the next bill with Mode untouched: the card mode was cleared, and no other is taken
            PickSettBill("B302");
            Assert.Equal(new[] { "Settlement Mode: Settlement Mode Can't be Blank" }, Call("btnOK_Click"));
            // to a room: one with no guest checked in, typed after one with a guest, is refused
            TestDb.Exec("insert into pos_guest (guestname, flag) values ('Room Guest', 'F'); insert into fo_checkin_detail values ('101', currval('pos_guest_id_seq'), 'I')");
            C<ComboBox>("cboSettMode").SelectedValue = 4;
            C<TextBox>("txtroomNo").Text = "101";
            // Setting the room number's text alone fills the guest label; no Leave event is
            // needed.
            Assert.Equal("Room Guest", C<Label>("lblRoomGuest").Text);
            C<TextBox>("txtroomNo").Text = "102";
            Assert.Equal(new[] { "Guest Name: Guest Name Can't be Blank" }, Call("btnOK_Click"));
            // a bill whose time can't be read: the error is shown, not dropped with the last bill's amounts left
            TestDb.Exec("update pos_bill_trn set time='' where bill_no='B303'");
            f.cboSettPOS.SelectedValue = 1;
            // Contains rather than Equal, so other messages may come with the error.
            Assert.Contains("Error: String was not recognized as a valid DateTime.", Help("btnbillhepsett_Click", "B303"));
            Close();
        }

        [Fact]
        public void TipIsSavedInItsOwnModeWithItsOwnCardNumberAndRemark()
        {
            Open();
            PickSettBill("B301");
            // This time the mode is chosen by its text, not by index or value.
            C<ComboBox>("cboSettMode").Text = "Cash";
            C<TextBox>("txtSettAmt").Text = "300";
            C<TextBox>("txtSettRemark").Text = "paid";
            C<TextBox>("txtTipAmt").Text = "20";
            C<ComboBox>("cboSettModeTip").SelectedValue = 2;
            C<TextBox>("txtCCNoTip").Text = "4111";
            C<TextBox>("txtRemarkTip").Text = "tip";
            Assert.Empty(Call("btnOK_Click"));
            // Ordered by settlement type, the bill row B comes before the tip row T. The bill
            // row's card number is empty, while the tip carries 4111 and its own remark.
            Assert.Equal("B:1:300.00::paid|T:2:20.00:4111:tip", Sql("select string_agg(sett_typ || ':' || settid || ':' || amount || ':' || cc_no || ':' || remark, '|' order by sett_typ) from pos_rec_trn where bill_no='B301'"));
            // The 300 alone covers the 300 bill, so the 20 tip does not count toward it and the
            // bill is paid.
            Assert.Equal("P", Sql("select sts from pos_bill_trn where bill_no='B301'"));
            Close();
        }

        [Fact]
        public void SettlesAnEarlierDatesBillFromTheArchive()
        {
            Open();
            // One day before the program's system date sends the lookup to the archive (_his)
            // tables.
            f.dtpSettDate.Value = global.objmain.Get_SYSDATE().AddDays(-1);
            PickSettBill("B306");
            Assert.Equal("380.00", C<TextBox>("txtSettBalAmt").Text);
            C<ComboBox>("cboSettMode").Text = "Cash";
            Assert.Empty(Call("btnOK_Click"));
            Assert.Equal("P", Sql("select sts from pos_bill_trn_his where bill_no='B306'"));
            Assert.Equal("380.00", Sql("select amount from pos_rec_trn_his where bill_no='B306' and sett_typ='B'"));
            // The payment is written only to the archive receipt table; nothing is added to the
            // current pos_rec_trn.
            Assert.Equal("0", Sql("select count(*) from pos_rec_trn where bill_no='B306'"));
            Close();
        }

        [Fact]
        public void VoidsABillWithAReasonAndUndoesTheVoid()
        {
            Open();
            // Tab 1 voids bills. Each Focus raises the Enter events that fill the next combo, so
            // it comes before the value it sets.
            f.tabControl1.SelectedIndex = 1;
            Focus("cboCancelPos");
            C<ComboBox>("cboCancelPos").SelectedValue = 1;
            Focus("cboCancelBillNo");
            // the list's first bill is shown as soon as it is listed
            Assert.Equal("300.00", C<TextBox>("txtBillAmountCancel").Text);
            C<ComboBox>("cboCancelBillNo").SelectedValue = "B302";
            DataGridViewRow line = C<DataGridView>("grdcancel").Rows[0];
            Assert.Equal("Veg Soup 2 160.00 less salt", line.Cells[2].Value + " " + Convert.ToDouble(line.Cells[4].Value) + " " + line.Cells[6].Value + " " + line.Cells[7].Value);
            Focus("btnokCancel");
            // OK with no reason: after the message the outlet and bill chosen stay
            Assert.Equal(new[] { "Reason: Reason Can't be Blank" }, Call("btnokCancel_Click"));
            C<TextBox>("txtReason").Text = "wrong table";
            Focus("btnokCancel");
            Assert.Empty(Call("btnokCancel_Click"));
            // A void sets status C and stores the reason and the signed-in user.
            Assert.Equal("C wrong table ADMIN", Sql("select sts || ' ' || reason || ' ' || auid from pos_bill_trn where bill_no='B302'"));
            Assert.Equal("C", Sql("select sts from pos_order_trn where bill_no='B302'"));
            // Stock comes back: an SC row receives the 2 voided portions.
            Assert.Equal("2.000", Sql("select rec from pos_stock_operation where ref_no='B302' and trn_type='SC'"));

            // Tab 2 undoes a void.
            f.tabControl1.SelectedIndex = 2;
            Focus("cboposundo");
            C<ComboBox>("cboposundo").SelectedValue = 1;
            Focus("cbobillnoundo");
            Assert.Equal("B302 160.00", C<ComboBox>("cbobillnoundo").Text + " " + C<TextBox>("txtbillamtundo").Text);
            Focus("btnokundocancel");
            Assert.Empty(Call("btnokundocancel_Click"));
            Assert.Equal("B", Sql("select sts from pos_bill_trn where bill_no='B302'"));
            Assert.Equal("B", Sql("select sts from pos_order_trn where bill_no='B302'"));
            // Undoing the void restores B on both the bill and its orders, and removes the stock
            // row entirely.
            Assert.Equal("0", Sql("select count(*) from pos_stock_operation where ref_no='B302' and trn_type='SC'"));
            Close();
        }

        [Fact]
        public void MakesABillComplimentaryUnderTheChosenNCType()
        {
            Open();
            f.tabControl1.SelectedIndex = 1;
            Focus("cboCancelPos");
            C<ComboBox>("cboCancelPos").SelectedValue = 1;
            Focus("cboCancelBillNo");
            C<ComboBox>("cboCancelBillNo").SelectedValue = "B303";
            Focus("txtReason");
            C<TextBox>("txtReason").Text = "staff lunch";
            Focus("chkChangeBilltoComplimentary");
            C<CheckBox>("chkChangeBilltoComplimentary").Checked = true;
            Focus("btnokCancel");
            // A stale return value is planted first, so the assertions show that the NC type
            // picked in the dialog is what gets saved, not a value left from earlier.
            global.objmain.Set_ReturnValue("stale");
            // OK opens the NC type dialog modally. The callback selects a type and presses that
            // dialog's OK.
            List<string> msgs = Dialogs.Run(() => TestDb.Call(f, "btnokCancel_Click", f, EventArgs.Empty), form =>
            {
                frmselectNCType nc = (frmselectNCType)form;
                nc.lstNCType.SelectedItem = "Staff Meal";
                TestDb.Call(nc, "btnOK_Click", nc, EventArgs.Empty);
                return true;
            });
            Assert.Empty(msgs);
            // Complimentary is stored as status Q, with the NC type in comp_guest and the reason
            // kept.
            Assert.Equal("Q Staff Meal staff lunch", Sql("select sts || ' ' || comp_guest || ' ' || reason from pos_bill_trn where bill_no='B303'"));
            Assert.Equal("Q", Sql("select sts from pos_order_trn where bill_no='B303'"));
            Close();
        }

        [Fact]
        public void UndoesASettlementPaidInCashAndByCardAndRefundsTheCard()
        {
            Open();
            f.tabControl1.SelectedIndex = 3;
            // Runs the page's Enter handler, as moving into the page would.
            Call("tabPage5_Enter");
            C<ComboBox>("cboundosettlementpos").SelectedValue = 1;
            Assert.Empty(Help("btnbillhelpundosettlement_Click", "B304"));
            // Rows.Count includes the grid's blank new-row line, so minus one gives the two
            // settlement lines.
            Assert.Equal(2, C<DataGridView>("grdsettdetail").Rows.Count - 1);
            // The Bar's bill of the same number and date, paid by another card: that card is not refunded
            TestDb.Exec("insert into pos_card_master (card_no, type, balance, guest, session, dt) values ('C302', 0, 500, '302', 1, CURRENT_DATE)");
            TestDb.Exec("insert into pos_bill_trn (dt, property_id, posid, bill_no, tbl, pax, sub_total, total, sts, uid, time) values (CURRENT_DATE, 1, 2, 'B304', 'T1', 1, 150, 150, 'P', 'ADMIN', '12:40:00')");
            TestDb.Exec("insert into pos_rec_trn (dt, property_id, posid, bill_no, settid, amount, cc_no, uid, time, sett_typ) values (CURRENT_DATE, 1, 2, 'B304', 3, 150, 'C302', 'ADMIN', '12:45:00', 'B')");
            TestDb.Exec("insert into pos_card_trn (propertyid, ref_no, dt, head, rec, pay, flag, guest, c_no, session, settid, trn_refno, uid) values (1, 'P00302', CURRENT_DATE, 'BILL', 0, 150, 'P', '302', 'C302', 1, 3, 'B304', 'ADMIN')");
            // The undo acts only on outlet 1's bill, even though another outlet has a bill with
            // the same number and date.
            Assert.Empty(Call("btnokundosettlement_Click"));
            Assert.Equal("B", Sql("select sts from pos_bill_trn where bill_no='B304' and posid=1"));
            Assert.Equal("0", Sql("select count(*) from pos_rec_trn where bill_no='B304' and posid=1"));
            // C301 gets its payment back, reaching 1200, and its transaction for B304 is deleted;
            // C302 keeps 500 and its one row.
            Assert.Equal("1200.00", Sql("select balance from pos_card_master where card_no='C301'"));
            Assert.Equal("0", Sql("select count(*) from pos_card_trn where trn_refno='B304' and c_no='C301'"));
            Assert.Equal("500.00", Sql("select balance from pos_card_master where card_no='C302'"));
            Assert.Equal("1", Sql("select count(*) from pos_card_trn where trn_refno='B304' and c_no='C302'"));
            // Enter on the last control in tab order, which has no next control to move to
            Focus("btnundosettclose");
            // KeyEventArgs carries the Enter key the handler reads; no message may come from it.
            Assert.Empty(Dialogs.Run(() => TestDb.Call(f, "frmBillSettlement_KeyDown", f, new KeyEventArgs(Keys.Enter))));
            Close();
        }

        [Fact]
        public void VoidAndUndoOnAnEarlierDateListTheArchivedOutletAndBill()
        {
            Open();
            DateTime yesterday = global.objmain.Get_SYSDATE().AddDays(-1);
            // Setting the date alone relists the outlets for that day, and only one has archived
            // bills.
            f.dtpCancelDate.Value = yesterday;
            Assert.Equal(1, ((DataTable)C<ComboBox>("cboCancelPos").DataSource).Rows.Count);
            C<ComboBox>("cboCancelPos").SelectedValue = 1;
            // The Enter handler is called to fill the bill list, since no focus move is made here.
            Call("cboCancelBillNo_Enter");
            C<ComboBox>("cboCancelBillNo").SelectedValue = "B306";
            C<TextBox>("txtReason").Text = "duplicate";
            Assert.Empty(Call("btnokCancel_Click"));
            Assert.Equal("C", Sql("select sts from pos_bill_trn_his where bill_no='B306'"));

            // The void page is put back to today, so only the undo page looks at yesterday.
            f.dtpCancelDate.Value = global.objmain.Get_SYSDATE();
            f.dtpundo.Value = yesterday;
            C<ComboBox>("cboposundo").SelectedValue = 1;
            // The Help pick fills the bill number and its amount from the archived bill.
            Assert.Empty(Help("btnundobillhelp_Click", "B306"));
            Assert.Equal("B306", C<ComboBox>("cbobillnoundo").Text);
            Assert.Equal("380.00", C<TextBox>("txtbillamtundo").Text);
            Assert.Empty(Call("btnokundocancel_Click"));
            Assert.Equal("B", Sql("select sts from pos_bill_trn_his where bill_no='B306'"));
            Close();
        }

        [Fact]
        public void VoidWithNoOutletIsRefused()
        {
            Open();
            f.tabControl1.SelectedIndex = 1;
            // The bill is typed with no outlet chosen and no Enter events raised. The outlet check
            // refuses it, and the bill stays at B.
            C<ComboBox>("cboCancelBillNo").Text = "B302";
            C<TextBox>("txtReason").Text = "wrong table";
            Assert.Equal(new[] { "POS: POS Can't be Blank" }, Call("btnokCancel_Click"));
            Assert.Equal("B", Sql("select sts from pos_bill_trn where bill_no='B302'"));
            Close();
        }

        [Fact]
        public void ManagerOpensSettlementAndItsButtonsOpenTheirScreens()
        {
            Start();
            // The Manager dialog opens modally. The callback presses Sett./Cancel and returns
            // false, so Dialogs.Run then closes the Manager dialog and leaves the settlement form
            // open.
            Dialogs.Run(() => TestDb.Call(global.MDIPOS, "mnuManager_Click", null, EventArgs.Empty), form =>
            {
                TestDb.Call(form, "btnSettCancel_Click", null, EventArgs.Empty);
                return false;
            });
            f = null;
            // The settlement form is found among Application.OpenForms; if several match, the last
            // one is kept.
            foreach (Form open in Application.OpenForms) if (open is frmBillSettlement) f = (frmBillSettlement)open;
            Assert.NotNull(f);
            // Opened from the Manager, the settlement date can be changed.
            Assert.True(f.dtpSettDate.Enabled);

            frmManager m = new frmManager();
            // Shown modelessly, so Dialogs.Run catches each screen that a button opens modally.
            m.Show();
            List<string> tabs = new List<string>();
            // Date Change, Shift Change and KOT Reprint open for the sample's ADMIN without asking for a right
            foreach (string button in new[] { "cmdCashDrawerRes_Click", "cmdBillCancellationRes_Click", "cmdBillSettlementUpdateRes_Click", "cmdDayendRes_Click", "btnshiftchange_Click", "cmdOrderReprint_Click" })
                Dialogs.Run(() => TestDb.Call(m, button, null, EventArgs.Empty), form =>
                {
                    // A settlement form is recorded by its selected tab and any other screen by
                    // its form name. Returning false lets Dialogs.Run close each one.
                    tabs.Add(form is frmBillSettlement ? ((frmBillSettlement)form).tabControl1.SelectedTab.Name : form.Name);
                    return false;
                });
            // The first three buttons open the settlement form on tabs 1, 3 and 5; the other three
            // open their own screens.
            Assert.Equal(new[] { "tabPage1", "tabPage3", "tabPage5", "frmchangedate", "frmShiftOp", "frmBillReprintW" }, tabs);
            m.Close();
            Close();
        }
    }
}
