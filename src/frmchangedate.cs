/*
 * Runs the point-of-sale day change. The form moves the working date one day forward or back, and
 * Save then closes or reopens a trading day in the SQL Server database reached through
 * global.conn. Moving forward first checks for open orders and bills and sends a day-end summary
 * message. NextDate then settles expiring cards, copies each live transaction table into its
 * history table and empties it in one transaction, resets order and bill series, and may print an
 * audit slip and email PDF reports built with Crystal Reports. Moving back restores one day's
 * history rows. Save then may back up and shrink the database, stores the new date and exits the
 * application.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Net;
using Restaurant.Model;
using Newtonsoft.Json;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using CrystalDecisions.Shared;
using System.Net.Security;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
namespace Restaurant
{
    public partial class frmchangedate : Form
    {
        /// <summary>
        /// Builds the controls and wires every click, paint and key handler through
        /// InitializeComponent. Dates, the email button's visibility and the button colours are set
        /// later in frmchangedate_Load, once the form loads.
        /// </summary>
        public frmchangedate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the form without touching the date; nothing is saved unless cmdsave_Click has
        /// already run.
        /// </summary>
        private void cmdclose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Adds RemoteCertificateValidate to ServicePointManager's process-wide callback, so it
        /// judges the server certificate of every later HTTPS request made through WebRequest in
        /// this process, not only the message send. Every handler added is the same method, so the
        /// combined answer is that method's answer.
        /// </summary>
        public static void SetCertificatePolicy()
        {
            ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
        }
        /// <summary>
        /// Remote Certificate Validate
        /// </summary>
        private static bool RemoteCertificateValidate(
           object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            // Accepts a server certificate only when the TLS layer reported no policy error. A
            // name mismatch, a chain failure or a missing certificate makes the request throw, and
            // sendWhatsAppMessage's catch then shows the message.
            return error == SslPolicyErrors.None;
        }
        /// <summary>
        /// Sends one template message per configured mobile number, summarising the trading day
        /// from the live tables. cmdsave_Click calls it before NextDate, so POS_BILL_TRN still
        /// holds the day's bills. Each recipient triggers a fresh run of every summary query, so
        /// all numbers get the same figures unless the data changes between sends. Any exception is
        /// caught below and shown. It is not rethrown, so a failed send never stops the day end.
        /// </summary>
        private void sendWhatsAppMessage()
        {
            try
            {
                bool whatsappauth = false;
                string mobilenos = "";
                string branchname = "";
                // POS_config is read row by row and every field is overwritten on each pass, so
                // with more than one row the last row's values win.
                DataSet ds = global.GetDataset("select * from POS_config", "tbl");
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // An empty Otp_Auth leaves the flag false, and nothing is sent.
                    if (dr["Otp_Auth"].ToString() != "") whatsappauth = Convert.ToBoolean(dr["Otp_Auth"]);
                    // The mobile list is stored encrypted. It is decrypted with the main object's
                    // Decrypt_Password before being split.
                    mobilenos = global.objmain.Decrypt_Password(dr["Otp_Mobile"].ToString());
                    branchname = dr["Branch_Name"].ToString();
                }
                // With sending switched off the method returns at once. No summary query runs and
                // no log row is written.
                if (whatsappauth)
                {
                    // Numbers are split on commas exactly as stored, with no trimming. A list
                    // "111,222" gives two sends, and an empty list still gives one send to an
                    // empty number.
                    string[] mbl = mobilenos.Split(',');
                    foreach (string fmbl in mbl)
                    {
                        string version = "v20.0";
                        string phoneNumId = "<WHATSAPP_PHONE_NUMBER_ID>";
                        string accessToken = "<WHATSAPP_ACCESS_TOKEN>";

                        // The messages endpoint is built from the API version and the sender's
                        // phone-number id. The access token goes in a Bearer Authorization header.
                        string apiUrl = "https://graph.facebook.com/" + version + "/" + phoneNumId + "/messages";
                        WebRequest tRequest = WebRequest.Create(apiUrl);
                        tRequest.Method = "POST";
                        tRequest.ContentType = "application/json";
                        tRequest.Headers["Authorization"] = "Bearer " + accessToken;
                        // Forces TLS 1.2 for the whole process and turns on Expect: 100-continue.
                        // Both are ServicePointManager statics, so later requests elsewhere in the
                        // application are affected too.
                        SetCertificatePolicy();
                        ServicePointManager.Expect100Continue = true;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        var encoding = new System.Text.ASCIIEncoding();
                        // Json.NET serialises this object graph as the request body, so each
                        // property name becomes a JSON key. messaging_product, to, type and
                        // template must keep those exact names for the API to accept the request.
                        whatsappmsg whatmsg = new whatsappmsg();
                        whatmsg.messaging_product = "whatsapp";
                        whatmsg.to = fmbl;
                        whatmsg.type = "template";
                        Template tmp = new Template();
                        tmp.name = "dayend";
                        List<Component> lcmp = new List<Component>();
                        // The body parameters fill the template's placeholders in insertion order.
                        // There are thirteen: branch, time stamp, bill range, group sales, net
                        // sale, taxes, total, discount, complimentary value, covers, average per
                        // cover, month-to-date sale and payment modes. Reordering the adds changes
                        // which value lands in which placeholder.
                        var lpm = new List<Parameter>();
                        Parameter pm = new Parameter();
                        pm.type = "text";
                        pm.text = branchname;
                        lpm.Add(pm);
                        pm = new Parameter();
                        pm.type = "text";
                        // The time stamp is the machine clock at sending time, not the
                        // application's system date.
                        pm.text = DateTime.Now.ToString("dd/MM/yyyy") + " " + DateTime.Now.ToString("HH:mm");
                        lpm.Add(pm);
                        string billrng = "";
                        double netsale = 0;
                        double taxes = 0;
                        double total = 0;
                        double discs = 0;
                        int pax = 0;
                        // Sums the live POS_BILL_TRN table, leaving out status C and Q bills.
                        // NextDate truncates this table at each day end, so it holds only the day
                        // being closed. The aggregate always returns one row, with NULL sums when
                        // there are no bills.
                        DataSet dssale = global.GetDataset("select min(Bill_No) as mini,max(Bill_No) as maxi,sum(sub_Total-Disc) as netsale," +
                            "sum(tax1+tax2+tax3+tax4) as taxes,sum(Total) as total,sum(Disc) as Discount,sum(Pax) as cover " +
                            " from POS_BILL_TRN where STS not in('C','Q')", "tbl");
                        // With no bills the sums come back NULL, their ToString is empty, and the
                        // totals stay 0. The bill range then reads "-". With bills 101 to 145 it
                        // reads "101-145".
                        foreach (DataRow dr1 in dssale.Tables[0].Rows)
                        {
                            billrng = dr1["mini"].ToString() + "-" + dr1["maxi"].ToString();
                            if (dr1["netsale"].ToString() != "") netsale = Convert.ToDouble(dr1["netsale"]);
                            if (dr1["taxes"].ToString() != "") taxes = Convert.ToDouble(dr1["taxes"]);
                            if (dr1["total"].ToString() != "") total = Convert.ToDouble(dr1["total"]);
                            if (dr1["Discount"].ToString() != "") discs = Convert.ToDouble(dr1["Discount"]);
                            // Covers are summed from the Pax column and later divide the net sale
                            // for the average per cover.
                            if (dr1["cover"].ToString() != "") pax = Convert.ToInt32(dr1["cover"].ToString());
                        }
                        pm = new Parameter();
                        pm.type = "text";
                        pm.text = billrng;
                        lpm.Add(pm);
                        string catwisesales = "";
                        // Net sales per menu group for the system date. Each line is qty × rate
                        // less its percentage item discount, so 2 at 150 with 10% discount counts
                        // 300 − 30 = 270. Orders with status C or Q are excluded.
                        DataSet dscat = global.GetDataset("SELECT sum(Item_Qty*Item_Rate-Item_Qty*Item_Rate*a.Item_Disc/100) as amt,Grp_Desc " +
                           "FROM POS_ITEM_TRN a,POS_ORDER_TRN b,POS_ITEM_MST c,POS_CAT_MST d,POS_GROUP_MST e where a.itemid=c.id and c.catid=d.id " +
                           "and d.GRPID=e.id and  b.sts not in('C','Q') and  a.posid=b.posid and a.ORDER_NO=b.ORDER_NO and a.Property_ID=b.Property_ID " +
                           "and a.dt=b.dt and a.dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "' " +
                           " and  a.Property_ID=" + global.objmain.getPropertyID().ToString() + "  group by Grp_Desc ", "tbl");
                        foreach (DataRow dr4 in dscat.Tables[0].Rows)
                        {
                            // Builds "Group : 270.00 " pairs one after another on a single line.
                            // Rows whose amount is NULL are skipped.
                            if (dr4["Amt"].ToString() != "") catwisesales = catwisesales + dr4["Grp_desc"].ToString()
                                + " : " + Convert.ToDouble(dr4["Amt"]).ToString("0.00") + " ";
                        }
                        pm = new Parameter();
                        pm.type = "text";
                        pm.text = catwisesales;
                        lpm.Add(pm);
                        pm = new Parameter();
                        pm.type = "text";
                        pm.text = netsale.ToString("0.00");
                        lpm.Add(pm);
                        pm = new Parameter();
                        pm.type = "text";
                        pm.text = taxes.ToString("0.00");
                        lpm.Add(pm);
                        pm = new Parameter();
                        pm.type = "text";
                        pm.text = total.ToString("0.00");
                        lpm.Add(pm);
                        pm = new Parameter();
                        pm.type = "text";
                        pm.text = discs.ToString("0.00");
                        lpm.Add(pm);
                        double svalue = 0;
                        // Complimentary value: the undiscounted qty × rate of item lines on orders
                        // with status Q for the system date and property. It is reported
                        // separately from the net sale.
                        DataSet ds4 = global.GetDataset("SELECT sum(Item_Qty*Item_Rate) as amt FROM POS_ITEM_TRN a,POS_ORDER_TRN b where" +
                     "   b.sts ='Q' and  a.POSID=b.POSID and a.ORDER_NO=b.ORDER_NO and a.Property_ID=b.Property_ID and a.dt=b.dt and a.dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "' " +
                    "  and  a.Property_ID=" + global.objmain.getPropertyID().ToString() + "   ", "tbl");
                        foreach (DataRow dr3 in ds4.Tables[0].Rows)
                        {
                            if (dr3["Amt"].ToString() != "") svalue = Convert.ToDouble(dr3["Amt"]);
                        }
                        pm = new Parameter(); pm.type = "text"; pm.text = svalue.ToString("0.00");
                        lpm.Add(pm);
                        pm = new Parameter(); pm.type = "text"; pm.text = pax.ToString("0");
                        lpm.Add(pm);
                        pm = new Parameter(); pm.type = "text";
                        // Net sale divided by covers, rounded to a whole number by the "0" format.
                        // 12500 over 50 covers gives 250. Zero covers gives 0 instead of dividing
                        // by zero.
                        double palt = 0; if (pax != 0) palt = netsale / pax;
                        pm.text = palt.ToString("0");
                        lpm.Add(pm);
                        // Receipts grouped by settlement description for the system date and
                        // property. These become the final "Payment:" parameter.
                        DataSet ds5 = global.GetDataset("Select sum(Amount) as amt,sett_Desc from POS_REC_TRN a," +
                            "POS_SETTLEMENT_MST b where a.SETTID=b.ID and  dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "' " +
                           " and Property_ID=" + global.objmain.getPropertyID().ToString() + "   group by SETT_DESC", "tbl");
                        string cmode = "Payment: ";
                        foreach (DataRow dr3 in ds5.Tables[0].Rows)
                        {
                            // Appends "Mode : amount" with two spaces between modes. For example:
                            // "Payment: CASH : 4000.00  CARD : 8500.00  ".
                            cmode = cmode + dr3["sett_Desc"].ToString() + " : " + Convert.ToDouble(dr3["Amt"]).ToString("0.00") + "  ";
                        }
                        double mtdsale = 0;
                        // Builds a day-one string from the system date's month and year and parses
                        // it with the current culture. The result is the lower bound of the
                        // month-to-date total.
                        DateTime frmdate = Convert.ToDateTime("01/" + global.objmain.Get_SYSDATE().Month.ToString() + "/" + global.objmain.Get_SYSDATE().Year.ToString());
                        // Month-to-date net sale (sub-total less discount) from POS_Bill_Trn_Data
                        // between that start and the system date. Unlike the day's figures, it
                        // does not filter on status.
                        DataSet ds7 = global.GetDataset("Select sum(Sub_Total-Disc) as Total from POS_Bill_Trn_Data where DT>='" + frmdate.ToString("yyyy/MM/dd") + "' and DT<='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow dr3 in ds7.Tables[0].Rows)
                        {
                            if (dr3[0].ToString() != "") mtdsale = Convert.ToDouble(dr3[0]);
                        }
                        pm = new Parameter();
                        pm.type = "text";
                        pm.text = mtdsale.ToString("0.00");
                        lpm.Add(pm);
                        pm = new Parameter();
                        pm.type = "text";
                        pm.text = cmode;
                        lpm.Add(pm);
                        // All thirteen parameters go in a single body component, and the template
                        // gets English as its language code.
                        var cmp = new Component();
                        cmp.type = "body";
                        cmp.parameters = lpm;
                        lcmp.Add(cmp);
                        tmp.components = lcmp;
                        var lng = new Language();
                        lng.code = "en";
                        tmp.language = lng;
                        whatmsg.template = tmp;

                        // The JSON is sent as UTF-8, and ContentLength is the byte count, not the
                        // character count. Non-ASCII branch or group names therefore still give a
                        // matching length.
                        byte[] jsonDataBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(whatmsg));
                        tRequest.ContentType = "application/json";
                        tRequest.ContentLength = jsonDataBytes.Length;
                        System.IO.Stream writeStream = tRequest.GetRequestStream();
                        tRequest.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                        // Write to the request stream.  
                        writeStream.Write(jsonDataBytes, 0, jsonDataBytes.Length);
                        // Get response
                        HttpWebResponse tResponse = (HttpWebResponse)tRequest.GetResponse();
                        // The reply is read as ASCII text in full and then the response is closed.
                        System.IO.StreamReader reader = new System.IO.StreamReader(tResponse.GetResponseStream(), System.Text.Encoding.ASCII);
                        string sResponseFromServer = reader.ReadToEnd();
                        tResponse.Close();
                        reader.Close();
                        // Json.NET maps the reply onto the response model. The status kept is the
                        // message_status of the last entry in messages, and it stays empty when
                        // the list has no entries.
                        response rsp = JsonConvert.DeserializeObject<response>(sResponseFromServer);
                        var lmsg = rsp.messages;
                        string status = "";
                        foreach (Model.Message msg in lmsg)
                        {
                            status = msg.message_status;
                        }
                        // Logs each send with flag W and process P. The message text is "Day End "
                        // plus the system date, stored with the send time, the returned status and
                        // the number. The command runs on the shared connection with no
                        // transaction.
                        SqlCommand cmd1 = new SqlCommand();
                        cmd1.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Day End '+@sysdate" +
                            ",@dt,'P',@status,@num)";
                        cmd1.Parameters.AddWithValue("@sysdate", global.objmain.Get_SYSDATE().ToString());
                        cmd1.Parameters.AddWithValue("@dt", DateTime.Now.ToString("yyyy/MM/dd HH:mm"));
                        cmd1.Parameters.AddWithValue("@status", status ?? "");
                        cmd1.Parameters.AddWithValue("@num", fmbl);
                        cmd1.Connection = global.conn;
                        cmd1.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether in the queries, the network or the log insert, ends the
                // loop. Remaining numbers are not sent, and the error is only shown, so the caller
                // carries on with the day end.
                MessageBox.Show(ex.Message.ToString(), "SendWhatsApp");
            }

        }
        /// <summary>
        /// Marks every open order (STS O) on points of sale of type 4 as closed with remark
        /// "Pending". This runs before the open-order checks in cmdsave_Click, so these orders
        /// never block a day end. It runs outside any transaction and stays applied even when a
        /// later check stops the save.
        /// </summary>
        private void SettleKOTDelivery()
        {
            global.ExecuteNonQuery("Update POS_order_trn set sts='C',Remark='Pending' where STS='O' and posid in(Select Id from pos_pos_mst where pos_typ=4) ");
        }
        /// <summary>
        /// Applies the date shown in dtpRundate. A later date closes the day through NextDate, and
        /// an earlier date reopens one through PreviousDate. The exception handler at the end shows
        /// any error that escapes. When that happens, POS_Config.SYS_DATE and the in-memory date
        /// stay as they were, because both updates come after the archive calls.
        /// </summary>
        private void cmdsave_Click(object sender, EventArgs e)
        {

            try
            {
                SqlCommand cmd1 = new SqlCommand();
                bool dcc = false;
                bool demail = false;
                bool bfd = false;
                // Three POS_Config flags steer the checks below. DC_POB blocks on open orders and
                // unpaid bills, DE_PO blocks on open orders only, and FBK requests the off-site
                // backup upload. Empty FBK or DE_PO leave their flags false.
                cmd1.CommandText = "select DC_POB,FBK,DE_PO from POS_Config";
                cmd1.Connection = global.conn;
                SqlDataReader dr = cmd1.ExecuteReader();
                if (dr.Read())
                {
                    dcc = Convert.ToBoolean(dr["DC_POB"]);
                    if (dr["FBK"].ToString() != "") bfd = Convert.ToBoolean(dr["FBK"]);
                    if (dr["DE_PO"].ToString() != "") demail = Convert.ToBoolean(dr["DE_PO"]);
                }
                dr.Dispose();
                cmd1.Dispose();
                // A run date after the system date closes the day. An earlier date rolls back.
                // Saving with the date unchanged does nothing, so a day is never closed twice.
                if (dtpRundate.Value == global.objmain.Get_SYSDATE()) return;
                // Forward branch: closes the day held in the system date, using the date picked
                // with the Next Day button.
                if (dtpRundate.Value > global.objmain.Get_SYSDATE())
                {
                    // Both sides are cut to whole days. The run date may be at most the calendar
                    // day of now plus four hours. At 19:00 that is still today, so tomorrow is
                    // refused. From 20:00 onward it is tomorrow, so tomorrow is allowed.
                    if (Convert.ToDateTime(DateTime.Now.AddHours(4).ToString("yyyy/MM/dd")) < Convert.ToDateTime(dtpRundate.Value.ToString("yyyy/MM/dd")))
                    {
                        MessageBox.Show("Future Date Not Allowed", "Date");
                        return;
                    }
                    bool st;
                    st = false;
                    // Delivery orders are cleared before the checks, so they never count as
                    // pending.
                    SettleKOTDelivery();
                    // With DC_POB set, any order still open or any bill still at status B stops
                    // the save with a message, before anything is archived.
                    if (dcc)
                    {
                        cmd1.CommandText = "select * from POS_ORDER_TRN where STS='O'";
                        cmd1.Connection = global.conn;
                        dr = cmd1.ExecuteReader();
                        if (dr.Read())
                        {
                            st = true;
                        }
                        dr.Dispose();
                        cmd1.Dispose();
                        if (st)
                        {
                            MessageBox.Show("Pending KOT on Current Date", "Pending KOT");
                            return;
                        }
                        cmd1.CommandText = "select * from POS_BILL_TRN where STS='B'";
                        cmd1.Connection = global.conn;
                        dr = cmd1.ExecuteReader();
                        if (dr.Read())
                        {
                            st = true;
                        }
                        dr.Dispose();
                        cmd1.Dispose();
                        if (st)
                        {
                            MessageBox.Show("Pending Bill on Current Date", "Pending Bill");
                            return;
                        }
                    }
                    else
                    {
                        // Without DC_POB, DE_PO alone blocks only on open orders. Unpaid bills are
                        // then archived as they are.
                        if (demail)
                        {
                            cmd1.CommandText = "select * from POS_ORDER_TRN where STS='O'";
                            cmd1.Connection = global.conn;
                            dr = cmd1.ExecuteReader();
                            if (dr.Read())
                            {
                                st = true;
                            }
                            dr.Dispose();
                            cmd1.Dispose();
                            if (st)
                            {
                                MessageBox.Show("Pending KOT on Current Date", "Pending KOT");
                                return;
                            }
                        }
                    }
                    // Order matters. The summary reads the live tables before NextDate empties
                    // them. SYS_DATE is written only if NextDate returns: it rethrows failures
                    // that happen before its commit, and the catch below then skips the update.
                    sendWhatsAppMessage();
                    NextDate();
                    // Stores the new date in POS_Config. The in-memory date is updated only near
                    // the end, so NextDate and its reports still see the day being closed.
                    cmd1.CommandText = "Update POS_Config set SYS_DATE='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                    cmd1.Connection = global.conn;
                    cmd1.ExecuteNonQuery();
                }
                else
                {

                    // Backward branch: reopens the picked earlier day by moving its history rows
                    // back into the live tables.
                    bool st;
                    st = false;
                    // Any row at all in the live order table blocks going back. Rows restored from
                    // history would otherwise mix with the current day's orders.
                    cmd1.CommandText = "Select * from POS_ORDER_TRN";
                    cmd1.Connection = global.conn;
                    dr = cmd1.ExecuteReader();
                    if (dr.Read())
                    {
                        st = true;
                    }
                    dr.Dispose();
                    cmd1.Dispose();
                    if (st)
                    {
                        MessageBox.Show("Previous Date Not Allowed, After Transaction", "Date");
                        return;
                    }
                    // PreviousDate rethrows on failure, so SYS_DATE is then left unchanged by the
                    // catch below.
                    PreviousDate();
                    cmd1.CommandText = "Update POS_Config set SYS_DATE='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                    cmd1.Connection = global.conn;
                    cmd1.ExecuteNonQuery();
                }
                // The box is created checked and hidden, and nothing on the form changes it, so
                // this block runs on every save that gets this far. Its errors are swallowed and
                // never stop the date change.
                if (chkdatabackup.Checked)
                {

                    try
                    {
                        // Makes sure a Backup folder exists under the server path before the
                        // backup procedure runs.
                        if (!System.IO.Directory.Exists(global.objmain.ServerPath() + "\\Backup")) //create directory if it doesnot exist
                        {
                            System.IO.Directory.CreateDirectory(global.objmain.ServerPath() + "\\Backup");
                        }
                        // Runs the SQLDBBACKUP stored procedure with the company code as its
                        // parameter.
                        SqlCommand cmd = new SqlCommand("SQLDBBACKUP", global.conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@ss", SqlDbType.NVarChar).Value = global.objmain.getCompCode();
                        cmd.ExecuteNonQuery();
                        // Switches the database named by the company code to SIMPLE recovery,
                        // shrinks its log file (named code plus "_Log") toward 1 MB, then returns
                        // to FULL recovery. Any ']' in the code is doubled so the bracketed names
                        // stay valid.
                        cmd.CommandText = "ALTER DATABASE [" + global.objmain.getCompCode().Replace("]", "]]") + "] SET RECOVERY SIMPLE;";
                        cmd.Connection = global.conn;
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "DBCC SHRINKFILE ([" + global.objmain.getCompCode().Replace("]", "]]") + "_Log], 1);";
                        cmd.Connection = global.conn;
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER DATABASE [" + global.objmain.getCompCode().Replace("]", "]]") + "] SET RECOVERY FULL; ";
                        cmd.Connection = global.conn;
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                }
                // Logs the change from the old system date to the run date less one day. Moving
                // from day D to D+1 logs "D-D". Moving from D back to D−1 logs "D-(D−2)".
                global.InsertTransactionLog("UPDATE", "DATE CHANGE", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "-" + dtpRundate.Value.AddDays(-1).ToString("yyyy/MM/dd"), "", "S", "T");
                // The in-memory system date changes only now, after archiving, reporting and
                // backup.
                global.objmain.Set_SYSDATE(dtpRundate.Value);
                btnnext.Enabled = true; btnPrevious.Enabled = true;
                // The FBK flag read at the start decides whether the zipped backup is uploaded.
                if (bfd) uploadbackup();
                // Ends the whole application after a successful save, so the next session starts
                // with the new date.
                Application.Exit();
            }
            catch (Exception ex)
            {
                // Errors from the checks, PreviousDate, NextDate before its commit or the SYS_DATE
                // update land here and are only shown. The date is not changed in memory.
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// Zips today's .bak file and uploads it by FTP. The file is named by the machine date, not
        /// the system date. Any failure shows a message and leaves the date change done.
        /// </summary>
        private void uploadbackup()
        {
            try
            {
                // The source is Backup plus the machine date as a .bak file. The zip name carries
                // the client and property ids, so each property overwrites its own single file on
                // the server.
                string bufile = Application.StartupPath + "/Backup/Backup" + DateTime.Now.ToString("yyyy-MM-dd") + ".bak";
                string buzipfile = Application.StartupPath + "/Backup/Backup" + global.objmain.getClientID().ToString() + "-" + global.objmain.getPropertyID().ToString() + ".zip";
                string buname = "Backup" + global.objmain.getClientID().ToString() + "-" + global.objmain.getPropertyID().ToString() + ".zip";
                // FileMode.Create truncates any zip left from an earlier run, so the archive holds
                // only the one entry added here.
                using (System.IO.FileStream zipToOpen = new System.IO.FileStream(buzipfile, System.IO.FileMode.Create))
                {
                    using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(zipToOpen, System.IO.Compression.ZipArchiveMode.Update))
                    {
                        // CreateEntryFromFile throws if the .bak is missing. The catch then
                        // reports it, and no upload is tried.
                        System.IO.Compression.ZipArchiveEntry backupfile = archive.CreateEntryFromFile(bufile, System.IO.Path.GetFileName(bufile));
                    }
                }
                // Uploads the zip with the FTP STOR command under the fixed credentials.
                using (WebClient client = new WebClient())
                {
                    client.Credentials = new NetworkCredential("backup", "<FTP_PASSWORD>");
                    client.UploadFile("ftp://backup.example/" + buname, "STOR", buzipfile);
                }
                // The local zip is removed only after a successful upload, because an upload
                // failure jumps to the catch first.
                if (System.IO.File.Exists(buzipfile))
                    System.IO.File.Delete(buzipfile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Backup");
            }
        }

        private string findgroupname(string itemcode)
        {
            string groupname = "";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select Grp from POS_CAT_MST where CAT_CODE in(Select ITEM_CAT from POS_ITEM_MST where Item_Code=@itemcode)";
            cmd.Parameters.AddWithValue("@itemcode", itemcode ?? "");
            cmd.Connection = global.conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                groupname = dr["Grp"].ToString();
            }
            dr.Dispose();
            cmd.Dispose();
            return groupname;
        }

        /// <summary>
        /// Returns the description of the point of sale with this ID, or an empty string when there
        /// is no match. It runs one query per call and is called once for every report row.
        /// </summary>
        private string findposname(string poscode)
        {
            string pos = "";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select pos_desc from POS_pos_MST where ID=@poscode";
            cmd.Parameters.AddWithValue("@poscode", poscode ?? "");
            cmd.Connection = global.conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                pos = dr["pos_desc"].ToString();
            }
            dr.Dispose();
            cmd.Dispose();
            return pos;
        }
        /// <summary>
        /// Returns the settlement description for an ID. With no matching row, ExecuteScalar yields
        /// null and the ToString call throws. The calling export's catch then handles it.
        /// </summary>
        private string findSettMode(string code)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select SETT_DESC from POS_SETTLEMENT_MST where ID=@code";
            cmd.Parameters.AddWithValue("@code", code ?? "");
            cmd.Connection = global.conn;
            return cmd.ExecuteScalar().ToString();
        }

        /// <summary>
        /// Writes TAX_COLLECTION_REPORT.PDF for one day. For each non-cancelled, non-complimentary
        /// bill of the property, it lists the bill total and, for every tax, the taxable amount and
        /// the tax. On failure it shows the message, and the caller goes on.
        /// </summary>
        private void ExportTaxCollectionReport(System.DateTime dtt)
        {
            try
            {
                DataTable dt = new DataTable("TaxCollectionReport");
                dt.Clear();
                dt.Columns.Add("Property", typeof(int));
                dt.Columns.Add("POS", typeof(string));
                dt.Columns.Add("BillNo", typeof(string));
                dt.Columns.Add("Caption", typeof(string));
                dt.Columns.Add("Amt", typeof(double));
                dt.Columns.Add("intN", typeof(double));
                dt.Columns.Add("dt", typeof(DateTime));
                DataRow dr;
                CrystalDecisions.CrystalReports.Engine.ReportDocument crp = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                // The report layout is loaded from the RPT folder under the start-up path. A
                // missing file throws into the catch.
                crp.Load(Application.StartupPath + "/RPT/RERP_TAX_COLLECTION.rpt");
                DataSet ds = new DataSet();
                // One row per tax line of each bill, joined to its bill and tax name for that date
                // and property. Cancelled and complimentary bills are left out.
                SqlDataAdapter da = new SqlDataAdapter("SELECT a.POSID,a.BILL_NO,c.TAXNAME,a.TAXONAMT,a.TAXAMT,b.Total,a.Property_ID,a.dt FROM POS_TAX_TRN_DATA a,POS_BILL_TRN_DATA b,POS_TAXCODE c where a.TAXID=c.ID and  a.POSID=b.POSID and a.BILL_NO=b.BILL_NO " +
                            "and a.Property_ID=b.Property_ID and a.dt=b.dt and a.dt='" + dtt.ToString("yyyy/MM/dd") + "'  and b.dt='" + dtt.ToString("yyyy/MM/dd") + "'  and b.sts not in('C','Q') and a.Property_ID=" + global.objmain.Get_PropertyId().ToString() + " ", global.conn);
                da.Fill(ds);
                string billno = "";
                foreach (DataRow dr1 in ds.Tables[0].Rows)
                {
                    // A bill gets its "Amount" row whenever its number differs from the previous
                    // row's number. Consecutive tax rows of one bill therefore share a single
                    // Amount row. A bill with two taxes yields five rows: Amount, then Amt. and
                    // Tax for each tax.
                    if (billno != dr1["BILL_NO"].ToString())
                    {
                        dr = dt.NewRow();
                        dr["Property"] = dr1["Property_ID"].ToString();
                        dr["POS"] = findposname(dr1["POSID"].ToString());
                        dr["BillNo"] = dr1["BILL_NO"].ToString();
                        dr["Caption"] = "Amount";
                        dr["Amt"] = Convert.ToDouble(dr1["Total"].ToString());
                        dr["intN"] = 0;
                        dr["dt"] = Convert.ToDateTime(dr1["dt"].ToString()).ToString("yyyy/MM/dd");
                        dt.Rows.Add(dr);
                    }
                    billno = dr1["BILL_NO"].ToString();

                    // intN marks the row kind: 0 for the bill total, 1 for a taxable amount, 2 for
                    // a tax amount. It separates the kinds inside one bill.
                    dr = dt.NewRow();
                    dr["Property"] = dr1["Property_ID"].ToString();
                    dr["POS"] = findposname(dr1["POSID"].ToString());
                    dr["BillNo"] = dr1["BILL_NO"].ToString();
                    dr["Caption"] = dr1["TAXNAME"].ToString() + " Amt.";
                    dr["Amt"] = Convert.ToDouble(dr1["TAXONAMT"].ToString());
                    dr["intN"] = 1;
                    dr["dt"] = Convert.ToDateTime(dr1["dt"].ToString()).ToString("yyyy/MM/dd");
                    dt.Rows.Add(dr);

                    // For Tax Amt.
                    dr = dt.NewRow();
                    dr["Property"] = dr1["Property_ID"].ToString();
                    dr["POS"] = findposname(dr1["POSID"].ToString());
                    dr["BillNo"] = dr1["BILL_NO"].ToString();
                    dr["Caption"] = dr1["TAXNAME"].ToString() + " Tax";
                    dr["Amt"] = Convert.ToDouble(dr1["TAXAMT"].ToString());
                    dr["intN"] = 2;
                    dr["dt"] = Convert.ToDateTime(dr1["dt"].ToString()).ToString("yyyy/MM/dd");
                    dt.Rows.Add(dr);
                }

                // The built table feeds the main report, and the first subreport gets the company
                // name and address lines.
                crp.SetDataSource(dt);

                //SubReport
                da = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                ds = new DataSet();
                da.Fill(ds);
                crp.Subreports[0].SetDataSource(ds.Tables[0]);
                // Crystal formula text must be a quoted string literal, so the header is wrapped
                // in single quotes.
                crp.DataDefinition.FormulaFields["header"].Text = "'Tax Collection Rerort as on Date " + dtt.ToString("dd/MM/yyyy") + " '";
                // The previous PDF is deleted first, so each run replaces the fixed-name file that
                // NextDate and btnemail_Click attach.
                if (System.IO.File.Exists(Application.StartupPath + "/DOC/" + "TAX_COLLECTION_REPORT.PDF"))
                    System.IO.File.Delete(Application.StartupPath + "/DOC/" + "TAX_COLLECTION_REPORT.PDF");
                crp.ExportToDisk(ExportFormatType.PortableDocFormat, Application.StartupPath + "/DOC/" + "TAX_COLLECTION_REPORT.PDF");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
        /// <summary>
        /// Writes COLLECTION_REPORT.PDF. Each paid bill of the day is split across its settlements,
        /// with its amounts shared out in proportion to each payment. Errors are swallowed with no
        /// message, so a failed export still leaves its path in the email attachment list.
        /// </summary>
        private void ExportCollectionReport(System.DateTime dtt)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                string tax1 = "";
                string tax2 = "";
                string tax3 = "";
                string tax4 = "";
                // Captions for the four tax columns come from POS_Config and are passed to the
                // report as formula fields.
                cmd.CommandText = "select tax1,tax2,tax3,tax4 from POS_Config";
                cmd.Connection = global.conn;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    tax1 = dr["tax1"].ToString();
                    tax2 = dr["tax2"].ToString();
                    tax3 = dr["tax3"].ToString();
                    tax4 = dr["tax4"].ToString();
                }
                dr.Dispose();
                cmd.Dispose();
                DataTable dt = new DataTable("CollectionReport");
                dt.Clear();
                dt.Columns.Add("Property", typeof(int));
                dt.Columns.Add("POS", typeof(string));
                dt.Columns.Add("SettMode", typeof(string));
                dt.Columns.Add("BillNo", typeof(string));
                dt.Columns.Add("Taxable", typeof(double));
                dt.Columns.Add("Nontaxable", typeof(double));
                dt.Columns.Add("Tax1", typeof(double));
                dt.Columns.Add("Tax2", typeof(double));
                dt.Columns.Add("Tax3", typeof(double));
                dt.Columns.Add("Tax4", typeof(double));
                dt.Columns.Add("Discount", typeof(double));
                dt.Columns.Add("Amount", typeof(double));
                dt.Columns.Add("dt", typeof(string));
                dt.Columns.Add("Shift", typeof(string));
                dt.Columns.Add("remark", typeof(string));
                DataRow dr4;

                CrystalDecisions.CrystalReports.Engine.ReportDocument crp = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                crp.Load(Application.StartupPath + "/RPT/RERP_COLLECTION_REPORT.rpt");
                DataSet ds = new DataSet();
                // Only bills with status P (paid) for the date are read, with their amounts
                // converted to float.
                SqlDataAdapter da = new SqlDataAdapter("SELECT Bill_no as BillNo,convert(float,Total) as Amt,convert(float,Taxable) as Taxable," +
                    "convert(float,NonTaxable) as Nontax,convert(float,TAX1) as Tax1" +
                    ",convert(float,TAx2) as Tax2,convert(float,TAx3) as Tax3,convert(float,TAX4) as Tax4,convert(float,Disc) as Discount,UID,POS_DESC as POS,dt,a.POSID,a.Property_ID,a.Shift FROM POS_BILL_TRN_DATA a,POS_POS_MST b where a.sts='P' and a.POSID=b.ID " +
                    " and dt='" + dtt.ToString("yyyy/MM/dd") + "'", global.conn);
                da.Fill(ds);
                foreach (DataRow dr1 in ds.Tables[0].Rows)
                {
                    // For each bill, its bill-type settlement rows (SETT_TYP B) for the same date,
                    // property, POS and bill number. A bill with no such rows adds nothing to the
                    // report.
                    da = new SqlDataAdapter("Select * from POS_REC_TRN_DATA where dt='" + Convert.ToDateTime(dr1["dt"].ToString()).ToString("yyyy/MM/dd") + "' and Property_ID="
                       + dr1["Property_ID"].ToString() + " and POSID=@posid  and SETT_TYP='B' and Bill_No=@billno", global.conn);
                    da.SelectCommand.Parameters.AddWithValue("@posid", dr1["POSID"].ToString());
                    da.SelectCommand.Parameters.AddWithValue("@billno", dr1["BillNo"].ToString());
                    DataSet ds1 = new DataSet();
                    da.Fill(ds1);
                    foreach (DataRow dr2 in ds1.Tables[0].Rows)
                    {
                        dr4 = dt.NewRow();
                        // A zero-total bill still gets one row per settlement, with all amounts
                        // zero, so its settlement modes still appear.
                        if (Convert.ToDouble(dr1["Amt"].ToString()) == 0)
                        {
                            dr4["Property"] = dr1["Property_ID"].ToString();
                            dr4["Amount"] = 0;
                            dr4["POS"] = dr1["POS"].ToString();
                            dr4["SettMode"] = findSettMode(dr2["SETTID"].ToString());
                            dr4["BillNo"] = dr1["BillNo"].ToString();
                            dr4["Taxable"] = 0;
                            dr4["Nontaxable"] = 0;
                            dr4["Tax1"] = 0;
                            dr4["Tax2"] = 0;
                            dr4["Tax3"] = 0;
                            dr4["Tax4"] = 0;
                            dr4["Discount"] = 0;
                            dr4["dt"] = Convert.ToDateTime(dr1["dt"].ToString()).ToString("yyyy/MM/dd");
                            dr4["remark"] = dr2["remark"].ToString();
                            dr4["Shift"] = "";
                        }
                        else
                        {
                            dr4["Property"] = dr1["Property_ID"].ToString();
                            // Each figure is scaled by settlement amount over bill total. With a
                            // 1000 total paid 400 cash and 600 card, a taxable 800 splits into 320
                            // and 480. Amount itself works out to the settlement amount.
                            dr4["Amount"] = (Convert.ToDouble(dr1["Amt"].ToString()) * Convert.ToDouble(dr2["Amount"]) / Convert.ToDouble(dr1["Amt"].ToString()));
                            dr4["POS"] = dr1["POS"].ToString();
                            dr4["SettMode"] = findSettMode(dr2["SETTID"].ToString());
                            dr4["BillNo"] = dr1["BillNo"].ToString();
                            dr4["Taxable"] = (Convert.ToDouble(dr1["Taxable"].ToString()) * Convert.ToDouble(dr2["Amount"]) / Convert.ToDouble(dr1["Amt"].ToString()));
                            dr4["Nontaxable"] = (Convert.ToDouble(dr1["Nontax"].ToString()) * Convert.ToDouble(dr2["Amount"]) / Convert.ToDouble(dr1["Amt"].ToString()));
                            dr4["Tax1"] = (Convert.ToDouble(dr1["Tax1"].ToString()) * Convert.ToDouble(dr2["Amount"]) / Convert.ToDouble(dr1["Amt"].ToString()));
                            dr4["Tax2"] = (Convert.ToDouble(dr1["Tax2"].ToString()) * Convert.ToDouble(dr2["Amount"]) / Convert.ToDouble(dr1["Amt"].ToString()));
                            dr4["Tax3"] = (Convert.ToDouble(dr1["Tax3"].ToString()) * Convert.ToDouble(dr2["Amount"]) / Convert.ToDouble(dr1["Amt"].ToString()));
                            dr4["Tax4"] = (Convert.ToDouble(dr1["Tax4"].ToString()) * Convert.ToDouble(dr2["Amount"]) / Convert.ToDouble(dr1["Amt"].ToString()));
                            dr4["Discount"] = (Convert.ToDouble(dr1["Discount"].ToString()) * Convert.ToDouble(dr2["Amount"]) / Convert.ToDouble(dr1["Amt"].ToString()));
                            dr4["dt"] = Convert.ToDateTime(dr1["dt"].ToString()).ToString("yyyy/MM/dd");
                            dr4["remark"] = dr2["remark"].ToString();
                            dr4["Shift"] = "";
                        }
                        dt.Rows.Add(dr4);
                    }

                }
                crp.SetDataSource(dt);

                da = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                ds = new DataSet();
                da.Fill(ds);

                crp.Subreports[0].SetDataSource(ds.Tables[0]);
                // The second subreport gets settlements of type T for the day, summed per bill and
                // settlement description.
                da = new SqlDataAdapter("Select sum(Amount),Bill_No,b.SETT_DESC from POS_REC_TRN_DATA a,POS_SETTLEMENT_MST b where a.SETTID=b.ID and  DT>='" + dtt.ToString("yyyy/MM/dd") + "' and DT<='" + dtt.ToString("yyyy/MM/dd") + "' and a.SETT_TYP='T' group by Bill_No,b.SETT_DESC ", global.conn);
                ds = new DataSet();
                da.Fill(ds);
                crp.Subreports[1].SetDataSource(ds.Tables[0]);
                crp.DataDefinition.FormulaFields["header"].Text = "'Collection Rerort(Detail) As On Date " + dtt.ToString("dd/MM/yyyy") + "'";
                crp.DataDefinition.FormulaFields["shift"].Text = "";
                crp.DataDefinition.FormulaFields["tax1"].Text = "'" + tax1 + "'";
                crp.DataDefinition.FormulaFields["tax2"].Text = "'" + tax2 + "'";
                crp.DataDefinition.FormulaFields["tax3"].Text = "'" + tax3 + "'";
                crp.DataDefinition.FormulaFields["tax4"].Text = "'" + tax4 + "'";

                if (System.IO.File.Exists(Application.StartupPath + "/DOC/" + "COLLECTION_REPORT.PDF"))
                    System.IO.File.Delete(Application.StartupPath + "/DOC/" + "COLLECTION_REPORT.PDF");
                crp.ExportToDisk(ExportFormatType.PortableDocFormat, Application.StartupPath + "/DOC/" + "COLLECTION_REPORT.PDF");
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes BILL_CANCELLATION_REPORT.PDF listing the day's cancelled bills (status C), with
        /// their reason, users and times, ordered by bill number.
        /// </summary>
        private void ExportBillCancellationReport(System.DateTime dt)
        {
            try
            {
                CrystalDecisions.CrystalReports.Engine.ReportDocument crp = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                SqlCommand cmd = new SqlCommand();
                string gstin1 = "";
                string pan1 = "";
                string fssi1 = "";
                crp.Load(Application.StartupPath + "/RPT/" + "RERP_Bill_Cancellation_Summary.rpt");
                DataSet ds = new DataSet();
                DataSet dss = new DataSet();
                // The literal columns ('', '', 0, 0, 1) are part of the selected row as written.
                // The DataSet table is named CompReport, and SetDataSource with a DataSet matches
                // report tables by name.
                SqlDataAdapter da = new SqlDataAdapter("SELECT a.DT,b.POS_Desc,a.Bill_No,a.Reason as [Remark],'','',0,0,a.Total,1,a.UID,a.Time,a.AUID,a.DV_Time " +
                    "FROM POS_BILL_TRN_DATA a,POS_POS_MST b where a.POSID=b.ID and a.sts='C' and a.dt='" + dt.ToString("yyyy/MM/dd") + "'  " +
                                        "order by a.dt,a.Bill_no", global.conn);
                da.Fill(ds, "CompReport");
                crp.SetDataSource(ds);
                da = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                dss = new DataSet();
                da.Fill(dss);
                crp.Subreports[0].SetDataSource(dss.Tables[0]);
                crp.DataDefinition.FormulaFields["header"].Text = "'Bill Cancellation Report(Summary) for " + dt.ToString("dd/MM/yyyy") + "' ";

                if (System.IO.File.Exists(Application.StartupPath + "/DOC/" + "BILL_CANCELLATION_REPORT.PDF"))
                    System.IO.File.Delete(Application.StartupPath + "/DOC/" + "BILL_CANCELLATION_REPORT.PDF");
                crp.ExportToDisk(ExportFormatType.PortableDocFormat, Application.StartupPath + "/DOC/" + "BILL_CANCELLATION_REPORT.PDF");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
        /// <summary>
        /// Writes MODIFIED_BILL.PDF. The main report gets the modified bill versions kept in the
        /// _MOD tables. The second subreport gets the current versions of the same bills, and the
        /// first subreport gets the company details.
        /// </summary>
        private void ExportBillModificationReport(System.DateTime dt)
        {
            try
            {
                CrystalDecisions.CrystalReports.Engine.ReportDocument crp = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                SqlCommand cmd = new SqlCommand();
                crp.Load(Application.StartupPath + "/RPT/RERP_BILL_MODIFY.rpt");
                DataSet ds = new DataSet();
                DataSet dss = new DataSet();
                SqlDataAdapter da;
                DataTable dt1 = new DataTable("BillMod");
                dt1.Columns.Add("DT", typeof(DateTime));
                dt1.Columns.Add("POSdesc", typeof(string));
                dt1.Columns.Add("orderno", typeof(string));
                dt1.Columns.Add("tbl", typeof(string));
                dt1.Columns.Add("ncguest", typeof(string));
                dt1.Columns.Add("remark", typeof(string));
                dt1.Columns.Add("itemid", typeof(int));
                dt1.Columns.Add("itemname", typeof(string));
                dt1.Columns.Add("itemqty", typeof(double));
                dt1.Columns.Add("itemrate", typeof(double));
                dt1.Columns.Add("sn", typeof(int));
                dt1.Columns.Add("uid", typeof(string));
                dt1.Columns.Add("time", typeof(string));
                dt1.Columns.Add("Cantime", typeof(string));
                dt1.Columns.Add("stw", typeof(string));
                dt1.Columns.Add("BillNo", typeof(string));
                dt1.Columns.Add("sts", typeof(string));
                dt1.Columns.Add("Auid", typeof(string));
                dt1.Columns.Add("modno", typeof(int));
                dt1.Columns.Add("disc", typeof(double));
                dt1.Columns.Add("BillAmount", typeof(double));
                dt1.Columns.Add("Discount", typeof(double));

                // Earlier versions: each modified bill joined to its modified orders and item
                // lines for the date. SNO is the modification number, and it is written to modno.
                da = new SqlDataAdapter("Select e.Bill_No,e.POSID,e.Total,e.DISC,e.DT,c.POS_DESC,e.tbl,e.stw,e.uid,e.Auid,e.Time,e.DV_Time,e.SNO,b.ItemID,b.Order_No,b.Item_Qty,b.Item_Rate,b.Item_Disc,e.Remark,b.S_No " +
                    "from POS_BILL_TRN_MOD e,POS_ORDER_TRN_MOD a,POS_Item_trn_Mod b,POS_POS_MST c " +
                    "where e.Bill_No=a.Bill_No and e.DT=a.DT and e.POSID=a.posid and  a.POSID=c.ID and a.Bill_No is not null and a.POSID=b.POSID " +
                        "and a.dt=b.dt and a.Order_No=b.Order_No and a.SNO=b.SN   and a.dt>='" + dt.ToString("yyyy/MM/dd") + "' and a.dt<='" + dt.ToString("yyyy/MM/dd") + "'", global.conn);
                da.Fill(ds, "OLD");

                foreach (DataRow dr2 in ds.Tables[0].Rows)
                {
                    DataRow dr3 = dt1.NewRow();
                    dr3["dt"] = Convert.ToDateTime(dr2["dt"]);
                    dr3["posdesc"] = dr2["pos_desc"].ToString();
                    dr3["tbl"] = dr2["tbl"].ToString();
                    dr3["remark"] = dr2["remark"].ToString();
                    dr3["itemid"] = dr2["Itemid"].ToString();
                    // The item name comes from finditemdesc, so open items show the description
                    // entered at order time.
                    dr3["itemname"] = finditemdesc(Convert.ToInt32(dr2["Itemid"]), dr2["Order_No"].ToString(), dr2["s_no"].ToString(), dr2["posid"].ToString());
                    dr3["itemqty"] = dr2["Item_Qty"].ToString();
                    dr3["itemrate"] = dr2["Item_Rate"].ToString();
                    dr3["sn"] = dr2["s_no"].ToString();
                    dr3["uid"] = dr2["uid"].ToString();
                    dr3["time"] = Convert.ToDateTime(dr2["time"]).ToString("HH:mm");
                    dr3["stw"] = dr2["stw"].ToString();
                    dr3["Cantime"] = Convert.ToDateTime(dr2["DV_Time"]).ToString("HH:mm");
                    dr3["Auid"] = dr2["Auid"].ToString();
                    dr3["modno"] = dr2["SNO"].ToString();
                    dr3["disc"] = dr2["ITEM_DISC"].ToString();
                    dr3["BillNo"] = dr2["Bill_No"].ToString();
                    dr3["BillAmount"] = dr2["Total"].ToString();
                    dr3["Discount"] = dr2["DISC"].ToString();
                    dt1.Rows.Add(dr3);
                }

                // The main report is bound to the first set of rows before the table is cleared
                // and reused for the second set.
                crp.SetDataSource(dt1);
                dt1.Rows.Clear();
                // Current versions: item lines for the date whose bill number appears in
                // POS_Bill_Trn_Mod that day, read from the _DATA tables.
                da = new SqlDataAdapter("Select   e.Bill_No,e.POSID,e.Total,e.DISC,e.DT,e.tbl,e.stw,e.uid,e.Auid,e.Time,e.DV_Time,b.ItemID,b.Order_No,b.Item_Qty,b.Item_Rate,b.Item_Disc,e.Remark,b.S_No  " +
                    "from POS_BILL_TRN_DATA e,POS_ORDER_TRN_DATA a,POS_Item_trn_DATA b " +
                    "where e.dt=a.dt and e.posid=a.posid   and e.Bill_no=a.Bill_No and a.POSID=b.POSID " +
                       "and a.dt=b.dt and a.Order_No=b.Order_No   and a.dt>='" + dt.ToString("yyyy/MM/dd") + "' and a.dt<='" + dt.ToString("yyyy/MM/dd") + "' and a.Bill_No in(Select Bill_No from POS_Bill_Trn_Mod where dt>='" + dt.ToString("yyyy/MM/dd") + "' and dt<='" + dt.ToString("yyyy/MM/dd") + "'  )", global.conn);
                // This query is given 120 seconds instead of the default command timeout, because
                // of its nested bill-number lookup.
                da.SelectCommand.CommandTimeout = 120;
                da.Fill(ds, "New");
                foreach (DataRow dr2 in ds.Tables["New"].Rows)
                {
                    DataRow dr3 = dt1.NewRow();
                    dr3["dt"] = Convert.ToDateTime(dr2["dt"]);
                    dr3["tbl"] = dr2["tbl"].ToString();
                    dr3["remark"] = dr2["remark"].ToString();
                    dr3["itemid"] = dr2["Itemid"].ToString();
                    dr3["itemname"] = finditemdesc(Convert.ToInt32(dr2["Itemid"]), dr2["Order_No"].ToString(), dr2["s_no"].ToString(), dr2["posid"].ToString());
                    dr3["itemqty"] = dr2["Item_Qty"].ToString();
                    dr3["itemrate"] = dr2["Item_Rate"].ToString();
                    dr3["sn"] = dr2["s_no"].ToString();
                    dr3["uid"] = dr2["uid"].ToString();
                    dr3["time"] = Convert.ToDateTime(dr2["time"]).ToString("HH:mm");
                    dr3["stw"] = dr2["stw"].ToString();
                    dr3["Auid"] = dr2["Auid"].ToString();
                    dr3["disc"] = dr2["ITEM_DISC"].ToString();
                    dr3["BillNo"] = dr2["Bill_No"].ToString();
                    dr3["BillAmount"] = dr2["Total"].ToString();
                    dr3["Discount"] = dr2["DISC"].ToString();
                    dt1.Rows.Add(dr3);
                }
                dss = new DataSet();
                dss = global.GetDataset("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", "tbl");

                da.Fill(dss);
                crp.Subreports[0].SetDataSource(dss.Tables[0]);
                crp.Subreports[1].SetDataSource(dt1);
                crp.DataDefinition.FormulaFields["header"].Text = "'Bill Modification Report for " + dt.ToString("dd/MM/yyyy") + "' ";
                if (System.IO.File.Exists(Application.StartupPath + "/DOC/" + "MODIFIED_BILL.PDF"))
                    System.IO.File.Delete(Application.StartupPath + "/DOC/" + "MODIFIED_BILL.PDF");
                crp.ExportToDisk(ExportFormatType.PortableDocFormat, Application.StartupPath + "/DOC/" + "MODIFIED_BILL.PDF");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
        /// <summary>
        /// Writes DISCOUNTED_BILL.PDF, listing every bill of the day with a non-zero discount,
        /// whatever its status, ordered by bill number.
        /// </summary>
        private void ExportDiscountedBillReport(System.DateTime dt)
        {
            try
            {
                CrystalDecisions.CrystalReports.Engine.ReportDocument crp = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                SqlCommand cmd = new SqlCommand();
                string gstin1 = "";
                string pan1 = "";
                string fssi1 = "";
                crp.Load(Application.StartupPath + "/RPT/" + "RERP_DISCOUNT_BILL_SUMMARY.rpt");
                DataSet ds = new DataSet();
                DataSet dss = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter("SELECT a.DT,b.POS_Desc,a.Bill_No,a.Remark,'','',0,0,a.Total,1,a.UID,a.Time,a.AUID,a.DV_Time,a.DISC " +
                    "FROM POS_BILL_TRN_DATA a,POS_POS_MST b where a.POSID=b.ID and disc<>0 and a.dt='" + dt.ToString("yyyy/MM/dd") + "' order by a.dt,a.Bill_no", global.conn);
                da.Fill(ds, "CompReport");
                crp.SetDataSource(ds);

                da = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                dss = new DataSet();
                da.Fill(dss);
                crp.Subreports[0].SetDataSource(dss.Tables[0]);
                crp.DataDefinition.FormulaFields["header"].Text = "'Discounted Bill Report(Summary) for " + dt.ToString("dd/MM/yyyy") + "'";

                if (System.IO.File.Exists(Application.StartupPath + "/DOC/" + "DISCOUNTED_BILL.PDF"))
                    System.IO.File.Delete(Application.StartupPath + "/DOC/" + "DISCOUNTED_BILL.PDF");
                crp.ExportToDisk(ExportFormatType.PortableDocFormat, Application.StartupPath + "/DOC/" + "DISCOUNTED_BILL.PDF");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
        /// <summary>
        /// Writes SALE_SUMMARY.PDF. The main report lists all bills of the day with a readable
        /// status. Subreports hold collections by settlement mode, sales by menu group and the
        /// company details.
        /// </summary>
        private void ExportSaleSummaryReport(System.DateTime dt)
        {
            try
            {
                CrystalDecisions.CrystalReports.Engine.ReportDocument crp = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                SqlDataAdapter da;
                DataSet ds = new DataSet();
                string tax1 = "";
                string tax2 = "";
                string tax3 = "";
                string tax4 = "";

                SqlDataReader dr;
                SqlCommand cmd = new SqlCommand();
                // Before reading, it deletes receipt rows with an empty bill number from both the
                // live and history receipt tables. This report therefore changes data, and the
                // deletions are not undone if the export later fails.
                cmd.CommandText = "Delete from POS_REC_TRN_His where Bill_No=''";
                cmd.Connection = global.conn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Delete from POS_REC_TRN where Bill_No=''";
                cmd.Connection = global.conn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "select tax1,tax2,tax3,tax4 from POS_Config";
                cmd.Connection = global.conn;
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    tax1 = dr["tax1"].ToString();
                    tax2 = dr["tax2"].ToString();
                    tax3 = dr["tax3"].ToString();
                    tax4 = dr["tax4"].ToString();
                }
                dr.Dispose();
                cmd.Dispose();
                // Status codes are turned into text: B Pending, P Paid, C Cancelled, Q
                // complimentary, R Return. Any other code gives NULL.
                da = new SqlDataAdapter("SELECT POS_DESC,DT,Bill_no as BillNo," +
                   "case sts when 'B' then 'Pending'" +
                   "when 'P' then 'Paid'" +
                   "when 'C' then 'Cancelled'" +
                   "when 'Q' then 'Complimantary'" +
                   "when 'R' then 'Return'" +
                   "end  as Status" +
                   ",convert(float,Total) as Amt,convert(float,Taxable) as Taxable" +
                   ",convert(float,NonTaxable) as Nontax" +
                   ",convert(float,Tax1) as Tax1,convert(float,Tax2) as Tax2,convert(float,Tax3) as Tax3,convert(float,Tax4) as Tax4" +
                   ",convert(float,Disc) as Discount,UID,POS_DESC as POS,Roundoff,SUB_TOTAL FROM POS_BILL_TRN_DATA a,POS_POS_MST b where a.POSID=b.ID and dt='" + dt.ToString("yyyy/MM/dd") + "' ", global.conn);
                da.Fill(ds, "POSSale");
                crp.Load(Application.StartupPath + "/RPT/" + "RERP_SALE_SUMMARY.rpt");
                crp.SetDataSource(ds);
                da = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                DataSet ds1 = new DataSet();
                da.Fill(ds1);
                // Receipts summed per settlement description for the date and property. This feeds
                // the first subreport.
                SqlDataAdapter da2 = new SqlDataAdapter("Select sum(Amount) as amt,sett_Desc from POS_REC_TRN_DATA a,POS_SETTLEMENT_MST b where a.SETTID=b.ID and  dt='" + dt.ToString("yyyy/MM/dd") + "' " +
                    " and Property_ID=" + global.objmain.getPropertyID().ToString() + "  group by SETT_DESC", global.conn);
                DataSet ds2 = new DataSet();
                da2.Fill(ds2, "Collection");

                SqlDataAdapter da4; DataSet ds4 = new DataSet();
                // Per menu group, the discounted item amount, the discount itself and the four
                // item taxes. Orders with status C, Q or O are excluded.
                da4 = new SqlDataAdapter("SELECT sum(Item_Qty*Item_Rate-Item_Qty*Item_Rate*a.Item_Disc/100) as amt,sum(Item_Qty*Item_Rate*a.Item_Disc/100) as Disc" +
                    ",sum(ITEM_TAX1) as tax1,sum(ITEM_TAX2) as tax2,sum(ITEM_TAX3) as tax3,sum(ITEM_TAX4) as tax4,Grp_Desc FROM POS_ITEM_TRN_DATA a,POS_ORDER_TRN_DATA b,POS_GROUP_MST e where a.GRPID=e.ID and  b.sts not in('C','Q','O') and  a.POSID=b.POSID and a.ORDER_NO=b.ORDER_NO " +
                        "and a.Property_ID=b.Property_ID and a.dt=b.dt and a.dt>='" + dt.ToString("yyyy/MM/dd") + "' and a.dt<='" + dt.ToString("yyyy/MM/dd") + "'  " +
                        "and a.Property_ID=" + global.objmain.getPropertyID().ToString() + "  group by Grp_Desc  ", global.conn);
                da4.Fill(ds4, "ItemList");

                // The subreport indexes are fixed by the report file: 2 is company details, 0 is
                // collections and 1 is the group list.
                crp.Subreports[2].SetDataSource(ds1.Tables[0]);
                crp.Subreports[0].SetDataSource(ds2.Tables[0]);
                crp.Subreports[1].SetDataSource(ds4.Tables[0]);
                crp.DataDefinition.FormulaFields["tax1"].Text = "'" + tax1 + "'";
                crp.DataDefinition.FormulaFields["tax2"].Text = "'" + tax2 + "'";
                crp.DataDefinition.FormulaFields["tax3"].Text = "'" + tax3 + "'";
                crp.DataDefinition.FormulaFields["tax4"].Text = "'" + tax4 + "'";
                crp.DataDefinition.FormulaFields["header"].Text = "'SALE SUMMARY REPORT FOR " + dt.ToString("dd/MM/yyyy") + "' ";
                if (System.IO.File.Exists(Application.StartupPath + "/DOC/" + "SALE_SUMMARY.PDF"))
                    System.IO.File.Delete(Application.StartupPath + "/DOC/" + "SALE_SUMMARY.PDF");
                crp.ExportToDisk(ExportFormatType.PortableDocFormat, Application.StartupPath + "\\DOC\\SALE_SUMMARY.PDF");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
        /// <summary>
        /// Returns an item's master description. For an open item (Item_Open true), a matching
        /// POS_Item_Deviation row for the same item, serial number and POS replaces it, and the
        /// last match wins. The result is empty when the item ID is unknown.
        /// </summary>
        private string finditemdesc(int itemid, string orderno, string sn, string posid)
        {
            string desc = "";
            DataSet ds = global.GetDataset("select Item_Desc,Item_Open from POS_Item_mst where ID='" + itemid.ToString() + "'", "tbl");
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                desc = dr["Item_Desc"].ToString();
                // Item_Open must not be NULL here: Convert.ToBoolean of DBNull throws, and the
                // calling export's catch handles it.
                if (Convert.ToBoolean(dr["Item_Open"]))
                {
                    DataSet ds2 = global.GetDataset("select Item_Desc from POS_Item_Deviation where ItemID='" + itemid.ToString() + "' and S_No='" + sn + "' and POSID='" + posid + "'", "tblo");
                    foreach (DataRow dr1 in ds2.Tables[0].Rows)
                    {
                        desc = dr1["Item_Desc"].ToString();
                    }
                }
            }
            return desc;
        }
        /// <summary>
        /// Writes ITEM_SALE_REPORT.PDF with one row per item line of the day's non-cancelled
        /// orders. Complimentary lines are kept apart from sold lines. Errors are swallowed
        /// silently, and the wait cursor is set at the start.
        /// </summary>
        private void ExportItemSalesReport(System.DateTime dtt)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DataTable dt = new DataTable("ItemSalesReport");
                dt.Clear();
                dt.Columns.Add("Property", typeof(string));
                dt.Columns.Add("POS", typeof(string));
                dt.Columns.Add("ItemCode", typeof(string));
                dt.Columns.Add("ItemName", typeof(string));
                dt.Columns.Add("SaleQty", typeof(double));
                dt.Columns.Add("SaleValue", typeof(double));
                dt.Columns.Add("CompQty", typeof(double));
                dt.Columns.Add("CompValue", typeof(double));
                dt.Columns.Add("groupvalue", typeof(string));
                DataRow dr;
                CrystalDecisions.CrystalReports.Engine.ReportDocument crp = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                crp.Load(Application.StartupPath + "/RPT/RERP_ITEM_SALES.rpt");
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter();
                // amt is the line value after its percentage discount. Orders of every status
                // except C are included, so complimentary Q lines reach the split below.
                da = new SqlDataAdapter("SELECT a.Property_ID,a.POSID,a.ITEMID,a.ITEM_QTY,a.ITEM_QTY*a.ITEM_RATE-a.ITEM_QTY*a.ITEM_RATE*a.ITEM_DISC/100 as amt,b.STS,a.ORDER_NO,a.S_NO FROM POS_ITEM_TRN_DATA a,POS_ORDER_TRN_DATA b where  b.sts<>'C' and  a.POSID=b.POSID and a.ORDER_NO=b.ORDER_NO and a.Property_ID=b.Property_ID and a.dt=b.dt and a.dt='" + dtt.ToString("yyyy/MM/dd") + "'  and b.dt='" + dtt.ToString("yyyy/MM/dd") + "' and b.sts not in('C') and a.Property_ID=" + global.objmain.Get_PropertyId().ToString() + " ", global.conn);
                da.Fill(ds);
                foreach (DataRow dr1 in ds.Tables[0].Rows)
                {
                    dr = dt.NewRow();
                    dr["Property"] = dr1["Property_ID"].ToString();
                    dr["ItemCode"] = dr1["ITEMID"].ToString();
                    dr["ItemName"] = finditemdesc(Convert.ToInt32(dr1["ITEMID"].ToString()), dr1["ORDER_NO"].ToString(), dr1["S_NO"].ToString(), dr1["POSID"].ToString());
                    dr["POS"] = findposname(dr1["POSID"].ToString());
                    // A line on a Q order counts under CompQty and CompValue with zero sale. Every
                    // other line counts as sale. Qty 3 at 100 with 10% discount adds 270 to either
                    // SaleValue or CompValue.
                    if (dr1["Sts"].ToString() == "Q")
                    {
                        dr["SaleQty"] = 0;
                        dr["SaleValue"] = 0;
                        dr["CompQty"] = Convert.ToDouble(dr1["ITEM_QTY"].ToString());
                        dr["CompValue"] = Convert.ToDouble(dr1["amt"].ToString());
                    }
                    else
                    {
                        dr["SaleQty"] = Convert.ToDouble(dr1["ITEM_QTY"].ToString());
                        dr["SaleValue"] = Convert.ToDouble(dr1["amt"].ToString());
                        dr["CompQty"] = 0;
                        dr["CompValue"] = 0;
                    }
                    // The category description goes into groupvalue, one lookup per row.
                    dr["groupvalue"] = findcategoryname(dr1["ITEMID"].ToString());
                    dt.Rows.Add(dr);
                }
                crp.SetDataSource(dt);
                //SubReport
                da = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                ds = new DataSet();
                da.Fill(ds);
                crp.Subreports[0].SetDataSource(ds.Tables[0]);
                crp.DataDefinition.FormulaFields["header"].Text = "'Item Sales Report As On Date " + dtt.ToString("dd/MM/yyyy") + "'";
                if (System.IO.File.Exists(Application.StartupPath + "/DOC/" + "ITEM_SALE_REPORT.PDF"))
                    System.IO.File.Delete(Application.StartupPath + "/DOC/" + "ITEM_SALE_REPORT.PDF");
                crp.ExportToDisk(ExportFormatType.PortableDocFormat, Application.StartupPath + "/DOC/" + "ITEM_SALE_REPORT.PDF");
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Returns the category description of the item with this ID, or an empty string when the
        /// item or its category is not found.
        /// </summary>
        private string findcategoryname(string item)
        {
            string cat = "";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "select cat_desc from POS_ITEM_MST a,POS_CAT_MST b where a.CATID =b.ID  and a.ID=@item";
            cmd.Parameters.AddWithValue("@item", item ?? "");
            cmd.Connection = global.conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                cat = dr["cat_desc"].ToString();
            }
            dr.Dispose();
            cmd.Dispose();
            return cat;
        }
        /// <summary>
        /// Writes SALE_REPORT.PDF, listing the day's bills with status text, amounts, taxes and
        /// discounts in bill-number order. Tax captions and a cover count are passed as formula
        /// fields.
        /// </summary>
        private void ExportSaleReport(System.DateTime dtt)
        {
            try
            {

                CrystalDecisions.CrystalReports.Engine.ReportDocument crp = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                SqlCommand cmd = new SqlCommand();
                string tax1 = "";
                string tax2 = "";
                string tax3 = "";
                string tax4 = "";
                cmd.CommandText = "select tax1,tax2,tax3,tax4 from POS_Config";
                cmd.Connection = global.conn;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    tax1 = dr["tax1"].ToString();
                    tax2 = dr["tax2"].ToString();
                    tax3 = dr["tax3"].ToString();
                    tax4 = dr["tax4"].ToString();
                }
                dr.Dispose();
                cmd.Dispose();
                crp.Load(Application.StartupPath + "/RPT/RERP_SALES_REPORT.rpt");
                DataSet ds = new DataSet();
                DataSet dss = new DataSet();
                // Style 111 of SQL Server's CONVERT gives the date as yyyy/mm/dd text for the
                // first column.
                SqlDataAdapter da = new SqlDataAdapter("SELECT convert(varchar, DT, 111),Bill_no as BillNo,case sts when 'B' then 'Pending'" +
                  "when 'P' then 'Paid'" +
                  "when 'C' then 'Cancelled'" +
                  "when 'Q' then 'Complimantary'" +
                  "when 'R' then 'Return'" +
                  "end  as Status" +
                  ",convert(float,Total) as Amt,convert(float,Taxable) as Taxable" +
                  ",convert(float,NonTaxable) as Nontax" +
                  ",convert(float,Tax1) as Tax1,convert(float,Tax2) as Tax2,convert(float,Tax3) as Tax3,convert(float,Tax4) as Tax4" +
                  ",convert(float,Disc) as Discount,UID,POS_DESC as POS,Roundoff,SUB_TOTAL FROM POS_BILL_TRN_DATA a,POS_POS_MST b where a.POSID=b.ID and dt='" + dtt.ToString("yyyy/MM/dd") + "' order by Bill_No", global.conn);
                da.Fill(ds, "SalesReport");
                crp.SetDataSource(ds);

                da = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                dss = new DataSet();
                da.Fill(dss);
                // Covers come from distinct bill and pax pairs of orders still at status B on that
                // date.
                SqlDataAdapter da2 = new SqlDataAdapter("Select distinct Bill_No,Pax from POS_ORDER_TRN_DATA where dt='" + dtt.ToString("yyyy/MM/dd") + "'" +
              "  and STS='B'", global.conn);
                DataSet ds2 = new DataSet();
                da2.Fill(ds2);
                int pax = 0;
                foreach (DataRow dr5 in ds2.Tables[0].Rows)
                {
                    // Rows with an empty bill number or empty pax are skipped. Two orders on bill
                    // 7 both with pax 4 count 4 once. With pax 4 and 2 they are two distinct
                    // pairs, giving 6.
                    if (dr5[0].ToString() != "")
                    {
                        if (dr5[1].ToString() != "") pax = pax + Convert.ToInt32(dr5[1]);
                    }
                }
                crp.Subreports[0].SetDataSource(dss.Tables[0]);
                crp.DataDefinition.FormulaFields["header"].Text = "'Sales Report(Detail) for " + dtt.ToString("dd/MM/yyyy") + "'";
                crp.DataDefinition.FormulaFields["tax1"].Text = "'" + tax1 + "'";
                crp.DataDefinition.FormulaFields["tax2"].Text = "'" + tax2 + "'";
                crp.DataDefinition.FormulaFields["tax3"].Text = "'" + tax3 + "'";
                crp.DataDefinition.FormulaFields["pax"].Text = pax.ToString() ?? "";
                crp.DataDefinition.FormulaFields["tax4"].Text = "'" + tax4 + "'";
                if (System.IO.File.Exists(Application.StartupPath + "/DOC/" + "SALE_REPORT.PDF"))
                    System.IO.File.Delete(Application.StartupPath + "/DOC/" + "SALE_REPORT.PDF");
                crp.ExportToDisk(ExportFormatType.PortableDocFormat, Application.StartupPath + "/DOC/" + "SALE_REPORT.PDF");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
        /// <summary>
        /// Closes the day held in the system date. Inside one transaction it settles expiring
        /// cards, copies the seven live transaction tables to their history tables and truncates
        /// them. After the commit it resets the number series, may print an audit slip and may
        /// email reports. The in-memory system date still holds the day being closed throughout.
        /// </summary>
        private void NextDate()
        {
            SqlCommand cmd = new SqlCommand();
            // SqlClient requires every command on a connection with a pending local transaction to
            // carry that transaction. Each command and adapter below therefore sets Transaction,
            // and leaving one out throws.
            SqlTransaction htrn = global.conn.BeginTransaction("DayEndTransaction");
            DateTime sysdate = global.objmain.Get_SYSDATE();
            try
            {
                // Cards whose type is marked S in POS_CARD_TYPE_MST are all settled at every day
                // end, whatever their age.
                SqlDataAdapter da = new SqlDataAdapter("Select * from POS_CARD_MASTER WHERE TYPE IN (SELECT CODE FROM POS_CARD_TYPE_MST WHERE TYPE='S') ", global.conn);
                da.SelectCommand.Transaction = htrn;
                DataSet ds = new DataSet();
                da.Fill(ds);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string refno = "";
                    // The reference number is read again for each card inside the transaction.
                    // Since the counter is advanced at the end of each pass, every card gets the
                    // next number in turn.
                    cmd.CommandText = "select card_pay_refNo from POS_config";
                    cmd.Connection = global.conn;
                    cmd.Transaction = htrn;
                    // The reader is disposed before the insert runs, because the connection allows
                    // one open reader unless MARS is enabled.
                    SqlDataReader dr1 = cmd.ExecuteReader();
                    if (dr1.Read())
                    {
                        refno = dr1[0].ToString();
                    }
                    dr1.Dispose();
                    cmd.Dispose();
                    // Records the card's remaining balance as a DCC payout row dated on the
                    // closing day, with settlement id 1 and the machine's IP and user.
                    cmd.CommandText = "Insert into POS_card_TRN(Propertyid,Ref_No,DT,Head,rec,Pay,Flag,Guest,C_No,Session,SETTID,remark,ipadd,trn_refno,time,uid) values('" + global.objmain.Get_PropertyId().ToString() + "',@refno,'" + sysdate.ToString("yyyy/MM/dd") + "','DCC',0,@pay,'N',@guest,@cno,@session,'1','Date Change Collection','" + global.objmain.Get_IPADD() + "','','" + DateTime.Now.ToString("yyyy/MM/dd HH:mm") + "','" + global.objmain.GetUID() + "')";
                    // Parameters are cleared first, so the @nextref added last on the previous
                    // pass does not linger. Card values are passed as strings and converted by SQL
                    // Server.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@refno", refno);
                    cmd.Parameters.AddWithValue("@pay", dr["Balance"].ToString());
                    cmd.Parameters.AddWithValue("@guest", dr["Guest"].ToString());
                    cmd.Parameters.AddWithValue("@cno", dr["Card_No"].ToString());
                    cmd.Parameters.AddWithValue("@session", dr["Session"].ToString());
                    cmd.Connection = global.conn;
                    cmd.Transaction = htrn;
                    cmd.ExecuteNonQuery();
                    // The card row is copied to history before it is deleted, and both statements
                    // match on card number and session.
                    cmd.CommandText = "Insert into POS_card_MASTER_HIS select * from POS_CARD_MASTER where card_no=@cno and session=@session";
                    cmd.Connection = global.conn;
                    cmd.Transaction = htrn;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "Delete from POS_card_MASTER where card_no=@cno and session=@session";
                    cmd.Connection = global.conn;
                    cmd.Transaction = htrn;
                    cmd.ExecuteNonQuery();
                    // GenNextNumber turns the reference just used into the next one, which is
                    // stored for the following card.
                    cmd.CommandText = "Update POS_config set card_pay_refNo=@nextref";
                    cmd.Parameters.AddWithValue("@nextref", global.GenNextNumber(refno));
                    cmd.Connection = global.conn;
                    cmd.Transaction = htrn;
                    cmd.ExecuteNonQuery();
                }

                // Cards of type P expire after the period set on their type.
                SqlDataAdapter da1 = new SqlDataAdapter("Select * from POS_CARD_TYPE_MST where Type='P'", global.conn);
                DataSet ds1 = new DataSet();
                da1.SelectCommand.Transaction = htrn;
                da1.Fill(ds1);
                foreach (DataRow dr2 in ds1.Tables[0].Rows)
                {
                    // With option U, age is counted from the last use. Otherwise it is counted
                    // from the card's date. With Period 30, a card last used 35 days before the
                    // closing day is settled. One used exactly 30 days before is kept, because the
                    // test is strictly greater.
                    if (dr2["Type_Option"].ToString() == "U")
                    {
                        da = new SqlDataAdapter("Select * from POS_CARD_MASTER  WHERE Type=@code and datediff(d,Last_Use,'" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "')>@period ", global.conn);
                        da.SelectCommand.Parameters.AddWithValue("@code", dr2["Code"].ToString());
                        da.SelectCommand.Parameters.AddWithValue("@period", dr2["Period"].ToString());
                        da.SelectCommand.Transaction = htrn;
                        DataSet dscard = new DataSet();
                        da.Fill(dscard);
                        foreach (DataRow dr in dscard.Tables[0].Rows)
                        {
                            string refno = "";
                            cmd.CommandText = "select card_pay_refNo from POS_config";
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            SqlDataReader dr1 = cmd.ExecuteReader();
                            if (dr1.Read())
                            {
                                refno = dr1[0].ToString();
                            }
                            dr1.Dispose();
                            cmd.Dispose();
                            cmd.CommandText = "Insert into POS_card_TRN(Propertyid,Ref_No,DT,Head,rec,Pay,Flag,Guest,C_No,Session,SETTID,remark,ipadd,trn_refno,time,uid) values('" + global.objmain.Get_PropertyId().ToString() + "',@refno,'" + sysdate.ToString("yyyy/MM/dd") + "','DCC',0,@pay,'N',@guest,@cno,@session,'1','Date Change Collection','" + global.objmain.Get_IPADD() + "','','" + DateTime.Now.ToString("yyyy/MM/dd HH:mm") + "','" + global.objmain.GetUID() + "')";
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@refno", refno);
                            cmd.Parameters.AddWithValue("@pay", dr["Balance"].ToString());
                            cmd.Parameters.AddWithValue("@guest", dr["Guest"].ToString());
                            cmd.Parameters.AddWithValue("@cno", dr["Card_No"].ToString());
                            cmd.Parameters.AddWithValue("@session", dr["Session"].ToString());
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "Insert into POS_card_MASTER_HIS select * from POS_CARD_MASTER where card_no=@cno and session=@session";
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "Delete from POS_card_MASTER where card_no=@cno and session=@session";
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "Update POS_config set card_pay_refNo=@nextref";
                            cmd.Parameters.AddWithValue("@nextref", global.GenNextNumber(refno));
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        da = new SqlDataAdapter("Select * from POS_CARD_MASTER  WHERE Type=@code and datediff(d,DT,'" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "')>@period ", global.conn);
                        da.SelectCommand.Parameters.AddWithValue("@code", dr2["Code"].ToString());
                        da.SelectCommand.Parameters.AddWithValue("@period", dr2["Period"].ToString());
                        da.SelectCommand.Transaction = htrn;
                        DataSet dscard = new DataSet();
                        da.Fill(dscard);
                        foreach (DataRow dr in dscard.Tables[0].Rows)
                        {
                            string refno = "";
                            cmd.CommandText = "select card_pay_refNo from POS_config";
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            SqlDataReader dr1 = cmd.ExecuteReader();
                            if (dr1.Read())
                            {
                                refno = dr1[0].ToString();
                            }
                            dr1.Dispose();
                            cmd.Dispose();
                            cmd.CommandText = "Insert into POS_card_TRN(Propertyid,Ref_No,DT,Head,rec,Pay,Flag,Guest,C_No,Session,SETTID,remark,ipadd,trn_refno,time,uid) values('" + global.objmain.Get_PropertyId().ToString() + "',@refno,'" + sysdate.ToString("yyyy/MM/dd") + "','DCC',0,@pay,'N',@guest,@cno,@session,'1','Date Change Collection','" + global.objmain.Get_IPADD() + "','','" + DateTime.Now.ToString("yyyy/MM/dd HH:mm") + "','" + global.objmain.GetUID() + "')";
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@refno", refno);
                            cmd.Parameters.AddWithValue("@pay", dr["Balance"].ToString());
                            cmd.Parameters.AddWithValue("@guest", dr["Guest"].ToString());
                            cmd.Parameters.AddWithValue("@cno", dr["Card_No"].ToString());
                            cmd.Parameters.AddWithValue("@session", dr["Session"].ToString());
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "Insert into POS_card_MASTER_HIS select * from POS_CARD_MASTER where card_no=@cno and session=@session";
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "Delete from POS_card_MASTER where card_no=@cno and session=@session";
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "Update POS_config set card_pay_refNo=@nextref";
                            cmd.Parameters.AddWithValue("@nextref", global.GenNextNumber(refno));
                            cmd.Connection = global.conn;
                            cmd.Transaction = htrn;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Clears the card parameters, so the archive and truncate statements below run
                // without them.
                cmd.Parameters.Clear();

                // Every live row is copied into its _HIS table with SELECT *. Each history table
                // must keep the same column count and order as its live table.
                cmd.CommandText = "Insert into POS_ITEM_TRN_HIS select * from POS_ITEM_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_ORDER_TRN_HIS select * from POS_ORDER_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_BILL_TRN_HIS select * from POS_BILL_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_TAX_TRN_HIS select * from POS_TAX_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_REC_TRN_HIS select * from POS_REC_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_CARD_TRN_HIS select * from POS_CARD_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_KDS_ORDER_HIS select * from POS_KDS_Order";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                // TRUNCATE in SQL Server is transactional, so a failure up to the commit restores
                // both the copies and the emptied tables. All copies run before any truncate.
                cmd.CommandText = "truncate Table POS_ITEM_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_ORDER_TRN";
                cmd.Transaction = htrn;
                cmd.Connection = global.conn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_BILL_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_TAX_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_REC_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_CARD_TRN";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_KDS_ORDER";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                // After this commit the day is closed. Failures from here on are only shown, and
                // cmdsave_Click still stores the new date.
                htrn.Commit();
                // Order and bill counters are reset after the commit, outside the transaction,
                // through global.ExecuteNonQuery.
                ResetSeries();

                bool daylog = false; bool emailauth = false;
                // Act_Email and Act_EmailDayEnd must both be true for the report email below.
                // Empty values leave them false.
                cmd.CommandText = "Select * from POS_Config";
                cmd.Connection = global.conn;
                SqlDataReader dr12 = cmd.ExecuteReader();
                if (dr12.Read())
                {
                    if (dr12["Act_Email"].ToString() != "") emailauth = Convert.ToBoolean(dr12["Act_Email"]);
                    if (dr12["Act_EmailDayEnd"].ToString() != "") daylog = Convert.ToBoolean(dr12["Act_EmailDayEnd"]);
                }
                dr12.Dispose();
                cmd.Dispose();
                // Only client 1024 gets the printed audit slip. It is built as plain text and sent
                // raw to the receipt printers.
                if (global.objmain.getClientID() == 1024)
                {
                    string filter = "";
                    // Lines are 40 characters wide, with dashed rules. Item rows are a 4-wide
                    // quantity, a space, a 25-wide description and a 10-wide amount. Total rows
                    // are a 30-wide label plus a 10-wide value.
                    string dreport = global.objmain.getCompName() + "\n";
                    dreport = dreport + "Sale Audit Log  : " + global.objmain.Get_SYSDATE().ToString("dd/MM/yyyy") + "\n";
                    dreport = dreport + "Department Wise Sales\n";
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + " QTY DESC                          Total\n";
                    dreport = dreport + "----------------------------------------\n";
                    double ntsts = 0;
                    // Each active category gets one summed query over the day's item lines,
                    // excluding cancelled and complimentary orders.
                    DataSet dscat = global.GetDataset("Select ID,cat_Desc from POS_Cat_Mst where Status='A'", "tbl");
                    foreach (DataRow dracat in dscat.Tables[0].Rows)
                    {
                        SqlDataAdapter dapos;
                        if (filter == "") dapos = new SqlDataAdapter("SELECT sum(item_Qty) as sold,sum(ITEM_QTY*ITEM_RATE-ITEM_QTY*ITEM_RATE*a.item_Disc/100) as amt " +
             " FROM POS_ITEM_TRN_Data a,POS_ORDER_TRN_Data b,POS_iTEM_mST C where c.CATID='" + dracat["ID"].ToString() + "' and C.ID=A.iTEMiD AND b.sts not in('C','Q') and  a.POSID=b.POSID and a.ORDER_NO=b.ORDER_NO " +
             "and a.Property_ID=b.Property_ID and a.dt=b.dt and a.dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  and b.dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  ", global.conn);
                        else dapos = new SqlDataAdapter("SELECT sum(item_Qty) as sold,sum(ITEM_QTY*ITEM_RATE-ITEM_QTY*ITEM_RATE*a.item_Disc/100) as amt " +
             " FROM POS_ITEM_TRN_Data a,POS_ORDER_TRN_Data b,POS_iTEM_mST C where c.CATID='" + dracat["ID"].ToString() + "' and C.ID=A.iTEMiD AND b.sts not in('C','Q') and  a.POSID=b.POSID and a.ORDER_NO=b.ORDER_NO " +
             "and a.Property_ID=b.Property_ID and a.dt=b.dt and a.dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  and b.dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  and a.posid in(" + filter + ") ", global.conn);
                        DataSet dssold = new DataSet();
                        dapos.Fill(dssold);
                        if (dssold.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dssold.Tables[0].Rows)
                            {
                                if (dr1["sold"].ToString() != "")
                                {
                                    // A category selling 12 for 2340 prints "  12 " then the name
                                    // padded to 25 and "   2340.00". A NULL sold count means no
                                    // sales, and the category is skipped.
                                    dreport = dreport + dr1["sold"].ToString().PadLeft(4) + " " + dracat["Cat_Desc"].ToString().PadRight(25) + Convert.ToDouble(dr1["amt"]).ToString("0.00").PadLeft(10) + "\n";
                                    ntsts = ntsts + Convert.ToDouble(dr1["amt"]);
                                }
                            }
                        }
                    }
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + "Net Total".PadRight(30) + ntsts.ToString().PadLeft(10) + "\n";
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + "Tenders\n";
                    SqlDataAdapter dtrec;
                    // Bill settlements for the day, counted and summed per settlement description
                    // and type.
                    if (filter == "") dtrec = new SqlDataAdapter("Select count(*) as bills ,sum(Amount) as amt,sett_Desc,b.SETT_TYP from pos_REC_TRN_data a,pos_SETTLEMENT_MST b where a.sett_typ='B' and  a.SETTID=b.ID " +
                        "and  dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "' " +
                        " and Property_ID=" + global.objmain.getPropertyID().ToString() + "   group by SETT_DESC,b.SETT_TYP", global.conn);
                    else dtrec = new SqlDataAdapter("Select  count(*) as bills ,sum(Amount) as amt,sett_Desc,b.SETT_TYP from pos_REC_TRN_data a,pos_SETTLEMENT_MST b where a.sett_typ='B' and  a.SETTID=b.ID " +
                        "and a.POSID in(" + filter + ") and  dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "' " +
                       " and Property_ID=" + global.objmain.getPropertyID().ToString() + "   group by SETT_DESC,b.SETT_TYP", global.conn);
                    DataSet ds2 = new DataSet();
                    dtrec.Fill(ds2, "Collection");
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + " QTY DESC                          Total\n";
                    dreport = dreport + "----------------------------------------\n";
                    double nts = 0; double crdtotal = 0;
                    foreach (DataRow dr1 in ds2.Tables[0].Rows)
                    {
                        if (dr1["Amt"].ToString() != "")
                        {
                            // Settlements of type C are totalled into crdtotal.
                            if (dr1["SETT_TYP"].ToString() == "C") crdtotal = crdtotal + Convert.ToDouble(dr1["Amt"]);
                            nts = nts + Convert.ToDouble(dr1["Amt"]);
                            dreport = dreport + dr1["bills"].ToString().PadLeft(4) + " " + dr1["sett_Desc"].ToString().PadRight(25) + Convert.ToDouble(dr1["Amt"]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + "Net Total".PadRight(30) + nts.ToString().PadLeft(10) + "\n";
                    dreport = dreport + "----------------------------------------\n";
                    DataSet dslp = new DataSet();
                    // Line voids: quantity and value of POS_Item_Del rows for the day.
                    dslp = global.GetDataset("Select sum(Qty) as qty,sum(Qty*Rate) as amt from POS_Item_Del where dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  ", "tbl");
                    double ilqty = 0; double ilvalue = 0;
                    foreach (DataRow drd1 in dslp.Tables[0].Rows)
                    {
                        if (drd1[0].ToString() != "") ilqty = Convert.ToDouble(drd1[0]);
                        if (drd1[0].ToString() != "") ilvalue = Convert.ToDouble(drd1[1]);
                    }
                    // Transaction voids: count and total of cancelled bills.
                    DataSet dscn = global.GetDataset("select count(*),sum(Total) from pos_bill_trn_Data where dt>='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "' and STS='C'", "tbl");
                    int ntcan = 0; double txcan = 0;
                    foreach (DataRow drd1 in dscn.Tables[0].Rows)
                    {
                        if (drd1[0].ToString() != "") ntcan = Convert.ToInt32(drd1[0]);
                        if (drd1[1].ToString() != "") txcan = Convert.ToDouble(drd1[1]);
                    }
                    DataSet dsmd = new DataSet();
                    int ntmd = 0;
                    // Modified bills are counted once each by taking only their first modification
                    // (SNO 1).
                    if (filter == "") dsmd = global.GetDataset("select count(Bill_No) as Bills from POS_BILL_TRN_MOD where DT='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  and SNO=1", "tbl");
                    else dsmd = global.GetDataset("select count(Bill_No) as Bills from POS_BILL_TRN_MOD where POSID in(" + filter + ") and  DT='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  and SNO=1", "tbl");
                    foreach (DataRow drd1 in dsmd.Tables[0].Rows)
                    {
                        if (drd1[0].ToString() != "") ntmd = Convert.ToInt32(drd1[0]);
                    }
                    double ntchng = 0;
                    // Change given: tendered less total over the day's non-cancelled bills. It is
                    // printed with a fixed count of 1.
                    DataSet dstchg = global.GetDataset("select sum(Tender-Total) from pos_bill_trn_Data where dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "' and STS<>'C'", "tbl");
                    foreach (DataRow drd1 in dstchg.Tables[0].Rows)
                    {
                        if (drd1[0].ToString() != "") ntchng = Convert.ToDouble(drd1[0]);
                    }
                    dreport = dreport + "Events\n";
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + " QTY DESC                          Total\n";
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + ilqty.ToString("0").PadLeft(4) + " " + "Line Void".PadRight(25) + ilvalue.ToString("0.00").PadLeft(10) + "\n";
                    dreport = dreport + ntcan.ToString("0").PadLeft(4) + " " + "Txn Void".PadRight(25) + txcan.ToString("0.00").PadLeft(10) + "\n";
                    dreport = dreport + ntmd.ToString("0").PadLeft(4) + " " + "Txn Modified".PadRight(25) + "".PadLeft(10) + "\n";
                    dreport = dreport + "1".PadLeft(4) + " " + "Change".PadRight(25) + ntchng.ToString("0.00").PadLeft(10) + "\n";
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + "Summary\n";
                    dreport = dreport + "----------------------------------------\n";
                    double salekot = 0;
                    int ntcust = 0;
                    double recamt = 0; double payamt = 0;
                    // Sales and customer count are the total and number of the day's bills,
                    // excluding cancelled and complimentary ones.
                    DataSet dsnt = global.GetDataset("Select Sum(Total),count(*) from Pos_bill_trn_Data where STS not in('C','Q') and dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "' ", "tbl");
                    foreach (DataRow drnt in dsnt.Tables[0].Rows)
                    {
                        if (drnt[0].ToString() != "") salekot = Convert.ToDouble(drnt[0]);
                        if (drnt[1].ToString() != "")
                        {
                            ntcust = Convert.ToInt32(drnt[1]);
                        }
                    }
                    // Receipts and payouts from POS_EXP_TRN for the day. Their difference is
                    // printed as both cash in drawer and cash in hand.
                    DataSet dsexp = global.GetDataset("Select Sum(Rec),sum(Pay) from POS_EXP_TRN where dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "' ", "tbl");
                    foreach (DataRow drnt in dsexp.Tables[0].Rows)
                    {
                        if (drnt[0].ToString() != "") recamt = Convert.ToDouble(drnt[0]);
                        if (drnt[1].ToString() != "") payamt = Convert.ToDouble(drnt[1]);
                    }
                    double custop = 0;
                    dreport = dreport + "Sales".PadRight(30) + salekot.ToString("0.00").PadLeft(10) + "\n";
                    dreport = dreport + "Cash in Drawer".PadRight(30) + (recamt - payamt).ToString("0.00").PadLeft(10) + "\n";
                    dreport = dreport + "Customer Count".PadRight(30) + " " + ntcust.ToString("0").PadLeft(10) + "\n";
                    // Average spend is sales over bills. 9000 over 36 bills prints 250.00, and
                    // zero bills prints 0.00.
                    if (ntcust != 0) custop = salekot / ntcust;
                    dreport = dreport + "Average Spend".PadRight(30) + " " + custop.ToString("0.00").PadLeft(10) + "\n";
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + "Receipt/Payout\n";
                    dreport = dreport + "----------------------------------------\n";
                    dreport = dreport + "Receipt".PadRight(30) + recamt.ToString("0.00").PadLeft(10) + "\n";
                    dreport = dreport + "Payout".PadRight(30) + payamt.ToString("0.00").PadLeft(10) + "\n";
                    dreport = dreport + "Cash in Hand".PadRight(30) + (recamt - payamt).ToString("0.00").PadLeft(10) + "\n";
                    dreport = dreport + "----------------------------------------\n"; int i;
                    // Five blank lines feed the paper past the cutter before the final command.
                    for (i = 0; i < 5; i++)
                    {
                        dreport = dreport + "\n";
                    }
                    // Ends the text with ESC i, an ESC/POS cut command.
                    dreport = dreport + Convert.ToChar(27).ToString() + "i";
                    // PrintReport swallows its own errors, so a printer fault does not reach the
                    // catch below.
                    PrintReport(dreport);
                }
                bool emailrpt = false;
                bool cr = false, tcr = false, isr = false, ssr = false, drr = false, dbmr = false, dbcr = false;
                // Both POS_Config switches must be true before the report list is read.
                if (emailauth)
                {
                    if (daylog)
                    {
                        // POS_Email_Report row S flags field1 to field8 select, in order: sale,
                        // collection, tax collection, item sales, sale summary, discounted bills,
                        // modified bills and cancelled bills.
                        cmd.CommandText = "select * from POS_Email_Report where Module='S'";
                        cmd.Connection = global.conn;
                        SqlDataReader dr1 = cmd.ExecuteReader();
                        if (dr1.Read())
                        {
                            if (dr1["field1"].ToString() != "") emailrpt = Convert.ToBoolean(dr1["field1"]);
                            if (dr1["field2"].ToString() != "") cr = Convert.ToBoolean(dr1["field2"]);
                            if (dr1["field3"].ToString() != "") tcr = Convert.ToBoolean(dr1["field3"]);
                            if (dr1["field4"].ToString() != "") isr = Convert.ToBoolean(dr1["field4"]);
                            if (dr1["field5"].ToString() != "") ssr = Convert.ToBoolean(dr1["field5"]);
                            if (dr1["field6"].ToString() != "") drr = Convert.ToBoolean(dr1["field6"]);
                            if (dr1["field7"].ToString() != "") dbmr = Convert.ToBoolean(dr1["field7"]);
                            if (dr1["field8"].ToString() != "") dbcr = Convert.ToBoolean(dr1["field8"]);
                        }
                        dr1.Dispose();
                        cmd.Dispose();
                        string attach1 = "";
                        if (emailrpt)
                        {
                            // Each chosen report is exported for the closing day, and its path is
                            // appended with a '#' separator. The path is added after the call
                            // returns whether or not that export succeeded, because every export
                            // catches its own errors.
                            ExportSaleReport(global.objmain.Get_SYSDATE());
                            attach1 = attach1 + Application.StartupPath + "/DOC/SALE_REPORT.PDF" + "#";
                        }
                        if (cr)
                        {
                            ExportCollectionReport(global.objmain.Get_SYSDATE());
                            attach1 = attach1 + Application.StartupPath + "/DOC/COLLECTION_REPORT.PDF" + "#";
                        }
                        if (tcr)
                        {
                            ExportTaxCollectionReport(global.objmain.Get_SYSDATE());
                            attach1 = attach1 + Application.StartupPath + "/DOC/TAX_COLLECTION_REPORT.PDF" + "#";
                        }
                        if (isr)
                        {
                            ExportItemSalesReport(global.objmain.Get_SYSDATE());
                            attach1 = attach1 + Application.StartupPath + "/DOC/ITEM_SALE_REPORT.PDF" + "#";
                        }
                        if (ssr)
                        {
                            ExportSaleSummaryReport(global.objmain.Get_SYSDATE());
                            attach1 = attach1 + Application.StartupPath + "/DOC/SALE_SUMMARY.PDF" + "#";
                        }
                        if (drr)
                        {
                            ExportDiscountedBillReport(global.objmain.Get_SYSDATE());
                            attach1 = attach1 + Application.StartupPath + "/DOC/DISCOUNTED_BILL.PDF" + "#";
                        }
                        if (dbmr)
                        {
                            ExportBillModificationReport(global.objmain.Get_SYSDATE());
                            attach1 = attach1 + Application.StartupPath + "/DOC/MODIFIED_BILL.PDF" + "#";
                        }
                        if (dbcr)
                        {
                            ExportBillCancellationReport(global.objmain.Get_SYSDATE());
                            attach1 = attach1 + Application.StartupPath + "/DOC/BILL_CANCELLATION_REPORT.PDF" + "#";
                        }
                        // Drops the trailing '#'. With no report chosen the list stays empty.
                        if (attach1.Length > 0) attach1 = attach1.Substring(0, attach1.Length - 1);
                        string toid2 = "";
                        // Recipients are the descriptions of active POS_ONLINE_MST rows with flag
                        // Z, joined by commas.
                        cmd.CommandText = "select * from POS_ONLINE_MST where Flag='Z' and status='A'";
                        cmd.Connection = global.conn;
                        dr1 = cmd.ExecuteReader();
                        while (dr1.Read())
                        {
                            toid2 = toid2 + dr1["Description"].ToString() + ",";
                        }
                        dr1.Dispose();
                        cmd.Dispose();
                        if (toid2.Length > 0) toid2 = toid2.Substring(0, toid2.Length - 1);
                        // Sends through the main object's sendEmail with the '#'-separated
                        // attachment list. The returned flag is not used to decide anything.
                        bool emailsend = global.objmain.sendEmail("Day End Reports", "Day End Reports Attached", toid2, "", attach1);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure before the commit undoes the day end and reaches cmdsave_Click, which
                // then leaves SYS_DATE as it was. After the commit the day is closed: only the
                // message is shown.
                if (htrn.Connection != null) { htrn.Rollback(); throw; }
                MessageBox.Show(ex.Message.ToString());
            }
        }
        /// <summary>
        /// Wraps the text in printer commands and sends the same bytes raw to every receipt printer
        /// registered with flag B for this machine. Any failure is swallowed, and a failure on one
        /// printer skips the printers after it.
        /// </summary>
        private void PrintReport(string strstring)
        {
            try
            {
                string tbp = "";
                MemoryStream stream = new MemoryStream();
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    writer.Write((char)0x1B);
                    // ESC @ resets the printer, ESC a 1 centres the text and ESC ! 8 turns on
                    // emphasised print. These are standard ESC/POS commands.
                    tbp = tbp + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
                    tbp = tbp + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
                    tbp = tbp + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString();
                    tbp = tbp + strstring;
                    // The text goes as its UTF-8 bytes, with no length prefix: the bytes sent are
                    // 0x1B, the text, then GS V 66 3.
                    writer.Write(tbp.ToCharArray());
                    writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    writer.Write((byte)0x42);
                    writer.Write((byte)0x03);
                    writer.Flush();

                }
                // MemoryStream.ToArray still works after the using block has closed the stream, so
                // the bytes stay available here.
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@machinename";
                cmd.Parameters.AddWithValue("@machinename", global.objmain.Get_MachineName());
                cmd.Connection = global.conn;
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // Each printer named for this machine receives the full byte array in
                        // turn.
                        Print(dr["Printer"].ToString(), stream.ToArray());
                    }
                }
                cmd.Dispose();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sends raw bytes to one printer through the Windows spooler. It opens the printer, starts
        /// a one-page document, writes the bytes and ends and closes in reverse order. A failure to
        /// open, start the document or start the page shows or raises a Win32Exception built from
        /// the last system error.
        /// </summary>
        static private void Print(string printerName, byte[] document)
        {
            NativeMethodss.DOC_INFO_1 DI = new NativeMethodss.DOC_INFO_1();
            // The RAW data type makes the spooler pass the bytes to the printer unchanged, so the
            // ESC/POS commands reach it intact.
            DI.pDataType = "RAW";
            DI.pDocName = "POS PRINT";
            IntPtr hPrinter = new IntPtr(0);
            // Normalize puts the printer name in Unicode normalisation form C before the lookup.
            if (NativeMethodss.OpenPrinter(printerName.Normalize(), out hPrinter, IntPtr.Zero))
            {
                if (NativeMethodss.StartDocPrinter(hPrinter, 1, DI))
                {
                    Int32 dwWritten = 0;
                    byte[] bytes = document;
                    // The managed bytes are copied into CoTaskMem memory because WritePrinter
                    // takes an unmanaged pointer. The block is freed after the page ends.
                    IntPtr pUnmanagedBytes = Marshal.AllocCoTaskMem(bytes.Length);
                    Marshal.Copy(bytes, 0, pUnmanagedBytes, bytes.Length);
                    if (NativeMethodss.StartPagePrinter(hPrinter))
                    {
                        // The number of bytes written comes back in dwWritten but is not checked.
                        NativeMethodss.WritePrinter(hPrinter, pUnmanagedBytes, bytes.Length, out dwWritten);
                        NativeMethodss.EndPagePrinter(hPrinter);
                    }
                    else
                    {
                        throw new System.ComponentModel.Win32Exception();
                    }
                    Marshal.FreeCoTaskMem(pUnmanagedBytes);
                    NativeMethodss.EndDocPrinter(hPrinter);
                }
                else
                {
                    MessageBox.Show("Print Error");
                    throw new System.ComponentModel.Win32Exception();
                }
                NativeMethodss.ClosePrinter(hPrinter);
            }
            else
            {
                MessageBox.Show("Error");
                throw new System.ComponentModel.Win32Exception();
            }
        }
        /// <summary>
        /// Restarts every order or bill series flagged Reset_Daily at 1, keeping its letter prefix
        /// and digit width. Series_On picks how the update is scoped. It runs after NextDate's
        /// commit, outside the transaction.
        /// </summary>
        internal static void ResetSeries()
        {
            string reset = "";
            // Series_On is read from POS_Config, and the last row wins when there are several.
            DataSet ds = global.GetDataset("select Series_On from POS_Config", "tbl");
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                reset = dr[0].ToString();
            }
            DataSet dsOB = global.GetDataset("select * from POS_OrderBill", "tbl");
            foreach (DataRow dr in dsOB.Tables[0].Rows)
            {
                // Series without the daily reset flag keep counting across days.
                if (Convert.ToBoolean(dr["Reset_Daily"]))
                {
                    int value;
                    int loc = 0;
                    string str = "";
                    string str1 = dr["ORD"].ToString();
                    // Finds the first digit. For "AB0123" it stops at index 2, so "AB" becomes the
                    // prefix.
                    for (int i = 0; i <= str1.Length - 1; i++)
                    {
                        if (int.TryParse(str1.Substring(i, 1), out value))
                        {
                            loc = i;
                            break;
                        }
                    }
                    // The text before the first digit is kept as the prefix. With loc 0 the result
                    // holds digits only.
                    if (loc > 0)
                    {
                        str = str1.Substring(0, loc);
                    }
                    string zer = "";
                    // The loop runs from loc to the length inclusive, so it makes one more zero
                    // than the digit count. For "AB0123", 4 digits give 5 zeros.
                    for (int j = loc; j <= str1.Length; j++)
                    {
                        zer = zer + "0";
                    }
                    string num = "1";
                    if (zer.Length > num.Length)
                    {
                        // The 1 is padded to one less than the zero count, which restores the
                        // digit width. 5 zeros give "0001", so "AB0123" becomes "AB0001". An empty
                        // value becomes "1".
                        num = num.PadLeft(zer.Length - 1, '0');
                    }
                    str = str + num;
                    // G updates the row for the same POS, value and group. P matches POS and
                    // value. Any other setting updates every row holding that value.
                    if (reset == "G") global.ExecuteNonQuery("update POS_OrderBill set ORD='" + str + "' where POSID='" + dr["POSID"].ToString() + "' and ORD='" + dr["ORD"].ToString() + "' and GRPID='" + dr["GRPID"].ToString() + "'");
                    else if (reset == "P") global.ExecuteNonQuery("update POS_OrderBill set ORD='" + str + "' where POSID='" + dr["POSID"].ToString() + "' and ORD='" + dr["ORD"].ToString() + "' ");
                    else global.ExecuteNonQuery("update POS_OrderBill set ORD='" + str + "' where  ORD='" + dr["ORD"].ToString() + "' ");
                }
            }
        }
        /// <summary>
        /// Reopens the picked earlier day. It moves that day's item, order, bill, tax and receipt
        /// rows from history back into the live tables in one transaction. Card and kitchen history
        /// are left where they are.
        /// </summary>
        private void PreviousDate()
        {
            SqlCommand cmd = new SqlCommand();
            SqlTransaction htrn = global.conn.BeginTransaction("DayEndTransaction");
            try
            {
                // All five inserts run before any delete, so the history rows still exist if
                // something fails and the rollback undoes the partial copy.
                cmd.CommandText = "Insert into POS_ITEM_TRN select * from POS_ITEM_TRN_HIS where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Transaction = htrn;
                cmd.Connection = global.conn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_ORDER_TRN select * from POS_ORDER_TRN_HIS  where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Transaction = htrn;
                cmd.Connection = global.conn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_BILL_TRN select * from POS_BILL_TRN_HIS  where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_TAX_TRN select * from POS_TAX_TRN_HIS  where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_REC_TRN select * from POS_REC_TRN_HIS  where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                // Only after every copy succeeds are the same day's rows removed from history, so
                // a row sits in one place once this commits.
                cmd.CommandText = "Delete from  POS_ITEM_TRN_HIS where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Delete from  POS_ORDER_TRN_HIS  where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Delete from  POS_BILL_TRN_HIS where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Delete from  POS_TAX_TRN_HIS where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Delete from  POS_REC_TRN_HIS where dt='" + dtpRundate.Value.ToString("yyyy/MM/dd") + "'";
                cmd.Connection = global.conn;
                cmd.Transaction = htrn;
                cmd.ExecuteNonQuery();
                htrn.Commit();
            }
            catch
            {
                // The restore is undone and the failure reaches cmdsave_Click, so SYS_DATE stays.
                htrn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Fills the form with a top-to-bottom gradient between the two configured form colours,
        /// then draws a 10-pixel outset border. A failure while reading the colours skips the fill
        /// but still draws the border.
        /// </summary>
        private void frmchangedate_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush
                    (ClientRectangle, global.objmain.Get_FormBackColor1(), global.objmain.Get_FormBackColor2(), 90f))
                {
                    e.Graphics.FillRectangle(linearGradientBrush, ClientRectangle);
                }
            }
            catch { }
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset);
        }

        /// <summary>
        /// Uses the form's ClientRectangle for both the brush and the fill. The gradient spans the
        /// form's height and is clipped to the panel, so it lines up with the form background.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush
                    (ClientRectangle, global.objmain.Get_FormBackColor1(), global.objmain.Get_FormBackColor2(), 90f))
                {
                    e.Graphics.FillRectangle(linearGradientBrush, ClientRectangle);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same fill as panel1_Paint, so both panels blend with the form background.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush
                    (ClientRectangle, global.objmain.Get_FormBackColor1(), global.objmain.Get_FormBackColor2(), 90f))
                {
                    e.Graphics.FillRectangle(linearGradientBrush, ClientRectangle);
                }
            }
            catch { }
        }
        /// <summary>
        /// Paints one gradient bitmap in the configured button colours, sized to the Save button.
        /// Save, Last Day, Next Day and Email share it. Close gets a red-to-dark-red bitmap with
        /// white text.
        /// </summary>
        private void ColorButton()
        {
            Bitmap flagBmp = new Bitmap(cmdsave.Width, cmdsave.Height);
            using (Graphics flagGraph = Graphics.FromImage(flagBmp))
            {
                Rectangle ImageSize = new Rectangle(0, 0, flagBmp.Width, flagBmp.Height);
                using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush
               (ImageSize, global.objmain.Get_btnbackcolor1(), global.objmain.Get_btnbackcolor2(),
               LinearGradientMode.Vertical))
                {
                    flagGraph.FillRectangle(linearGradientBrush, ImageSize);
                }
            }
            cmdsave.BackgroundImage = flagBmp;
            cmdsave.ForeColor = global.objmain.Get_btnForecolor();
            btnPrevious.BackgroundImage = flagBmp;
            btnPrevious.ForeColor = global.objmain.Get_btnForecolor();
            btnnext.BackgroundImage = flagBmp;
            btnnext.ForeColor = global.objmain.Get_btnForecolor();
            btnemail.BackgroundImage = flagBmp;
            btnemail.ForeColor = global.objmain.Get_btnForecolor();

            Bitmap flagBmp1 = new Bitmap(cmdsave.Width, cmdsave.Height);
            using (Graphics flagGraph = Graphics.FromImage(flagBmp1))
            {
                Rectangle ImageSize = new Rectangle(0, 0, flagBmp1.Width, flagBmp1.Height);
                using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush
               (ImageSize, Color.Red, Color.DarkRed,
               LinearGradientMode.Vertical))
                {
                    flagGraph.FillRectangle(linearGradientBrush, ImageSize);
                }
            }
            cmdclose.BackgroundImage = flagBmp1;
            cmdclose.ForeColor = Color.White;
        }

        /// <summary>
        /// Shows the application date as the run date and today's machine date as the current date,
        /// reveals the email button when email is enabled, and colours the buttons. Both pickers
        /// are disabled, so only the two day buttons change the run date.
        /// </summary>
        private void frmchangedate_Load(object sender, EventArgs e)
        {
            global.setFormLabel(this);
            // Formatting and reparsing cut the time of day off. The equality test in cmdsave_Click
            // then compares whole days with the system date.
            dtpRundate.Value = Convert.ToDateTime(global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            dtpSysdate.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select * from POS_Config";
            cmd.Connection = global.conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                // The email button is shown only when Act_Email reads exactly "True".
                if (dr["Act_Email"].ToString() == "True") btnemail.Visible = true;
            }
            dr.Dispose();
            cmd.Dispose();
            ColorButton();
        }

        private void rectangleShape1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Moves the run date one day ahead and disables itself, so one session can step forward by
        /// at most one day.
        /// </summary>
        private void btnnext_Click(object sender, EventArgs e)
        {
            dtpRundate.Value = dtpRundate.Value.AddDays(1);
            btnnext.Enabled = false;
        }

        /// <summary>
        /// Moves the run date one day back and disables itself. Pressing Next then Last returns to
        /// the system date, and Save then does nothing.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            dtpRundate.Value = dtpRundate.Value.AddDays(-1);
            btnPrevious.Enabled = false;
        }

        private void frmchangedate_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// KeyPreview is on, so Esc pressed in any control asks for confirmation and closes the
        /// form on Yes.
        /// </summary>
        private void frmchangedate_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27)
            {
                DialogResult dlg = MessageBox.Show("Sure to Exit", "Exit", MessageBoxButtons.YesNo);
                if (dlg == DialogResult.Yes)
                    this.Close();

            }
        }

        /// <summary>
        /// Re-exports the chosen day-end reports for the day before the system date and emails
        /// them. It follows the same switches, report flags, recipients and attachment rules as
        /// NextDate.
        /// </summary>
        private void btnemail_Click(object sender, EventArgs e)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                bool emailauth = false; bool daylog = false;
                cmd.CommandText = "Select * from POS_Config";
                cmd.Connection = global.conn;
                SqlDataReader dr1 = cmd.ExecuteReader();
                if (dr1.Read())
                {
                    if (dr1["Act_Email"].ToString() != "") emailauth = Convert.ToBoolean(dr1["Act_Email"]);
                    if (dr1["Act_EmailDayEnd"].ToString() != "") daylog = Convert.ToBoolean(dr1["Act_EmailDayEnd"]);
                }
                dr1.Dispose();
                cmd.Dispose();
                bool emailrpt = false;
                bool cr = false, tcr = false, isr = false, ssr = false, drr = false, dbmr = false, dbcr = false;
                if (emailauth)
                {
                    if (daylog)
                    {
                        cmd.CommandText = "select * from POS_Email_Report where Module='S'";
                        cmd.Connection = global.conn;
                        dr1 = cmd.ExecuteReader();
                        if (dr1.Read())
                        {
                            if (dr1["field1"].ToString() != "") emailrpt = Convert.ToBoolean(dr1["field1"]);
                            if (dr1["field2"].ToString() != "") cr = Convert.ToBoolean(dr1["field2"]);
                            if (dr1["field3"].ToString() != "") tcr = Convert.ToBoolean(dr1["field3"]);
                            if (dr1["field4"].ToString() != "") isr = Convert.ToBoolean(dr1["field4"]);
                            if (dr1["field5"].ToString() != "") ssr = Convert.ToBoolean(dr1["field5"]);
                            if (dr1["field6"].ToString() != "") drr = Convert.ToBoolean(dr1["field6"]);
                            if (dr1["field7"].ToString() != "") dbmr = Convert.ToBoolean(dr1["field7"]);
                            if (dr1["field8"].ToString() != "") dbcr = Convert.ToBoolean(dr1["field8"]);
                        }
                        dr1.Dispose();
                        cmd.Dispose();
                        string attach1 = "";
                        if (emailrpt)
                        {
                            // After a day end the system date already points to the new day, so
                            // one day back is the day just closed.
                            ExportSaleReport(global.objmain.Get_SYSDATE().AddDays(-1));
                            attach1 = attach1 + Application.StartupPath + "/DOC/SALE_REPORT.PDF" + "#";
                        }
                        if (cr)
                        {
                            ExportCollectionReport(global.objmain.Get_SYSDATE().AddDays(-1));
                            attach1 = attach1 + Application.StartupPath + "/DOC/COLLECTION_REPORT.PDF" + "#";
                        }
                        if (tcr)
                        {
                            ExportTaxCollectionReport(global.objmain.Get_SYSDATE().AddDays(-1));
                            attach1 = attach1 + Application.StartupPath + "/DOC/TAX_COLLECTION_REPORT.PDF" + "#";
                        }
                        if (isr)
                        {
                            ExportItemSalesReport(global.objmain.Get_SYSDATE().AddDays(-1));
                            attach1 = attach1 + Application.StartupPath + "/DOC/ITEM_SALE_REPORT.PDF" + "#";
                        }
                        if (ssr)
                        {
                            ExportSaleSummaryReport(global.objmain.Get_SYSDATE().AddDays(-1));
                            attach1 = attach1 + Application.StartupPath + "/DOC/SALE_SUMMARY.PDF" + "#";
                        }
                        if (drr)
                        {
                            ExportDiscountedBillReport(global.objmain.Get_SYSDATE().AddDays(-1));
                            attach1 = attach1 + Application.StartupPath + "/DOC/DISCOUNTED_BILL.PDF" + "#";
                        }
                        if (dbmr)
                        {
                            ExportBillModificationReport(global.objmain.Get_SYSDATE().AddDays(-1));
                            attach1 = attach1 + Application.StartupPath + "/DOC/MODIFIED_BILL.PDF" + "#";
                        }
                        if (dbcr)
                        {
                            ExportBillCancellationReport(global.objmain.Get_SYSDATE().AddDays(-1));
                            attach1 = attach1 + Application.StartupPath + "/DOC/BILL_CANCELLATION_REPORT.PDF" + "#";
                        }
                        if (attach1.Length > 0) attach1 = attach1.Substring(0, attach1.Length - 1);
                        string toid2 = "";
                        cmd.CommandText = "select * from POS_ONLINE_MST where Flag='Z' and status='A'";
                        cmd.Connection = global.conn;
                        dr1 = cmd.ExecuteReader();
                        while (dr1.Read())
                        {
                            toid2 = toid2 + dr1["Description"].ToString() + ",";
                        }
                        dr1.Dispose();
                        cmd.Dispose();
                        if (toid2.Length > 0) toid2 = toid2.Substring(0, toid2.Length - 1);
                        bool emailsend = global.objmain.sendEmail("Day End Reports", "Day End Reports Attached", toid2, "", attach1);
                        // This message appears whenever both switches are on, whatever sendEmail
                        // returned.
                        MessageBox.Show("Emai Sent", "Email");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// Draws a 3-pixel outset border around the button's own client area on each repaint. The
        /// Next, Save, Close and Email handlers below do the same for their buttons.
        /// </summary>
        private void btnPrevious_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, btnPrevious.ClientRectangle, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset);
        }

        private void btnnext_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, btnnext.ClientRectangle, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset);
        }

        private void cmdsave_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, cmdsave.ClientRectangle, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset);
        }

        private void cmdclose_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, cmdclose.ClientRectangle, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset);
        }

        private void btnemail_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, btnemail.ClientRectangle, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset, SystemColors.ControlDarkDark, 3, ButtonBorderStyle.Outset);
        }
    }
}
