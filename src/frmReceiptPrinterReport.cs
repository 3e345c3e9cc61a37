/*
 * Builds a fixed-width text report for the picked date and outlet from the _DATA tables, then
 * either sends it to printers or shows it in a dialog. Both Print and View go through ReportText,
 * which checks the two selections and runs one query through GetTable. GetTable binds the picker's
 * date and the outlet's SelectedValue as parameters. An empty string from ReportText means a check
 * failed, and both handlers stop on it. Print wraps the text with ReportBytes and sends the same
 * bytes to each printer row found for this machine. View hands the text over through
 * Set_ReturnValue before opening frmShowBill.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// The day's reports on the receipt printer, 40 columns wide, for a date and an outlet: sale
    /// by settlement mode, the bills, the items sold and the cancelled bills. Print sends them as
    /// ESC/POS to this machine's 'B' printers; View shows the same text on screen.
    /// </summary>
    public partial class frmReceiptPrinterReport : Form
    {
        public frmReceiptPrinterReport()
        {
            InitializeComponent();
        }

        private void frmReceiptPrinterReport_Load(object sender, EventArgs e)
        {
            // GetTable later calls ToString on cboPOS.SelectedValue, so the outlets filled here
            // need a value for each item, or that call throws on null.
            dtpDate.Value = global.objmain.Get_SYSDATE();
            global.FillOutlets(cboPOS);
        }

        private DataTable GetTable(string sql)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, global.conn);
            // The date goes in as text in yyyy/MM/dd form, so any time of day held by the picker
            // is dropped.
            da.SelectCommand.Parameters.AddWithValue("@dt", dtpDate.Value.ToString("yyyy/MM/dd"));
            // Both parameters are added to every query. All four report queries use both of them.
            da.SelectCommand.Parameters.AddWithValue("@pos", cboPOS.SelectedValue.ToString());
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// The chosen report as text, or "" when the report or the outlet is not chosen.
        /// </summary>
        private string ReportText()
        {
            // The report is checked before the outlet, so each attempt shows at most one message.
            // The empty return is what btnPrint_Click and btnView_Click test for.
            if (cboReport.SelectedIndex < 0)
            {
                MessageBox.Show("Select Report", "Reports");
                return "";
            }
            if (cboPOS.SelectedIndex < 0)
            {
                MessageBox.Show("Select Outlet", "Reports");
                return "";
            }
            // Every column header adds up to the width of this rule: 24+6+10 for Settlement and
            // Items, 12+8+8+12 for Bills, and 12+16+12 for Cancellation.
            string line = "----------------------------------------\n";
            string rpt = global.objmain.getCompName() + "\n" + cboPOS.Text + "\n";
            rpt = rpt + cboReport.Text + " Report : " + dtpDate.Value.ToString("dd/MM/yyyy") + "\n" + line;
            // Sums the last column of each branch, which is amt for Settlement and Items and Total
            // for Bills and Cancellation. The footer then pads it as 30+10.
            double total = 0;
            // The branch is picked by the combo's text. Anything other than the first three items
            // falls through to the Cancellation layout.
            if (cboReport.Text == "Settlement")
            {
                rpt = rpt + "Mode".PadRight(24) + "Bills".PadLeft(6) + "Amount".PadLeft(10) + "\n" + line;
                foreach (DataRow dr in GetTable("select b.SETT_DESC,count(*) as bills,sum(a.Amount) as amt from POS_REC_TRN_DATA a,POS_SETTLEMENT_MST b where a.SETTID=b.ID and a.DT=@dt and a.POSID=@pos group by b.SETT_DESC order by b.SETT_DESC").Rows)
                {
                    // PadRight and PadLeft only add spaces and never cut, so a mode longer than 24
                    // characters pushes that line's later columns right. For example, 1234.5
                    // becomes "1234.50", left-padded to 10.
                    rpt = rpt + dr["SETT_DESC"].ToString().PadRight(24) + dr["bills"].ToString().PadLeft(6) + Convert.ToDouble(dr["amt"]).ToString("0.00").PadLeft(10) + "\n";
                    total = total + Convert.ToDouble(dr["amt"]);
                }
            }
            else if (cboReport.Text == "Bills")
            {
                rpt = rpt + "Bill No".PadRight(12) + "Table".PadRight(8) + "Covers".PadLeft(8) + "Amount".PadLeft(12) + "\n" + line;
                // Leaves out status C and Q. The C rows are exactly the ones the Cancellation
                // branch lists.
                foreach (DataRow dr in GetTable("select Bill_No,Tbl,Pax,Total from POS_BILL_TRN_DATA where STS not in('C','Q') and DT=@dt and POSID=@pos order by Bill_No").Rows)
                {
                    rpt = rpt + dr["Bill_No"].ToString().PadRight(12) + dr["Tbl"].ToString().PadRight(8) + dr["Pax"].ToString().PadLeft(8) + Convert.ToDouble(dr["Total"]).ToString("0.00").PadLeft(12) + "\n";
                    total = total + Convert.ToDouble(dr["Total"]);
                }
            }
            else if (cboReport.Text == "Items")
            {
                rpt = rpt + "Item".PadRight(24) + "Qty".PadLeft(6) + "Amount".PadLeft(10) + "\n" + line;
                // Each item line counts qty × rate less its percent discount. For example, 3 × 100
                // with Item_Disc 10 gives 300 − 30 = 270. Lines join their order on outlet, order
                // number and date, and orders with status C, Q or O are not counted.
                foreach (DataRow dr in GetTable("select c.Item_Desc,sum(a.Item_Qty) as qty,sum(a.Item_Qty*a.Item_Rate-a.Item_Qty*a.Item_Rate*a.Item_Disc/100) as amt from POS_ITEM_TRN_DATA a,POS_ORDER_TRN_DATA b,POS_ITEM_MST c where a.ITEMID=c.ID and a.POSID=b.POSID and a.ORDER_NO=b.ORDER_NO and a.DT=b.DT and b.STS not in('C','Q','O') and a.DT=@dt and a.POSID=@pos group by c.Item_Desc order by c.Item_Desc").Rows)
                {
                    // The "0" format rounds fractional quantities to a whole number, so 2.5 shows
                    // as "3".
                    rpt = rpt + dr["Item_Desc"].ToString().PadRight(24) + Convert.ToDouble(dr["qty"]).ToString("0").PadLeft(6) + Convert.ToDouble(dr["amt"]).ToString("0.00").PadLeft(10) + "\n";
                    total = total + Convert.ToDouble(dr["amt"]);
                }
            }
            else
            {
                rpt = rpt + "Bill No".PadRight(12) + "User".PadRight(16) + "Amount".PadLeft(12) + "\n" + line;
                foreach (DataRow dr in GetTable("select Bill_No,UID,Total,Reason from POS_BILL_TRN_DATA where STS='C' and DT=@dt and POSID=@pos order by Bill_No").Rows)
                {
                    rpt = rpt + dr["Bill_No"].ToString().PadRight(12) + dr["UID"].ToString().PadRight(16) + Convert.ToDouble(dr["Total"]).ToString("0.00").PadLeft(12) + "\n";
                    // Each cancelled bill takes two lines: the bill line, then its reason indented
                    // by two spaces, neither padded nor wrapped.
                    rpt = rpt + "  " + dr["Reason"].ToString() + "\n";
                    total = total + Convert.ToDouble(dr["Total"]);
                }
            }
            rpt = rpt + line + "Total".PadRight(30) + total.ToString("0.00").PadLeft(10) + "\n" + line;
            return rpt;
        }

        /// <summary>
        /// ESC @ resets the printer, the text follows, then five blank lines and ESC i cuts.
        /// </summary>
        private byte[] ReportBytes(string text)
        {
            string esc = Convert.ToChar(27).ToString();
            // ESC and ASCII text become single bytes. Non-ASCII characters in names or reasons
            // become multi-byte UTF-8 sequences.
            return System.Text.Encoding.UTF8.GetBytes(esc + "@" + text + "\n\n\n\n\n" + esc + "i");
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            string text = ReportText();
            if (text == "")
                return;
            try
            {
                byte[] doc = ReportBytes(text);
                // Every row with Flag B for this machine gets the same bytes. If no row matches,
                // nothing prints and no message shows.
                SqlDataAdapter da = new SqlDataAdapter("select Printer from POS_Printer where Flag='B' and MachineName=@machinename", global.conn);
                da.SelectCommand.Parameters.AddWithValue("@machinename", global.objmain.Get_MachineName());
                DataTable dt = new DataTable();
                da.Fill(dt);
                foreach (DataRow dr in dt.Rows)
                {
                    BillPrint.Print(dr["Printer"].ToString(), doc);
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop at that point, and printers earlier in the loop have
                // already been sent their copy.
                MessageBox.Show(ex.Message, "Print Error");
            }
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            string text = ReportText();
            if (text == "")
                return;
            // The text is stored just before frmShowBill opens. ShowDialog blocks this form until
            // the viewer closes.
            global.objmain.Set_ReturnValue(text);
            frmShowBill frm = new frmShowBill();
            frm.ShowDialog();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
