using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Restaurant.Tests
{
    /// <summary>
    /// Bill printing: the sample bills B401 (today: Masala Dosa 2+1, Filter Coffee with Extra
    /// Sugar, Gulab Jamun 10% off, CGST/SGST 12.70 each, total 533.00, Cash 300 + Card 233) and
    /// B402 (yesterday, in _HIS: guest Asha Rao, total 210.00) of outlet 1, printer BILLPRN.
    /// Raw documents are read from the spool file, PrintDocument and report output from the
    /// cups-pdf PDF.
    /// </summary>
    public class BillPrintTests
    {
        static readonly string PdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

        static string StartSpool()
        {
            TestDb.Reset();
            string dir = Path.Combine(Path.GetTempPath(), "spool" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("POS_SPOOL_DIR", dir);
            return dir;
        }

        static byte[] Spool(string dir)
        {
            return File.ReadAllBytes(Path.Combine(dir, "BILLPRN"));
        }

        static string Text(byte[] b)
        {
            return Encoding.UTF8.GetString(b);
        }

        static string LastPdf;

        /// <summary>
        /// Runs the print and returns the text of the PDF that cups-pdf writes for it (kept as
        /// LastPdf): the newest one holding the bill number (other checkouts print to the same
        /// folder and file name).
        /// </summary>
        static string Pdf(string billNo, Action print)
        {
            DateTime start = DateTime.Now;
            string copy = LastPdf = Path.GetTempFileName();
            print();
            for (int i = 0; i < 600; i++)
            {
                Thread.Sleep(100);
                if (!Directory.Exists(PdfDir)) continue;
                foreach (FileInfo f in new DirectoryInfo(PdfDir).GetFiles("*.pdf").Where(f => f.LastWriteTime > start))
                {
                    File.Copy(f.FullName, copy, true);
                    // pdftotext gives the ligatures "ff" and "fi" as one character each.
                    string text = TestDb.PdfText(copy).Replace("\uFB00", "ff").Replace("\uFB01", "fi");
                    if (text.Contains(billNo)) return text;
                }
            }
            throw new Exception("no PDF of " + billNo);
        }

        /// <summary>The line of the report's data row that holds the item, with its wrapped continuation.</summary>
        static string RowOf(string text, string item)
        {
            string[] lines = text.Split('\n');
            int i = Array.FindIndex(lines, l => l.Contains(item));
            return lines[i] + lines[i + 1];
        }

        static void Format(int n)
        {
            TestDb.Exec("update POS_POS_MST set bill_format=" + n + " where ID=1");
        }

        /// <summary>Manager → Bill Reprint: picks outlet 1 and the bill of that date, then prints.</summary>
        static List<string> Reprint(DateTime dt, string billNo)
        {
            frmBillReprintW frm = new frmBillReprintW();
            frm.PrintFlag = "B";
            TestDb.Call(frm, "frmBillReprintW_Load", frm, EventArgs.Empty);
            TestDb.Field<DateTimePicker>(frm, "dtpDate").Value = dt;
            TestDb.Field<ComboBox>(frm, "cboPOS").SelectedIndex = 0;
            ComboBox bills = TestDb.Field<ComboBox>(frm, "cboBillNo");
            bills.SelectedIndex = bills.FindStringExact(billNo);
            Assert.Equal(billNo, bills.Text);
            List<string> msgs = Dialogs.Run(() => TestDb.Call(frm, "btnPrint_Click", frm, EventArgs.Empty));
            frm.Dispose();
            return msgs;
        }

        static DateTime Today { get { return global.objmain.Get_SYSDATE(); } }

        static void AssertB401(string s)
        {
            foreach (string t in new[] { "Masala Dosa", "Filter Coffee", "Extra Sugar", "Gulab Jamun", "CGST 2.5%", "SGST 2.5%", "12.70", "533.00", "Cash", "300.00", "Card", "233.00" })
                Assert.Contains(t, s);
        }

        [Fact]
        public void ReprintEscPosBillsOfTodayAndEarlier()
        {
            string dir = StartSpool();
            Format(3);
            Assert.Empty(Reprint(Today, "B401"));
            byte[] doc = Spool(dir);
            // No length prefix: the document starts with ESC @.
            Assert.Equal(new byte[] { 0x1B, 0x40 }, doc.Take(2).ToArray());
            string s = Text(doc);
            AssertB401(s);
            // Masala Dosa of both orders on one line.
            Assert.Matches(@"Masala Dosa\s+3\s+120\.00\s+360\.00", s);
            File.Delete(Path.Combine(dir, "BILLPRN"));

            Assert.Empty(Reprint(Today.AddDays(-1), "B402"));
            s = Text(Spool(dir));
            foreach (string t in new[] { "B402", "Masala Dosa", "Filter Coffee", "CGST 2.5%", "5.00", "210.00", "Cash", "Asha Rao" })
                Assert.Contains(t, s);

            // A bill printer with no name can't be opened; the print fails without keeping the
            // connection's reader open, so the next reprint runs.
            TestDb.Exec("update POS_Printer set Printer='' where Flag='B' and Printer='BILLPRN'");
            Assert.Contains(Reprint(Today, "B401"), m => m.StartsWith("Print Error"));
            TestDb.Exec("update POS_Printer set Printer='BILLPRN' where Flag='B' and Printer=''");
            Assert.Empty(Reprint(Today, "B401"));

            // Filter Coffee again, without its variant, after Masala Dosa, on two rows: a line of
            // its own, and the variant line keeps its quantity. A tax-free item comes first.
            TestDb.Exec("insert into POS_ITEM_MST (id, item_code, item_desc, catid, grpid, kitid, item_uom, rate, taxid) values (404, '404', 'Mineral Water', 41, 41, 1, 5, 20, 99)");
            TestDb.Exec("insert into POS_Item_trn (dt, property_id, posid, order_no, s_no, itemid, item_code, grpid, item_qty, item_rate, order_rate, taxid, bill_no) values (CURRENT_DATE, 1, 1, '4001', 0, 404, '404', 41, 1, 20, 20, 99, 'B401'), (CURRENT_DATE, 1, 1, '4002', 3, 402, '402', 41, 2, 40, 40, 41, 'B401'), (CURRENT_DATE, 1, 1, '4002', 4, 402, '402', 41, 1, 40, 40, 41, 'B401')");
            File.Delete(Path.Combine(dir, "BILLPRN"));
            Assert.Empty(Reprint(Today, "B401"));
            s = Text(Spool(dir));
            Assert.Matches(@"Mineral Water\s+1(\.0+)?\s+20\.00\s+20\.00", s);
            Assert.Matches(@"Filter Coffee\s+1(\.0+)?\s+40\.00\s+40\.00\s*\nExtra Sugar #1", s);
            Assert.Matches(@"Filter Coffee\s+3(\.0+)?\s+40\.00\s+120\.00", s);
        }

        [Fact]
        public void ReprintPrintDocumentFormatToPdf()
        {
            StartSpool();
            Format(4);
            // The logo in the Images folder beside the program, as the build puts it there.
            string logo = Path.Combine(Application.StartupPath, "Images", "InvPic.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(logo));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", "InvPic.jpg"), logo, true);
            string[] jobs = TestDb.Run("lpstat", "-W all -o").Split('\n');
            string pdf;
            try { pdf = Pdf("B401", () => Assert.Empty(Reprint(Today, "B401"))); }
            finally { File.Delete(logo); }
            // The job is in the bill printer's queue: the CUPS job list ("QUEUE-id ...") names it.
            Assert.Contains(TestDb.Run("lpstat", "-W all -o").Split('\n').Except(jobs), j => j.StartsWith("BILLPRN-"));
            Assert.Contains(" image ", TestDb.Run("pdfimages", "-list \"" + LastPdf + "\""));
            foreach (string t in new[] { "Masala Dosa", "Filter Coffee", "Gulab Jamun", "CGST 2.5%", "508.00", "12.70", "533.00" })
                Assert.Contains(t, pdf);
            // Cashier and date are set.
            Assert.Matches(@"Cashier :\s+ADMIN", pdf);
            Assert.Matches(@"Date :\s+" + Today.ToString("dd/MM/yyyy"), pdf);
            pdf = Pdf("B402", () => Assert.Empty(Reprint(Today.AddDays(-1), "B402")));
            Assert.Matches(@"Cashier :\s+CASHIER", pdf);
            foreach (string t in new[] { "Masala Dosa", "210.00", "CASH", "500.00", "290.00" })
                Assert.Contains(t, pdf);
            // The change (500 tendered on 210) is printed once, the dashed rule after it.
            Assert.Single(Regex.Matches(pdf, @"Return\s+290\.00"));
            // Format 29, found by its table line: items, amounts and totals all on the page.
            Format(29);
            pdf = Pdf("Pax : 3", () => Assert.Empty(Reprint(Today, "B401")));
            foreach (string t in new[] { "Bill No : B401", "Masala Dosa", "Gulab Jamun", "120.00", "360.00", "CGST 2.5%", "12.70", "Gross Amount", "533.00", "Card" })
                Assert.Contains(t, pdf);
        }

        [Fact]
        public void ReprintCrystalFormatToPdf()
        {
            StartSpool();
            Format(2);
            string pdf = Pdf("B401", () => Assert.Empty(Reprint(Today, "B401")));
            foreach (string t in new[] { "Masala Dosa", "Filter Coffee", "Gulab Jamun", "CGST 2.5%", "508", "12.7", "billamount = 533.00" })
                Assert.Contains(t, pdf);
            // One remark per item: each stays on its own item's row.
            Assert.Contains("Crisp", RowOf(pdf, "Masala Dosa"));
            Assert.DoesNotContain("Crisp", RowOf(pdf, "Filter Coffee"));
            Assert.Contains("Warm", RowOf(pdf, "Gulab Jamun"));
            pdf = Pdf("B402", () => Assert.Empty(Reprint(Today.AddDays(-1), "B402")));
            Assert.Contains("billamount = 210.00", pdf);
            Assert.Contains("Asha Rao", pdf);
        }

        [Fact]
        public void ReprintRefusesWithoutOutletOrBill()
        {
            TestDb.Reset();
            frmBillReprintW frm = new frmBillReprintW();
            TestDb.Call(frm, "frmBillReprintW_Load", frm, EventArgs.Empty);
            Assert.Equal(new[] { "Outlet: Select Outlet" }, Dialogs.Run(() => TestDb.Call(frm, "btnPrint_Click", frm, EventArgs.Empty)));
            TestDb.Field<ComboBox>(frm, "cboPOS").SelectedIndex = 0;
            Assert.Equal(new[] { "Bill Number: Select Bill Number" }, Dialogs.Run(() => TestDb.Call(frm, "btnPrint_Click", frm, EventArgs.Empty)));
            frm.Dispose();
        }

        [Fact]
        public void Format16PrintsTheBillAndItsPaymentQr()
        {
            string dir = StartSpool();
            Format(16);
            TestDb.Exec("update POS_Config set Merchant_Name='Sample Restaurant', UPI_ID='sample@upi'");
            Assert.Empty(Dialogs.Run(() => Assert.True(new BillPrint().PrintBill(Today, "1", "B401", false, 0))));
            byte[] doc = Spool(dir);
            string s = Text(doc);
            AssertB401(s);
            Assert.Contains("Outlet  : Restaurant", s);
            // The QR image: ESC 3 24, bands of ESC * 33, then ESC 2 restores the line spacing.
            string raw = Encoding.GetEncoding(28591).GetString(doc);
            int qr = raw.IndexOf("\x1B\x33\x18\x1B*!");
            Assert.True(qr > 0);
            Assert.Contains("\n\u001B2\n\u001Bi", raw.Substring(qr));
        }

        [Fact]
        public void Format10OpensTheDrawerThroughTheSpooler()
        {
            string dir = StartSpool();
            Format(10);
            TestDb.Exec("update POS_Config set D_Port='LPT1'");
            Assert.Empty(Dialogs.Run(() => Assert.True(new BillPrint().PrintBill(Today, "1", "B401", false, 0))));
            byte[] doc = Spool(dir);
            Assert.Equal(new byte[] { 0x1B, 0x70, 0x00, 0x19, 0xFA }, doc.Take(5).ToArray());
            AssertB401(Text(doc));
        }

        [Fact]
        public void PrintBillWhatsAppSendsFormat3ToThePhone()
        {
            TestDb.Reset();
            // Filter Coffee again, without its variant, after Masala Dosa.
            TestDb.Exec("insert into POS_Item_trn (dt, property_id, posid, order_no, s_no, itemid, item_code, grpid, item_qty, item_rate, order_rate, taxid, bill_no) values (CURRENT_DATE, 1, 1, '4002', 3, 402, '402', 41, 2, 40, 40, 41, 'B401')");
            List<string> got = new List<string>();
            HttpListener http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:18504/");
            http.Start();
            Task server = Task.Run(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext c = http.GetContext();
                    got.Add(c.Request.Url.AbsolutePath + " " + c.Request.Headers["Authorization"] + "\n" + new StreamReader(c.Request.InputStream).ReadToEnd());
                    byte[] reply = Encoding.UTF8.GetBytes(i == 0 ? "{\"id\":\"m401\"}" : "{\"messages\":[{\"id\":\"wamid.401\",\"message_status\":\"accepted\"}]}");
                    c.Response.ContentType = "application/json";
                    c.Response.OutputStream.Write(reply, 0, reply.Length);
                    c.Response.Close();
                }
            });
            try
            {
                Assert.Empty(Dialogs.Run(() => Assert.True(new BillPrint().PrintBillWhatsApp(Today, "1", "B401", false, "919000000401"))));
                Assert.True(server.Wait(10000));
            }
            finally { http.Stop(); }
            Assert.StartsWith("/v20.0/PHONE401/media Bearer TOKEN401", got[0]);
            AssertB401(got[0]);
            Assert.DoesNotContain("\x1B", got[0]);
            Assert.Matches(@"Filter Coffee\s+1(\.0+)?\s+40\.00\s+40\.00\s*\nExtra Sugar/", got[0]);
            Assert.Matches(@"Filter Coffee\s+2(\.0+)?\s+40\.00\s+80\.00", got[0]);
            Assert.StartsWith("/v20.0/PHONE401/messages", got[1]);
            Assert.Contains("\"to\":\"919000000401\"", got[1]);
            Assert.Contains("\"id\":\"m401\"", got[1]);
            Assert.Equal("accepted", TestDb.Scalar("select Response from POS_WHATSAPPSMS_LOG where Num='919000000401' and Msg='Bill B401'"));
        }

        [Fact]
        public void PrintReceiptOnlyPrintsThePayments()
        {
            string dir = StartSpool();
            Assert.Empty(Dialogs.Run(() => Assert.True(new BillPrint().PrintReceiptOnly("1", "B401", Today))));
            byte[] doc = Spool(dir);
            string s = Text(doc);
            Assert.Contains("RECEIPT", s);
            Assert.Matches(@"Cash\s+300\.00", s);
            Assert.Matches(@"Card\s+233\.00", s);
            // ESC @ first, the cut and then GS V 66 3 (feed and cut) last.
            Assert.Equal(new byte[] { 0x1B, 0x40, 0x1B, 0x61, 0x01 }, doc.Take(5).ToArray());
            Assert.EndsWith("\n\x1Bi\x1DVB\x03", s);
        }

        [Fact]
        public void PrintStockReceiptPrintsTheSlip()
        {
            string dir = StartSpool();
            // An item whose name is longer than 22 characters: its first 22 on the row, the rest below.
            TestDb.Exec("insert into POS_ITEM_MST (id, item_code, item_desc, catid, grpid, kitid, item_uom, rate, taxid) values (404, '404', 'Rava Onion Masala Dosa with Ghee', 41, 41, 1, 5, 75, 41)");
            TestDb.Exec("insert into POS_Stock_Operation (dt, itemid, rec, iss, rate, vendor, trn_type) values (CURRENT_DATE, 404, 2, 0, 75, '', 'R')");
            Assert.Empty(Dialogs.Run(() => Assert.True(new BillPrint().PrintStockReceipt(Today, "R", "", false))));
            string s = Text(Spool(dir));
            Assert.Contains("Receipt", s);
            Assert.Matches(@"Gulab Jamun\s+10\.00\s+250\.00", s);
            Assert.Matches(@"\nRava Onion Masala Dosa\s+2\.00\D+150\.00\n with Ghee\n", s);
            Assert.Matches(@"Total\s+400\.00", s);
        }

        [Fact]
        public void PrintGuestReceiptPrintsTheReceipt()
        {
            string dir = StartSpool();
            Assert.Empty(Dialogs.Run(() => Assert.True(new BillPrint().PrintGuestReceipt(Today, "R401", false))));
            string s = Text(Spool(dir));
            foreach (string t in new[] { "Receipt No   : R401", "Guest Name: Asha Rao", "Receipt Amount: 500.00", "Payment Mode: Cash", "Remark  : Advance" })
                Assert.Contains(t, s);
        }

        [Fact]
        public void CardSlipsPrint()
        {
            string dir = StartSpool();
            CardPrint cp = new CardPrint();
            Assert.Empty(Dialogs.Run(() =>
            {
                cp.RefCardFormat1("F1", "C41", "2", "401", "Asha Rao", "150", "Cash", "", "Prepaid", false, "01/01/2026", "10:00");
                cp.RecCardFormat1("R1", "C41", "2", "401", "Asha Rao", "500", "Card", "", "Prepaid", "100", false, "01/01/2026", "10:05", "650");
                cp.NewCardFormat1("N1", "C42", "1", "Ravi", "300", "Cash", "", "Prepaid", "100", false, "01/01/2026", "10:10");
            }));
            string s = Text(Spool(dir));
            foreach (string t in new[] { "REFUND CARD", "Refund Amount : 150", "Rupees One Hundred Fifty Only", "RECHARGE CARD", "Receipt Amount : 500", "Card Balance : 650",
                "NEW CARD", "Card Number : C42", "Rupees Three Hundred Only", "Guest Name : Ravi" })
                Assert.Contains(t, s);
        }
    }
}
