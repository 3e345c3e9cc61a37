/*
 * Checks the manager's sale view, receipt-printer reports, bar-code labels and the expense, stock
 * and guest-receipt screens on the sample data, which is reset for each fact. Forms are shown
 * directly or through global.objmain, their public controls are set, and private handlers or byte
 * builders are run with TestDb.Call. Dialogs.Run collects the messages shown, and its second
 * argument receives a form the handler opens, so a report's text or an entry screen can be worked
 * with before it closes. Results are read from the grids' DataTables, the byte arrays built for
 * printing, and the rows written to the database.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Restaurant.Tests
{
    /// <summary>
    /// The manager's screens on the sample data. Printing through BillPrint is BillPrintTests':
    /// these tests stop at the bytes built or the rows written.
    /// </summary>
    public class ManagerScreensTests
    {
        /// <summary>
        /// The PC's date in yyyy/MM/dd, the form these tests use to match DT columns.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy/MM/dd");

        /// <summary>
        /// Every grid here is bound to a DataTable, so its rows are read from the DataSource.
        /// </summary>
        static DataTable Grid(DataGridView grd) { return (DataTable)grd.DataSource; }

        [Fact]
        public void SaleViewShowsTheBusinessDatesBillsSettlementsOpenOrdersAndSums()
        {
            TestDb.Reset();
            // Only the sample's own sale (bills 8001-8003, order 8004) stays on the date.
            TestDb.Exec("delete from pos_bill_trn where bill_no not like '800_'; delete from pos_rec_trn where bill_no not like '800_'; delete from pos_order_trn where order_no not like '800_'");
            frmSaleView frm = new frmSaleView();
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.WindowState = FormWindowState.Maximized;
            frm.ControlBox = false;
            frm.Show();

            // Bills come in number order with status P, B or C.
            Assert.Equal(new[] { "8001 105.00 P", "8002 126.00 B", "8003 21.00 C" },
                Grid(frm.grdBills).Rows.Cast<DataRow>().Select(r => r["Bill No"] + " " + Convert.ToDouble(r["Total"]).ToString("0.00") + " " + r["Status"]));
            // Only the paid bill's 105 appears as Cash in the settlement grid.
            DataRow mode = Grid(frm.grdSettlement).Rows[0];
            Assert.Equal("Cash 105.00", mode["Mode"] + " " + Convert.ToDouble(mode["Amount"]).ToString("0.00"));
            DataRow order = Grid(frm.grdOrders).Rows.Cast<DataRow>().Single();
            Assert.Equal("Bar 8004 T4 60.00", order["Outlet"] + " " + order["Order No"] + " " + order["Table"] + " " + Convert.ToDouble(order["Amount"]).ToString("0.00"));
            // The cancelled bill 8003 stays out of the sums.
            Assert.Equal("220.00 11.00 0.00 231.00 5", string.Join(" ", frm.txtNetSale.Text, frm.txtTaxes.Text, frm.txtDiscount.Text, frm.txtTotal.Text, frm.txtCovers.Text));
            frm.Close();
        }

        /// <summary>
        /// Picks the report, clicks View, and reads the text of the frmShowBill window the handler
        /// opens. Line breaks are changed to \n so the expected text can be written the same way on
        /// any platform.
        /// </summary>
        static string View(frmReceiptPrinterReport frm, string report)
        {
            frm.cboReport.SelectedItem = report;
            string text = null;
            Dialogs.Run(() => TestDb.Call(frm, "btnView_Click", frm, EventArgs.Empty),
                f => { text = ((frmShowBill)f).txtBill.Text; return false; });
            return text.Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void ReportsShowTheSaleByModeBillsItemsAndCancellationsOfAnOutlet()
        {
            TestDb.Reset();
            frmReceiptPrinterReport frm = new frmReceiptPrinterReport();
            frm.Show();
            // The report date starts on today's date.
            Assert.Equal(DateTime.Today, frm.dtpDate.Value.Date);
            // Other areas sell in the Bar today too: the sample's own sale (8001-8004) moves to a day of its own.
            TestDb.Exec("update pos_bill_trn set dt='2000/01/08' where bill_no like '800_'; update pos_rec_trn set dt='2000/01/08' where bill_no like '800_'; "
                + "update pos_order_trn set dt='2000/01/08' where order_no like '800_'; update pos_item_trn set dt='2000/01/08' where order_no like '800_'");
            frm.dtpDate.Value = new DateTime(2000, 1, 8);
            // Outlet 2 is the Bar, the name printed on the report's second line.
            frm.cboPOS.SelectedValue = 2;

            string sett = View(frm, "Settlement");
            Assert.StartsWith("Sample Restaurant\nBar\nSettlement Report : 08/01/2000\n", sett);
            // The columns are fixed-width text: mode, count, then the amount right-aligned.
            Assert.Contains("\nCash                         1    105.00\n", sett);
            Assert.Contains("\nTotal                             105.00\n", sett);
            string bills = View(frm, "Bills");
            // Each bill line shows its number, table, covers and total, and a dashed rule follows
            // the last bill.
            Assert.Contains("\n8001        T1             2      105.00\n8002        T2             3      126.00\n---", bills);
            Assert.Contains("\nTotal                             231.00\n", bills);
            // Items of billed orders only: not the cancelled 8003 nor the open 8004.
            string items = View(frm, "Items");
            // Quantities and amounts: 2 teas make 40, 20 each, and 3 sandwiches make 180, 60 each;
            // the labels below print those prices too.
            Assert.Contains("\nMasala Tea                   2     40.00\nVeg Sandwich                 3    180.00\n---", items);
            string cancel = View(frm, "Cancellation");
            // A cancelled bill shows the user and the amount, with the reason indented on the next
            // line.
            Assert.Contains("\n8003        ADMIN                  21.00\n  Wrong table\n", cancel);

            // The printed document: ESC @, the same text, five feeds and ESC i (the cut).
            byte[] doc = (byte[])TestDb.Call(frm, "ReportBytes", cancel);
            Assert.Equal("\x1b@" + cancel + "\n\n\n\n\n\x1bi", Encoding.UTF8.GetString(doc));
            frm.Close();
        }

        [Fact]
        public void ReportsRefuseWithoutAReportChosen()
        {
            TestDb.Reset();
            frmReceiptPrinterReport frm = new frmReceiptPrinterReport();
            frm.Show();
            Assert.Equal(new[] { "Reports: Select Report" }, Dialogs.Run(() => TestDb.Call(frm, "btnPrint_Click", frm, EventArgs.Empty)));
            frm.Close();
        }

        [Fact]
        public void BarCodePrintMakesOneLabelPerUnitAndRefusesWithoutAQuantity()
        {
            TestDb.Reset();
            frmBarCodePrint frm = new frmBarCodePrint();
            frm.Show();
            // With no quantity entered, printing is refused with one message.
            Assert.Equal(new[] { "Bar Code Print: Enter Quantity" }, Dialogs.Run(() => TestDb.Call(frm, "btnPrint_Click", frm, EventArgs.Empty)));

            DataTable items = Grid(frm.grdItems);
            items.Select("ID=81")[0]["Qty"] = 2;
            items.Select("ID=82")[0]["Qty"] = 1;
            // LabelBytes builds the document from the Qty column: 2 of item 81 and 1 of item 82.
            string doc = Encoding.UTF8.GetString((byte[])TestDb.Call(frm, "LabelBytes"));
            string tea = "Masala Tea\nRs. 20.00\n\x1dh<\x1dw\x02\x1dH\x02\x1dkI\x07{BTEA81\n\n";
            string sandwich = "Veg Sandwich\nRs. 60.00\n\x1dh<\x1dw\x02\x1dH\x02\x1dkI\x07{BSAN82\n\n";
            // After the header, each label repeats once per unit in grid order, so the tea label
            // appears twice, followed by the trailing feeds and the cut.
            Assert.Equal("\x1b@\x1b" + "a\x01" + tea + tea + sandwich + "\n\n\n\x1bi", doc);
            frm.Close();
        }

        [Fact]
        public void ExpenseEntryRecordsReceiptsAndPayoutsForTheDayEnd()
        {
            TestDb.Reset();
            int listed = 0;
            // The entry screen is opened through the main object. The callback saves a first entry
            // as the default type, which lands in Rec, then a Payout, and counts the grid's rows
            // before the screen closes.
            Dialogs.Run(() => global.objmain.showExpenseEntry(), f =>
            {
                Main.frmExpenseEntry frm = (Main.frmExpenseEntry)f;
                frm.txtAmount.Text = "5000";
                frm.txtRemark.Text = "Opening cash";
                TestDb.Call(frm, "btnSave_Click", frm, EventArgs.Empty);
                frm.cboType.SelectedItem = "Payout";
                frm.txtAmount.Text = "1200";
                frm.txtRemark.Text = "Milk";
                TestDb.Call(frm, "btnSave_Click", frm, EventArgs.Empty);
                listed = Grid(frm.grdEntries).Rows.Count;
                return false;
            });
            Assert.Equal(2, listed);
            // Sorting by Rec descending puts the receipt first; each entry fills one column and
            // leaves the other at 0.
            Assert.Equal(new[] { "5000.00 0.00 Opening cash", "0.00 1200.00 Milk" },
                TestDb.Rows("select * from POS_EXP_TRN where dt='" + Today + "' order by Rec desc").Rows.Cast<DataRow>()
                    .Select(r => Convert.ToDouble(r["Rec"]).ToString("0.00") + " " + Convert.ToDouble(r["Pay"]).ToString("0.00") + " " + r["Remark"]));
            // The day end's cash lines read these sums.
            DataRow sums = TestDb.Rows("Select Sum(Rec),sum(Pay) from POS_EXP_TRN where dt='" + Today + "' ").Rows[0];
            // 5000 received less 1200 paid out leaves 3800.
            Assert.Equal(3800, Convert.ToDouble(sums[0]) - Convert.ToDouble(sums[1]));
        }

        [Fact]
        public void ExpenseEntryRefusesAMissingAmount()
        {
            TestDb.Reset();
            Main.frmExpenseEntry frm = new Main.frmExpenseEntry();
            frm.Show();
            frm.txtRemark.Text = "Milk";
            // With no amount, the save is refused and no row is written.
            Assert.Equal(new[] { "Receipt/Payout: Enter Amount" }, Dialogs.Run(() => TestDb.Call(frm, "btnSave_Click", frm, EventArgs.Empty)));
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from POS_EXP_TRN")));
            frm.Close();
        }

        [Fact]
        public void StockEntryReceivesFromAVendorAndWastesWithoutOne()
        {
            TestDb.Reset();
            frmbasicstockoperation frm = new frmbasicstockoperation();
            frm.Show();
            // With no quantity in the grid, the stock save is refused.
            Assert.Equal(new[] { "Stock Entry: Enter Quantity" }, Dialogs.Run(() => TestDb.Call(frm, "SaveStock")));

            frm.cboVendor.SelectedIndex = frm.cboVendor.FindStringExact("Fresh Farms");
            DataTable items = Grid(frm.grdItems);
            items.Select("ID=81")[0]["Qty"] = 10;
            items.Select("ID=81")[0]["Rate"] = 15;
            items.Select("ID=82")[0]["Qty"] = 4;
            // Item 82 has no rate typed and is stored at 60.
            Assert.True((bool)TestDb.Call(frm, "SaveStock"));
            Assert.Equal("Fresh Farms", TestDb.Call(frm, "VendorName"));
            frm.cboTrnType.SelectedItem = "Waste";
            items.Select("ID=82")[0]["Qty"] = 1;
            // Only item 82 is written as waste, so the 10 entered for item 81 before the receipt
            // save is not carried into this save.
            Assert.True((bool)TestDb.Call(frm, "SaveStock"));
            // A waste entry has no vendor name.
            Assert.Equal("", TestDb.Call(frm, "VendorName"));

            string farms = TestDb.Scalar("select ID from POS_Online_Mst where Description='Fresh Farms'").ToString();
            // Receipts go to Rec and waste to Iss. The Vendor column holds the vendor's
            // POS_Online_Mst id on receipts and is empty on waste.
            Assert.Equal(new[] { "81 10 0 15 " + farms + " R", "82 4 0 60 " + farms + " R", "82 0 1 60  W" },
                TestDb.Rows("select * from POS_Stock_Operation where DT='" + Today + "' and Trn_Type in('R','W') and ItemID in(81,82) order by Trn_Type,ItemID").Rows.Cast<DataRow>()
                    .Select(r => string.Join(" ", r["ItemID"], Convert.ToDouble(r["Rec"]), Convert.ToDouble(r["Iss"]), Convert.ToDouble(r["Rate"]), r["Vendor"], r["Trn_Type"])));
            frm.Close();
        }

        [Fact]
        public void GuestReceiptTakesTheNextNumberOfTheSeriesAndLowersTheDues()
        {
            TestDb.Reset();
            frmGuestReceipt frm = new frmGuestReceipt();
            frm.Show();
            // Saving with no guest chosen is refused.
            Assert.Equal(new[] { "Guest Receipt: Select Guest" }, Dialogs.Run(() => TestDb.Call(frm, "SaveReceipt")));
            frm.cboGuest.SelectedIndex = frm.cboGuest.FindStringExact("Ravi Kumar");
            // Choosing the guest shows the outstanding dues.
            Assert.Equal("Dues : 500.00", frm.lblDues.Text);
            Assert.Equal(new[] { "Guest Receipt: Enter Amount" }, Dialogs.Run(() => TestDb.Call(frm, "SaveReceipt")));

            frm.txtAmount.Text = "300";
            frm.txtRemark.Text = "Part payment";
            // The save returns the receipt number it used, and the dues fall to 500 - 300 = 200.
            Assert.Equal("R000001", TestDb.Call(frm, "SaveReceipt"));
            Assert.Equal("Dues : 200.00", frm.lblDues.Text);
            frm.cboGuest.SelectedIndex = frm.cboGuest.FindStringExact("Acme Travels");
            // The second receipt is settled by mode 2 and has no remark.
            frm.cboSettMode.SelectedValue = 2;
            frm.txtAmount.Text = "150";
            Assert.Equal("R000002", TestDb.Call(frm, "SaveReceipt"));

            // The config counter now holds R000003, the next number of the series.
            Assert.Equal("R000003", TestDb.Scalar("select Rec_RefNo from POS_Config"));
            // GuestID is compared with the guest's id cast to text, and both receipts carry the
            // user ADMIN.
            Assert.Equal(new[] { "R000001 Ravi Kumar 300.00 1 ADMIN Part payment", "R000002 Acme Travels 150.00 2 ADMIN " },
                TestDb.Rows("select a.*,b.GuestName from POS_Buyer_Vendor_Trn a,POS_Guest b where a.GuestID=cast(b.ID as varchar) and a.DT='" + Today + "' and a.REF_No like 'R0%' order by a.REF_No").Rows.Cast<DataRow>()
                    .Select(r => string.Join(" ", r["REF_No"], r["GuestName"], Convert.ToDouble(r["RecAmount"]).ToString("0.00"), r["SETTID"], r["UID"], r["Payment_Remark"])));
            frm.Close();
        }
    }
}
