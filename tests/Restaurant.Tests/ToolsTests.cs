/*
 * Tests the Tools screen's buttons: clearing the operation log, bill date change, Tally posting,
 * importing transactions from the second database, resetting the bill series, recalculating a
 * bill, outlet rates, and tax structure change. Each test resets the database, seeds its own rows
 * with SQL built from Masters, NoTrn and Bill, then calls a private click handler of frmmiscTools
 * through Tool. Tool lets a callback fill the dialog that opens and press OK. The assertions
 * compare the collected message-box texts and then query the tables directly.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Restaurant.Tests
{
    /// <summary>
    /// Tools (frmmiscTools) and the screens its buttons and handlers open.
    /// </summary>
    public class ToolsTests
    {
        /// <summary>
        /// This is the business date, which the bill date and import screens work from.
        /// </summary>
        static DateTime Today { get { return global.objmain.Get_SYSDATE(); } }

        // Tax codes, a 5 % structure, two items and a settlement mode of these tests.
        const string Masters =
            "insert into pos_taxcode(id,taxcode,taxname) values(901,'CG','CGST'),(902,'SG','SGST');" +
            "insert into pos_taxstru(id,taxstruname,modules) values(901,'GST 5','R'),(902,'GST 0','R');" +
            "insert into pos_taxstrutrn(taxstruid,taxsrno,taxcode,calctype,factor,taxon) values(901,1,901,'E',2.5,'Val'),(901,2,902,'E',2.5,'Val');" +
            "insert into pos_item_mst(id,item_code,item_desc,rate,taxid) values(951,'T','Tea',50,901),(952,'C','Coffee',100,901);" +
            "insert into pos_settlement_mst(id,sett_desc,sett_typ) values(901,'Cash','C');" +
            "update pos_config set tax1='CGST',tax2='SGST';";

        // The tests' own transactions only.
        const string NoTrn = "truncate pos_order_trn,pos_item_trn,pos_bill_trn,pos_tax_trn,pos_rec_trn,pos_order_trn_his,pos_item_trn_his,pos_bill_trn_his,pos_tax_trn_his,pos_rec_trn_his;";

        // A settled bill of 210 (items 2 x 50 + 1 x 100, CGST 5, SGST 5, cash 210).
        static string Bill(string sfx, DateTime dt, int pos, string bill)
        {
            // {0} is "" for the live tables or "_his" for the history tables. {1} is the date, {2}
            // the outlet and {3} the bill number, and the order number is "K" plus the bill
            // number. The same bill number on two outlets gives two separate bills.
            return string.Format(
                "insert into pos_order_trn{0}(dt,property_id,posid,order_no,tbl,bill_no,sts) values('{1}',1,{2},'K{3}','T1','{3}','B');" +
                "insert into pos_item_trn{0}(dt,property_id,posid,order_no,s_no,itemid,item_qty,item_rate,item_disc,taxid) values('{1}',1,{2},'K{3}',1,951,2,50,0,901),('{1}',1,{2},'K{3}',2,952,1,100,0,901);" +
                "insert into pos_bill_trn{0}(dt,property_id,posid,bill_no,sub_total,disc,tax1,tax2,tax3,tax4,roundoff,total,sts) values('{1}',1,{2},'{3}',200,0,5,5,0,0,0,210,'P');" +
                "insert into pos_tax_trn{0}(dt,property_id,posid,bill_no,taxid,taxonamt,taxamt,tax_per) values('{1}',1,{2},'{3}',901,200,5,2.5),('{1}',1,{2},'{3}',902,200,5,2.5);" +
                "insert into pos_rec_trn{0}(dt,property_id,posid,bill_no,settid,amount) values('{1}',1,{2},'{3}',901,210);",
                sfx, dt.ToString("yyyy-MM-dd"), pos, bill);
        }

        static long Count(string sql)
        {
            return Convert.ToInt64(TestDb.Scalar(sql));
        }

        // Clicks a Tools button; work works the dialog it opens. Returns the message boxes.
        static List<string> Tool(string handler, Action<Form> work)
        {
            // The Tools form is created but never shown. Only its handler runs.
            frmmiscTools tools = new frmmiscTools();
            Exception error = null;
            Form dialog = null;
            // The handler returns false, so Dialogs closes the dialog after work has filled it and
            // pressed OK.
            List<string> msgs = Dialogs.Run(() => TestDb.Call(tools, handler, null, EventArgs.Empty), f =>
            {
                dialog = f;
                // Work runs from a posted call on the message loop, so its exception is kept here
                // and rethrown on the test's own path.
                try { work(f); } catch (Exception ex) { error = ex; }
                return false;
            });
            // Disposed here: Mono's finalizer of a message box owned by a dialog fails at exit.
            foreach (Form o in dialog.OwnedForms) o.Dispose();
            dialog.Dispose();
            // The rethrow comes after disposal, so a failing test still cleans up its dialog.
            if (error != null) throw error;
            return msgs;
        }

        static void Click(Form f)
        {
            // This calls the private OK handler by reflection rather than clicking the button.
            TestDb.Call(f, "btnOK_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void ToolsOpensFromTheMainWindowAndClearsTheOperationLog()
        {
            TestDb.Reset();
            // With the Tally link off, the Tally posting button must come up disabled.
            TestDb.Exec("update pos_config set tally_link=false");
            // One log row is written, so clearing has something to remove.
            global.InsertTransactionLog("UPDATE", "TEST", "", "", "S", "T");
            mdipos mdi = new mdipos();
            mdi.Show();
            TestDb.Call(mdi, "mnuTools_Click", null, EventArgs.Empty);
            frmmiscTools tools = mdi.MdiChildren.OfType<frmmiscTools>().Single();
            Assert.False(TestDb.Field<Button>(tools, "btntallydata").Enabled);

            List<string> msgs = Dialogs.Run(() => TestDb.Call(tools, "btnClearOperation_Click", null, EventArgs.Empty));
            // The completion message box has an empty caption, hence the leading ": ".
            Assert.Equal(new[] { ": Process Completed" }, msgs);
            Assert.Equal(0, Count("select count(*) from POS_Transaction_log"));
            tools.Close();
            mdi.Dispose();
        }

        [Fact]
        public void BillDateChangeMovesABillToTheDayBefore()
        {
            TestDb.Reset();
            // Only this one bill exists, in the live tables at the business date.
            TestDb.Exec(NoTrn + Bill("", Today, 1, "B00001"));
            List<string> msgs = Tool("btnChangeBillDate_Click", f =>
            {
                ((frmChangeBillDate)f).txtBillNo.Text = "B00001";
                Click(f);
            });

            Assert.Equal(new[] { "Bill Date Change: Bill Date Changed" }, msgs);
            string day = Today.AddDays(-1).ToString("yyyy/MM/dd");
            // Bill Reprint of the day before: the help lists POS_Bill_Trn_Data, BillPrint reads _HIS.
            Assert.Equal(1, Count("select count(*) from POS_Bill_Trn_Data where DT='" + day + "' and POSID=1 and Bill_No='B00001'"));
            foreach (string t in new[] { "ORDER", "ITEM", "BILL", "TAX", "REC" })
            {
                Assert.Equal(0, Count("select count(*) from POS_" + t + "_TRN"));
                // The bill has two item rows and two tax rows, and one row in each of the other
                // tables, all now dated the day before.
                Assert.Equal(t == "ITEM" || t == "TAX" ? 2 : 1, Count("select count(*) from POS_" + t + "_TRN_HIS where DT='" + day + "'"));
            }
            Assert.Equal(1, Count("select count(*) from POS_Transaction_log where Ref_No='B00001' and Remark='BILL DATE CHANGE'"));
        }

        [Fact]
        public void BillDateChangeBringsAnArchivedBillToTheBusinessDate()
        {
            TestDb.Reset();
            // The bill exists only in history, dated two days before the business date.
            TestDb.Exec(NoTrn + Bill("_his", Today.AddDays(-2), 1, "B00007"));
            Tool("btnChangeBillDate_Click", f =>
            {
                frmChangeBillDate d = (frmChangeBillDate)f;
                d.txtBillNo.Text = "B00007";
                // The From and To dates take the bill from its archived day to the business date,
                // so its rows leave the history tables for the live ones.
                d.dtpFrom.Value = Today.AddDays(-2);
                d.dtpTo.Value = Today;
                Click(f);
            });

            Assert.Equal(0, Count("select count(*) from POS_ITEM_TRN_HIS") + Count("select count(*) from POS_BILL_TRN_HIS"));
            Assert.Equal(2, Count("select count(*) from POS_ITEM_TRN where DT='" + Today.ToString("yyyy/MM/dd") + "'"));
            Assert.Equal(1, Count("select count(*) from POS_BILL_TRN where DT='" + Today.ToString("yyyy/MM/dd") + "'"));
        }

        [Fact]
        public void BillDateChangeRefusesABillThatDoesNotExist()
        {
            TestDb.Reset();
            TestDb.Exec(NoTrn + Bill("", Today, 1, "B00001"));
            List<string> msgs = Tool("btnChangeBillDate_Click", f =>
            {
                ((frmChangeBillDate)f).txtBillNo.Text = "B09999";
                Click(f);
            });

            // The message names the searched date as dd/MM/yyyy. No rows move and nothing is
            // logged.
            Assert.Equal(new[] { "Bill Date Change: Bill No. B09999 not found on " + Today.ToString("dd/MM/yyyy") }, msgs);
            Assert.Equal(1, Count("select count(*) from POS_BILL_TRN"));
            Assert.Equal(0, Count("select count(*) from POS_Transaction_log"));
        }

        [Fact]
        public void TallyPostingSendsEachOutletsDayAsAVoucherOfItsBills()
        {
            TestDb.Reset();
            // Outlet 1 today has B00001, which is settled, B00002, which is unsettled with status
            // B, and B00003, which has status C. Outlet 2 has yesterday's B00001 in history. The
            // receipts of B00002 and B00003 are deleted.
            TestDb.Exec(NoTrn + Masters + Bill("", Today, 1, "B00001") + Bill("", Today, 1, "B00002") + Bill("", Today, 1, "B00003") +
                Bill("_his", Today.AddDays(-1), 2, "B00001") +
                "delete from pos_rec_trn where bill_no in ('B00002','B00003'); update pos_bill_trn set sts='B' where bill_no='B00002';" +
                "update pos_bill_trn set sts='C' where bill_no='B00003';");
            string dir = Environment.GetEnvironmentVariable("TALLY_DIR") ?? "tally";
            // Files already in the Tally directory are counted, so exactly one new file can be
            // expected.
            int sent = Directory.Exists(dir) ? Directory.GetFiles(dir).Length : 0;
            List<string> msgs = Tool("btntallydata_Click", f =>
            {
                ((frmTallyDataPosting)f).dtpFrom.Value = Today.AddDays(-1);
                Click(f);
            });

            Assert.Equal(new[] { "Tally Data Posting: 2 Vouchers Posted" }, msgs);
            string[] files = Directory.GetFiles(dir).OrderBy(x => x).ToArray();
            Assert.Equal(sent + 1, files.Length);
            // The newest file is taken as the last by name.
            XElement[] vouchers = XDocument.Load(files.Last()).Descendants("VOUCHER").ToArray();
            // There is one voucher per outlet-day, in date order: yesterday for outlet 2, then
            // today for outlet 1.
            Assert.Equal(new[] { Today.AddDays(-1).ToString("yyyyMMdd"), Today.ToString("yyyyMMdd") }, vouchers.Select(v => v.Element("DATE").Value));
            Func<XElement, Dictionary<string, decimal>> ledgers = v => v.Elements("ALLLEDGERENTRIES.LIST")
                .ToDictionary(l => l.Element("LEDGERNAME").Value, l => decimal.Parse(l.Element("AMOUNT").Value, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(new Dictionary<string, decimal> { { "Cash", -210 }, { "CGST", 5 }, { "SGST", 5 }, { "Bar Sales", 200 } }, ledgers(vouchers[0]));
            // Today's voucher counts B00001 and B00002 but not the status-C bill. Sales are 2 ×
            // 200 = 400 and each tax is 2 × 5 = 10. B00001's cash of 210 goes to Cash, and the
            // unpaid B00002's 210 goes to Unsettled Bills.
            Assert.Equal(new Dictionary<string, decimal> { { "Cash", -210 }, { "Unsettled Bills", -210 }, { "CGST", 10 }, { "SGST", 10 }, { "Restaurant Sales", 400 } }, ledgers(vouchers[1]));
        }

        [Fact]
        public void ImportTrnDataBringsADateOverFromTheSecondDatabase()
        {
            TestDb.Reset();
            // The local connection is closed before its database is dropped and rebuilt from the
            // same template.
            global.connlocal.Close();
            string local = Regex.Match(global.objmain.Get_ConnectionStringLocal(), "Initial Catalog=([^;]+)").Groups[1].Value;
            string template = Regex.Match(global.objmain.Get_ConnectionString(), "Initial Catalog=([^;]+)").Groups[1].Value + "_template";
            using (Npgsql.NpgsqlConnection c = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Port=5433;Database=postgres;Username=pos;Password=pos;Pooling=false"))
            {
                c.Open();
                new Npgsql.NpgsqlCommand("drop database if exists " + local + " with (force)", c).ExecuteNonQuery();
                new Npgsql.NpgsqlCommand("create database " + local + " template " + template, c).ExecuteNonQuery();
            }
            DateTime day = Today.AddDays(-1);
            using (Npgsql.NpgsqlConnection c = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Port=5433;Database=" + local + ";Username=pos;Password=pos;Pooling=false"))
            {
                c.Open();
                // The second database has the day's B00001 and an older B00002. Item descriptions
                // are set to 'Tea', so imported rows can be told from local ones.
                new Npgsql.NpgsqlCommand(NoTrn + Bill("_his", day, 1, "B00001") + Bill("_his", day.AddDays(-1), 1, "B00002") + "update pos_item_trn_his set item_desc='Tea';", c).ExecuteNonQuery();
            }
            // Here: an older B00001 of that day (replaced) and another outlet's bill (kept).
            TestDb.Exec(NoTrn + Bill("_his", day, 1, "B00001") + "update pos_bill_trn_his set total=99;" + Bill("_his", day, 2, "B00005"));

            List<string> msgs = Tool("btnImportData_Click", f =>
            {
                ((frmImportTrnData)f).dtpDate.Value = day;
                Click(f);
            });

            // Only the chosen day's bill is imported, so the count is 1.
            Assert.Equal(new[] { "Import Trn Data: 1 Bills Imported" }, msgs);
            DataTable bills = TestDb.Rows("select POSID,BILL_NO,TOTAL from POS_BILL_TRN_HIS order by POSID");
            // B00001's total is back to 210, so the imported bill replaced the local one. Outlet
            // 2's B00005 is untouched.
            Assert.Equal(new[] { "1 B00001 210.00", "2 B00005 210.00" }, bills.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));
            // The four rows are B00001's two imported items plus B00005's two local items.
            Assert.Equal(4, Count("select count(*) from POS_ITEM_TRN_HIS where DT='" + day.ToString("yyyy/MM/dd") + "'"));
            Assert.Equal(2, Count("select count(*) from POS_ITEM_TRN_HIS where ITEM_DESC='Tea'"));
            Assert.Equal(2, Count("select count(*) from POS_REC_TRN_HIS"));
        }

        [Fact]
        public void ResetBillStartsTheSeriesAgainAtOne()
        {
            TestDb.Reset();
            TestDb.Exec("update pos_orderbill set ord='BL0057' where posid=1");
            // The reset handler works its dialog by pressing OK alone, so Click serves as the work
            // callback.
            List<string> msgs = Tool("btnResetBill_Click", Click);

            Assert.Equal(new[] { "Reset Bill No.: Bill No. Reset" }, msgs);
            // The counter keeps its "BL" prefix and width and restarts at 0001.
            Assert.Equal("BL0001", TestDb.Scalar("select ord from pos_orderbill where posid=1"));
        }

        [Fact]
        public void RecalculateBillWorksABillOutAgainFromItsItems()
        {
            TestDb.Reset();
            // The bill's totals are spoiled and its tax rows deleted, so everything checked
            // afterwards must be rebuilt from the items.
            TestDb.Exec(NoTrn + Masters + Bill("", Today, 1, "B00001") + "update pos_bill_trn set sub_total=0,tax1=0,total=1; delete from pos_tax_trn;");
            List<string> msgs = Tool("btnRepostBill_Click", f =>
            {
                ((frmRecalculateBill)f).txtBillNo.Text = "B00001";
                Click(f);
            });

            Assert.Equal(new[] { "Recalculate Bill: 1 Bills Recalculated" }, msgs);
            DataRow b = TestDb.Rows("select SUB_TOTAL,TAX1,TAX2,TOTAL from POS_BILL_TRN").Rows[0];
            // The items come to 2 × 50 + 1 × 100 = 200, structure 901 charges 2.5% twice to give 5
            // and 5, and the total is 210.
            Assert.Equal(new[] { 200m, 5m, 5m, 210m }, b.ItemArray.Select(Convert.ToDecimal));
            Assert.Equal(2, Count("select count(*) from POS_TAX_TRN where TAXAMT=5 and TAXONAMT=200 and TAX_PER=2.5"));
        }

        [Fact]
        public void ItemRatePosKeepsAnOutletsRates()
        {
            TestDb.Reset();
            TestDb.Exec(Masters);
            List<string> msgs = Tool("btnratechange_Click", f =>
            {
                frmitemRatePos r = (frmitemRatePos)f;
                r.cboPOS.SelectedValue = 2;
                ((DataTable)r.grdItems.DataSource).Select("ID=951")[0]["Rate"] = 45m;
                Click(f);
            });

            Assert.Equal(new[] { "Item Rate POS: Rates Saved" }, msgs);
            DataTable rates = TestDb.Rows("select ITEMID,ITEM_RATE from POS_ITEM_RATE where POSID=2 and ITEMID>950 order by ITEMID");
            // Coffee was not edited and is saved at its master rate of 100. ITEMID>950 restricts
            // the check to the two items from Masters.
            Assert.Equal(new[] { "951 45.00", "952 100.00" }, rates.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
        }

        [Fact]
        public void CopyRateCopiesAnOutletsRatesToAnother()
        {
            TestDb.Reset();
            // Outlet 1 has two rates. Outlet 2 already has one for item 901, with a different
            // value.
            TestDb.Exec("insert into pos_item_rate values(1,901,45),(1,902,90),(2,901,1)");
            List<string> msgs = Tool("btnCopyRate_Click", f =>
            {
                ((frmCopyRatetoAnotherPOS)f).cboToPOS.SelectedValue = 2;
                Click(f);
            });

            Assert.Equal(new[] { "Copy Rate to Another POS: 2 Rates Copied" }, msgs);
            Assert.Equal(2, Count("select count(*) from POS_ITEM_RATE a, POS_ITEM_RATE b where a.POSID=1 and b.POSID=2 and a.ITEMID=b.ITEMID and a.ITEM_RATE=b.ITEM_RATE"));
            // The four rows are two per outlet, so outlet 2's old 901 row was replaced and not
            // duplicated.
            Assert.Equal(4, Count("select count(*) from POS_ITEM_RATE"));
        }

        [Fact]
        public void ChangeTaxStructureMovesTheItemsToAnother()
        {
            TestDb.Reset();
            TestDb.Exec(Masters);
            List<string> msgs = Tool("btnChangeTaxStructure_Click", f =>
            {
                ((frmChangeTaxStructure)f).cboFromTax.SelectedValue = 901;
                ((frmChangeTaxStructure)f).cboToTax.SelectedValue = 902;
                Click(f);
            });

            Assert.Equal(new[] { "Change Tax Structure: 2 Items Changed" }, msgs);
            // Both items from Masters move from structure 901 to 902.
            Assert.Equal(2, Count("select count(*) from POS_ITEM_MST where TAXID=902"));
        }
    }
}
