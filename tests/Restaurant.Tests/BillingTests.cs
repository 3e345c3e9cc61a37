/*
 * Drives the billing form through its private handlers, called by name through TestDb.Call, and
 * checks the rows it writes to the order, item, bill, tax and series tables. Every test starts
 * with TestDb.Reset. Orders are built with AddItem and saved with SaveOrder; TwoOrders gives the
 * standard table T1. MakeBill then bills the table, and the resulting rows are flattened with Join
 * into strings that can be compared. The steps must run in that order: the table needs saved
 * orders before MakeBill, and modification needs a made bill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Restaurant.Tests
{
    public class BillingTests
    {
        // A main window closed by an earlier test ends the application (Application.Exit): the quit
        // it posts would end this test's first modal loop (a message box) at once. A dialog that
        // closes itself takes it first.
        public BillingTests()
        {
            using (Form f = new Form())
            {
                // Closing from Shown lets ShowDialog enter its modal loop and return with no
                // input, so a pending quit is used up here rather than by a later message box.
                f.Shown += (s, e) => f.Close();
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Uses the application's system date rather than the machine clock, in the same yyyy-MM-dd
        /// form used to compare the order's dt column.
        /// </summary>
        static string Day { get { return global.objmain.Get_SYSDATE().ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// A variant of 0 means none is chosen and cboVariant is left untouched; the click handler
        /// reads the combo and text box values at the moment it is called.
        /// </summary>
        static void AddItem(frmposBilling frm, int itemId, string qty, int variant = 0)
        {
            frm.cboItem.SelectedValue = itemId;
            frm.txtQty.Text = qty;
            if (variant != 0) frm.cboVariant.SelectedValue = variant;
            TestDb.Call(frm, "btnAdd_Click", frm, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the number of the saved order, or an empty string when the save is refused (see
        /// OrderWithNoItemIsRefused).
        /// </summary>
        static string SaveOrder(frmposBilling frm) { return (string)TestDb.Call(frm, "SaveOrder"); }

        // Table T1: Paneer Tikka 2 x 220, Veg Biryani 1 x 180 (Less Spicy), Masala Tea 2 x 48; then
        // Fresh Lime Soda 2 x 60 at 10 % off. GST 2.5 + 2.5 on value; bill 836 - 12 + 41.80 = 865.80.
        static frmposBilling TwoOrders(frmposBilling frm = null)
        {
            // Passing a form lets the main-window test reuse the MDI child opened by the menu;
            // otherwise a standalone form is created and shown.
            if (frm == null)
            {
                frm = new frmposBilling();
                frm.Show();
            }
            frm.txtTable.Text = "T1";
            frm.cboSteward.SelectedValue = "S01";
            frm.txtCovers.Text = "3";
            AddItem(frm, 1, "2");
            AddItem(frm, 2, "1", 1);
            AddItem(frm, 3, "2");
            // After a reset the order series starts at 00001, and a successful save empties the
            // grid, so the second order holds only the soda.
            Assert.Equal("00001", SaveOrder(frm));
            Assert.Equal(0, frm.grdItems.Rows.Count);
            AddItem(frm, 4, "2");
            // Row 0 is the soda because the grid was emptied; 10 % of 2 x 60 = 120 gives the
            // bill's disc of 12.
            frm.grdItems.Rows[0].Cells["colDisc"].Value = 10.0;
            Assert.Equal("00002", SaveOrder(frm));
            return frm;
        }

        static string MakeBill(frmposBilling frm)
        {
            // Returns the new bill number for the table currently in txtTable.
            return (string)TestDb.Call(frm, "MakeBill", 0.0);
        }

        [Fact]
        public void BillingFromTheMainWindowSavesTheOrder()
        {
            TestDb.Reset();
            mdipos main = new mdipos();
            main.Show();
            TestDb.Call(main, "mnuBilling_Click", main, EventArgs.Empty);
            // The menu handler leaves the form it opened in global.posBiling.
            frmposBilling frm = global.posBiling;
            Assert.True(frm.Visible);
            Assert.Same(main, frm.MdiParent);
            Assert.Equal("1", frm.cboPOS.SelectedValue.ToString());

            TwoOrders(frm);

            DataRow ord = TestDb.Rows("select * from POS_ORDER_TRN where order_no='00001'").Rows[0];
            // The fields are joined into one string so a single assert shows every mismatch at
            // once.
            Assert.Equal("T1 S01 3 O ADMIN " + Day, ord["tbl"] + " " + ord["stw"] + " " + ord["pax"] + " " + ord["sts"] + " " + ord["uid"] + " " + Convert.ToDateTime(ord["dt"]).ToString("yyyy-MM-dd"));
            DataTable items = TestDb.Rows("select s_no, itemid, item_qty, item_rate, order_rate, grpid, taxid from POS_ITEM_TRN where order_no='00001' order by s_no");
            Assert.Equal(3, items.Rows.Count);
            Assert.Equal("3 3 2 48 48 2 1", string.Join(" ", Array.ConvertAll(items.Rows[2].ItemArray, v => Convert.ToDouble(v).ToString())));
            DataRow var = TestDb.Rows("select * from POS_Variant_Trn where order_no='00001'").Rows[0];
            Assert.Equal("00001 2 2 1 1", var["order_no"] + " " + var["itemid"] + " " + var["s_no"] + " " + var["variant_code"] + " " + Convert.ToDouble(var["variant_qty"]));
            // The series holds the next number to issue: after two saves it is 00003.
            Assert.Equal("00003", TestDb.Scalar("select ord from POS_OrderBill where posid=1 and series_type='O'"));
            frm.Close();
            main.Close();
        }

        [Fact]
        public void TableIsBilledWithTotalsAndTaxes()
        {
            TestDb.Reset();
            frmposBilling frm = TwoOrders();
            frm.txtTable.Text = "T2";
            AddItem(frm, 401, "1");
            SaveOrder(frm);
            frm.txtTable.Text = "T1";

            Assert.Equal("B00001", MakeBill(frm));

            DataRow bill = TestDb.Rows("select * from POS_BILL_TRN where posid=1 and bill_no='B00001'").Rows[0];
            Assert.Equal("T1 S01 3 B D", bill["tbl"] + " " + bill["stw"] + " " + bill["pax"] + " " + bill["sts"] + " " + bill["bill_typ"]);
            // Tax is charged on 836 before the discount: 836 - 12 + 20.9 + 20.9 = 865.8, which
            // rounds up by 0.2 to a total of 866.
            Assert.Equal(new[] { 836.0, 12, 20.9, 20.9, 0.2, 866 }, Array.ConvertAll(new[] { "sub_total", "disc", "tax1", "tax2", "roundoff", "total" }, c => Convert.ToDouble(bill[c])));
            DataTable tax = TestDb.Rows("select taxid, taxonamt, taxamt, tax_per from POS_TAX_TRN where posid=1 and bill_no='B00001' order by taxid");
            Assert.Equal("1 836 20.9 2.5|2 836 20.9 2.5", Join(tax));
            Assert.Equal("00001 B B00001|00002 B B00001|00003 O ", Join(TestDb.Rows("select order_no, sts, bill_no from POS_ORDER_TRN where order_no like '0000%' order by order_no")));
            Assert.Equal("1 11 11 B00001", Join(TestDb.Rows("select s_no, item_tax1, item_tax2, bill_no from POS_ITEM_TRN where order_no='00001' and s_no=1")));
            // The bill series (series_type null) already holds the next number, B00002.
            Assert.Equal("B00002", TestDb.Scalar("select ord from POS_OrderBill where posid=1 and series_type is null"));
            // Masala Dosa 120: its taxes ("CGST 2.5%", "SGST 2.5%") are not named as POS_Config's,
            // Tax1 and Tax2 take them in the tax structure's order
            frm.txtTable.Text = "T2";
            Assert.Equal("B00002", MakeBill(frm));
            // 120 at 2.5 % gives 3 for each tax, and 120 + 3 + 3 = 126.
            Assert.Equal("3 3 126 3 3", Join(TestDb.Rows("select b.tax1, b.tax2, b.total, i.item_tax1, i.item_tax2 from POS_BILL_TRN b " +
                "join POS_ITEM_TRN i on i.posid=b.posid and i.dt=b.dt and i.bill_no=b.bill_no where b.posid=1 and b.bill_no='B00002'")));
            frm.Close();
        }

        [Fact]
        public void BillOfTwoTaxStructuresHoldsEachTaxCodeOnce()
        {
            TestDb.Reset();
            frmposBilling frm = new frmposBilling();
            frm.Show();
            frm.txtTable.Text = "A7";
            AddItem(frm, 401, "2"); // Masala Dosa 120 and Butter Naan 40: GST 5% after discount (codes 41, 42)
            AddItem(frm, 503, "3");
            AddItem(frm, 3, "2"); // Masala Tea 48: GST 5% (codes 1, 2)
            SaveOrder(frm);
            Assert.Equal("B00001", MakeBill(frm));
            // Masala Tea 2 x 48 = 96 gives 2.4 per code. Masala Dosa 240 plus Butter Naan 3 x 40 =
            // 120 make 360, which gives 9 per code. Each code appears in exactly one row.
            Assert.Equal("1 96 2.4|2 96 2.4|41 360 9|42 360 9", Join(TestDb.Rows("select taxid, taxonamt, taxamt from POS_TAX_TRN where posid=1 and bill_no='B00001' order by taxid")));
            // Taxable: the items bearing tax after discount (240 + 120 + 96), NonTaxable the others
            Assert.Equal("456 0", Join(TestDb.Rows("select taxable, nontaxable from POS_BILL_TRN where posid=1 and bill_no='B00001'")));
            frm.Close();
        }

        [Fact]
        public void BillModificationKeepsTheOldVersionAndRebills()
        {
            TestDb.Reset();
            frmposBilling orders = TwoOrders();
            orders.txtTable.Text = "T1";
            MakeBill(orders);
            orders.Close();

            // frmManager's Bill Modification: TrnType, then the steward.
            global.objmain.Set_TrnType("BILLMODIFY");
            // Under the BILLMODIFY type, OK on the steward dialog opens the billing form in
            // modification mode. That form is found through Application.OpenForms, and the last
            // match is kept.
            frmselectSteward sel = new frmselectSteward();
            sel.Show();
            sel.cboSteward.SelectedValue = "S02";
            TestDb.Call(sel, "btnOK_Click", sel, EventArgs.Empty);
            frmposBilling frm = null;
            foreach (Form f in Application.OpenForms) if (f is frmposBilling) frm = (frmposBilling)f;
            Assert.True(frm.txtBillNo.Visible);
            Assert.False(frm.btnBill.Visible);

            frm.txtBillNo.Text = "B00001";
            TestDb.Call(frm, "LoadBill");
            // Loading merges both orders of B00001: three items from 00001 and the soda from
            // 00002.
            Assert.Equal(4, frm.grdItems.Rows.Count);
            Assert.Equal("Veg Biryani Less Spicy 00001", frm.grdItems.Rows[1].Cells["colItem"].Value + " " + frm.grdItems.Rows[1].Cells["colVariant"].Value + " " + frm.grdItems.Rows[1].Cells["colOrderNo"].Value);
            frm.grdItems.Rows[1].Cells["colQty"].Value = "2";
            // Raising Veg Biryani from 1 to 2 gives 836 + 180 = 1016, tax 25.4 twice, and 1016 -
            // 12 + 50.8 = 1054.8, rounded to 1055. The bill before the change is kept in the _MOD
            // tables with sno 1 and its old total of 866.
            Assert.True((bool)TestDb.Call(frm, "ModifyBill", 0.0));

            Assert.Equal("B00001 866 1 ADMIN", Join(TestDb.Rows("select bill_no, total, sno, auid from POS_BILL_TRN_MOD where posid=1")));
            Assert.Equal("00001 1 B00001|00002 1 B00001", Join(TestDb.Rows("select order_no, sno, bill_no from POS_ORDER_TRN_MOD where posid=1 order by order_no")));
            Assert.Equal("2 1 1 B00001", Join(TestDb.Rows("select itemid, item_qty, sn, bill_no from POS_ITEM_TRN_MOD where posid=1 and s_no=2 and order_no='00001'")));
            Assert.Equal("2 2", Join(TestDb.Rows("select itemid, item_qty from POS_ITEM_TRN where s_no=2 and order_no='00001'")));
            // The variant row's quantity follows the new item quantity of 2.
            Assert.Equal("2 1 2", Join(TestDb.Rows("select itemid, variant_code, variant_qty from POS_Variant_Trn where order_no='00001'")));
            Assert.Equal("1016 12 25.4 25.4 0.2 1055 S02 B", Join(TestDb.Rows("select sub_total, disc, tax1, tax2, roundoff, total, stw, sts from POS_BILL_TRN where posid=1 and bill_no='B00001'")));
            Assert.Equal("1016 25.4|1016 25.4", Join(TestDb.Rows("select taxonamt, taxamt from POS_TAX_TRN where posid=1 and bill_no='B00001' order by taxid")));
            frm.Close();
        }

        [Fact]
        public void OrderWithNoItemIsRefused()
        {
            TestDb.Reset();
            frmposBilling frm = new frmposBilling();
            frm.Show();
            frm.txtTable.Text = "T1";
            string orderNo = null;
            // The count is read before the save so the refused save can be shown to add no open
            // order.
            object open = TestDb.Scalar("select count(*) from POS_ORDER_TRN where sts='O'");
            List<string> msgs = Dialogs.Run(() => orderNo = SaveOrder(frm));
            Assert.Equal(new[] { "Order: No item in the order" }, msgs);
            Assert.Equal("", orderNo);
            Assert.Equal(Convert.ToInt64(open), Convert.ToInt64(TestDb.Scalar("select count(*) from POS_ORDER_TRN where sts='O'")));
            // A refused save uses up no order number: the series still stands at 00001.
            Assert.Equal("00001", TestDb.Scalar("select ord from POS_OrderBill where posid=1 and series_type='O'"));
            frm.Close();
        }

        [Fact]
        public void ToolsBillModifyRefusesASettledBill()
        {
            TestDb.Reset();
            frmposBilling orders = TwoOrders();
            orders.txtTable.Text = "T1";
            MakeBill(orders);
            orders.Close();
            // Status 'P' makes the bill settled, so LoadBill finds no unsettled bill by that
            // number.
            TestDb.Exec("update pos_bill_trn set sts='P' where bill_no='B00001'");

            // frmmiscTools' Bill Modify: return value "BMA" set before Show.
            frmposBilling frm = new frmposBilling();
            global.objmain.Set_ReturnValue("BMA");
            frm.Show();
            // Showing the form uses up the return value and clears it.
            Assert.Equal("", global.objmain.Get_ReturnValue());
            frm.txtBillNo.Text = "B00001";
            List<string> msgs = Dialogs.Run(() => TestDb.Call(frm, "LoadBill"));
            Assert.Equal(new[] { "Bill Modification: No unsettled bill B00001 today" }, msgs);
            Assert.Equal(0, frm.grdItems.Rows.Count);
            // After the failed load the save is refused too, and no row is copied into
            // POS_BILL_TRN_MOD.
            msgs = Dialogs.Run(() => TestDb.Call(frm, "btnSave_Click", frm, EventArgs.Empty));
            Assert.Equal(new[] { "Bill No: Bill No Can't be Blank" }, msgs);
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from POS_BILL_TRN_MOD where posid=1")));
            frm.Close();
        }

        static string Join(DataTable t)
        {
            List<string> rows = new List<string>();
            foreach (DataRow r in t.Rows)
                rows.Add(string.Join(" ", Array.ConvertAll(r.ItemArray, v => v is decimal ? ((decimal)v).ToString("0.##") : v.ToString())));
            return string.Join("|", rows);
        }
    }
}
