/*
 * Works frmManager's screens as a user would. Each fact resets the sample data, shows a form, sets
 * its controls by field name through TestDb.Field, and runs its handlers or save methods with
 * TestDb.Call. It then compares the rows those saves wrote with strings built from queries. Click
 * and Save route each call through Dialogs.Run, so the message boxes a handler raises come back as
 * text instead of waiting for a user. Save also returns the method's result and adds its messages
 * to a list the test keeps across several saves. Lines and Today format order lines and the
 * business date for those comparisons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Restaurant.Tests
{
    /// <summary>
    /// frmManager's item master, transfer, NC KOT / NC bill modify, reservation and guest-order
    /// screens, each opened and worked through its own handlers on the sample data. The print
    /// calls (OrderPrint, BillPrint) belong to other areas: the tests stop at what is written.
    /// </summary>
    public class ManagerScreens2Tests
    {
        // An earlier test's main window quits the application when it closes (mdipos_FormClosed);
        // the quit left queued would end this test's first dialog at once.
        static void Reset()
        {
            TestDb.Reset();
            Application.DoEvents();
        }

        /// <summary>
        /// Reaches a private control of the form by its field name, typed as T.
        /// </summary>
        static T Ctl<T>(Form f, string name) { return TestDb.Field<T>(f, name); }

        /// <summary>
        /// Raises an event handler the way the form would, with the form as sender and empty event
        /// arguments, and returns the messages it showed.
        /// </summary>
        static List<string> Click(Form f, string handler)
        {
            return Dialogs.Run(() => TestDb.Call(f, handler, f, EventArgs.Empty));
        }

        /// <summary>
        /// The method's result is captured inside the lambda. Its messages are appended, so one
        /// list can gather the messages of every save in a test and show which save raised which.
        /// </summary>
        static object Save(Form f, string method, List<string> messages)
        {
            object r = null;
            messages.AddRange(Dialogs.Run(() => r = TestDb.Call(f, method)));
            return r;
        }

        /// <summary>
        /// The business date from Get_SYSDATE, not the PC's clock, in the yyyy-MM-dd form used to
        /// match DT columns.
        /// </summary>
        static string Today { get { return global.objmain.Get_SYSDATE().ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Code SR1, group, kitchen, unit, rate and tax structure are the same for every item
        /// filled. Only the description and the category vary, which is what the two item-master
        /// tests need.
        /// </summary>
        static void FillItem(Form frm, string desc, string category)
        {
            Ctl<TextBox>(frm, "txtItemCode").Text = "SR1";
            Ctl<TextBox>(frm, "txtItemDesc").Text = desc;
            Ctl<ComboBox>(frm, "cboCategory").Text = category;
            Ctl<ComboBox>(frm, "cboGroup").Text = "Beverage";
            Ctl<ComboBox>(frm, "cboKitchen").Text = "Hot Kitchen";
            Ctl<ComboBox>(frm, "cboUOM").Text = "PCS";
            Ctl<TextBox>(frm, "txtRate").Text = "150";
            Ctl<ComboBox>(frm, "cboTaxStru").Text = "GST 5%";
        }

        [Fact]
        public void ItemMasterAddsAnItemAndChangesAnother()
        {
            Reset();
            TestDb.Exec("insert into POS_UOM_MST(UOM_DESC,Status) values('KG','A'),('GM','A'),('LTR','A'),('ML','A'),('PCS','A'),('PKT','A')"); // the start's units
            // The new item is expected to take the next id after the highest one already in the
            // table.
            int next = Convert.ToInt32(TestDb.Scalar("select max(ID) from POS_ITEM_MST")) + 1;
            frmItemMasterDetail frm = new frmItemMasterDetail();
            frm.Show();
            FillItem(frm, "Masala Soda", "Soft Drinks");
            Assert.Empty(Click(frm, "btnSave_Click"));
            DataRow r = TestDb.Rows("select * from POS_ITEM_MST where Item_Desc='Masala Soda'").Rows[0];
            // The names chosen on the form are stored as their master ids: Soft Drinks 92,
            // Beverage 2, Hot Kitchen 91 and GST 5% 1. The rate is stored as the decimal 150.
            Assert.Equal(new object[] { next, "SR1", 92, 2, 91, 150m, 1 }, new object[] { r["id"], r["item_code"], r["catid"], r["grpid"], r["kitid"], r["rate"], r["taxid"] });
            // The unit's id is read back from the table because the insert above left the id for
            // the database to assign.
            Assert.Equal(TestDb.Scalar("select ID from POS_UOM_MST where UOM_DESC='PCS'"), r["item_uom"]);

            DataGridView grd = Ctl<DataGridView>(frm, "grdItems");
            // The grid row of item 903 is found by its ID cell, not by its position. The later row
            // - 1 relies on item 902 sitting just above it.
            int row = grd.Rows.Cast<DataGridViewRow>().First(g => g.Cells["ID"].Value.ToString() == "903").Index;
            // A cell click loads that row into the editors, which the next assert reads back.
            TestDb.Call(frm, "grdItems_CellClick", grd, new DataGridViewCellEventArgs(0, row));
            Assert.Equal(new[] { "Lime Soda", "Soft Drinks", "Beverage", "Cold Kitchen", "PCS", "GST 5%" },
                new[] { "txtItemDesc", "cboCategory", "cboGroup", "cboKitchen", "cboUOM", "cboTaxStru" }.Select(n => Ctl<Control>(frm, n).Text));
            Ctl<ComboBox>(frm, "cboKitchen").Text = "Hot Kitchen";
            Ctl<TextBox>(frm, "txtRate").Text = "65";
            // With a grid row loaded, saving changes item 903 instead of adding an item. Only the
            // kitchen, now 91, and the rate, now 65, change.
            Assert.Empty(Click(frm, "btnSave_Click"));
            r = TestDb.Rows("select * from POS_ITEM_MST where ID=903").Rows[0];
            Assert.Equal(new object[] { "Lime Soda", 92, 2, 91, 65m, 1 }, new object[] { r["item_desc"], r["catid"], r["grpid"], r["kitid"], r["rate"], r["taxid"] });
            TestDb.Exec("update POS_ITEM_MST set Item_UOM=null where ID=902"); // an item with no unit: its empty id reads as 0
            TestDb.Call(frm, "grdItems_CellClick", grd, new DataGridViewCellEventArgs(0, row - 1));
            // Item 902 loads with its description, and the unit box is left empty.
            Assert.Equal(new[] { "Tomato Soup", "" }, new[] { "txtItemDesc", "cboUOM" }.Select(n => Ctl<Control>(frm, n).Text));
            frm.Close();
        }

        [Fact]
        public void ItemMasterRefusesACategoryThatIsNotInTheMaster()
        {
            Reset();
            TestDb.Exec("insert into POS_UOM_MST(UOM_DESC,Status) values('PCS','A')");
            frmItemMasterDetail frm = new frmItemMasterDetail();
            frm.Show();
            FillItem(frm, "Veg Spring Roll", "Desserts");
            // Desserts is not in the category master, so the save shows this one message and
            // writes nothing.
            Assert.Equal(new[] { "Item Master: Select the category" }, Click(frm, "btnSave_Click"));
            // The count comes back from the database as a long, hence 0L.
            Assert.Equal(0L, TestDb.Scalar("select count(*) from POS_ITEM_MST where Item_Desc='Veg Spring Roll'"));
            frm.Close();
        }

        /// <summary>
        /// orders is an SQL in-list such as "'901','902'". Each line is rendered as
        /// order/serial/item, sorted by order and serial.
        /// </summary>
        static string Lines(string orders)
        {
            return string.Join(" ", TestDb.Rows("select Order_No,S_No,ItemID from POS_ITEM_TRN where Order_No in(" + orders + ") order by Order_No,S_No")
                .Rows.Cast<DataRow>().Select(d => d[0] + "/" + d[1] + "/" + d[2]));
        }

        [Fact]
        public void TransferMovesTickedItemsToTheOtherTablesOrderAndAWholeOrderToAFreeTable()
        {
            Reset();
            frmTransferItemBill frm = new frmTransferItemBill();
            frm.Show();
            List<string> messages = new List<string>();
            ComboBox from = Ctl<ComboBox>(frm, "cboFromTable");
            // Choosing table 21 loads the three lines of its running order into the form's items
            // table.
            from.SelectedItem = "21";
            DataTable items = TestDb.Field<DataTable>(frm, "items");
            Assert.Equal(3, items.Rows.Count);
            items.Rows[1]["Move"] = true;
            items.Rows[2]["Move"] = true;
            Ctl<TextBox>(frm, "txtToTable").Text = "22";
            // SaveTransfer returns the order numbers it wrote to, here table 22's running order
            // 902.
            Assert.Equal(new[] { "902" }, ((ArrayList)Save(frm, "SaveTransfer", messages)).Cast<string>());
            Assert.Equal("901/1/901 902/1/903 902/2/902 902/3/903", Lines("'901','902'"));

            // Table 22 is reloaded and every line is ticked, so the whole order moves, this time
            // to table 25, which has no running order.
            from.SelectedItem = "22";
            foreach (DataRow dr in TestDb.Field<DataTable>(frm, "items").Rows)
                dr["Move"] = true;
            Ctl<TextBox>(frm, "txtToTable").Text = "25";
            Assert.Equal(new[] { "902" }, ((ArrayList)Save(frm, "SaveTransfer", messages)).Cast<string>());
            Assert.Empty(messages);
            // Moving a whole order changes the table on the order itself, 902 becoming table 25;
            // its lines keep their numbers.
            Assert.Equal("901:21 902:25", string.Join(" ", TestDb.Rows("select Order_No,Tbl from POS_ORDER_TRN where Order_No in('901','902') order by Order_No").Rows.Cast<DataRow>().Select(d => d[0] + ":" + d[1])));
            Assert.Equal("902/1/903 902/2/902 902/3/903", Lines("'902'"));
            frm.Close();
        }

        [Fact]
        public void TransferRefusesAMissingTableAndItemsForATableWithNoRunningOrder()
        {
            Reset();
            frmTransferItemBill frm = new frmTransferItemBill();
            frm.Show();
            List<string> messages = new List<string>();
            Ctl<ComboBox>(frm, "cboFromTable").SelectedItem = "21";
            TestDb.Field<DataTable>(frm, "items").Rows[0]["Move"] = true;
            // With no table to transfer to, the save returns null and shows the first refusal
            // message.
            Assert.Null(Save(frm, "SaveTransfer", messages));
            Ctl<TextBox>(frm, "txtToTable").Text = "30";
            // Table 30 has no running order, and not every line is ticked, so the save is refused
            // with null.
            Assert.Null(Save(frm, "SaveTransfer", messages));
            Assert.Equal(new[] { "Transfer Item: Enter the table to transfer to",
                "Transfer Item: Table 30 has no running order to take the items: tick all the items of the order" }, messages);
            // Neither refused save touched order 901.
            Assert.Equal("901/1/901 901/2/902 901/3/903", Lines("'901'"));
            frm.Close();
        }

        [Fact]
        public void NCKotModifyKeepsTheOrderAsItStoodAndWritesTheNewQuantities()
        {
            Reset();
            frmNCKotModify frm = new frmNCKotModify();
            frm.Show();
            List<string> messages = new List<string>();
            ComboBox orders = Ctl<ComboBox>(frm, "cboOrderNo");
            // Order 903 is offered for modification, while 901, the running order used above, is
            // not.
            Assert.Contains("903", orders.Items.Cast<string>());
            Assert.DoesNotContain("901", orders.Items.Cast<string>());
            // With no order chosen, the save returns false and shows the one message.
            Assert.False((bool)Save(frm, "SaveModify", messages));
            Assert.Equal(new[] { "NC KOT Modify: Select the order" }, messages);

            orders.SelectedItem = "903";
            DataTable items = TestDb.Field<DataTable>(frm, "items");
            // The first line is raised to 3 and the second set to 0.
            items.Rows[0]["Item_Qty"] = 3;
            items.Rows[1]["Item_Qty"] = 0;
            Assert.True((bool)Save(frm, "SaveModify", messages));
            // The list still holds only the earlier refusal, so the successful save showed no
            // message of its own.
            Assert.Single(messages);
            Assert.Equal("903/1/901", Lines("'903'"));
            Assert.Equal(3m, TestDb.Scalar("select Item_Qty from POS_ITEM_TRN where Order_No='903'"));
            // The _MOD table keeps the quantities as they stood before the change, 1 and 2, under
            // modification number 1, dated the business day.
            Assert.Equal("1:901:1.000 1:903:2.000", string.Join(" ", TestDb.Rows("select SN,ItemID,Item_Qty from POS_ITEM_TRN_MOD where Order_No='903' and DT='" + Today + "' order by S_No")
                .Rows.Cast<DataRow>().Select(d => d[0] + ":" + d[1] + ":" + d[2])));
            // A copy of the order header, table 23, is kept under the same modification number 1.
            Assert.Equal("23:1", string.Join(" ", TestDb.Rows("select Tbl,SNO from POS_ORDER_TRN_MOD where Order_No='903'").Rows.Cast<DataRow>().Select(d => d[0] + ":" + d[1])));
            frm.Close();
        }

        [Fact]
        public void NCBillModifyChangesTheGuestAndItemsAndWorksTheBillOutAgain()
        {
            Reset();
            frmNCbillmodification frm = new frmNCbillmodification();
            frm.Show();
            List<string> messages = new List<string>();
            Ctl<ComboBox>(frm, "cboBillNo").SelectedItem = "B00901";
            TextBox guest = Ctl<TextBox>(frm, "txtGuest");
            // Choosing the bill loads its guest text, Owner.
            Assert.Equal("Owner", guest.Text);
            guest.Text = "";
            // An empty guest is refused: false, and one message.
            Assert.False((bool)Save(frm, "SaveBill", messages));
            Assert.Equal(new[] { "NC Bill Modify: Enter the guest" }, messages);

            guest.Text = "Chef's table";
            DataTable items = TestDb.Field<DataTable>(frm, "items");
            items.Rows[0]["Item_Qty"] = 3;
            items.Rows[1]["Item_Qty"] = 0;
            Assert.True((bool)Save(frm, "SaveBill", messages));
            // Only the earlier refusal is in the list, so the successful save showed nothing.
            Assert.Single(messages);
            DataRow b = TestDb.Rows("select * from POS_BILL_TRN where Bill_No='B00901'").Rows[0];
            // The guest text is stored in the reason column and the status becomes Q. 3 of item
            // 901 make 540, 180 a unit. Each tax is 2.5% of 540 = 13.5, and the total is 540 +
            // 13.5 + 13.5 = 567.
            Assert.Equal(new object[] { "Chef's table", "Q", 540m, 13.5m, 13.5m, 567m }, new object[] { b["reason"], b["sts"], b["sub_total"], b["tax1"], b["tax2"], b["total"] });
            // The line set to 0 is gone from order 904, the bill's order.
            Assert.Equal("904/1/901", Lines("'904'"));
            Assert.Equal("13.50 13.50", string.Join(" ", TestDb.Rows("select Item_Tax1,Item_Tax2 from POS_ITEM_TRN where Order_No='904'").Rows[0].ItemArray));
            // One tax row per tax code is written again, each on the new base of 540 at 2.5%.
            Assert.Equal("CGST:540.00:13.50:2.50 SGST:540.00:13.50:2.50", string.Join(" ", TestDb.Rows("select b.TaxName,TaxOnAmt,TaxAmt,Tax_Per from POS_TAX_TRN a,POS_TAXCODE b where a.TaxID=b.ID and Bill_No='B00901' order by b.TaxName")
                .Rows.Cast<DataRow>().Select(d => string.Join(":", d.ItemArray))));
            frm.Close();
        }

        [Fact]
        public void CreateBookingSavesTwoReservationsAndRefusesOneWithoutAGuest()
        {
            Reset();
            frmcreatebooking frm = new frmcreatebooking();
            frm.Show();
            DateTime day = global.objmain.Get_SYSDATE().AddDays(2);
            // Three entries on the same day two days ahead. The third has no guest name, so it
            // must be refused.
            foreach (string[] g in new[] { new[] { "Suresh Nair", "21:15", "5", "24" }, new[] { "Lata Menon", "12:45", "", "26" }, new[] { "", "13:00", "2", "27" } })
            {
                Ctl<TextBox>(frm, "txtGuest").Text = g[0];
                Ctl<TextBox>(frm, "txtPhone").Text = "98000";
                Ctl<DateTimePicker>(frm, "dtpDate").Value = day;
                Ctl<DateTimePicker>(frm, "dtpTime").Value = day + TimeSpan.Parse(g[1]);
                Ctl<NumericUpDown>(frm, "nudCovers").Value = 2;
                Ctl<NumericUpDown>(frm, "nudCovers").Controls.OfType<TextBox>().Single().Text = g[2]; // typed into the box (emptied: its value)
                Ctl<TextBox>(frm, "txtTable").Text = g[3];
                // Each save shows exactly one message: the refusal for the nameless entry, the
                // saved notice for the others.
                Assert.Equal(new[] { g[0] == "" ? "Table Reservation: Enter the guest name" : "Table Reservation: Reservation saved" }, Click(frm, "btnSave_Click"));
            }
            // Only the two named entries exist for that day, sorted by time. The second one's
            // emptied covers box left the value 2, and both have status B.
            Assert.Equal("12:45 Lata Menon 98000 2 26 B|21:15 Suresh Nair 98000 5 24 B", string.Join("|", TestDb.Rows("select Time,Guest,Phone,Covers,Tbl,Status from POS_TABLE_BOOKING where DT='" + day.ToString("yyyy-MM-dd") + "' order by Time")
                .Rows.Cast<DataRow>().Select(d => string.Join(" ", d.ItemArray))));
            frm.Close();
        }

        [Fact]
        public void BookingExplorerListsADatesReservationsAndSaysWhenThereAreNone()
        {
            Reset();
            frmBookingExplorer frm = new frmBookingExplorer();
            frm.Show();
            // The explorer opens on the business date and lists its two bookings in time order.
            DataTable dt = (DataTable)Ctl<DataGridView>(frm, "grdBookings").DataSource;
            Assert.Equal("19:30 Ravi Kumar|20:00 Anita Rao", string.Join("|", dt.Rows.Cast<DataRow>().Select(d => d["Time"] + " " + d["Guest"])));
            DateTime day = global.objmain.Get_SYSDATE().AddDays(5);
            Ctl<DateTimePicker>(frm, "dtpDate").Value = day;
            // A day with no bookings gives one message, with the date written as dd/MM/yyyy.
            Assert.Equal(new[] { "Reservation Explorer: No reservations on " + day.ToString("dd/MM/yyyy") }, Click(frm, "btnShow_Click"));
            // The grid is emptied as well, instead of keeping the previous day's rows.
            Assert.Equal(0, ((DataTable)Ctl<DataGridView>(frm, "grdBookings").DataSource).Rows.Count);
            frm.Close();
        }

        [Fact]
        public void EditBookingChangesOneReservationCancelsAnotherAndRefusesWithoutAChoice()
        {
            Reset();
            frmEditBooking frm = new frmEditBooking();
            frm.Show();
            ComboBox cbo = Ctl<ComboBox>(frm, "cboBooking");
            // The form opens with no booking chosen and an empty guest box.
            Assert.Equal("", cbo.Text + Ctl<TextBox>(frm, "txtGuest").Text); // no booking chosen, none shown
            // Saving with no booking chosen is refused.
            Assert.Equal(new[] { "Edit Reservation: Select the reservation" }, Click(frm, "btnSave_Click"));
            // Both of today's bookings are offered.
            Assert.Equal(2, cbo.Items.Count);
            cbo.SelectedIndex = 1;
            Assert.Equal("Anita Rao", Ctl<TextBox>(frm, "txtGuest").Text);
            Ctl<NumericUpDown>(frm, "nudCovers").Value = 3;
            Ctl<TextBox>(frm, "txtTable").Text = "25";
            // The second booking is saved with 3 covers at table 25.
            Assert.Equal(new[] { "Edit Reservation: Reservation saved" }, Click(frm, "btnSave_Click"));
            cbo.SelectedIndex = 0;
            Assert.Equal("Ravi Kumar", Ctl<TextBox>(frm, "txtGuest").Text);
            // Cancelling the first booking marks it with status C, as the query below shows.
            Assert.Equal(new[] { "Edit Reservation: Reservation cancelled" }, Click(frm, "btnCancelBooking_Click"));
            Assert.Equal("Anita Rao 20:00 3 25 B|Ravi Kumar 19:30 4 21 C", string.Join("|", TestDb.Rows("select Guest,Time,Covers,Tbl,Status from POS_TABLE_BOOKING where DT='" + Today + "' order by Guest")
                .Rows.Cast<DataRow>().Select(d => string.Join(" ", d.ItemArray))));
            // The cancelled booking no longer appears in the list.
            Assert.Equal(1, cbo.Items.Count);
            frm.Close();
        }

        [Fact]
        public void GuestOrderListsTheOutletsOutsideOrdersOfADate()
        {
            Reset();
            FrmQrOrder frm = new FrmQrOrder();
            frm.Show();
            DataTable dt = (DataTable)Ctl<DataGridView>(frm, "grdOrders").DataSource;
            // The date's guest orders come as rows of order number, source letter and bill number.
            Assert.Equal("S2002 S B00906|Z1001 Z B00905", string.Join("|", dt.Rows.Cast<DataRow>().Select(d => string.Join(" ", d.ItemArray))));
            DateTime day = global.objmain.Get_SYSDATE().AddDays(1);
            Ctl<DateTimePicker>(frm, "dtpDate").Value = day;
            // A day with no orders gives one message, with the date written as dd/MM/yyyy.
            Assert.Equal(new[] { "Guest Order: No guest orders on " + day.ToString("dd/MM/yyyy") }, Click(frm, "btnShow_Click"));
            frm.Close();
        }
    }
}
