/*
 * Exercises the shared helpers of global and dbclass against the test database. Each fact resets
 * the data through TestDb, inserts a few rows of its own, calls the helpers and compares their
 * answers with numbers worked out from those rows. Helpers that can show a message run inside
 * Dialogs.Run, whose returned list holds the texts shown, so an empty list means no message
 * appeared. The SMS, mail, drawer, resize and drawing checks also read request files, a mail
 * folder, a spool file, control sizes and screen pixels. The resize check swaps global.MDIPOS for
 * a sized window and puts the original back, so later tests see the usual main window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Restaurant.Tests
{
    /// <summary>
    /// The helpers of global.cs and dbclass, one test per group, on rows the tests add (codes
    /// ending in 11 or 111, clear of the other areas' sample data). The WhatsApp senders have
    /// no test: their host can't be reached from here, so a run stops at the request.
    /// </summary>
    public class GlobalTests
    {
        /// <summary>
        /// Turns column 0 of each row into text, in the query's own order, so log tables can be
        /// compared as whole lines; a DBNull cell becomes an empty string.
        /// </summary>
        static string[] Lines(string sql)
        {
            return TestDb.Rows(sql).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
        }

        [Fact]
        public void StockAndCostCountOnlyTheItemsOwnMovementsInTheStore()
        {
            TestDb.Reset();
            // Store S11 holds both items. The S12 rows, and the receipts of I12 that are typed PU
            // or MR instead of GR, are there so each helper's result shows which movements it
            // leaves out.
            TestDb.Exec(@"insert into pos_inv_item_mst (id, name, main_unit, cost) values ('I11', 'Flour', 111, 4.5), ('I12', 'Sugar', 111, 40);
                insert into pos_inv_item_qoh (id, code, s_code, op_bal, op_rate) values ('I11', 'I11', 'S11', 10, 5), ('I12', 'I12', 'S11', 20, 40);
                insert into pos_inv_item_trn (dt, s_code, trn_type, code, qty, rate) values
                  (current_date - 2, 'S11', 'GR', 'I11', 30, 6), (current_date, 'S11', 'SA', 'I11', 8, 5.75),
                  (current_date - 5, 'S12', 'GR', 'I11', 100, 50), (current_date - 5, 'S12', 'MR', 'I12', 10, 99),
                  (current_date - 5, 'S11', 'PU', 'I12', 100, 50)");
            // One as-on date, the PC's date, is used throughout, so the SA issue dated
            // current_date falls on that date.
            DateTime today = DateTime.Today;
            // Opening 10, received 30, issued 8 today.
            Assert.Equal(32, global.findQOH("I11", "S11", today));
            // 40 is the opening 10 plus the receipt of 30. The issue of 8 dated today is not
            // subtracted here, while findQOH above subtracts it and gives 32.
            Assert.Equal(40, global.findQOHReport("I11", "S11", today));
            Assert.Equal(32, global.findQOHTrn("I11", "S11", null));
            double value;
            // The value counts movements only: 30 x 6 = 180 received less 8 x 5.75 = 46 issued
            // gives 134. The opening 10 x 5 is not part of it.
            Assert.Equal(32, global.findQOHAsOnDate("I11", "S11", today, out value));
            Assert.Equal(30 * 6 - 8 * 5.75, value);
            int uom;
            Assert.Equal("Flour", global.FindInventoryItemName("I11", out uom));
            Assert.Equal(111, uom);
            // 6 is the rate of I11's receipt two days back in S11. The S12 receipt at 50 is older,
            // so it is not the latest price.
            Assert.Equal(6, global.getlastpurchaseprice("I11"));
            // (10 x 5 + 30 x 6) / 40; the store S12's receipt stays out.
            Assert.Equal(5.75, global.getaverageprice("I11", "S11", today), 6);
            // getinvitemrate reads the MR/PU receipts: (20 x 40 + 100 x 50) / 120 in S11.
            Assert.Equal(48.333, global.getinvitemrate("I12", today, "S11", "A"), 3);
            // "L" gives 50, the rate of the only PU receipt of I12 in S11. The MR receipt at 99 is
            // in S12.
            Assert.Equal(50, global.getinvitemrate("I12", today, "S11", "L"));
            // With no mode given the rate is 40. That equals both the item's master cost and its
            // opening rate in the data above.
            Assert.Equal(40, global.getinvitemrate("I12", today, "S11"));
        }

        [Fact]
        public void UnitsAreFoundByIdOrNameAndConverted()
        {
            TestDb.Reset();
            // Each conversion row has a from_r to to_r ratio in one direction: 1 KG to 1000 GM,
            // and 1000 GM to 1 KG.
            TestDb.Exec(@"insert into pos_uom_mst (id, uom_desc, status) values (111, 'KG', 'A'), (112, 'GM', 'A');
                insert into pos_cur_conversion (from_cur, to_cur, from_r, to_r, flag) values (111, 112, 1, 1000, 'U'), (112, 111, 1000, 1, 'U')");
            Assert.Equal("KG", global.finduomdesc("111"));
            Assert.Equal("GM", global.GetUOMDesc("112"));
            Assert.Equal("112", global.finduomID("GM"));
            Assert.Equal("111", global.GetUOMCode("KG"));
            Assert.Equal(112, global.GetUomCode("GM"));
            // A unit description that is not in the master gives 0, not an exception.
            Assert.Equal(0, global.GetUomCode("LTR"));
            // 2.5 x 1000 / 1 = 2500.
            Assert.Equal(2500, global.UOM_Conversion("111", "112", 2.5));
            // 1.2345 x 1 / 1000 = 0.0012345, but the quantity comes back as 0.001, three decimals.
            // Rate_Conversion below keeps the full 0.0012345.
            Assert.Equal(0.001, global.UOM_Conversion("112", "111", 1.2345));
            Assert.Equal(0.0012345, global.Rate_Conversion("112", "111", 1.2345), 9);
        }

        [Fact]
        public void ReferenceNumbersKeepTheirPrefixAndWidth()
        {
            TestDb.Reset();
            TestDb.Exec("insert into pos_inv_ref values ('S11', 'SP', 'P0042'); update pos_config set day_refno = 'D000042'");
            // The numeric tail rises by one and keeps its width: 0099 becomes 0100, and the INV
            // prefix stays.
            Assert.Equal("INV0100", global.GenNextNumber("INV0099"));
            // The stored reference for the store and type comes back as it is, without being
            // incremented.
            Assert.Equal("P0042", global.GetNextRefNo("S11", "SP"));
            // A store with no pos_inv_ref row gives an empty string.
            Assert.Equal("", global.GetNextRefNo("S12", "SP"));
            // The config column is named by the argument, and its current value is returned
            // unchanged.
            Assert.Equal("D000042", global.FindNextRefNo("DAY_REFNO"));
        }

        [Fact]
        public void TaxStructuresAreFoundByNameAndModuleAndInclusiveRatesTakenBack()
        {
            TestDb.Reset();
            TestDb.Exec(@"insert into pos_taxstru values (111, 'GST 12% INC', 'I'), (112, 'SERVICE 10%', 'P');
                insert into pos_taxstrutrn (taxstruid, taxsrno, calctype, factor) values (111, 1, 'I', 6), (111, 2, 'I', 6), (112, 1, 'E', 10)");
            Assert.Equal("111", global.findtaxstruid("GST 12% INC", "I"));
            // The name alone is not enough: with module P the inclusive structure is not found,
            // and the answer is an empty string.
            Assert.Equal("", global.findtaxstruid("GST 12% INC", "P"));
            Assert.Equal("SERVICE 10%", global.getTaxStruDesc("112"));
            Assert.Equal(112, global.getTaxStruCode("SERVICE 10%"));
            // getTaxStruCodeINV finds only structures of module I, so the P structure gives 0.
            Assert.Equal(0, global.getTaxStruCodeINV("SERVICE 10%"));
            Assert.Equal(111, global.getTaxStruCodeINV("GST 12% INC"));
            string incextra;
            // For the inclusive structure, 112 has its 6 + 6 = 12% taken back out: 112 / 1.12 =
            // 100. The calculation type comes back as I.
            Assert.Equal(100, global.FindRate(112, "111", out incextra));
            Assert.Equal("I", incextra);
            // For an exclusive structure the amount is returned as given, 112, with type E.
            Assert.Equal(112, global.FindRate(112, "112", out incextra));
            Assert.Equal("E", incextra);
        }

        [Fact]
        public void CodesAndDescriptionsOfKitchensCategoriesGroupsOutletsAndStores()
        {
            TestDb.Reset();
            TestDb.Exec(@"insert into pos_kit_mst values (111, 'K111', 'PASTRY'); insert into pos_group_mst values (111, 'G111', 'Bakery');
                insert into pos_cat_mst values (111, 'C111', 'Cakes', 111); insert into pos_store_mst values ('S11', 'Store 11', 1)");
            Assert.Equal("K111", global.GetKitchenCode("PASTRY"));
            Assert.Equal("PASTRY", global.GetKitchenDescription("K111"));
            Assert.Equal("C111", global.GetCatCode("Cakes"));
            Assert.Equal("Cakes", global.GetCatDesc("C111"));
            Assert.Equal("G111", global.GetGroupCode("Bakery"));
            Assert.Equal("Bakery", global.GetGroupdesc("G111"));
            // The Bar outlet comes from the reset's sample data. It is found under 1 but not under
            // 2, so the second argument narrows the search.
            Assert.Equal("2", global.getPosCode("Bar", 1));
            Assert.Equal("", global.getPosCode("Bar", 2));
            // The store row was inserted with 1 as its third value and is found by its name under
            // that same 1.
            Assert.Equal("S11", global.getStoreCode("Store 11", 1));
        }

        [Fact]
        public void BillNoticeGoesToTheSmsGatewayAndQueuesWhatsAppForGuestAndManagers()
        {
            TestDb.Reset();
            // The SMS gateway stand-in started by scripts/test.sh.
            string dir = Environment.GetEnvironmentVariable("SMS_DIR");
            // The request log is cleared first, so the read below sees only this test's gateway
            // call.
            File.Delete(Path.Combine(dir, "requests"));
            TestDb.Exec("insert into pos_message_template values ('Dear <<Guest>>, bill <<Bill No>> of Rs <<Amount>>', 'BILL');"
                + "insert into pos_online_mst (description, flag) values ('9000000099', 'B');"
                + "update pos_config set act_sms = true, act_smsbillingguest = true, act_smsbillingmanagement = true, sms_on = 'G', sms_gateway = 'http://127.0.0.1:"
                + File.ReadAllText(Path.Combine(dir, "port")) + "/send?to=#ToMobile#&text=#Msg#', act_whats = true, msg_billingguest = 'Thanks <<Guest>> for <<Items>>', act_email = false");
            // No message appears while the notice is sent through SMS and queued for WhatsApp.
            Assert.Empty(Dialogs.Run(() => global.SMSWHATSAPPEMAIL("BILL", "9000000011", "Tea", "Ravi", "B11", "105", "")));
            // The #ToMobile# and #Msg# markers of the configured URL are replaced with the guest's
            // number and the filled BILL template. The text is form-encoded: spaces become + and
            // the comma becomes %2c.
            Assert.Equal(new[] { "GET /send?to=9000000011&text=Dear+Ravi%2c+bill+B11+of+Rs+105 HTTP/1.1" }, File.ReadAllLines(Path.Combine(dir, "requests")));
            // The log has one S row, process P, response OK, with the SMS text. It also has two W
            // rows, process U with an empty response, both carrying the msg_billingguest text with
            // <<Items>> filled in. One goes to the guest's number, the other to the number flagged
            // B in pos_online_mst.
            Assert.Equal(new[] { "S P OK 9000000011 Dear Ravi, bill B11 of Rs 105", "W U  9000000011 Thanks Ravi for Tea", "W U  9000000099 Thanks Ravi for Tea" },
                Lines("select flag||' '||process||' '||response||' '||num||' '||msg from pos_whatsappsms_log where num in ('9000000011', '9000000099') order by flag, num"));

            // E-mail through the day end's SMTP stand-in, which POS_Config's Smtp_Server and port name.
            string subject = "Bill B11 " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The file is written first so sendEmail has a real attachment; the mail must then
            // name it as filename=Bill11.pdf.
            string pdf = Path.Combine(dir, "Bill11.pdf");
            File.WriteAllText(pdf, "bill");
            Assert.True(global.sendEmail(subject, "<b>Thank you</b>", "ravi@guest.example", "", pdf));
            // The mail folder is shared between runs, so the subject carries eight characters of a
            // new GUID. Single then picks out exactly this message.
            string mail = Directory.GetFiles("/var/tmp/restaurant-smtp/mail/new").Select(File.ReadAllText).Single(m => m.Contains(subject));
            Assert.Contains("To: ravi@guest.example", mail);
            Assert.Contains("filename=Bill11.pdf", mail);
        }

        [Fact]
        public void LogsServerDateOpenFormDrawerResizingAndDbclass()
        {
            TestDb.Reset();
            // The logged line starts with ADMIN, which is not among the arguments: the helper
            // fills the user in itself.
            global.InsertTransactionLog("UPDATE", "DATE CHANGE", "", "R11", "S", "A");
            global.InsertErrorLog("Billing ", "Timeout");
            Assert.Equal(new[] { "ADMIN UPDATE DATE CHANGE R11" }, Lines("select uid||' '||trn||' '||remark||' '||ref_no from pos_transaction_log"));
            // The stored remark is the given remark followed by the application's product version,
            // with the error text in its own column.
            Assert.Equal(new[] { "Billing " + Application.ProductVersion + " Timeout" }, Lines("select remark||' '||error from pos_error_detail"));
            // The database server's clock must be within a minute of the test machine's.
            Assert.InRange(global.GetServerDate(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            // The spool folder is named after the process id, so runs running side by side write
            // to different folders. OpenDrawer writes a file named after the printer inside it.
            string spool = Path.Combine(Path.GetTempPath(), "global-spool-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            Environment.SetEnvironmentVariable("POS_SPOOL_DIR", spool);
            global.OpenDrawer("DRAWER11", "L");
            Assert.Equal(new byte[] { 0x1B, 0x70, 0x00, 0x19, 0xFA }, File.ReadAllBytes(Path.Combine(spool, "DRAWER11")));
            // The folder is removed recursively, so the next run starts without a drawer file.
            Directory.Delete(spool, true);

            // A form of the design size 1024 x 746 shrinks to a main window of half that, its grid with it.
            mdipos main = global.MDIPOS;
            global.MDIPOS = new mdipos { ClientSize = new Size(512, 373) };
            Form frm = new Form { Name = "frmGrid11", Size = new Size(1024, 746) };
            TabControl tab = new TabControl { Size = new Size(400, 300) };
            DataGridView grd = new DataGridView();
            grd.Columns.Add("Item", "Item");
            grd.Columns[0].Width = 100;
            tab.TabPages.Add("Items");
            tab.TabPages[0].Controls.Add(grd);
            frm.Controls.Add(tab);
            // CheckOpened finds the form by its Name only once it has been shown.
            Assert.False(global.CheckOpened("frmGrid11"));
            frm.Show();
            Assert.True(global.CheckOpened("frmGrid11"));
            global.ResizeAll(frm);
            // Each size halves: 1024 to 512, 746 to 373, the tab's 400 to 200, and the column's
            // 100 to 50. The grid sits inside a tab page, so ResizeAll reaches nested controls and
            // grid columns too.
            Assert.Equal(new[] { 512, 373, 200, 50 }, new[] { frm.Width, frm.Height, tab.Width, grd.Columns[0].Width });
            frm.Close();
            // The swapped window is disposed and the original put back, so later tests keep the
            // real main window.
            global.MDIPOS.Dispose();
            global.MDIPOS = main;

            // dbclass keeps its own connection, and a failed statement doesn't leave it unusable.
            Assert.Equal(1, dbclass.ExecuteNonQuery("update pos_config set branch_name = 'Main'"));
            // Selecting a column that doesn't exist makes getDataset throw.
            Assert.ThrowsAny<Exception>(() => dbclass.getDataset("select nothing from pos_config"));
            // The next query on the same dbclass connection still returns the value written above.
            Assert.Equal("Main", dbclass.getDataset("select branch_name from pos_config").Tables[0].Rows[0][0]);
        }

        [Fact]
        public void ShiftCheckAnsweredNoLeavesTheConnectionFree()
        {
            TestDb.Reset();
            // The shift prompt is answered inside Dialogs.Run, and prcCheckShift still returns
            // true.
            List<string> msgs = Dialogs.Run(() => Assert.True(global.prcCheckShift("1")));
            Assert.Equal(new[] { "Shift Open: Would You Like To Open Shift Now ! ....?" }, msgs);
            // TestDb's own query succeeds afterwards, so the shift check has not kept the
            // connection busy.
            Assert.Equal("1", TestDb.Scalar("select '1'"));
        }

        [Fact]
        public void RectangleIsDrawnAtTheLeftAndTopGiven()
        {
            // A borderless form at the screen origin, with a known size, so the captured pixels
            // line up with the panel's own coordinates.
            Form frm = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = Point.Empty, Size = new Size(200, 200) };
            Panel pnl = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            frm.Controls.Add(pnl);
            frm.Show();
            // Lets the panel paint its white background before the rectangle is drawn over it.
            Application.DoEvents();
            global.drawrectanglePanel(pnl, 10, 100, 40, 20);
            using (Bitmap shot = new Bitmap(200, 200))
            {
                using (Graphics g = Graphics.FromImage(shot))
                    g.CopyFromScreen(pnl.PointToScreen(Point.Empty), Point.Empty, shot.Size);
                // The left edge runs down x 100 from y 10 to 30.
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(100, 20).ToArgb());
                // The point with left and top swapped, (10, 110), stays white, so the 10 is taken
                // as the top and the 100 as the left.
                Assert.Equal(Color.White.ToArgb(), shot.GetPixel(10, 110).ToArgb());
            }
            frm.Close();
        }
    }
}
