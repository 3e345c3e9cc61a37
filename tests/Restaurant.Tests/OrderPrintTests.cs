/*
 * Drives each public print call of OrderPrint against the sample orders and checks what reaches
 * each printer. Raw tickets are read back from one spool file per printer name, under a
 * per-process temp directory, decoded as code page 437. Format 15 tickets are read as text from
 * the PDFs that cups-pdf writes. Every test rebuilds the database and clears the spool through
 * Start. Run wraps each print call and fails if any message box appears or the call returns false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Restaurant.Tests
{
    /// <summary>
    /// KOT printing: each public call of OrderPrint on the sample orders (K50001, K50002 today at
    /// the Restaurant, K50011/K50012 of an earlier date), read back from the winspool stand-in's
    /// spool files (raw ESC/POS) or from the cups-pdf PDF (format 15).
    /// </summary>
    public class OrderPrintTests
    {
        /// <summary>
        /// Holding the process id in the directory name keeps concurrent test processes from
        /// sharing spool files.
        /// </summary>
        static readonly string Spool = Path.Combine(Path.GetTempPath(), "orderprint-spool-" + Process.GetCurrentProcess().Id);
        static readonly Encoding Cp437 = Encoding.GetEncoding(437);
        /// <summary>
        /// The control sequence that every raw ticket is expected to end with.
        /// </summary>
        const string Cut = "\u001bi\u001dVB\u0003";

        static OrderPrint Start()
        {
            // The database is rebuilt and the spool directory removed before the environment
            // variable is set and the OrderPrint is built, so each test starts with no printed
            // output.
            TestDb.Reset();
            Clear();
            Environment.SetEnvironmentVariable("POS_SPOOL_DIR", Spool);
            return new OrderPrint();
        }

        static void Clear()
        {
            if (Directory.Exists(Spool)) Directory.Delete(Spool, true);
        }

        static string Printed(string printer)
        {
            // Each printer has a single file named after it, holding every byte sent to that
            // printer since the last Clear.
            string f = Path.Combine(Spool, printer);
            // A missing file gives "", so Assert.Equal("", Printed(...)) checks that nothing was
            // sent to that printer.
            return File.Exists(f) ? Cp437.GetString(File.ReadAllBytes(f)) : "";
        }

        /// <summary>
        /// The business date is used rather than the clock, so that orders of "today" match the
        /// sample data.
        /// </summary>
        static DateTime Today { get { return global.objmain.Get_SYSDATE(); } }

        static DateTime Earlier
        {
            // Taken from the history table, so it is whatever date the sample stores for K50011.
            get { return Convert.ToDateTime(TestDb.Scalar("select dt from pos_order_trn_his where order_no='K50011'")); }
        }

        static string Line(string item, string qty)
        {
            // This builds one ticket row: the item is padded to 36 columns and the quantity is
            // right-aligned in 5. For example, Line("Dal Makhani", "1.000") is "Dal Makhani", 25
            // spaces, then "1.000". Line(x, "3") puts four spaces before the 3.
            return item.PadRight(36) + qty.PadLeft(5);
        }

        static void Run(Func<bool> print)
        {
            bool ok = false;
            // Dialogs.Run returns the text of any message box that opened, so an empty list means
            // the print raised no error message.
            Assert.Empty(Dialogs.Run(() => ok = print()));
            Assert.True(ok);
        }

        [Fact]
        public void KotReprintOfTodayAndEarlierOrderGivesEachKitchenOnlyItsItems()
        {
            OrderPrint op = Start();
            // The "O" flag prints the ticket as a reprint. Each kitchen printer receives only its
            // own department's items, and ORDERPRN also receives the order.
            Run(() => op.PrintOrder(Today, "1", "K50001", false, "O"));
            string main = Printed("KITCHEN51"), tandoor = Printed("KITCHEN52");
            Assert.StartsWith("\u001b@\u001ba\u0001", main);
            Assert.EndsWith(Cut, main);
            Assert.Contains("REPRINT", main);
            Assert.Contains("Department : MAIN KITCHEN", main);
            Assert.Contains("Remark  : Birthday table", main);
            Assert.Contains(Line("Paneer Butter Masala", "2.000"), main);
            Assert.Contains("   **No onion", main);
            Assert.Contains("Extra Cheese #1.000", main);
            Assert.Contains(Line("Dal Makhani", "1.000"), main);
            Assert.DoesNotContain("Naan", main);
            Assert.Contains(Line("Butter Naan", "4.000"), tandoor);
            Assert.DoesNotContain("Paneer", tandoor);
            Assert.Contains("Butter Naan", Printed("ORDERPRN"));

            // The spool is cleared so the files read next hold only K50011's tickets.
            Clear();
            Run(() => op.PrintOrder(Earlier, "1", "K50011", false, "O"));
            main = Printed("KITCHEN51");
            tandoor = Printed("KITCHEN52");
            // The order number is followed by 13 spaces and then the order's own date, not the
            // business date.
            Assert.Contains("K50011             " + Earlier.ToString("dd/MM/yyyy"), main);
            Assert.Contains(Line("Paneer Butter Masala", "3.000"), main);
            Assert.Contains("   **Mild", main);
            Assert.Contains("Less Spicy #1.000", main);
            Assert.Contains("Remark  : Window seat", main);
            Assert.DoesNotContain("Roti", main);
            Assert.Contains(Line("Tandoori Roti", "5.000"), tandoor);
            Assert.DoesNotContain("Paneer", tandoor);
        }

        [Fact]
        public void EveryOrderFormatFromOneTo14PrintsTheKitchenTickets()
        {
            OrderPrint op = Start();
            for (int format = 1; format <= 14; format++)
            {
                Clear();
                // Every format prints the same order. Formats 2 and 3 are expected on the GARDEN
                // printers, and the rest on the KITCHEN ones.
                TestDb.Exec("update pos_pos_mst set order_format=" + format + " where id=1");
                Run(() => op.PrintOrder(Today, "1", "K50001", false, ""));
                string prefix = format == 2 || format == 3 ? "GARDEN" : "KITCHEN";
                string main = Printed(prefix + "51"), tandoor = Printed(prefix + "52");
                Assert.True(main.Contains("Paneer Butter Masala") && !main.Contains("Naan"), "format " + format + ": " + main);
                Assert.True(tandoor.Contains("Butter Naan") && !tandoor.Contains("Paneer"), "format " + format + ": " + tandoor);
                // Only format 7 is checked for a leading blank line.
                if (format == 7) Assert.StartsWith("\n", main);
                // Format 11 adds tax rows, with the label in 30 columns and the amount
                // right-aligned in 10.
                if (format == 11) Assert.Contains("CGST 2.5%".PadRight(30) + "18.40".PadLeft(10), main);
            }
        }

        /// <summary>The text of the newest PDF cups-pdf writes that names the kitchen.</summary>
        static string PdfOf(string kitchen, DateTime since)
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // The loop polls up to 600 times, sleeping 100 ms after each pass, so it gives up
            // after about a minute. The first check runs at once.
            for (int i = 0; i < 600; i++, Thread.Sleep(100))
            {
                if (!Directory.Exists(dir)) continue;
                foreach (string f in Directory.GetFiles(dir, "*.pdf"))
                {
                    // PDFs older than the print call are skipped, so one left by an earlier job
                    // cannot match.
                    if (File.GetLastWriteTime(f) < since) continue;
                    string text = TestDb.PdfText(f);
                    if (text.Contains("Department : " + kitchen)) return text;
                }
            }
            // An empty result makes the Contains assertions that follow fail.
            return "";
        }

        [Fact]
        public void Format15PrintsEachKitchenTicketThroughPrintDocument()
        {
            OrderPrint op = Start();
            // cups-pdf names every job's PDF alike, so one kitchen printer at a time.
            TestDb.Exec("update pos_printer set machinename='POS9' where printer='KITCHEN52'");
            // Starting the window one second early still counts a PDF whose timestamp is rounded
            // down to the same second.
            DateTime since = DateTime.Now.AddSeconds(-1);
            // Outlet "2" holds K50012, which prints through the format-15 PrintDocument path.
            Run(() => op.PrintOrder(Earlier, "2", "K50012", false, "O"));
            string main = PdfOf("MAIN KITCHEN", since);
            Assert.Contains("KOT NO : K50012", main);
            Assert.Contains("REPRINT", main);
            Assert.Contains("Paneer Butter Masala", main);
            Assert.Contains("1.000", main);
            Assert.Contains("Extra Cheese #1.000", main);
            Assert.Contains("** Mild", main);
            Assert.Contains("Window seat", main);
            Assert.DoesNotContain("Roti", main);

            // The machines are swapped: KITCHEN51 moves to POS9 and KITCHEN52 to POS1, so this run
            // produces only the tandoor PDF.
            TestDb.Exec("update pos_printer set machinename=case printer when 'KITCHEN51' then 'POS9' else 'POS1' end where printer like 'KITCHEN5_'");
            since = DateTime.Now.AddSeconds(-1);
            Run(() => op.PrintOrder(Earlier, "2", "K50012", false, "O"));
            string tandoor = PdfOf("TANDOOR", since);
            Assert.Contains("Tandoori Roti", tandoor);
            Assert.Contains("2.000", tandoor);
            Assert.DoesNotContain("Paneer", tandoor);
            // The tandoor ticket went to PDF, so its raw spool file stays empty.
            Assert.Equal("", Printed("KITCHEN52"));
        }

        [Fact]
        public void ModifiedOrderPrintsChangesWithVariantsUnderTheirItem()
        {
            OrderPrint op = Start();
            // The snapshot of the last save: naan as now, one paneer, two roti since taken off.
            TestDb.Exec("insert into pos_order_trn_mod (dt, posid, order_no, sno) values (current_date, 1, 'K50001', 1);" +
                "insert into pos_item_trn_mod (dt, posid, order_no, s_no, itemid, item_qty, item_rate, sn) values " +
                "(current_date, 1, 'K50001', 1, 503, 4, 40, 1), (current_date, 1, 'K50001', 2, 501, 1, 220, 1), (current_date, 1, 'K50001', 3, 504, 2, 25, 1)");
            // With "M", only the differences from the snapshot print. Paneer is 2 now and 1
            // before, so the ticket shows (+) 1. Dal Makhani is not in the snapshot, so it prints
            // in full. Roti was 2 and is now gone, so it shows (-) 2.000. Naan is unchanged and is
            // left out.
            Run(() => op.PrintOrder(Today, "1", "K50001", false, "M"));
            string main = Printed("KITCHEN51"), tandoor = Printed("KITCHEN52");
            Assert.Contains("MODIFIED", main);
            Assert.Contains(Line("Paneer Butter Masala(+)", "1"), main);
            Assert.Contains(Line("Dal Makhani", "1.000"), main);
            // The variant line must come before the next item, which shows it stays under its own
            // item.
            Assert.True(main.IndexOf("Extra Cheese") < main.IndexOf("Dal Makhani"), main);
            Assert.Contains(Line("Tandoori Roti(-)", "2.000"), tandoor);
            Assert.DoesNotContain("Naan", tandoor);
        }

        [Fact]
        public void BillModifyMergesTheBillsOrdersPerKitchenOrOnTheBillPrinter()
        {
            OrderPrint op = Start();
            // Both orders are put on one bill. With bm_kot on, the bill-modify print goes to each
            // kitchen.
            TestDb.Exec("update pos_order_trn set bill_no='K5B001' where order_no in ('K50001','K50002'); update pos_config set bm_kot=true");
            Run(() => op.PrintOrderBillModify(Today, "1", "K5B001", false, ""));
            string main = Printed("KITCHEN51"), tandoor = Printed("KITCHEN52");
            Assert.Contains("Bill Modify", main);
            // The quantity of 3 is the bill's orders merged: 2 paneer from K50001 plus the rest
            // from K50002.
            Assert.Contains(Line("Paneer Butter Masala", "3"), main);
            Assert.DoesNotContain("Roti", main);
            Assert.Contains(Line("Tandoori Roti", "3.000"), tandoor);
            Assert.DoesNotContain("Paneer", tandoor);

            Clear();
            // With bm_kot off, the whole merged list goes to BILLPRN and none to the kitchens.
            TestDb.Exec("update pos_config set bm_kot=false");
            Run(() => op.PrintOrderBillModify(Today, "1", "K5B001", false, ""));
            string bill = Printed("BILLPRN");
            Assert.Contains(Line("Paneer Butter Masala", "3"), bill);
            Assert.Contains(Line("Butter Naan", "4.000"), bill);
            Assert.EndsWith(Cut, bill);
            Assert.Equal("", Printed("KITCHEN51"));
        }

        [Fact]
        public void ComplimentaryPrintsOneSlipOfSeveralOrdersOnTheBillPrinter()
        {
            OrderPrint op = Start();
            // The order numbers are passed as one comma-separated string, and both orders go on a
            // single NC slip.
            Run(() => op.PrintOrderconsol(Today, "1", "K50001,K50002", false));
            string nc = Printed("BILLPRN");
            Assert.Contains("***NC***", nc);
            Assert.Contains(Line("Paneer Butter Masala", "3"), nc);
            Assert.Contains(Line("Tandoori Roti", "3.000"), nc);
            Assert.Contains("Auth. Signatature", nc);
        }

        [Fact]
        public void TableTransferTellsEachKitchenOfTheMovedOrders()
        {
            OrderPrint op = Start();
            // K50001 is moved to the destination table first, so the "ALL" transfer from K51 to
            // K52 concerns the moved orders.
            TestDb.Exec("update pos_order_trn set tbl='K52' where order_no='K50001'");
            Run(() => op.PrintTableTransfer(Today, "1", "ALL", "K51", "K52"));
            foreach (string kitchen in new[] { "KITCHEN51", "KITCHEN52" })
            {
                string slip = Printed(kitchen);
                // Splitting on the heading gives one more piece than there are occurrences, so
                // this checks the heading appears exactly once per kitchen.
                Assert.Equal(1, slip.Split(new[] { "Table Transfer" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("From Table : K51", slip);
                Assert.Contains("To Table : K52", slip);
            }
        }

        [Fact]
        public void KitchenMessageGoesToThatKitchenOnly()
        {
            OrderPrint op = Start();
            // The department name TANDOOR maps to the KITCHEN52 printer.
            Run(() => op.KitchenMessage("TANDOOR", "K51", "Two more naan, quick", "Restaurant"));
            string slip = Printed("KITCHEN52");
            Assert.Contains("** MESSAGE **", slip);
            Assert.Contains("Table : K51", slip);
            Assert.Contains("Two more naan, quick", slip);
            Assert.Equal("", Printed("KITCHEN51"));
        }
    }
}
