/*
 * Builds one Tally import envelope for the date range and posts it in a single HTTP request. Each
 * day-and-outlet group becomes one sales voucher. The debit side lists settlement receipts plus an
 * "Unsettled Bills" balance. The credit side lists taxes, round off and the remaining sales, so
 * that the debits and credits of each voucher balance. Tally's ERRORS and CREATED counts from the
 * reply are shown to the user.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Net;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Restaurant
{
    /// <summary>
    /// Tools > Tally Data Posting: posts the sales of a date range to Tally over its HTTP/XML
    /// interface (address: the settings' TallyURL), one sales voucher per outlet and day. Debit:
    /// the receipts by settlement mode and what is still unsettled; credit: the taxes, the round
    /// off and the outlet's sales, so that each voucher's total is that of its bills.
    /// </summary>
    public partial class frmTallyDataPosting : Form
    {
        public frmTallyDataPosting()
        {
            InitializeComponent();
        }

        private void frmTallyDataPosting_Load(object sender, EventArgs e)
        {
            // Both ends default to the business date, so by default only one day is posted.
            dtpFrom.Value = global.objmain.Get_SYSDATE();
            dtpTo.Value = global.objmain.Get_SYSDATE();
        }

        private DataTable Query(string sql, DataRow day)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, global.conn);
            da.SelectCommand.Parameters.AddWithValue("@from", dtpFrom.Value.ToString("yyyy/MM/dd"));
            da.SelectCommand.Parameters.AddWithValue("@to", dtpTo.Value.ToString("yyyy/MM/dd"));
            if (day != null)
            {
                da.SelectCommand.Parameters.AddWithValue("@dt", Convert.ToDateTime(day["DT"]).ToString("yyyy/MM/dd"));
                da.SelectCommand.Parameters.AddWithValue("@pos", day["POSID"].ToString());
            }
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        // Tally's sign: a debit is ISDEEMEDPOSITIVE Yes with a negative amount.
        private void Ledger(StringBuilder xml, string name, double amount, bool debit)
        {
            // The name is XML-escaped, and the amount is written with two decimals in invariant
            // culture: a debit of 150.5 becomes -150.50.
            xml.Append("<ALLLEDGERENTRIES.LIST><LEDGERNAME>" + SecurityElement.Escape(name) + "</LEDGERNAME><ISDEEMEDPOSITIVE>" + (debit ? "Yes" : "No") +
                "</ISDEEMEDPOSITIVE><AMOUNT>" + (debit ? -amount : amount).ToString("0.00", CultureInfo.InvariantCulture) + "</AMOUNT></ALLLEDGERENTRIES.LIST>");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // This ends the exists( that the caller opens. It ties a row to a bill of this day and
            // outlet whose STS is not 'C', and the trailing parenthesis closes the subquery.
            const string bills = " from POS_BILL_TRN_DATA b where b.STS<>'C' and b.DT=@dt and b.POSID=@pos and a.POSID=b.POSID and a.BILL_NO=b.BILL_NO and a.DT=b.DT)";
            // One row per date and outlet, with that group's bill total and round off summed.
            DataTable days = Query("select a.DT,a.POSID,b.POS_DESC,sum(a.TOTAL) as total,sum(a.ROUNDOFF) as roundoff from POS_BILL_TRN_DATA a,POS_POS_MST b where a.POSID=b.ID and a.STS<>'C' and a.DT>=@from and a.DT<=@to group by a.DT,a.POSID,b.POS_DESC order by a.DT,a.POSID", null);
            if (days.Rows.Count == 0)
            {
                MessageBox.Show("No Bills to Post", "Tally Data Posting");
                return;
            }
            StringBuilder xml = new StringBuilder("<ENVELOPE><HEADER><TALLYREQUEST>Import Data</TALLYREQUEST></HEADER><BODY><IMPORTDATA><REQUESTDESC><REPORTNAME>Vouchers</REPORTNAME><STATICVARIABLES><SVCURRENTCOMPANY>" +
                SecurityElement.Escape(global.objmain.getCompName()) + "</SVCURRENTCOMPANY></STATICVARIABLES></REQUESTDESC><REQUESTDATA>");
            foreach (DataRow day in days.Rows)
            {
                DateTime dt = Convert.ToDateTime(day["DT"]);
                // received and taxes start at zero for each voucher and add up what is posted, so
                // the balancing lines below can be derived.
                double total = Convert.ToDouble(day["total"]), roundoff = Convert.ToDouble(day["roundoff"]), received = 0, taxes = 0;
                // The voucher number is the outlet id, a slash and the date as yyyyMMdd, so each
                // outlet and day gets its own number.
                xml.Append("<TALLYMESSAGE><VOUCHER VCHTYPE=\"Sales\" ACTION=\"Create\"><DATE>" + dt.ToString("yyyyMMdd") + "</DATE><VOUCHERTYPENAME>Sales</VOUCHERTYPENAME><VOUCHERNUMBER>" +
                    day["POSID"] + "/" + dt.ToString("yyyyMMdd") + "</VOUCHERNUMBER><NARRATION>" + SecurityElement.Escape(day["POS_DESC"] + " sales of " + dt.ToString("dd/MM/yyyy")) + "</NARRATION>");
                foreach (DataRow dr in Query("select c.SETT_DESC,sum(a.AMOUNT) as amt from POS_REC_TRN_DATA a,POS_SETTLEMENT_MST c where a.SETTID=c.ID and exists(select 1" + bills + " group by c.SETT_DESC order by c.SETT_DESC", day).Rows)
                {
                    received += Convert.ToDouble(dr["amt"]);
                    Ledger(xml, dr["SETT_DESC"].ToString(), Convert.ToDouble(dr["amt"]), true);
                }
                // Rounding to two places keeps floating-point remainders from being posted. For a
                // total of 1000 and receipts of 900, 100 is debited as unsettled.
                if (Math.Round(total - received, 2) != 0) Ledger(xml, "Unsettled Bills", total - received, true);
                foreach (DataRow dr in Query("select c.TAXNAME,sum(a.TAXAMT) as amt from POS_TAX_TRN_DATA a,POS_TAXCODE c where a.TAXID=c.ID and exists(select 1" + bills + " group by c.TAXNAME order by c.TAXNAME", day).Rows)
                {
                    taxes += Convert.ToDouble(dr["amt"]);
                    Ledger(xml, dr["TAXNAME"].ToString(), Convert.ToDouble(dr["amt"]), false);
                }
                if (roundoff != 0) Ledger(xml, "Round Off", roundoff, false);
                // The sales line takes the rest of the total. For a total of 1000, taxes of 50 and
                // a round off of 0.4, sales are 949.60 and the credits add up to 1000.
                Ledger(xml, day["POS_DESC"] + " Sales", total - taxes - roundoff, false);
                xml.Append("</VOUCHER></TALLYMESSAGE>");
            }
            xml.Append("</REQUESTDATA></IMPORTDATA></BODY></ENVELOPE>");
            try
            {
                WebClient wc = new WebClient();
                wc.Encoding = Encoding.UTF8;
                wc.Headers[HttpRequestHeader.ContentType] = "text/xml";
                XmlDocument reply = new XmlDocument();
                // The URL comes from the TallyURL setting with an empty default, and Tally's XML
                // reply is parsed to read the counts.
                reply.LoadXml(wc.UploadString(Main.objmain.Setting("TallyURL", ""), xml.ToString()));
                // A nonzero ERRORS count lists each LINEERROR text. Otherwise the CREATED count is
                // reported. Any exception, including a failed upload or bad XML, goes to the
                // catch.
                if (reply.SelectSingleNode("//ERRORS").InnerText != "0")
                {
                    string errors = "";
                    foreach (XmlNode n in reply.SelectNodes("//LINEERROR")) errors += n.InnerText + "\n";
                    MessageBox.Show(errors, "Tally Data Posting");
                }
                else
                    MessageBox.Show(reply.SelectSingleNode("//CREATED").InnerText + " Vouchers Posted", "Tally Data Posting");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tally Data Posting");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
