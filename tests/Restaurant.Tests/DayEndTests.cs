/*
 * Drives the day-end screen, the inventory ledger, the stock documents and the hourly sale report
 * by calling their own handlers on freshly reset sample data. Each test then checks the database
 * rows, the text of exported PDFs or the mail files that appeared. A test first resets the data,
 * then opens a form by running its Load handler, then clicks its handlers. ResetToPastDay records
 * the mail files present into mailsBefore, and OnlyMail counts only files added after that, so
 * OnlyMail needs ResetToPastDay earlier in the same test. The Reports list names both the PDFs
 * deleted before a run and the attachments each mail must carry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Restaurant.Reports;
using Xunit;

namespace Restaurant.Tests
{
    /// <summary>
    /// The day end (frmchangedate), the inventory ledger and the hourly sale report, run through
    /// the screens' own handlers on the sample data.
    /// </summary>
    public class DayEndTests
    {
        /// <summary>
        /// Directory where incoming mails appear as files; OnlyMail compares its listing against
        /// the snapshot taken in ResetToPastDay.
        /// </summary>
        const string MailDir = "/var/tmp/restaurant-smtp/mail/new";
        /// <summary>
        /// Deleting these PDFs before a run means any text PdfText reads afterwards was written by
        /// that run, not left over from an earlier test.
        /// </summary>
        static readonly string[] Reports = { "SALE_REPORT", "COLLECTION_REPORT", "TAX_COLLECTION_REPORT", "ITEM_SALE_REPORT",
            "SALE_SUMMARY", "DISCOUNTED_BILL", "MODIFIED_BILL", "BILL_CANCELLATION_REPORT" };

        // A quit message left by an earlier test's Application.Exit (closing the main window, a
        // day end) would close this test's first dialog at once: it is let pass first.
        static void Reset()
        {
            TestDb.Reset();
            Application.DoEvents();
        }

        // The day end refuses a run date past today (clock + 4 h): the sample's day (today) is
        // moved ten days back, with its bills, so that the next day is always allowed.
        static DateTime ResetToPastDay()
        {
            Reset();
            // In the SQL, date minus an integer moves a date back that many days. The whole shift
            // goes to the server as one batch of statements.
            string sql = "update pos_config set sys_date=sys_date-10;";
            foreach (string t in new[] { "bill", "order", "item", "tax", "rec" })
                sql += "update pos_" + t + "_trn set dt=dt-10;";
            // The modification tables move with their bills, so modified-bill data stays on the
            // same business day as the bills it belongs to.
            TestDb.Exec(sql + "update pos_bill_trn_mod set dt=dt-10; update pos_order_trn_mod set dt=dt-10; update pos_item_trn_mod set dt=dt-10");
            // Before a day end the staff cancel the other outlets' open KOTs and pending bills.
            TestDb.Exec("update pos_order_trn set sts='C' where sts='O'; update pos_bill_trn set sts='C' where sts='B'");
            string doc = Path.Combine(Application.StartupPath, "DOC");
            // File.Delete does not throw for a missing file, but it does throw when the directory
            // is missing, so the directory is created first.
            Directory.CreateDirectory(doc);
            foreach (string r in Reports) File.Delete(Path.Combine(doc, r + ".PDF"));
            // If the directory does not exist yet, an empty snapshot makes every later mail count
            // as new.
            mailsBefore = Directory.Exists(MailDir) ? Directory.GetFiles(MailDir) : new string[0];
            // The asserts compare sys_date with this value, so the sample's sys_date must start as
            // today.
            return DateTime.Today.AddDays(-10);
        }

        /// <summary>
        /// Constructs the form without showing it and runs its Load handler directly, so the
        /// handlers that follow see the state that Load sets up.
        /// </summary>
        static frmchangedate OpenDayEnd()
        {
            frmchangedate frm = new frmchangedate();
            TestDb.Call(frm, "frmchangedate_Load", frm, EventArgs.Empty);
            return frm;
        }

        /// <summary>
        /// Returns the messages raised while the handler runs. The asserts compare them as
        /// "caption: text", and an empty list means no dialog appeared.
        /// </summary>
        static List<string> Click(Form frm, string handler)
        {
            return Dialogs.Run(() => TestDb.Call(frm, handler, frm, EventArgs.Empty));
        }

        // A day end (or going back) ends with Application.Exit: its quit message is let pass
        // here, or it would close the next dialog of the test run at once.
        static List<string> Save(frmchangedate frm)
        {
            List<string> msgs = Click(frm, "cmdsave_Click");
            Application.DoEvents();
            return msgs;
        }

        // This area's Bar bills (B0000n); the other areas' bills are left out of the counts.
        const string OwnBills = " and posid=2 and bill_no like 'B0%'";

        /// <summary>
        /// The scalar arrives boxed (count, or a sum cast to int), and Convert.ToInt64 takes either
        /// one, so the asserts compare against long literals.
        /// </summary>
        static long Count(string sql)
        {
            return Convert.ToInt64(TestDb.Scalar(sql));
        }

        static string PdfText(string name)
        {
            return TestDb.PdfText(Path.Combine(Application.StartupPath, "DOC", name + ".PDF"));
        }

        /// <summary>
        /// Stays null until ResetToPastDay sets it; OnlyMail's Except would throw on null.
        /// </summary>
        static string[] mailsBefore;

        // The one day end mail the SMTP stand-in received since ResetToPastDay.
        static string OnlyMail()
        {
            // Keeps only new files whose text carries the day-end subject. Assert.Single then
            // fails on zero mails as well as on several.
            string[] mails = Directory.GetFiles(MailDir).Except(mailsBefore).Select(File.ReadAllText).Where(m => m.Contains("Subject: Day End Reports")).ToArray();
            Assert.Single(mails);
            return mails[0];
        }

        // The last report window objmain.showReportViewer opened: the text of its report's PDF, then it is closed.
        static string ViewerText()
        {
            // Last() takes the most recently opened viewer and throws if no report opened a
            // viewer.
            Main.frmReportViewer viewer = Application.OpenForms.OfType<Main.frmReportViewer>().Last();
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "DOC"));
            ((CrystalDecisions.CrystalReports.Engine.ReportDocument)viewer.crystalReportViewer1.ReportSource)
                .ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, Path.Combine(Application.StartupPath, "DOC", "VIEWER.PDF"));
            // Closing the viewer keeps the next ViewerText call from picking up a stale window.
            viewer.Close();
            return PdfText("VIEWER");
        }

        [Fact]
        public void DayEndArchivesTheDayMovesTheDateAndMailsTheReports()
        {
            DateTime day = ResetToPastDay();
            // The backup's name uses the clock's date, not the business day, which sits ten days
            // back.
            string bak = "/var/tmp/restaurant-server/Backup/Backup" + DateTime.Now.ToString("yyyy-MM-dd") + ".bak";
            File.Delete(bak);
            frmchangedate frm = OpenDayEnd();
            // btnnext_Click moves the screen's date one day forward; Save then runs the day end.
            Click(frm, "btnnext_Click");
            Assert.Empty(Save(frm));

            Assert.Equal(day.AddDays(1), Convert.ToDateTime(TestDb.Scalar("select sys_date from pos_config")));
            // Bills, KOTs and receipts all leave the live tables, so their counts must sum to
            // zero.
            Assert.Equal(0L, Count("select count(*) from pos_bill_trn") + Count("select count(*) from pos_order_trn") + Count("select count(*) from pos_rec_trn"));
            // This area's three Bar bills and their four item lines of the closed day land in
            // history.
            Assert.Equal(3L, Count("select count(*) from pos_bill_trn_his where dt='" + day.ToString("yyyy/MM/dd") + "'" + OwnBills));
            Assert.Equal(4L, Count("select count(*) from pos_item_trn_his where dt='" + day.ToString("yyyy/MM/dd") + "'" + OwnBills));
            // the day card is paid out and closed; the series restarts with its prefix
            Assert.Equal(150L, Count("select sum(pay)::int from pos_card_trn_his where head='DCC' and c_no='C7001'"));
            Assert.Equal(0L, Count("select count(*) from pos_card_master where card_no='C7001'"));
            Assert.Equal("P00002", TestDb.Scalar("select card_pay_refno from pos_config"));
            // The bill series starts again at B00001; without a day end it stays at B00004, as
            // SaveOnTheSameDateClosesNothing checks.
            Assert.Equal("B00001", TestDb.Scalar("select ord from pos_orderbill where posid=2"));
            Assert.Equal(1L, Count("select count(*) from pos_transaction_log where remark='DATE CHANGE'"));

            string sale = PdfText("SALE_REPORT");
            // The report header writes the closed day as dd/MM/yyyy, for example 01/03/2024 for
            // the first of March.
            Assert.Contains("Sales Report(Detail) for " + day.ToString("dd/MM/yyyy"), sale);
            Assert.Contains("B00002", sale);
            Assert.Contains("453.6", sale);
            Assert.Contains("Veg Biryani", PdfText("ITEM_SALE_REPORT"));
            Assert.Contains("Wrong order", PdfText("BILL_CANCELLATION_REPORT"));
            Assert.Contains("409.5", PdfText("MODIFIED_BILL"));
            Assert.Contains("48", PdfText("DISCOUNTED_BILL"));
            Assert.Contains("Card", PdfText("COLLECTION_REPORT"));
            Assert.Contains("SGST Tax", PdfText("TAX_COLLECTION_REPORT"));
            Assert.Contains("Beverage", PdfText("SALE_SUMMARY"));

            string mail = OnlyMail();
            Assert.Contains("Subject: Day End Reports", mail);
            Assert.Contains("To: manager@restaurant.example", mail);
            foreach (string r in Reports)
                Assert.Contains("filename=" + r + ".PDF", mail);
            // SQLDBBACKUP's pg_dump archive, where the backup step names it
            Assert.Equal("PGDMP", new string(File.ReadAllBytes(bak).Take(5).Select(b => (char)b).ToArray()));
        }

        [Fact]
        public void OpenOrderRefusesTheDayEnd()
        {
            DateTime day = ResetToPastDay();
            // CURRENT_DATE-10 is the moved business day, so this KOT is open on the day being
            // closed and outlet 1 holds it.
            TestDb.Exec("insert into pos_order_trn (dt, property_id, posid, order_no, sts) values (CURRENT_DATE-10, 1, 1, 'K00009', 'O')");
            frmchangedate frm = OpenDayEnd();
            Click(frm, "btnnext_Click");
            // Exactly one refusal message is shown, and afterwards neither the date nor this
            // area's live bills have changed.
            Assert.Equal(new[] { "Pending KOT: Pending KOT on Current Date" }, Save(frm));
            Assert.Equal(day, Convert.ToDateTime(TestDb.Scalar("select sys_date from pos_config")));
            Assert.Equal(3L, Count("select count(*) from pos_bill_trn where true" + OwnBills));
        }

        [Fact]
        public void SaveOnTheSameDateClosesNothing()
        {
            DateTime day = ResetToPastDay();
            frmchangedate frm = OpenDayEnd();
            // No btnnext click, so the date on screen is the current business date; saving it
            // raises no message and leaves the date, the bills and the series as they were.
            Assert.Empty(Save(frm));
            Assert.Equal(day, Convert.ToDateTime(TestDb.Scalar("select sys_date from pos_config")));
            Assert.Equal(3L, Count("select count(*) from pos_bill_trn where true" + OwnBills));
            Assert.Equal("B00004", TestDb.Scalar("select ord from pos_orderbill where posid=2"));
        }

        [Fact]
        public void FailedArchiveKeepsTheDateAndTheDay()
        {
            DateTime day = ResetToPastDay();
            // the day card's payout needs a next reference number, and an empty one fails
            TestDb.Exec("update pos_config set card_pay_refno=''");
            frmchangedate frm = OpenDayEnd();
            Click(frm, "btnnext_Click");
            List<string> msgs = Save(frm);
            Assert.Single(msgs);
            // The single message carries the exception's text after the "Error: " caption.
            Assert.StartsWith("Error: ", msgs[0]);
            Assert.Equal(day, Convert.ToDateTime(TestDb.Scalar("select sys_date from pos_config")));
            Assert.Equal(3L, Count("select count(*) from pos_bill_trn where true" + OwnBills));
            // Nothing is archived and the card still exists, so the day keeps none of the failed
            // run's work.
            Assert.Equal(0L, Count("select count(*) from pos_bill_trn_his where dt='" + day.ToString("yyyy/MM/dd") + "'" + OwnBills));
            Assert.Equal(1L, Count("select count(*) from pos_card_master where card_no='C7001'"));
        }

        [Fact]
        public void LastDayRestoresThatDayFromHistory()
        {
            // This test does not move the day back: the sample's history already holds yesterday's
            // Bar bills.
            Reset();
            foreach (string t in new[] { "bill", "order", "item", "tax", "rec" })
                TestDb.Exec("delete from pos_" + t + "_trn");
            DateTime yesterday = DateTime.Today.AddDays(-1);
            frmchangedate frm = OpenDayEnd();
            // btnPrevious_Click moves the screen's date back one day. Saving then brings that
            // day's three bills back from history into the live table and leaves none of them in
            // history.
            Click(frm, "btnPrevious_Click");
            Assert.Empty(Save(frm));
            Assert.Equal(yesterday, Convert.ToDateTime(TestDb.Scalar("select sys_date from pos_config")));
            Assert.Equal(3L, Count("select count(*) from pos_bill_trn where dt=CURRENT_DATE-1" + OwnBills));
            Assert.Equal(0L, Count("select count(*) from pos_bill_trn_his where dt=CURRENT_DATE-1" + OwnBills));
        }

        [Fact]
        public void EmailYesterdayReportsResendsTheClosedDay()
        {
            ResetToPastDay();
            // the closed day is the one before the system date: the day before yesterday, which
            // only this area's Bar bills fill (another area's archived bill of yesterday has no
            // line discount, and the item sale report drops out on it)
            TestDb.Exec("update pos_config set sys_date=CURRENT_DATE-1");
            frmchangedate frm = OpenDayEnd();
            // Only the email button is clicked, so the system date stays put; the reports are
            // rebuilt for the day before it and mailed again.
            Assert.Equal(new[] { "Email: Emai Sent" }, Click(frm, "btnemail_Click"));
            Assert.Contains("409.5", PdfText("SALE_REPORT"));
            string mail = OnlyMail();
            foreach (string r in Reports)
                Assert.Contains("filename=" + r + ".PDF", mail);
        }

        static frmInventoryLedger ShowLedger(string item)
        {
            frmInventoryLedger frm = new frmInventoryLedger();
            TestDb.Call(frm, "frmInventoryLedger_Load", frm, EventArgs.Empty);
            // Five days back puts the ledger range after the earlier purchase of I02, which is why
            // that purchase shows up only in I02's opening.
            TestDb.Field<DateTimePicker>(frm, "dateTimePicker1").Value = DateTime.Today.AddDays(-5);
            // An empty item code lists every item, here I01, I02 and I03.
            TestDb.Field<TextBox>(frm, "txtItemCode").Text = item;
            Assert.Empty(Click(frm, "btnShow_Click"));
            return frm;
        }

        static string Row(DataGridViewRow r)
        {
            // Empty cells give empty fields, so "||I02|Milk|Op. Bal. : " means cells 0 and 1 are
            // blank, the code is at index 2 and the label at index 4.
            return string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue.ToString()));
        }

        [Fact]
        public void LedgerShowsOpeningsMovementsAndBalancesAndPrintsThem()
        {
            Reset();
            frmInventoryLedger frm = ShowLedger("");
            // The grid's placeholder row for new entries is skipped.
            List<string> rows = TestDb.Field<DataGridView>(frm, "grd").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(Row).ToList();
            // one block per item, each opening read once: I02's opening holds the purchase before the range
            Assert.Equal(new[] { "I01", "I02", "I03" }, rows.Where(r => r.Contains("Op. Bal. : ")).Select(r => r.Split('|')[2]));
            Assert.Contains(rows, r => r.StartsWith("||I02|Milk|Op. Bal. : |||30.000||1480.00"));
            // Purchase P0002 brings in 5 at 210, which is 1050.00, and the running balance becomes
            // 15.000 with a value of 3050.00.
            Assert.Contains(rows, r => r.Contains("|P0002|I01|Paneer|Stock Purchase|") && r.Contains("|5.000|210.00|1050.00|") && r.Contains("|15.000|3050.00|FF-117|"));
            Assert.Contains(rows, r => r.Contains("|I0001|I02|Milk|Issue Entry|") && r.Contains("|21.000|1030.00|"));
            // One balance row closes each item's block, in item order, with the text in cell 3.
            Assert.Equal(new[] { "Balance Qty :  12.000", "Balance Qty :  21.000", "Balance Qty :  68.000" },
                rows.Where(r => r.Contains("Balance Qty")).Select(r => r.Split('|')[3]));

            Assert.Empty(Click(frm, "btnPrint_Click"));
            string text = ViewerText();
            Assert.Contains("Report: RERP_INV_LEDGER", text);
            Assert.Contains("Store:Main Store", text);
            foreach (string item in new[] { "I01 Paneer", "I02 Milk", "I03 Onion" })
                Assert.Contains(text.Split('\n'), l => l.Contains(item) && l.Contains("Op. Bal."));

            // a sales return is an issue in the listing, and so in an opening that starts after it
            TestDb.Exec("insert into pos_inv_bill_trn values (CURRENT_DATE - 4, 1, 'S01', 'R0001', 'SR', '', '', '12:00'); insert into pos_inv_item_trn (dt, property_id, s_code, ref_no, trn_type, code, qty, rate, remark, uom) values (CURRENT_DATE - 4, 1, 'S01', 'R0001', 'SR', 'I03', 5, 30, '', 1)");
            TestDb.Field<DateTimePicker>(frm, "dateTimePicker1").Value = DateTime.Today.AddDays(-3);
            Assert.Empty(Click(frm, "btnShow_Click"));
            // The new start date moves the return into I03's opening, which now reads 65.000 and
            // 1990.00.
            Assert.Contains(TestDb.Field<DataGridView>(frm, "grd").Rows.Cast<DataGridViewRow>().Select(Row), r => r.StartsWith("||I03|Onion|Op. Bal. : |||65.000||1990.00"));

            // Enter on the last control in tab order, which has no next control to move to
            frm.ActiveControl = TestDb.Field<RadioButton>(frm, "optcategory");
            // The handler must raise no message even though focus cannot move further.
            Assert.Empty(Dialogs.Run(() => TestDb.Call(frm, "frmInventoryLedger_KeyDown", frm, new KeyEventArgs(Keys.Enter))));
        }

        [Fact]
        public void LedgerRowOpensItsStockDocument()
        {
            Reset();
            frmInventoryLedger frm = ShowLedger("");
            DataGridView grd = TestDb.Field<DataGridView>(frm, "grd");
            var expected = new Dictionary<string, Type> { { "Stock Purchase", typeof(frmStockPurchase) }, { "Stock Transfer", typeof(frmStockTransfer) }, { "Stock Wastage", typeof(frmStockWastage) } };
            foreach (var kv in expected)
            {
                // Takes the first row whose cell 4 holds the document label, then double-clicks
                // column 1 of that row.
                int row = grd.Rows.Cast<DataGridViewRow>().First(r => r.Cells[4].FormattedValue.ToString() == kv.Key).Index;
                Assert.Empty(Dialogs.Run(() => TestDb.Call(frm, "grd_CellDoubleClick", grd, new DataGridViewCellEventArgs(1, row))));
                // Last with a predicate throws if the double-click opened no form of the expected
                // type.
                Form doc = Application.OpenForms.Cast<Form>().Last(f => f.GetType() == kv.Value);
                DataTable items = (DataTable)TestDb.Field<DataGridView>(doc, "grdItems").DataSource;
                // Lists the opened document's lines as "code qty"; the quantity goes through
                // double so 5.000 prints as 5.
                string lines = string.Join(",", items.Rows.Cast<DataRow>().Select(r => r["Code"] + " " + Convert.ToDouble(r["Qty"])));
                Assert.Equal(kv.Key == "Stock Purchase" ? "I01 5,I03 20" : kv.Key == "Stock Transfer" ? "I01 3,I02 4" : "I03 2", lines);
                if (kv.Key == "Stock Purchase") Assert.Equal("Fresh Farms", TestDb.Field<TextBox>(doc, "txtVendor").Text);
                if (kv.Key == "Stock Transfer") Assert.Equal("Kitchen", TestDb.Field<TextBox>(doc, "txtToStore").Text);
                // Closing the form keeps a later lookup from matching this one.
                doc.Close();
            }
        }

        [Fact]
        public void StockDocumentRefusesAnUnknownRefNo()
        {
            Reset();
            frmStockWastage frm = new frmStockWastage();
            // Show raises the form's Load event, so the store list is filled before a store is
            // picked by name.
            frm.Show();
            frm.cboStore.Text = "Main Store";
            frm.txtRefNo.Text = "W0009";
            // A reference number that does not exist for Main Store gives exactly one refusal
            // message.
            Assert.Equal(new[] { "Ref No: Invalid Ref No" }, Dialogs.Run(() => frm.fillMRN()));
            frm.Close();
        }

        // The outlet (0 Restaurant, 1 Bar) picked as a click on it does.
        static string HourlyReport(bool timeSlot, string option, int outlet = 1)
        {
            // Runs Load, picks the outlet, and sets the range from three days back to yesterday.
            // It then checks the mode radio (time slot or hourly) and then the option radio,
            // clicks OK, and returns the viewer's text.
            frmhorlysalereport frm = new frmhorlysalereport();
            TestDb.Call(frm, "frmhorlysalereport_Load", frm, EventArgs.Empty);
            TestDb.Field<ComboBox>(frm, "cbopos").SelectedIndex = outlet;
            TestDb.Field<DateTimePicker>(frm, "dateTimePicker1").Value = DateTime.Today.AddDays(-3);
            TestDb.Field<DateTimePicker>(frm, "dateTimePicker2").Value = DateTime.Today.AddDays(-1);
            TestDb.Field<RadioButton>(frm, timeSlot ? "opttimeslot" : "opthourly").Checked = true;
            TestDb.Field<RadioButton>(frm, option).Checked = true;
            Assert.Empty(Click(frm, "btnok_Click"));
            return ViewerText();
        }

        [Fact]
        public void HourlyBillsFallInTheHourTheyStart()
        {
            Reset();
            string text = HourlyReport(false, "optdetail");
            Assert.Contains("Report: POS_Hourly_Sale_Bill_Old", text);
            string[] lines = text.Split('\n');
            // 13:00 opens its hour; 09:15, 12:30, 19:45 and 21:10 lie inside theirs
            foreach (string[] b in new[] { new[] { "630", "13:00 - 14:00" }, new[] { "262.5", "09:00 - 10:00" }, new[] { "409.5", "12:00 - 13:00" },
                new[] { "283.5", "19:00 - 20:00" }, new[] { "787.5", "21:00 - 22:00" } })
                Assert.Contains(lines, l => l.Contains("| " + b[0] + " ") && l.Contains(b[1]));
            // the range starts on the first of the business month
            frmhorlysalereport frm = new frmhorlysalereport();
            TestDb.Call(frm, "frmhorlysalereport_Load", frm, EventArgs.Empty);
            // The first of the business month matches the calendar month here because the sample's
            // business date is today.
            Assert.Equal(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), TestDb.Field<DateTimePicker>(frm, "dateTimePicker1").Value.Date);
        }

        [Fact]
        public void HourlyReportOfTheFirstOutletHasItsBillsAlone()
        {
            Reset();
            string text = HourlyReport(true, "optdetail", 0);
            // B306 is a Restaurant bill; no Bar number starting B0000 may appear.
            Assert.Contains("B306", text);
            Assert.DoesNotContain("B0000", text);
        }

        [Fact]
        public void HourlyReportInEachModeAndOption()
        {
            Reset();
            Assert.Contains("POS_Hourly_Sale_Consol_old", HourlyReport(false, "optsummary"));
            // hourly, Item: the lines of a bill by the item master's name (19:45, 3 Lime Soda at 90)
            Assert.Contains(HourlyReport(false, "optcategory").Split('\n'), l => l.Contains("Lime Soda") && l.Contains("| 270 ") && l.Contains("19:00 - 20:00"));
            string slots = HourlyReport(true, "optdetail");
            Assert.Contains("Report: POS_Hourly_Sale_Bill", slots);
            // In time-slot mode a bill is placed by its slot name rather than by its hour: B00001,
            // worth 250, falls in Morning.
            Assert.Contains(slots.Split('\n'), l => l.Contains("B00001") && l.Contains("| 250 ") && l.Contains("Morning"));
            Assert.Contains(slots.Split('\n'), l => l.Contains("| 750 ") && l.Contains("Evening"));
            Assert.Contains("POS_Hourly_Sale_Consol", HourlyReport(true, "optsummary"));
            string cats = HourlyReport(true, "optcategory");
            Assert.Contains("POS_Time_Slot_Wise_Category", cats);
            // The category option groups sales by category within each slot, so Beverage has a
            // line under Afternoon.
            Assert.Contains(cats.Split('\n'), l => l.Contains("Beverage") && l.Contains("Afternoon"));
        }
    }
}
