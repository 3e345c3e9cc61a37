/*
 * Holds the point-of-sale program's shared state as static fields, plus a large set of static
 * helpers that run SQL on the shared connection conn and a second connection, connlocal.
 * ConnectionOpen has to run before the query helpers, because they use conn as it stands; apart
 * from the Connection methods, only GetGroupCode opens a connection of its own. The helpers build
 * empty DataTable layouts for bills and send WhatsApp template messages, logging each one to
 * POS_WHATSAPPSMS_LOG. They also compute stock quantities and issue rates from the POS_INV tables,
 * map codes to descriptions, rescale and recolor forms, and rebuild reference numbers. Most catch
 * their own exceptions and answer with a message box, an empty string, zero or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Threading;
using System.Drawing;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.IO.Ports;
using System.Diagnostics;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using System.Web;
using System.Net.Security;
using Restaurant.Model;

namespace Restaurant {
    /// <summary>
    /// Everything here is static, so it is shared by every form in the process: a value one form
    /// sets is what every other form reads.
    /// </summary>
    class global{
        /// <summary>
        /// Supplies the session settings the helpers depend on: connection strings, system date,
        /// shift, user and IP, MDI area size and theme colors. It is created once during static
        /// initialization and shared by every helper.
        /// </summary>
        public static Main.objmain objmain = new Main.objmain();
        public static mdipos MDIPOS;
        /// <summary>
        /// The one connection that nearly every helper runs on. ConnectionOpen opens it; the
        /// helpers themselves do not. By default a SqlConnection allows one open SqlDataReader at a
        /// time, which is why each helper disposes its reader before the next command runs on conn.
        /// </summary>
        public static SqlConnection conn = new SqlConnection();
        public static Main.globalclass glc = new Main.globalclass();
        public static string commandArg="";
        /// <summary>
        /// Filled from POS_Config's stw_man and cvr_man by LoadResataurantVariable; both stay false
        /// until that runs.
        /// </summary>
        public static bool g_strstwmandatory = false, g_strcovermandatory = false;
        public static bool ReportDateLock = false;
        public static string returnval="";
        public static string payterms = "", extra1 = "", extra2 = "", extra3 = "", extra4 = "", extra5 = "", delterms = "", contperson = "", contphone = "";

        public static bool LocLock = false;
        public static bool frmBillingClosed = false;
        /// <summary>
        /// The first access to any static field of global runs all of these initializers, including
        /// this billing form's constructor.
        /// </summary>
        public static frmposBilling posBiling=new frmposBilling();
        /// <summary>
        /// Untyped lists: ArrayList stores object, so each element has to be cast back when it is
        /// read.
        /// </summary>
        public static ArrayList itemcodecombo=new ArrayList();
        public static ArrayList itemNamecombo = new ArrayList();
        public static ArrayList itemqtycombo = new ArrayList();
        public static ArrayList variantcode = new ArrayList();
        public static ArrayList variantname = new ArrayList();
        public static ArrayList variantrate = new ArrayList();
        public static ArrayList variantqty = new ArrayList();
        public static bool acttablestartup = false;
        public static bool ActOPItemCode = false;
        public static string g_strCurrentUID="";
        public static bool OrderFlag = false;
        /// <summary>
        /// Set by LoadResataurantVariable; stays false when POS_Config.Stock_Online is empty or
        /// NULL.
        /// </summary>
        public static bool StockOnline = false;
        public static bool bolTaxEdit = false;
        public static double settdisc = 0;
        public static string SplitBillNo="";
        public static bool bolproceed = false;
        public static bool BolDayendPopup = false;
        public static bool NumberKeypad = false;
        public static DataTable dtsettglobal;
        public static string GateEntryNo = "";
        public static string GateEntryDate = "";
        public static string ChallanNo = "";
        public static string ChallanDate = "";
        public static string g_strnmkeydv = "";
        public static DataTable globaldttaxes;
        public static int OPType = 0;
        public static int packingtaxid = 0,deliverytaxid=0;
        public static int PrepTime = 0;
        public static double packingcharge = 0, deliverycharge = 0;
        /// <summary>
        /// Pricing rule read by the three-argument getinvitemrate. C or F takes the item master's
        /// Cost, L takes the latest MR or PU rate, and A takes a weighted average. Any other value
        /// gives a rate of 0.
        /// </summary>
        public static string IssuePrice = "C";
        public static bool bolordbill = false;
        public static bool bolsaleinventory = false;
        public static int RejectReason = 0;
        public static double itemRateOpen = 0;
        public static string ItemNameOpen = "";
        public static bool boldirectinv = false;
        public static bool bolfolink = false;
        public static bool bolmsgyesno = false;
        public static string strRoomNo = "";
        public static double redeempoint = 0;
        public static string g_strcomptype = "";
        public static string g_stritemcode="";
        public static double discpercentage = 0;
        /// <summary>
        /// Second connection, opened by ConnectionOpenLocal and queried through GetDatasetOnline;
        /// no other helper here uses it.
        /// </summary>
        public static SqlConnection connlocal = new SqlConnection();

        /// <summary>
        /// Builds a parameter with null replaced by "". A SqlParameter whose Value is null counts
        /// as not supplied, and the command fails. As a result, a null argument matches empty text,
        /// never NULL, in a WHERE clause. The parameter's SQL type is inferred from the value's CLR
        /// type.
        /// </summary>
        private static SqlParameter Prm(string name, object value)
        {
            return new SqlParameter(name, value ?? "");
        }

        /// <summary>
        /// Writes a fixed five-byte command either to a Windows printer queue or to a serial port.
        /// T of L selects the spooler path, with port as the printer name; any other T treats port
        /// as a COM port name. Exceptions are shown in a message box. A spooler call that returns
        /// false just skips the remaining steps without a message, so callers cannot tell whether
        /// the drawer opened.
        /// </summary>
        public static void OpenDrawer(string port,string T)
        {
            try
            {
                if (T == "L")
                {
                    // Like USB
                    IntPtr hPrinter;
                    // Level-1 document info for the spooler. The RAW data type makes the spooler
                    // pass the bytes to the printer without driver rendering.
                    Main.frmDrawerConfig.DOCINFOA di = new Main.frmDrawerConfig.DOCINFOA
                    {
                        pDocName = "CashDrawerOpen",
                        pDataType = "RAW"
                    };

                    // These bytes are sent unchanged on both paths. The serial branch declares the
                    // same array again, so any change has to be made in both places.
                    byte[] drawerCommand = new byte[] { 0x1B, 0x70, 0x00, 0x19, 0xFA };

                    // Each later step runs only when the previous call returned true, and the
                    // handles are released in reverse order: page, then document, then printer.
                    if (Main.frmDrawerConfig.OpenPrinter(port, out hPrinter, IntPtr.Zero))
                    {
                        if (Main.frmDrawerConfig.StartDocPrinter(hPrinter, 1, di))
                        {
                            if (Main.frmDrawerConfig.StartPagePrinter(hPrinter))
                            {
                                // WritePrinter takes an unmanaged pointer, so the managed bytes
                                // are copied into task-allocator memory, written, and freed right
                                // after. The count actually written goes to the discard.
                                IntPtr pUnmanagedBytes = Marshal.AllocCoTaskMem(drawerCommand.Length);
                                Marshal.Copy(drawerCommand, 0, pUnmanagedBytes, drawerCommand.Length);
                                Main.frmDrawerConfig.WritePrinter(hPrinter, pUnmanagedBytes, drawerCommand.Length, out _);
                                Marshal.FreeCoTaskMem(pUnmanagedBytes);
                                Main.frmDrawerConfig.EndPagePrinter(hPrinter);
                            }
                            Main.frmDrawerConfig.EndDocPrinter(hPrinter);
                        }
                        Main.frmDrawerConfig.ClosePrinter(hPrinter);
                    }
                }
                else
                {
                    // Use SerialPort for COM-based printers
                    byte[] drawerCommand = new byte[] { 0x1B, 0x70, 0x00, 0x19, 0xFA };

                    // 9600 baud, no parity, 8 data bits, one stop bit. The using block disposes
                    // the port even if Open or Write throws, for example when the COM port is
                    // missing or already in use.
                    using (SerialPort serialPort = new SerialPort(port, 9600, Parity.None, 8, StopBits.One))
                    {
                        serialPort.Open();
                        serialPort.Write(drawerCommand, 0, drawerCommand.Length);
                        serialPort.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either path end up here, including a missing or busy serial
                // port, and are shown rather than rethrown.
                MessageBox.Show("Error opening drawer: " + ex.Message, "Error");
            }
        }
        /// <summary>
        /// Returns the user id that frmUserPermission reports for the given module, operation and
        /// flag, or "" when the dialog closes without calling back.
        /// </summary>
        public static string CheckUserPermission(string Module, string OP,string opflag)
        {
            string uid = "";
            frmUserPermission frm = new frmUserPermission();
            frm.op = OP;
            frm.mod = Module;
            frm.opflag = opflag;
            // The form reports through this delegate. The lambda stores the id in the captured
            // local uid, which is read only after the modal ShowDialog below returns, so the
            // delegate must be assigned before the dialog is shown.
            frm.getuserid = new getUserID((string pUserid) =>
            {
                uid = pUserid;
            });
            frm.ShowDialog();
            return uid;
        }
        /// <summary>
        /// Returns a new, empty table named Tax with this column layout; callers add the rows.
        /// Taxable, Tax and Tax_Per are doubles; the other columns are text.
        /// </summary>
        public static DataTable TaxTrn()
        {
            DataTable dt = new DataTable("Tax");
            dt.Columns.Add("TaxCode", typeof(string));
            dt.Columns.Add("TaxName", typeof(string));
            dt.Columns.Add("Taxable", typeof(double));
            dt.Columns.Add("Tax", typeof(double));
            dt.Columns.Add("Tax_Per", typeof(double));
            dt.Columns.Add("TaxType", typeof(string));
            return dt;
        }
        /// <summary>
        /// New, empty Variant table. ITEMID is an int here but a string in Item(), so joining or
        /// comparing the two tables' ITEMID values needs a conversion.
        /// </summary>
        public static DataTable Variant()
        {
            DataTable dtvar = new DataTable("Variant");
            dtvar.Columns.Add("VARIANTID", typeof(int));
            dtvar.Columns.Add("ITEMID", typeof(int));
            dtvar.Columns.Add("SN", typeof(int));
            dtvar.Columns.Add("ITEM_RATE", typeof(double));
            dtvar.Columns.Add("ORDER_NO", typeof(string));
            dtvar.Columns.Add("QTY", typeof(double));
            return dtvar;

        }
        /// <summary>
        /// New, empty Settlement table. Tender and BillAmt are doubles, SETT_CODE is an int, and
        /// the other columns are text.
        /// </summary>
        public static DataTable Settlement()
        {
            DataTable dtsett = new DataTable("Settlement");
            dtsett.Columns.Add("Bill_No", typeof(string));
            dtsett.Columns.Add("Tender", typeof(double));
            dtsett.Columns.Add("SETT_CODE", typeof(int));
            dtsett.Columns.Add("CARD_NO", typeof(string));
            dtsett.Columns.Add("REMARK", typeof(string));
            dtsett.Columns.Add("TYPE", typeof(string));
            dtsett.Columns.Add("BillAmt", typeof(double));
            dtsett.Columns.Add("GuestID", typeof(string));
            dtsett.Columns.Add("ROOM", typeof(string));
            return dtsett;
        }
        /// <summary>
        /// New, empty Item table of eighteen columns. ITEMID, DISCID, BILL_NO and the Extra columns
        /// are text; TAXID, SN and Grp are ints; quantity, rate, discount and ACT_RATE are doubles.
        /// </summary>
        public static DataTable Item()
        {
            DataTable dtitem = new DataTable("Item");
            dtitem.Columns.Add("ITEMID", typeof(string));
            dtitem.Columns.Add("ITEM_QTY", typeof(double));
            dtitem.Columns.Add("ITEM_RATE", typeof(double));
            dtitem.Columns.Add("DISC", typeof(double));
            dtitem.Columns.Add("TAXID", typeof(int));
            dtitem.Columns.Add("Remark", typeof(string));
            dtitem.Columns.Add("ACT_RATE", typeof(double));
            dtitem.Columns.Add("ORD_NO", typeof(string));
            dtitem.Columns.Add("SN", typeof(int));
            dtitem.Columns.Add("DISCID", typeof(string));
            dtitem.Columns.Add("BILL_NO", typeof(string));
            dtitem.Columns.Add("Grp", typeof(int));
            dtitem.Columns.Add("ITEM_TYP", typeof(string));
            dtitem.Columns.Add("Extra1", typeof(string));
            dtitem.Columns.Add("Extra2", typeof(string));
            dtitem.Columns.Add("Extra3", typeof(string));
            dtitem.Columns.Add("COMP_TYPE", typeof(string));
            dtitem.Columns.Add("STS", typeof(string));
            return dtitem;
        }

        /// <summary>
        /// Appends RemoteCertificateValidate to the process-wide validation callback, which affects
        /// every later HTTPS request in the process. Each call adds one more copy of the same
        /// handler. The multicast delegate returns the last handler's result, and every copy gives
        /// the same answer, so the verdict for a connection does not change.
        /// </summary>
        public static void SetCertificatePolicy()
        {
            ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
        }

        /// <summary>
        /// Accepts a server certificate only when no policy errors were found, so a name mismatch,
        /// a broken chain or a missing certificate still fails the request.
        /// </summary>
        private static bool RemoteCertificateValidate(object sender, X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors error)
        {
            return error == System.Net.Security.SslPolicyErrors.None;
        }
        /// <summary>
        /// Sends the bill_cancel WhatsApp template to txtphone through the Graph API messages
        /// endpoint, then logs the result to POS_WHATSAPPSMS_LOG on conn. Returns true only when
        /// both the send and the log insert succeed. Any exception shows a message box and returns
        /// false, including an HTTP error reply, a reply without a messages list, or a closed conn.
        /// A message already delivered can therefore still report false.
        /// </summary>
        public static bool sendWhatsappBillCancel(string txtphone,string branchname, string billno, string amount, string userid, string reason,string otp)
        {
            try
            {
                // The endpoint and credentials are built inside each call. The same three values
                // are repeated in every sender below, so changing the sending number or the token
                // means changing each method.
                string apiversion="v20.0";
                string phonenumberid="<PHONE_NUMBER_ID>";
                string accesstocken= "<ACCESS_TOKEN>";
                string apiurl = "https://graph.facebook.com/"+ apiversion + "/"+ phonenumberid + "/messages";
                WebRequest request = WebRequest.Create(apiurl);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers["Authorization"] = "Bearer "+ accesstocken;
                SetCertificatePolicy();
                // Both settings are process-wide: they change every later HTTP request the program
                // makes, not only this one. After this line TLS 1.2 is the only protocol allowed.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                whatsappmsg whmsg = new whatsappmsg();
                whmsg.messaging_product = "whatsapp";
                whmsg.to= txtphone;
                whmsg.type = "template";
                Template template = new Template();
                template.name = "bill_cancel";
                List<Component> components = new List<Component>();
                List<Parameter> parameters = new List<Parameter>();

                // These seven parameters carry no parameter_name, so the template fills its body
                // placeholders by position: code, branch, timestamp, bill number, amount, user,
                // reason. Reordering the Add calls changes what the recipient reads.
                Parameter p1 = new Parameter();
                p1.type = "text";
                p1.text = otp;
                parameters.Add(p1);

                Parameter p2 = new Parameter();
                p2.type = "text";
                p2.text = branchname;
                parameters.Add(p2);

                Parameter p3 = new Parameter();
                p3.type = "text";
                // Local time as day/month/year, then a space, then 24-hour hours:minutes.
                p3.text = System.DateTime.Now.ToString("dd/MM/yyyy") + " " + System.DateTime.Now.ToString("HH:mm");
                parameters.Add(p3);

                Parameter p4 = new Parameter();
                p4.type = "text";
                p4.text = billno;
                parameters.Add(p4);

                Parameter p5 = new Parameter();
                p5.type = "text";
                p5.text = amount;
                parameters.Add(p5);

                Parameter p6 = new Parameter();
                p6.type = "text";
                p6.text = userid;
                parameters.Add(p6);

                Parameter p7 = new Parameter();
                p7.type = "text";
                p7.text = reason;
                parameters.Add(p7);

                // A single body component holds every parameter; the request has no header or
                // button component.
                Component c = new Component();
                c.type = "body";
                c.parameters = parameters;
                components.Add(c);

                template.components = components;

                Language l = new Language();
                // The template has to exist for the sending account in this language code;
                // otherwise the API answers with an error status and the read below throws.
                l.code = "en";
                template.language = l;

                whmsg.template = template;

                // Json.NET turns the whatsappmsg object graph into the request body, which is then
                // sent as UTF-8 bytes.
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(whmsg);
                Byte[] bytes = Encoding.UTF8.GetBytes(json);

                request.ContentType = "application/json";
                // ContentLength must equal the byte count exactly and must be set before
                // GetRequestStream; it cannot be changed once the stream has been obtained.
                request.ContentLength = bytes.Length;
                Stream stream = request.GetRequestStream();
                //request data
                request.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                stream.Write(bytes, 0, bytes.Length);

                //get Response
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                // GetResponse above throws WebException for a non-success HTTP status, so API
                // error replies go to the catch and nothing is logged. The body is decoded as
                // ASCII, so any non-ASCII byte in the reply becomes a question mark.
                StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.ASCII);
                string temp = reader.ReadToEnd();
                httpResponse.Close();
                reader.Close();

                response txtDeserialized = Newtonsoft.Json.JsonConvert.DeserializeObject<response>(temp);

                // A reply without a messages list leaves msg null. The foreach then throws
                // NullReferenceException, which the catch turns into false.
                List<Model.Message> msg = txtDeserialized.messages;
                string msgstatus = "";

                // Keeps only the status of the last entry; an empty list leaves the logged status
                // as "".
                foreach (Model.Message message in msg)
                {
                    msgstatus = message.message_status;
                }

                SqlCommand cmd1 = new SqlCommand();
                // Log row: Flag W; MSG is the text Bill_Cancel, a space and the bill number;
                // Process P; RESPONSE is the message status; NUM is the phone. DT is wall-clock
                // time as yyyy/MM/dd HH:mm text. conn must already be open.
                cmd1.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Bill_Cancel '+@BillNo,@DT,'P',@Status,@Num)";
                cmd1.Parameters.Add(Prm("@BillNo", billno));
                cmd1.Parameters.Add(Prm("@DT", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm")));
                cmd1.Parameters.Add(Prm("@Status", msgstatus));
                cmd1.Parameters.Add(Prm("@Num", txtphone));
                cmd1.Connection = conn;
                cmd1.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return false;
            }
        }
        /// <summary>
        /// Same request and logging flow as sendWhatsappBillCancel, but with the voidbill template
        /// and six positional values and no one-time code: branch, timestamp, bill number, amount,
        /// user, reason. Its log row uses the same Bill_Cancel text, so the log does not tell the
        /// two templates apart.
        /// </summary>
        public static bool sendWhatsappBillCancelMessage(string txtphone, string branchname, string billno, string amount, string userid, string reason)
        {
            try
            {
                string apiversion = "v20.0";
                string phonenumberid = "<PHONE_NUMBER_ID>";
                string accesstocken = "<ACCESS_TOKEN>";
                string apiurl = "https://graph.facebook.com/" + apiversion + "/" + phonenumberid + "/messages";
                WebRequest request = WebRequest.Create(apiurl);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers["Authorization"] = "Bearer " + accesstocken;
                SetCertificatePolicy();
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                whatsappmsg whmsg = new whatsappmsg();
                whmsg.messaging_product = "whatsapp";
                whmsg.to = txtphone;
                whmsg.type = "template";
                Template template = new Template();
                template.name = "voidbill";
                List<Component> components = new List<Component>();
                List<Parameter> parameters = new List<Parameter>();

                // Numbering starts at p2 because the code parameter is left out. Position in the
                // list, not the variable name, decides which placeholder each value fills.
                Parameter p2 = new Parameter();
                p2.type = "text";
                p2.text = branchname;
                parameters.Add(p2);

                Parameter p3 = new Parameter();
                p3.type = "text";
                p3.text = System.DateTime.Now.ToString("dd/MM/yyyy") + " " + System.DateTime.Now.ToString("HH:mm");
                parameters.Add(p3);

                Parameter p4 = new Parameter();
                p4.type = "text";
                p4.text = billno;
                parameters.Add(p4);

                Parameter p5 = new Parameter();
                p5.type = "text";
                p5.text = amount;
                parameters.Add(p5);

                Parameter p6 = new Parameter();
                p6.type = "text";
                p6.text = userid;
                parameters.Add(p6);

                Parameter p7 = new Parameter();
                p7.type = "text";
                p7.text = reason;
                parameters.Add(p7);

                Component c = new Component();
                c.type = "body";
                c.parameters = parameters;
                components.Add(c);

                template.components = components;

                Language l = new Language();
                l.code = "en";
                template.language = l;

                whmsg.template = template;


                var json = Newtonsoft.Json.JsonConvert.SerializeObject(whmsg);
                Byte[] bytes = Encoding.UTF8.GetBytes(json);

                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                Stream stream = request.GetRequestStream();
                //request data
                request.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                stream.Write(bytes, 0, bytes.Length);

                //get Response
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.ASCII);
                string temp = reader.ReadToEnd();
                httpResponse.Close();
                reader.Close();

                // A reply with no messages list makes the loop below throw, and the method returns
                // false even though the request itself was accepted.
                response txtDeserialized = Newtonsoft.Json.JsonConvert.DeserializeObject<response>(temp);

                List<Model.Message> msg = txtDeserialized.messages;
                string msgstatus = "";

                foreach (Model.Message message in msg)
                {
                    msgstatus = message.message_status;
                }

                SqlCommand cmd1 = new SqlCommand();
                // Logged with the same MSG text as sendWhatsappBillCancel, so only the time and
                // the status separate the rows of the two senders.
                cmd1.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Bill_Cancel '+@BillNo,@DT,'P',@Status,@Num)";
                cmd1.Parameters.Add(Prm("@BillNo", billno));
                cmd1.Parameters.Add(Prm("@DT", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm")));
                cmd1.Parameters.Add(Prm("@Status", msgstatus));
                cmd1.Parameters.Add(Prm("@Num", txtphone));
                cmd1.Connection = conn;
                cmd1.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return false;
            }
        }
        /// <summary>
        /// Sends the redim template with three positional body values: guest name, one-time code,
        /// branch. It logs a row whose MSG is the fixed text Redeem Loyalty, with no bill number.
        /// Success and failure are handled as in the other senders.
        /// </summary>
        public static bool sendWhatsappRedeemPoint(string txtphone, string branchname,string guestName,string userid,string otp)
        {
            try
            {
                string apiversion = "v20.0";
                string phonenumberid = "<PHONE_NUMBER_ID>";
                string accesstocken = "<ACCESS_TOKEN>";
                string apiurl = "https://graph.facebook.com/" + apiversion + "/" + phonenumberid + "/messages";
                WebRequest request = WebRequest.Create(apiurl);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers["Authorization"] = "Bearer " + accesstocken;
                SetCertificatePolicy();
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                whatsappmsg whmsg = new whatsappmsg();
                whmsg.messaging_product = "whatsapp";
                whmsg.to = txtphone;
                whmsg.type = "template";
                Template template = new Template();
                template.name = "redim";
                List<Component> components = new List<Component>();
                List<Parameter> parameters = new List<Parameter>();

                //Header
                Parameter p1 = new Parameter();
                p1.type = "text";
                // The guest name is the body's first positional value; the request carries no
                // header component.
                p1.text = guestName;
                parameters.Add(p1);
                //Body
                Parameter p2 = new Parameter();
                p2.type = "text";
                p2.text = otp;
                parameters.Add(p2);

                Parameter p3 = new Parameter();
                p3.type = "text";
                p3.text = branchname;
                parameters.Add(p3);

                //End Body
                Component c = new Component();
                c.type = "body";
                c.parameters = parameters;
                components.Add(c);

                template.components = components;

                Language l = new Language();
                l.code = "en";
                template.language = l;

                whmsg.template = template;


                var json = Newtonsoft.Json.JsonConvert.SerializeObject(whmsg);
                Byte[] bytes = Encoding.UTF8.GetBytes(json);

                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                Stream stream = request.GetRequestStream();
                //request data
                request.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                stream.Write(bytes, 0, bytes.Length);

                //get Response
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.ASCII);
                string temp = reader.ReadToEnd();
                httpResponse.Close();
                reader.Close();

                response txtDeserialized = Newtonsoft.Json.JsonConvert.DeserializeObject<response>(temp);

                List<Model.Message> msg = txtDeserialized.messages;
                string msgstatus = "";

                foreach (Model.Message message in msg)
                {
                    msgstatus = message.message_status;
                }

                SqlCommand cmd1 = new SqlCommand();
                // This insert has no @BillNo parameter. Its MSG is the same fixed text for every
                // redemption, so the rows differ only by time, status and number.
                cmd1.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Redeem Loyalty ',@DT,'P',@Status,@Num)";
                cmd1.Parameters.Add(Prm("@DT", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm")));
                cmd1.Parameters.Add(Prm("@Status", msgstatus));
                cmd1.Parameters.Add(Prm("@Num", txtphone));
                cmd1.Connection = conn;
                cmd1.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return false;
            }
        }
        /// <summary>
        /// Sends the bill_reprint template and logs Bill_Reprint plus the bill number. Each value
        /// carries a parameter_name, so the template must define named placeholders pc, bn, date,
        /// billnumber, amount and uid; the order of the list does not decide placement.
        /// </summary>
        public static bool sendWhatsappBillReprint(string txtphone, string branchname, string billno, string amount, string userid,string otp)
        {
            try
            {
                string apiversion = "v20.0";
                string phonenumberid = "<PHONE_NUMBER_ID>";
                string accesstocken = "<ACCESS_TOKEN>";
                string apiurl = "https://graph.facebook.com/" + apiversion + "/" + phonenumberid + "/messages";
                WebRequest request = WebRequest.Create(apiurl);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers["Authorization"] = "Bearer " + accesstocken;
                SetCertificatePolicy();
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                whatsappmsg whmsg = new whatsappmsg();
                whmsg.messaging_product = "whatsapp";
                whmsg.to = txtphone;
                whmsg.type = "template";
                Template template = new Template();
                template.name = "bill_reprint";

                List<Component> components = new List<Component>();
                List<Parameter> parameters = new List<Parameter>();
                //Body
                Parameter p0 = new Parameter();
                p0.type = "text";
                // The one-time code is sent under the name pc; sendWhatsappUndoSettlement sends
                // its code under sc.
                p0.parameter_name = "pc";
                p0.text = otp;
                parameters.Add(p0);

                Parameter p1 = new Parameter();
                p1.type = "text";
                p1.text = branchname;

                // Setting parameter_name after text makes no difference; only the final field
                // values are serialized.
                p1.parameter_name = "bn";
                parameters.Add(p1);

                Parameter p2 = new Parameter();
                p2.type = "text";
                p2.parameter_name = "date";
                p2.text = System.DateTime.Now.ToString("dd/MM/yyyy") + " " + System.DateTime.Now.ToString("HH:mm");
                parameters.Add(p2);

                Parameter p3 = new Parameter();
                p3.type = "text";
                p3.parameter_name = "billnumber";
                p3.text = billno;
                parameters.Add(p3);

                Parameter p4 = new Parameter();
                p4.type = "text";
                p4.parameter_name = "amount";
                p4.text = amount;
                parameters.Add(p4);

                Parameter p5 = new Parameter();
                p5.type = "text";
                p5.text = userid;
                p5.parameter_name = "uid";
                parameters.Add(p5);

                Component c = new Component();
                c.type = "body";
                c.parameters = parameters;
                components.Add(c);

                template.components = components;

                Language l = new Language();
                l.code = "en";
                template.language = l;

                whmsg.template = template;


                var json = Newtonsoft.Json.JsonConvert.SerializeObject(whmsg);
                Byte[] bytes = Encoding.UTF8.GetBytes(json);

                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                Stream stream = request.GetRequestStream();
                //request data
                request.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                stream.Write(bytes, 0, bytes.Length);

                //get Response
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.ASCII);
                string temp = reader.ReadToEnd();
                httpResponse.Close();
                reader.Close();

                response txtDeserialized = Newtonsoft.Json.JsonConvert.DeserializeObject<response>(temp);

                List<Model.Message> msg = txtDeserialized.messages;
                string msgstatus = "";

                foreach (Model.Message message in msg)
                {
                    msgstatus = message.message_status;
                }

                SqlCommand cmd1 = new SqlCommand();
                // MSG is Bill_Reprint, a space and the bill number.
                cmd1.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Bill_Reprint '+@BillNo,@DT,'P',@Status,@Num)";
                cmd1.Parameters.Add(Prm("@BillNo", billno));
                cmd1.Parameters.Add(Prm("@DT", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm")));
                cmd1.Parameters.Add(Prm("@Status", msgstatus));
                cmd1.Parameters.Add(Prm("@Num", txtphone));
                cmd1.Connection = conn;
                cmd1.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return false;
            }
        }
        /// <summary>
        /// Sends the "undo_settlement" template, whose values are also matched by parameter_name.
        /// </summary>
        public static bool sendWhatsappUndoSettlement(string txtphone, string branchname, string billno,string amount,string userid,string otp)
        {
            try
            {
                string apiversion = "v20.0";
                string phonenumberid = "<PHONE_NUMBER_ID>";
                string accesstocken = "<ACCESS_TOKEN>";
                string apiurl = "https://graph.facebook.com/" + apiversion + "/" + phonenumberid + "/messages";
                WebRequest request = WebRequest.Create(apiurl);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers["Authorization"] = "Bearer " + accesstocken;
                SetCertificatePolicy();
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                whatsappmsg whmsg = new whatsappmsg();
                whmsg.messaging_product = "whatsapp";
                whmsg.to = txtphone;
                whmsg.type = "template";
                Template template = new Template();
                template.name = "undo_settlement";
                List<Component> components = new List<Component>();
                List<Parameter> parameters = new List<Parameter>();

                Parameter p1 = new Parameter();
                p1.type = "text";
                p1.text = otp;
                // The code travels under the name sc here; the other five names match the ones the
                // reprint template uses.
                p1.parameter_name = "sc";
                parameters.Add(p1);

                Parameter p2 = new Parameter();
                p2.type = "text";
                p2.text = branchname;
                p2.parameter_name = "bn";
                parameters.Add(p2);

                Parameter p3 = new Parameter();
                p3.type = "text";
                p3.parameter_name = "date";
                p3.text = System.DateTime.Now.ToString("dd/MM/yyyy") + " " + System.DateTime.Now.ToString("HH:mm");
                parameters.Add(p3);

                Parameter p4 = new Parameter();
                p4.type = "text";
                p4.text = billno;
                p4.parameter_name = "billnumber";
                parameters.Add(p4);

                Parameter p5 = new Parameter();
                p5.type = "text";
                p5.text = amount;
                p5.parameter_name = "amount";
                parameters.Add(p5);

                Parameter p6 = new Parameter();
                p6.type = "text";
                p6.text = userid;
                p6.parameter_name = "uid";
                parameters.Add(p6);

                Component c = new Component();
                c.type = "body";
                c.parameters = parameters;
                components.Add(c);

                template.components = components;

                Language l = new Language();
                l.code = "en";
                template.language = l;

                whmsg.template = template;


                var json = Newtonsoft.Json.JsonConvert.SerializeObject(whmsg);
                Byte[] bytes = Encoding.UTF8.GetBytes(json);

                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                Stream stream = request.GetRequestStream();
                //request data
                request.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                stream.Write(bytes, 0, bytes.Length);

                //get Response
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.ASCII);
                string temp = reader.ReadToEnd();
                httpResponse.Close();
                reader.Close();

                response txtDeserialized = Newtonsoft.Json.JsonConvert.DeserializeObject<response>(temp);

                List<Model.Message> msg = txtDeserialized.messages;
                string msgstatus = "";

                foreach (Model.Message message in msg)
                {
                    msgstatus = message.message_status;
                }

                SqlCommand cmd1 = new SqlCommand();
                // MSG is Undo_Settlement, a space and the bill number.
                cmd1.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Undo_Settlement '+@BillNo,@DT,'P',@Status,@Num)";
                cmd1.Parameters.Add(Prm("@BillNo", billno));
                cmd1.Parameters.Add(Prm("@DT", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm")));
                cmd1.Parameters.Add(Prm("@Status", msgstatus));
                cmd1.Parameters.Add(Prm("@Num", txtphone));
                cmd1.Connection = conn;
                cmd1.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return false;
            }
        }
        /// <summary>
        /// Sends the bill_modification template with eight positional body values in this order:
        /// one-time code, branch, timestamp, bill number, previous amount, new amount, user,
        /// reason. It logs Bill_Modify plus the bill number and returns true only when both the
        /// send and the insert succeed.
        /// </summary>
        public static bool sendWhatsappBillModify(string txtphone, string branchname, string billno,string prevamount, string amount, string userid, string reason,string otp)
        {
            try
            {
                string apiversion = "v20.0";
                string phonenumberid = "<PHONE_NUMBER_ID>";
                string accesstocken = "<ACCESS_TOKEN>";
                string apiurl = "https://graph.facebook.com/" + apiversion + "/" + phonenumberid + "/messages";
                WebRequest request = WebRequest.Create(apiurl);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers["Authorization"] = "Bearer " + accesstocken;
                SetCertificatePolicy();
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                whatsappmsg whmsg = new whatsappmsg();
                whmsg.messaging_product = "whatsapp";
                whmsg.to = txtphone;
                whmsg.type = "template";
                Template template = new Template();
                template.name = "bill_modification";
                List<Component> components = new List<Component>();
                List<Parameter> parameters = new List<Parameter>();

                Parameter p1 = new Parameter();
                p1.type = "text";
                p1.text = otp;
                parameters.Add(p1);

                Parameter p2 = new Parameter();
                p2.type = "text";
                p2.text = branchname;
                parameters.Add(p2);

                Parameter p3 = new Parameter();
                p3.type = "text";
                p3.text = System.DateTime.Now.ToString("dd/MM/yyyy") + " " + System.DateTime.Now.ToString("HH:mm");
                parameters.Add(p3);

                Parameter p4 = new Parameter();
                p4.type = "text";
                p4.text = billno;
                parameters.Add(p4);

                // The previous amount comes before the new one. Swapping these two Add calls would
                // swap what the recipient sees as the old and new totals.
                Parameter p5 = new Parameter();
                p5.type = "text";
                p5.text = prevamount;
                parameters.Add(p5);

                Parameter p6 = new Parameter();
                p6.type = "text";
                p6.text = amount;
                parameters.Add(p6);

                Parameter p7 = new Parameter();
                p7.type = "text";
                p7.text = userid;
                parameters.Add(p7);

                Parameter p8 = new Parameter();
                p8.type = "text";
                p8.text = reason;
                parameters.Add(p8);

                Component c = new Component();
                c.type = "body";
                c.parameters = parameters;
                components.Add(c);

                template.components = components;

                Language l = new Language();
                l.code = "en";
                template.language = l;

                whmsg.template = template;


                var json = Newtonsoft.Json.JsonConvert.SerializeObject(whmsg);
                Byte[] bytes = Encoding.UTF8.GetBytes(json);

                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                Stream stream = request.GetRequestStream();
                //request data
                request.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                stream.Write(bytes, 0, bytes.Length);

                //get Response
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.ASCII);
                string temp = reader.ReadToEnd();
                httpResponse.Close();
                reader.Close();

                response txtDeserialized = Newtonsoft.Json.JsonConvert.DeserializeObject<response>(temp);

                List<Model.Message> msg = txtDeserialized.messages;
                string msgstatus = "";

                foreach (Model.Message message in msg)
                {
                    msgstatus = message.message_status;
                }

                SqlCommand cmd1 = new SqlCommand();
                cmd1.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Bill_Modify '+@BillNo,@DT,'P',@Status,@Num)";
                cmd1.Parameters.Add(Prm("@BillNo", billno));
                cmd1.Parameters.Add(Prm("@DT", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm")));
                cmd1.Parameters.Add(Prm("@Status", msgstatus));
                cmd1.Parameters.Add(Prm("@Num", txtphone));
                cmd1.Connection = conn;
                cmd1.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return false;
            }
        }
        /// <summary>
        /// Variant without a code, using the modbill template. It sends seven positional values,
        /// branch first, and writes the same Bill_Modify log text as sendWhatsappBillModify.
        /// </summary>
        public static bool sendWhatsappBillModifyMessage(string txtphone, string branchname, string billno, string prevamount, string amount, string userid, string reason)
        {
            try
            {
                string apiversion = "v20.0";
                string phonenumberid = "<PHONE_NUMBER_ID>";
                string accesstocken = "<ACCESS_TOKEN>";
                string apiurl = "https://graph.facebook.com/" + apiversion + "/" + phonenumberid + "/messages";
                WebRequest request = WebRequest.Create(apiurl);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers["Authorization"] = "Bearer " + accesstocken;
                SetCertificatePolicy();
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                whatsappmsg whmsg = new whatsappmsg();
                whmsg.messaging_product = "whatsapp";
                whmsg.to = txtphone;
                whmsg.type = "template";
                Template template = new Template();
                template.name = "modbill";
                List<Component> components = new List<Component>();
                List<Parameter> parameters = new List<Parameter>();

                Parameter p2 = new Parameter();
                p2.type = "text";
                p2.text = branchname;
                parameters.Add(p2);

                Parameter p3 = new Parameter();
                p3.type = "text";
                p3.text = System.DateTime.Now.ToString("dd/MM/yyyy") + " " + System.DateTime.Now.ToString("HH:mm");
                parameters.Add(p3);

                Parameter p4 = new Parameter();
                p4.type = "text";
                p4.text = billno;
                parameters.Add(p4);
                // prevamount is fourth in the list and amount fifth, which is the only thing tying
                // them to the template's placeholders.
                Parameter p5 = new Parameter();
                p5.type = "text";
                p5.text = prevamount;
                parameters.Add(p5);
                Parameter p6 = new Parameter();
                p6.type = "text";
                p6.text = amount;
                parameters.Add(p6);

                Parameter p7 = new Parameter();
                p7.type = "text";
                p7.text = userid;
                parameters.Add(p7);
                Parameter p8 = new Parameter();
                p8.type = "text";
                p8.text = reason;
                parameters.Add(p8);

                Component c = new Component();
                c.type = "body";
                c.parameters = parameters;
                components.Add(c);

                template.components = components;

                Language l = new Language();
                l.code = "en";
                template.language = l;

                whmsg.template = template;


                var json = Newtonsoft.Json.JsonConvert.SerializeObject(whmsg);
                Byte[] bytes = Encoding.UTF8.GetBytes(json);

                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                Stream stream = request.GetRequestStream();
                //request data
                request.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                stream.Write(bytes, 0, bytes.Length);

                //get Response
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.ASCII);
                string temp = reader.ReadToEnd();
                httpResponse.Close();
                reader.Close();

                response txtDeserialized = Newtonsoft.Json.JsonConvert.DeserializeObject<response>(temp);

                List<Model.Message> msg = txtDeserialized.messages;
                string msgstatus = "";

                foreach (Model.Message message in msg)
                {
                    msgstatus = message.message_status;
                }

                SqlCommand cmd1 = new SqlCommand();
                cmd1.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Bill_Modify '+@BillNo,@DT,'P',@Status,@Num)";
                cmd1.Parameters.Add(Prm("@BillNo", billno));
                cmd1.Parameters.Add(Prm("@DT", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm")));
                cmd1.Parameters.Add(Prm("@Status", msgstatus));
                cmd1.Parameters.Add(Prm("@Num", txtphone));
                cmd1.Connection = conn;
                cmd1.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return false;
            }
        }

        /// <summary>
        /// Opens conn from objmain's connection string when that string is set and conn is Closed.
        /// Calling it on an open connection does nothing. A connection in another state, such as
        /// Broken, is left as it is.
        /// </summary>
        public static void ConnectionOpen()
        {
            if (objmain.Get_ConnectionString() != null )
            {
                if (objmain.Get_ConnectionString() != "")
                {
                    // ConnectionString can only be assigned while the connection is closed, which
                    // is why the assignment sits inside this check.
                    if(conn.State == ConnectionState.Closed)
                    {
                        conn.ConnectionString = objmain.Get_ConnectionString();
                        conn.Open();
                    }
                }
            }
        }
        /// <summary>
        /// Same as ConnectionOpen but for connlocal, the second database: its connection string is
        /// the settings' "POSLocal".
        /// </summary>
        public static void ConnectionOpenLocal()
        {
            if (objmain.Get_ConnectionString() != null)
            {
                if (objmain.Get_ConnectionString() != "")
                {
                    // The same Closed check as in ConnectionOpen; assigning ConnectionString on an
                    // open connection would throw.
                    if (connlocal.State == ConnectionState.Closed)
                    {
                        connlocal.ConnectionString = objmain.Get_ConnectionStringLocal();
                        connlocal.Open();
                    }
                }
            }
        }
        /// <summary>
        /// Closes conn only when it is Open. Every later helper call that uses conn then fails
        /// until ConnectionOpen runs again.
        /// </summary>
        public static void ConnectionClose()
        {
            if (conn.State == ConnectionState.Open)
                conn.Close();
        }

        /// <summary>
        /// Increments the number inside a code and keeps its width. The prefix is every character
        /// before the first digit, and the number is everything from there on. A code with no
        /// digits, or with text after the digits such as A12B, makes int.Parse throw
        /// FormatException; so does null.
        /// </summary>
        public static string GenNextNumber(string currentNumber)
        {
            string prefix = new string(currentNumber.TakeWhile(c => !Char.IsDigit(c)).ToArray());
            string number = new string(currentNumber.SkipWhile(c => !Char.IsDigit(c)).ToArray());
            int nextNumber = int.Parse(number);
            nextNumber++;
            // Example: INV0099 gives INV and 0099; the next value is 100, formatted with 0000, so
            // the result is INV0100. INV9999 gives INV10000, because the zero format only sets a
            // minimum width.
            string nextNumberStr = nextNumber.ToString(new String('0', number.Length));
            return prefix + nextNumberStr;
        }
        /// <summary>
        /// ID of the POS_TaxStru row with this name and module. With several matches the last row
        /// read wins; with none it returns "". A failed query returns a null DataSet, and the
        /// Tables access then throws.
        /// </summary>
        public static string findtaxstruid(string taxstruname,string mod)
        {
            string id="";
            DataSet ds = GetDataset("select ID from POS_TaxStru where TaxStruName=@Name and Modules=@Mod", "tbl", Prm("@Name", taxstruname), Prm("@Mod", mod));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
               id = dr["ID"].ToString();
            }
            return id;
        }
        public static double FindRate(double itemrate, string taxstru, out string incextra)
        {
            double taxper = 0;
            double finalrate = 0;
            incextra = "";
            SqlDataAdapter da = new SqlDataAdapter("select * from POS_TaxstruTrn where taxstruID=@ID", conn);
            da.SelectCommand.Parameters.Add(Prm("@ID", taxstru));
            DataSet ds = new DataSet();
            da.Fill(ds);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (dr["CalcType"].ToString() == "I")
                {
                    taxper = taxper + Convert.ToDouble(dr["factor"]);
                    incextra = "I";
                }
                else
                {
                    incextra = "E";
                }
            }

            // Example: a rate of 118 with inclusive factors 9 and 9 gives taxper 18, and 118 * 100
            // / 118 = 100.00. The round trip through text rounds to two decimals, using the
            // current culture in both directions.
            if (incextra == "I")
                finalrate = Convert.ToDouble((itemrate * 100 / (100 + taxper)).ToString("0.00"));
            else
                finalrate = itemrate;

            return finalrate;
        }
        
        /// <summary>
        /// Loads the two mandatory flags and the stock mode from the first POS_Config row; with no
        /// row the fields keep their values. stw_man and cvr_man must not be NULL, since
        /// Convert.ToBoolean throws InvalidCastException on DBNull. Stock_Online is guarded by the
        /// empty check, because DBNull prints as "".
        /// </summary>
        public static void LoadResataurantVariable()
        {

            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "select * from POS_Config ";
            cmd.Connection = conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {             
                g_strstwmandatory = Convert.ToBoolean(dr["stw_man"]);
                g_strcovermandatory = Convert.ToBoolean(dr["cvr_man"]);
                StockOnline = dr["Stock_Online"].ToString() != "" && Convert.ToBoolean(dr["Stock_Online"]);
            }
            dr.Dispose();
            cmd.Dispose();
        }
        /// <summary>
        /// Maps a party type name to its one-letter flag: Buyer and Guest both give G, Company
        /// gives C, Vendor V and Store S. Matching is exact and case-sensitive; any other text
        /// gives "".
        /// </summary>
        public static string findrerunflag(string str)
        {
            string flag = "";
            if (str == "Buyer") { flag = "G"; }
            if (str == "Guest") { flag = "G"; }
            if (str == "Company") { flag = "C"; }
            if (str == "Vendor") { flag = "V"; }
            if (str == "Store") { flag = "S"; }

            return flag;

        }

        /// <summary>
        /// Runs raw SQL on conn and returns the result in a DataSet whose table is named tbl. Any
        /// failure, such as bad SQL or a closed conn, returns null instead of throwing. Callers
        /// that go straight to Tables[0] then fail with NullReferenceException.
        /// </summary>
        public static DataSet GetDataset(string strsql, string tbl)
        {
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(strsql, conn);
                DataSet ds = new DataSet();
                da.Fill(ds, tbl);
                return ds;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Parameterized overload used by most lookups here, with the same null-on-failure rule.
        /// The prms objects join this command's collection, and a SqlParameter can belong to only
        /// one collection, so each call needs fresh parameters, as Prm provides.
        /// </summary>
        private static DataSet GetDataset(string strsql, string tbl, params SqlParameter[] prms)
        {
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(strsql, conn);
                da.SelectCommand.Parameters.AddRange(prms);
                DataSet ds = new DataSet();
                da.Fill(ds, tbl);
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Same as the first GetDataset, but run against connlocal, which ConnectionOpenLocal must
        /// have opened.
        /// </summary>
        public static DataSet GetDatasetOnline(string strsql, string tbl)
        {
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(strsql, connlocal);
                DataSet ds = new DataSet();
                da.Fill(ds, tbl);
                return ds;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Runs a statement on conn and silently ignores every error, so the caller gets no sign
        /// that the statement failed or changed nothing.
        /// </summary>
        public static void ExecuteNonQuery(string strsql)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = strsql;
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Checks the shift state for the system date and opens the shift or date dialogs. With no
        /// POS_SHIFT_OP row it offers to open a shift. Otherwise it counts the rows and sets
        /// objmain's current shift to each S_Name in turn, so the last row's shift remains. A count
        /// of twice objmain's shift count announces that all shifts are closed and offers a date
        /// change. A last Flag of C clears the shift and shows frmShiftOp. Always returns true.
        /// </summary>
        public static bool prcCheckShift(string strPos)
        {
            SqlCommand cmd = new SqlCommand();
            string strshiftflag = "";
            int iShiftcount = 0;
            int noOfShift = 0;
            DataSet ds = GetDataset("select No_Shift from pos_config", "tbl");
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                noOfShift = Convert.ToInt32(dr["No_Shift"]);
            }
            // Sorted by shift name, then by Flag descending, so the last row read belongs to the
            // greatest shift name and carries that shift's lowest-sorting flag.
            cmd = new SqlCommand("Select * from POS_SHIFT_OP where DT = @DT Order By S_Name asc,Flag Desc", conn);
            // DT is compared with objmain's system business date as yyyy/MM/dd text, not with the
            // wall-clock date.
            cmd.Parameters.Add(Prm("@DT", objmain.Get_SYSDATE().ToString("yyyy/MM/dd")));
            SqlDataReader dr1 = cmd.ExecuteReader();


            if (!dr1.HasRows)
            {
                DialogResult dr = MessageBox.Show("Would You Like To Open Shift Now ! ....?", "Shift Open", MessageBoxButtons.YesNo);
                // The reader is disposed before the dialog opens, so conn has no open reader while
                // the modal form runs; the second Dispose below has no further effect.
                dr1.Dispose();
                if (dr == DialogResult.Yes)
                {
                    dr1.Dispose();
                    cmd.Dispose();
                    frmShiftOp frm = new frmShiftOp();
                    // ShiftOp O is set only on this path; the frmShiftOp shown later when the last
                    // flag is C gets no ShiftOp value.
                    frm.ShiftOp = "O";
                    frm.ShowDialog();
                }
            }
            else
            {
                while (dr1.Read())
                {
                    iShiftcount++;
                    strshiftflag = dr1["Flag"].ToString();
                    objmain.Set_Shift(dr1["S_Name"].ToString());
                }
                dr1.Dispose();
                cmd.Dispose();
                // Example: with two shifts, four rows, an open and a close row per shift, mean all
                // shifts are closed. This block and the C test below can both run in one call,
                // giving the closed message, the date prompt and then the shift form.
                if (iShiftcount == (objmain.Get_intNoFShift() * 2))
                {
                    objmain.Set_Shift("");
                    MessageBox.Show("All Shifts Has Been Closed !", "All Shift Closed");
                    DialogResult dr = MessageBox.Show("Do You want to change Date ! ....?", "Shift Closed", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        frmchangedate frm = new frmchangedate();
                        frm.ShowDialog();
                    }
                }
                // Uses the Flag of the last row read, in the query's order.
                if (strshiftflag == "C")
                {
                    objmain.Set_Shift("");
                    frmShiftOp frm = new frmShiftOp();
                    frm.ShowDialog();
                }
            }
            return true;
        }
        
        /// <summary>
        /// Rate of the latest SP or GR row for the item by DT, across all stores; 0 when there is
        /// none. Among rows with equal DT the query does not define which one is returned. A failed
        /// query throws NullReferenceException at ds.Tables.
        /// </summary>
        public static double getlastpurchaseprice(string item)
        {
            double price = 0;
            DataSet ds = GetDataset("select Top 1 Rate from POS_INV_Item_Trn where Code=@Code and TRN_TYPE in('SP','GR') order by DT Desc", "tbl", Prm("@Code", item));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                price = Convert.ToDouble(dr[0]);
            }
            return price;
        }
        /// <summary>
        /// Average rate for an item in a store up to dt. Opening quantity and value come from
        /// POS_INV_ITEM_QOH, then GR and SP receipts up to dt are added. All remaining transaction
        /// types form a second total. The result divides the difference in value by the difference
        /// in quantity between the two totals, and is 0 when the quantities are equal.
        /// </summary>
        public static double getaverageprice(string itemcode, string store, DateTime dt)
        {
            double avgrate = 0;
            double opbal = 0, recqty = 0, recamt = 0, isuamt = 0, issqty = 0;
            DataSet ds = GetDataset("select * from POS_INV_ITEM_QOH where code=@Code and S_Code=@Store", "tbl", Prm("@Code", itemcode), Prm("@Store", store));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // The quantity is assigned, not added, so with several QOH rows the last row's
                // balance is kept, while the value line below adds OP_BAL * OP_Rate for every row.
                if (dr["OP_BAL"].ToString() != "")
                    opbal = Convert.ToDouble(dr["OP_Bal"]);
                if (dr["OP_BAL"].ToString() != "" && dr["OP_Rate"].ToString() != "")
                    recamt = recamt + Convert.ToDouble(dr["OP_BAL"]) * Convert.ToDouble(dr["OP_Rate"]);
            }
            // Amounts are net of the line's discount percentage: qty 10, rate 50 and Disc 10 give
            // 500 - 50 = 450.
            DataSet ds1 = GetDataset("select sum(qty) as qty,sum(qty*rate-qty*rate*Disc/100) as amt from POS_INV_Item_Trn where Code=@Code and S_Code=@Store and Dt<=@Dt and TRN_TYPE in('GR','SP')", "trn", Prm("@Code", itemcode), Prm("@Store", store), Prm("@Dt", dt.ToString("yyyy/MM/dd")));
            foreach (DataRow dr in ds1.Tables[0].Rows)
            {
                if (dr["qty"].ToString() != "")
                    opbal = opbal + Convert.ToDouble(dr["qty"]);
                if (dr["amt"].ToString() != "")
                    recamt = recamt + Convert.ToDouble(dr["amt"]);
            }
            double qoh = 0, amt = 0;
            // SUM over no rows returns NULL, which prints as "", so qoh and amt stay 0 in that
            // case.
            DataSet ds3 = GetDataset("select sum(qty) as qty,sum(qty*rate-qty*rate*Disc/100) as amt from POS_INV_Item_Trn where Code=@Code and S_Code=@Store and Dt<=@Dt and TRN_TYPE not in('GR','SP')", "trn", Prm("@Code", itemcode), Prm("@Store", store), Prm("@Dt", dt.ToString("yyyy/MM/dd")));
            foreach (DataRow dr in ds3.Tables[0].Rows)
            {
                if (dr["qty"].ToString() != "")
                    qoh = opbal + Convert.ToDouble(dr["qty"]);
                if (dr["amt"].ToString() != "")
                    amt = recamt + Convert.ToDouble(dr["amt"]);
            }
            // Tracing the algebra: opbal - qoh is minus the non-receipt quantity, and recamt - amt
            // is minus its amount. Issues totaling 30 units worth 1200 give -30 and -1200, so a
            // rate of 40. When there are no such rows, qoh and amt stay 0, and the result is
            // receipt value over receipt quantity.
            if (opbal - qoh != 0)
                avgrate = (recamt - amt) / (opbal - qoh);

            return avgrate;
        }
        /// <summary>
        /// Rescales a form designed for a 1024 by 746 MDI area to the current MDI size and centers
        /// it. Each child's bounds are scaled by the ratio of the new form size to the old one.
        /// Results are rounded by Convert.ToInt32, which rounds halves to even. The method scales
        /// whatever values the controls hold now, so calling it twice on the same form scales
        /// twice.
        /// </summary>
        public static void ResizeAll(Form frm)
        {
            int startingWidth = frm.Width;
            int startingHeight = frm.Height;
            // Example: an 800 by 600 form in a 1280 by 932 MDI area becomes 1000 wide and 600 *
            // 932 / 746 = 749.6, rounded to 750, high.
            frm.Width = Convert.ToInt32(Convert.ToDouble(frm.Width) * objmain.Get_Mdi_width() / 1024);
            double rat;
            double temp = Convert.ToInt32(Convert.ToDouble(frm.Height) * objmain.Get_Mdi_Height() / 746);
            frm.Height = Convert.ToInt32(temp);
            // Centered in the MDI area; a form larger than that area gets a negative Left or Top.
            frm.Left = (objmain.Get_Mdi_width() - frm.Width) / 2;
            frm.Top = Convert.ToInt32((Convert.ToDouble(objmain.Get_Mdi_Height() - frm.Height)) / 2);
            foreach (Control c in frm.Controls)
            {
                if (c is Panel)
                {
                    // Each child scales by the new form size over the old one. With the example
                    // above, a panel at Left 100 with Width 200 becomes Left 125 and Width 250.
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    foreach (Control c1 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Top = Convert.ToInt32(temp);
                        // Only panels nested in a top-level panel are entered. Any other container
                        // at this depth keeps its children's bounds, and a grid one level deeper
                        // keeps its column widths.
                        if (c1 is Panel)
                        {
                            foreach (Control c2 in c1.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Top = Convert.ToInt32(temp);
                            }
                        }
                        if (c1 is DataGridView)
                        {
                            DataGridView dg = (DataGridView)c1;
                            for (int i = 0; i <= dg.Columns.Count - 1; i++)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                dg.Columns[i].Width = Convert.ToInt32(rat);
                            }
                        }
                    }
                }
                else if (c is TabControl)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    // The children of a top-level TabControl are its TabPages. Controls on each
                    // page are scaled, and grids on a page also get their column widths scaled.
                    foreach (Control c2 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        c2.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                        c2.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c2.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c2.Top = Convert.ToInt32(temp);
                        if (c2 is TabPage)
                        {
                            foreach (Control c3 in c2.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c3.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                c3.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c3.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                c3.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c3.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c3.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c3.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c3.Top = Convert.ToInt32(temp);
                                if (c3 is DataGridView)
                                {
                                    DataGridView dg = (DataGridView)c3;
                                    for (int i = 0; i <= dg.Columns.Count - 1; i++)
                                    {
                                        rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                        dg.Columns[i].Width = Convert.ToInt32(rat);
                                    }
                                }
                            }
                        }
                        else if (c2 is TabControl)
                        {
                            foreach (Control c4 in c2.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c4.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                c4.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c4.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                c4.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c4.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c4.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c4.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c4.Top = Convert.ToInt32(temp);
                                if (c4 is DataGridView)
                                {
                                    DataGridView dg = (DataGridView)c4;
                                    for (int i = 0; i <= dg.Columns.Count - 1; i++)
                                    {
                                        rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                        dg.Columns[i].Width = Convert.ToInt32(rat);
                                    }
                                }
                                else if (c4 is TabPage)
                                {
                                    foreach (Control c5 in c4.Controls)
                                    {
                                        rat = Convert.ToInt32(Convert.ToDouble(c5.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                        c5.Width = Convert.ToInt32(rat);
                                        rat = Convert.ToInt32(Convert.ToDouble(c5.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                        c5.Left = Convert.ToInt32(rat);
                                        temp = Convert.ToInt32(Convert.ToDouble(c5.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                        c5.Height = Convert.ToInt32(temp);
                                        temp = Convert.ToInt32(Convert.ToDouble(c5.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                        c5.Top = Convert.ToInt32(temp);
                                        if (c5 is DataGridView)
                                        {
                                            DataGridView dg = (DataGridView)c5;
                                            for (int i = 0; i <= dg.Columns.Count - 1; i++)
                                            {
                                                rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                                dg.Columns[i].Width = Convert.ToInt32(rat);
                                            }
                                        }
                                    }
                                }
                                else if (c4 is TabControl)
                                {
                                    foreach (Control c5 in c4.Controls)
                                    {
                                        rat = Convert.ToInt32(Convert.ToDouble(c5.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                        c5.Width = Convert.ToInt32(rat);
                                        rat = Convert.ToInt32(Convert.ToDouble(c5.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                        c5.Left = Convert.ToInt32(rat);
                                        temp = Convert.ToInt32(Convert.ToDouble(c5.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                        c5.Height = Convert.ToInt32(temp);
                                        temp = Convert.ToInt32(Convert.ToDouble(c5.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                        c5.Top = Convert.ToInt32(temp);
                                        if (c5 is DataGridView)
                                        {
                                            DataGridView dg = (DataGridView)c5;
                                            for (int i = 0; i <= dg.Columns.Count - 1; i++)
                                            {
                                                rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                                dg.Columns[i].Width = Convert.ToInt32(rat);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other top-level control, including a DataGridView, has only its bounds
                    // scaled here; grid columns are scaled by the check just below.
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                }
                if (c is DataGridView)
                {
                    DataGridView dg = (DataGridView)c;
                    for (int i = 0; i <= dg.Columns.Count - 1; i++)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        dg.Columns[i].Width = Convert.ToInt32(rat);
                    }
                }
            }
        }
        /// <summary>
        /// Builds &lt;pn&gt;.next.dat in the process's current directory, which need not be the
        /// program's folder.
        /// </summary>
        private static string getDatFileName(string pn)
        {
            string fileName = string.Format("{0}.next.dat", pn);
            return Path.Combine(Directory.GetCurrentDirectory(), fileName);
        }
        /// <summary>
        /// Saves data, base64-encoded, to the file named after phoneNumber, replacing any earlier
        /// content. Write failures are swallowed, so a missing file gives no message.
        /// </summary>
        private static void wa_OnLoginSuccess(string phoneNumber, byte[] data)
        {
            string base64 = Convert.ToBase64String(data);
            try
            {
                File.WriteAllText(getDatFileName(phoneNumber), base64);
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Sends a GET to sURL, following up to four redirects, and returns the body decoded as
        /// UTF-8. Any failure, including an HTTP error status, returns "", so an empty body and a
        /// failed call look the same to the caller.
        /// </summary>
        public static string GetResponse(string sURL)
        {
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(sURL);
            myHttpWebRequest.MaximumAutomaticRedirections = 4;
            // Default credentials are those of the signed-in Windows user and are sent if the
            // server asks for authentication.
            myHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            try
            {
                HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                Stream streamResponse = myHttpWebResponse.GetResponseStream();
                StreamReader streamRead = new StreamReader(streamResponse, Encoding.UTF8);
                string sResponse = streamRead.ReadToEnd();
                myHttpWebResponse.Close();
                streamRead.Close();
                return sResponse;
            }
            catch (Exception e)
            {
                string response = e.Message;
                return "";
            }
        }
        /// <summary>
        /// Sends bill notices in three stages, each re-reading POS_Config. SMS goes through an HTTP
        /// gateway, WhatsApp notices are queued as rows in POS_WHATSAPPSMS_LOG, and email goes out
        /// with the bill PDF. The first exception, such as a NULL flag column, skips the remaining
        /// stages and shows a message box.
        /// </summary>
        public static void SMSWHATSAPPEMAIL(string msgtyp,string Mobile,string items, string guestname, string BillNo, string Amount,string email)
        {
            try
            {
                string txtmsg = "";
                string Gateway = "";
                SqlCommand cmd = new SqlCommand();
                bool billingguest = false;
                bool billingmanagement = false;
                // Template text for this message type. With no matching row, txtmsg stays "", and
                // an empty SMS can still be sent and logged.
                cmd.CommandText = "select Msg from POS_Message_Template where Template_For=@Type";
                cmd.Parameters.Add(Prm("@Type", msgtyp));
                cmd.Connection = conn;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    txtmsg = dr["Msg"].ToString();
                }
                dr.Dispose();
                cmd.Dispose();

                cmd.CommandText = "Select ACT_SMS,ACT_SMSBillingGuest,ACT_SMSBillingManagement,SMS_PORT,msg_billingGuest,SMS_ON,SMS_Gateway from POS_Config";
                cmd.Connection = conn;
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // A NULL ACT_SMS makes Convert.ToBoolean throw, which ends the whole method in
                    // the catch.
                    if (Convert.ToBoolean(dr["ACT_SMS"]) == true)
                    {
                        // Placeholders are replaced literally and case-sensitively, for example
                        // <<Bill No>> with the bill number; any other text in the template stays
                        // as written.
                        txtmsg = txtmsg.Replace("<<Guest>>", guestname);
                        txtmsg = txtmsg.Replace("<<Amount>>", Amount);
                        txtmsg = txtmsg.Replace("<<Bill No>>", BillNo);
                        txtmsg = txtmsg.Replace("<<Items>>", items);
                        string where = dr["SMS_ON"].ToString();
                        Gateway = dr["SMS_Gateway"].ToString();
                        billingguest = Convert.ToBoolean(dr["ACT_SMSBillingGuest"]);
                        billingmanagement = Convert.ToBoolean(dr["ACT_SMSBillingManagement"]);
                        string processNo = dr["SMS_PORT"].ToString();
                        // The reader is closed before the insert below reuses cmd on conn, because
                        // no other command can run on conn while a reader is open there.
                        dr.Dispose();
                        cmd.Dispose();
                        
                        string gatewayResponse = "";
                        if (billingguest == true)
                        {
                            // The gateway is called only when SMS_ON is G; otherwise the insert
                            // below still logs the message, with an empty response.
                            if (where == "G")
                            {
                                // SMS_Gateway is a URL template: #Msg# receives the URL-encoded
                                // text and #ToMobile# the number as given.
                                Gateway = Gateway.Replace("#Msg#", HttpUtility.UrlEncode(txtmsg));
                                Gateway = Gateway.Replace("#ToMobile#",Mobile);
                                gatewayResponse = GetResponse(Gateway);
                            }
                            // Responses longer than 100 characters are cut to their first 99; a
                            // response of exactly 100 is kept whole.
                            if (gatewayResponse.Length > 100)
                                gatewayResponse = gatewayResponse.Substring(0, 99);
                            cmd.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('S',@Msg,@DT,'P',@Response,@Num)";
                            // Clear drops the @Type parameter left over from the template query
                            // before the insert adds its own parameters.
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(Prm("@Msg", txtmsg));
                            cmd.Parameters.Add(Prm("@DT", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm")));
                            cmd.Parameters.Add(Prm("@Response", gatewayResponse));
                            cmd.Parameters.Add(Prm("@Num", Mobile));
                            cmd.Connection = conn;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                dr.Dispose();
                cmd.Dispose();
                string lmsusername = "";
                string lmspassword = "";

                cmd.CommandText = "Select ACT_WHATS,ACT_SMSBillingGuest,ACT_SMSBillingManagement,WHATS_UID,WHATS_PWD,msg_billingGuest from POS_Config";
                cmd.Connection = conn;
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    if (Convert.ToBoolean(dr["ACT_WHATS"]) == true)
                    {
                        // The WhatsApp text comes from msg_billingGuest, not from the template
                        // table, so it is rebuilt from scratch here.
                        txtmsg = dr["msg_billingGuest"].ToString();
                        txtmsg = txtmsg.Replace("<<Guest>>", guestname);
                        txtmsg = txtmsg.Replace("<<Amount>>", Amount);
                        txtmsg = txtmsg.Replace("<<Bill No>>", BillNo);
                        txtmsg = txtmsg.Replace("<<Items>>", items);

                        billingguest = Convert.ToBoolean(dr["ACT_SMSBillingGuest"]);
                        billingmanagement = Convert.ToBoolean(dr["ACT_SMSBillingManagement"]);
                        lmsusername = dr["WHATS_UID"].ToString();
                        lmspassword = dr["WHATS_PWD"].ToString();
                        dr.Dispose();
                        cmd.Dispose();
                        
                        if (billingguest == true)
                        {
                            // Rows are written with Process U and an empty RESPONSE, unlike the P
                            // rows the senders write after a send; nothing is sent from this
                            // method. DT is the system business date, with no time.
                            cmd.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W',@Msg,@DT,'U','',@Num)";
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(Prm("@Msg", txtmsg));
                            cmd.Parameters.Add(Prm("@DT", objmain.Get_SYSDATE().ToString("yyyy/MM/dd")));
                            cmd.Parameters.Add(Prm("@Num", Mobile));
                            cmd.Connection = conn;
                            cmd.ExecuteNonQuery();
                        }
                        if (billingmanagement == true)
                        {
                            // One queued row per POS_Online_Mst entry with Flag B; the number is
                            // taken from its Description column.
                            SqlDataAdapter da = new SqlDataAdapter("Select * from POS_Online_Mst where Flag='B'", conn);
                            DataSet ds = new DataSet();
                            da.Fill(ds);
                            foreach (DataRow dr1 in ds.Tables[0].Rows)
                            {
                                cmd.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W',@Msg,@DT,'U','',@Num)";
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(Prm("@Msg", txtmsg));
                                cmd.Parameters.Add(Prm("@DT", objmain.Get_SYSDATE().ToString("yyyy/MM/dd")));
                                cmd.Parameters.Add(Prm("@Num", dr1["Description"].ToString()));
                                cmd.Connection = conn;
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                dr.Dispose();
                cmd.Dispose();

                cmd.CommandText = "Select ACT_Email,ACT_EmailGuest,ACT_EmailManagement,Email_Subject,Email_BillHeader from POS_Config";
                cmd.Connection = conn;
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    if (Convert.ToBoolean(dr["ACT_Email"]) == true)
                    {
                        string sub = dr["Email_Subject"].ToString();
                        string Emailtxt = dr["Email_BillHeader"].ToString();
                        billingguest = Convert.ToBoolean(dr["ACT_EmailGuest"]);

                        if (billingguest == true)
                        {
                            
                            // Uses objmain.sendEmail, not this class's sendEmail, and attaches
                            // Doc/Bill.Pdf from the startup folder. A false result shows a message
                            // box; nothing is logged.
                            bool sent = objmain.sendEmail(sub, Emailtxt,email, "", Application.StartupPath + "/Doc/Bill.Pdf");
                            if (sent == true)
                            {
                            }
                            else
                            {
                                MessageBox.Show("Fail to Send Bill","Failure");
                            }
                        }
                    }
                }
                dr.Dispose();
                cmd.Dispose();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
        /// <summary>
        /// Fits a form to a touch screen. The form is scaled as in ResizeAll and pinned to the
        /// top-left corner. Child widths and lefts scale by the primary screen width over 1024, and
        /// heights and tops by the form's new height over 768, not by the change in form size.
        /// Example: on a 1366-pixel-wide screen, a 200-wide control becomes 200 * 1366 / 1024 =
        /// 266.8, rounded to 267.
        /// </summary>
        public static void ResizeAllTouchScreen(Form frm)
        {
            int startingWidth = 1024;
            int startingHeight = 768;
            frm.Width = Convert.ToInt32(Convert.ToDouble(frm.Width) * objmain.Get_Mdi_width() / 1024);
            double rat;
            double temp = Convert.ToInt32(Convert.ToDouble(frm.Height) * objmain.Get_Mdi_Height() / 746);
            frm.Height = Convert.ToInt32(temp);
            frm.Left = 0;
            frm.Top = 0;
            foreach (Control c in frm.Controls)
            {
                if (c is Panel)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width)/ startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    foreach (Control c1 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                        c1.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                        c1.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Top = Convert.ToInt32(temp);
                        if (c1 is DataGridView)
                        {
                            DataGridView dg = (DataGridView)c1;
                            for (int i = 0; i <= dg.Columns.Count - 1; i++)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                                dg.Columns[i].Width = Convert.ToInt32(rat);
                            }
                        }
                    }
                }
                else if (c is StatusStrip)
                {
                    StatusStrip tsc = (StatusStrip)c;
                    // foreach casts every item to ToolStripStatusLabel, so a StatusStrip holding
                    // any other item type throws InvalidCastException. Each label's width and
                    // height are scaled.
                    foreach (ToolStripStatusLabel tsslc in tsc.Items)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(tsslc.Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                        tsslc.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(tsslc.Margin.Left) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                        temp = Convert.ToInt32(Convert.ToDouble(tsslc.Height) * Convert.ToDouble(frm.Height) / startingHeight);                        
                        tsslc.Height = Convert.ToInt32(temp);
                    }
                }
                else if (c is TabControl)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    foreach (Control c2 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                        c2.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                        c2.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c2.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c2.Top = Convert.ToInt32(temp);
                        // Only pages are entered here; unlike ResizeAll, tab controls nested
                        // inside a tab control are not descended.
                        if (c2 is TabPage)
                        {
                            foreach (Control c3 in c2.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c3.Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                                c3.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c3.Left) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                                c3.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c3.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c3.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c3.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c3.Top = Convert.ToInt32(temp);
                                if (c3 is DataGridView)
                                {
                                    DataGridView dg = (DataGridView)c3;
                                    for (int i = 0; i <= dg.Columns.Count - 1; i++)
                                    {
                                        rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                                        dg.Columns[i].Width = Convert.ToInt32(rat);
                                    }
                                }
                            }
                        }                      
                    }
                }
                else if (c is GroupBox)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    // A GroupBox's direct children are scaled, and grids among them get their
                    // column widths scaled; deeper levels are left as designed.
                    foreach (Control c2 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                        c2.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                        c2.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c2.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c2.Top = Convert.ToInt32(temp);
                        if (c2 is DataGridView)
                        {
                            DataGridView dg = (DataGridView)c2;
                            for (int i = 0; i <= dg.Columns.Count - 1; i++)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                                dg.Columns[i].Width = Convert.ToInt32(rat);
                            }
                        }
                    }
                }
                else
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);

                }
                if (c is DataGridView)
                {
                    DataGridView dg = (DataGridView)c;
                    for (int i = 0; i <= dg.Columns.Count - 1; i++)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Width) / startingWidth);
                        dg.Columns[i].Width = Convert.ToInt32(rat);
                    }
                }
            }
        }
        /// <summary>
        /// Scales the controls on a TabPage by its parent's size over a 1024 by 768 design. frm
        /// must be attached to a parent, whose Width and Height set the ratios. Top-level controls
        /// get all four bounds scaled; children of a panel get only width and left.
        /// </summary>
        public static void ResizeAlltab(TabPage frm)
        {
            int startingWidth = 1024;
            int startingHeight = 768;
            double rat;
            double temp = Convert.ToInt32(Convert.ToDouble(frm.Parent.Height) * objmain.Get_Mdi_Height() / 746);
            if (frm != null)
            {
                foreach (Control c in frm.Controls)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    // Example: in a 1280 by 900 parent, a control 100 high at Top 50 becomes 117
                    // high at Top 59, since 100 * 900 / 768 = 117.2 and 50 * 900 / 768 = 58.6.
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Parent.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Parent.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    if (c is DataGridView)
                    {
                        DataGridView dg = (DataGridView)c;
                        for (int i = 0; i <= dg.Columns.Count - 1; i++)
                        {
                            rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            dg.Columns[i].Width = Convert.ToInt32(rat);
                        }
                    }
                    if (c is Panel)
                    {
                        // Only the horizontal bounds of a panel's children are scaled; their
                        // height and top stay as designed.
                        foreach (Control c1 in c.Controls)
                        {
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Width = Convert.ToInt32(rat);
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Left = Convert.ToInt32(rat);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Same scaling as ResizeAlltab, applied to a panel's controls using the panel's parent
        /// size. In addition, a TabControl's pages get width and left scaled, and each page's
        /// controls get all four bounds scaled.
        /// </summary>
        public static void ResizeAllPanel(Panel frm)
        {
            int startingWidth = 1024;
            int startingHeight = 768;
            double rat;
            double temp = Convert.ToInt32(Convert.ToDouble(frm.Parent.Height) * objmain.Get_Mdi_Height() / 746);
            if (frm != null)
            {
                foreach (Control c in frm.Controls)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Parent.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Parent.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    if (c is DataGridView)
                    {
                        DataGridView dg = (DataGridView)c;
                        for (int i = 0; i <= dg.Columns.Count - 1; i++)
                        {
                            rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            dg.Columns[i].Width = Convert.ToInt32(rat);
                        }
                    }
                    if (c is Panel)
                    {
                        foreach (Control c1 in c.Controls)
                        {
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Width = Convert.ToInt32(rat);
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Left = Convert.ToInt32(rat);
                        }
                    }
                    else if (c is TabControl)
                    {
                        foreach (Control c1 in c.Controls)
                        {
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Width = Convert.ToInt32(rat);
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Left = Convert.ToInt32(rat);
                            foreach (Control c2 in c1.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                                c2.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                                c2.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Parent.Height) / startingHeight);
                                c2.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Parent.Height) / startingHeight);
                                c2.Top = Convert.ToInt32(temp);
                            }
                        }                       
                    }

                }
            }
        }
        /// <summary>
        /// Same as ResizeAllPanel for a GroupBox, plus a font change for every direct child.
        /// </summary>
        public static void ResizeAllGroup(GroupBox frm)
        {
            int startingWidth = 1024;
            int startingHeight = 768;
            double rat;
            double temp = Convert.ToInt32(Convert.ToDouble(frm.Parent.Height) * objmain.Get_Mdi_Height() / 746);
            if (frm != null)
            {
                foreach (Control c in frm.Controls)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Parent.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Parent.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    // The font factor multiplies the two ratios after each has been rounded to a
                    // whole number. In a 1280 by 900 parent both round to 1 and sizes stay the
                    // same; a 2048 by 1024 parent gives 2 and 1, doubling them. A parent narrower
                    // than 512 or lower than 384 rounds a ratio to 0, and the Font constructor
                    // rejects size 0 with ArgumentException.
                    c.Font = new Font(c.Font.Name, c.Font.SizeInPoints * Convert.ToInt32(Convert.ToDouble(frm.Parent.Width) / startingWidth) * Convert.ToInt32(Convert.ToDouble(frm.Parent.Height) / startingHeight));
                    if (c is DataGridView)
                    {
                        DataGridView dg = (DataGridView)c;
                        for (int i = 0; i <= dg.Columns.Count - 1; i++)
                        {
                            rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            dg.Columns[i].Width = Convert.ToInt32(rat);
                        }
                    }
                    if (c is Panel)
                    {
                        foreach (Control c1 in c.Controls)
                        {
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Width = Convert.ToInt32(rat);
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Left = Convert.ToInt32(rat);
                        }
                    }
                    else if (c is TabPage)
                    {
                        foreach (Control c1 in c.Controls)
                        {
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Width = Convert.ToInt32(rat);
                            rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Parent.Width) / startingWidth);
                            c1.Left = Convert.ToInt32(rat);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// ResizeAll variant for MDI child forms: the form is scaled the same way but not moved.
        /// Its children scale by the new form size over a fixed 1028 by 671 design, not over the
        /// form's old size. Example: a form now 1000 wide turns a 200-wide child into 200 * 1000 /
        /// 1028 = 194.6, rounded to 195.
        /// </summary>
        public static void ResizeAllMdi(Form frm)
        {
            int startingWidth = 1028;
            int startingHeight = 671;
            frm.Width = Convert.ToInt32(Convert.ToDouble(frm.Width) * objmain.Get_Mdi_width() / 1024);
            double rat;
            double temp = Convert.ToInt32(Convert.ToDouble(frm.Height) * objmain.Get_Mdi_Height() / 746);
            frm.Height = Convert.ToInt32(temp);
            foreach (Control c in frm.Controls)
            {
                if (c is Panel)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    foreach (Control c1 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Top = Convert.ToInt32(temp);
                        if (c1 is DataGridView)
                        {
                            DataGridView dg = (DataGridView)c1;
                            for (int i = 0; i <= dg.Columns.Count - 1; i++)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                dg.Columns[i].Width = Convert.ToInt32(rat);
                            }
                        }
                        // Panels inside a top-level panel or group box have their own children
                        // scaled one level deeper.
                        if (c1 is Panel)
                        {
                            foreach (Control c2 in c1.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Top = Convert.ToInt32(temp);
                            }
                        }
                    }
                }
                else if (c is GroupBox)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    foreach (Control c1 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Top = Convert.ToInt32(temp);
                        if (c1 is DataGridView)
                        {
                            DataGridView dg = (DataGridView)c1;
                            for (int i = 0; i <= dg.Columns.Count - 1; i++)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                dg.Columns[i].Width = Convert.ToInt32(rat);
                            }
                        }
                        if (c1 is Panel)
                        {
                            foreach (Control c2 in c1.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Top = Convert.ToInt32(temp);
                            }
                        }
                    }
                }
                else if (c is TabControl)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    foreach (Control c1 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Top = Convert.ToInt32(temp);
                        // Pages of a TabControl are entered; inside them, the children of panels
                        // and the columns of grids are scaled as well.
                        if (c1 is TabPage)
                        {
                            foreach (Control c2 in c1.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Top = Convert.ToInt32(temp);

                                if (c2 is DataGridView)
                                {
                                    DataGridView dg = (DataGridView)c2;
                                    for (int i = 0; i <= dg.Columns.Count - 1; i++)
                                    {
                                        rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                        dg.Columns[i].Width = Convert.ToInt32(rat);
                                    }
                                }
                                if (c2 is Panel)
                                {
                                    foreach (Control c3 in c2.Controls)
                                    {
                                        rat = Convert.ToInt32(Convert.ToDouble(c3.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                        c3.Width = Convert.ToInt32(rat);
                                        rat = Convert.ToInt32(Convert.ToDouble(c3.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                        c3.Left = Convert.ToInt32(rat);
                                        temp = Convert.ToInt32(Convert.ToDouble(c3.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                        c3.Height = Convert.ToInt32(temp);
                                        temp = Convert.ToInt32(Convert.ToDouble(c3.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                        c3.Top = Convert.ToInt32(temp);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                }
                if (c is DataGridView)
                {
                    DataGridView dg = (DataGridView)c;
                    for (int i = 0; i <= dg.Columns.Count - 1; i++)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        dg.Columns[i].Width = Convert.ToInt32(rat);
                    }
                }

            }
        }
        /// <summary>
        /// Same traversal as ResizeAllMdi, but with a 1024 by 580 design size for the children, so
        /// vertical positions scale by the new height over 580.
        /// </summary>
        public static void ResizeAllMdipos(Form frm)
        {
            int startingWidth = 1024;
            int startingHeight = 580;
            frm.Width = Convert.ToInt32(Convert.ToDouble(frm.Width) * objmain.Get_Mdi_width() / 1024);
            double rat;
            double temp = Convert.ToInt32(Convert.ToDouble(frm.Height) * objmain.Get_Mdi_Height() / 746);
            frm.Height = Convert.ToInt32(temp);
            foreach (Control c in frm.Controls)
            {
                if (c is Panel)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    foreach (Control c1 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Top = Convert.ToInt32(temp);
                        if (c1 is DataGridView)
                        {
                            DataGridView dg = (DataGridView)c1;
                            for (int i = 0; i <= dg.Columns.Count - 1; i++)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                dg.Columns[i].Width = Convert.ToInt32(rat);
                            }
                        }
                        if (c1 is Panel)
                        {
                            foreach (Control c2 in c1.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Top = Convert.ToInt32(temp);
                            }
                        }
                    }
                }
                else if (c is GroupBox)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    foreach (Control c1 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Top = Convert.ToInt32(temp);
                        if (c1 is DataGridView)
                        {
                            DataGridView dg = (DataGridView)c1;
                            for (int i = 0; i <= dg.Columns.Count - 1; i++)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                dg.Columns[i].Width = Convert.ToInt32(rat);
                            }
                        }
                        if (c1 is Panel)
                        {
                            foreach (Control c2 in c1.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Top = Convert.ToInt32(temp);
                            }
                        }
                    }
                }
                else if (c is TabControl)
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                    foreach (Control c1 in c.Controls)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Width = Convert.ToInt32(rat);
                        rat = Convert.ToInt32(Convert.ToDouble(c1.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                        c1.Left = Convert.ToInt32(rat);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Height = Convert.ToInt32(temp);
                        temp = Convert.ToInt32(Convert.ToDouble(c1.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                        c1.Top = Convert.ToInt32(temp);
                        if (c1 is TabPage)
                        {
                            foreach (Control c2 in c1.Controls)
                            {
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Width = Convert.ToInt32(rat);
                                rat = Convert.ToInt32(Convert.ToDouble(c2.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                c2.Left = Convert.ToInt32(rat);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Height = Convert.ToInt32(temp);
                                temp = Convert.ToInt32(Convert.ToDouble(c2.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                c2.Top = Convert.ToInt32(temp);

                                if (c2 is DataGridView)
                                {
                                    DataGridView dg = (DataGridView)c2;
                                    for (int i = 0; i <= dg.Columns.Count - 1; i++)
                                    {
                                        rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                        dg.Columns[i].Width = Convert.ToInt32(rat);
                                    }
                                }
                                if (c2 is Panel)
                                {
                                    foreach (Control c3 in c2.Controls)
                                    {
                                        rat = Convert.ToInt32(Convert.ToDouble(c3.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                                        c3.Width = Convert.ToInt32(rat);
                                        rat = Convert.ToInt32(Convert.ToDouble(c3.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                                        c3.Left = Convert.ToInt32(rat);
                                        temp = Convert.ToInt32(Convert.ToDouble(c3.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                                        c3.Height = Convert.ToInt32(temp);
                                        temp = Convert.ToInt32(Convert.ToDouble(c3.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                                        c3.Top = Convert.ToInt32(temp);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    rat = Convert.ToInt32(Convert.ToDouble(c.Width) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Width = Convert.ToInt32(rat);
                    rat = Convert.ToInt32(Convert.ToDouble(c.Left) * Convert.ToDouble(frm.Width) / startingWidth);
                    c.Left = Convert.ToInt32(rat);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Height) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Height = Convert.ToInt32(temp);
                    temp = Convert.ToInt32(Convert.ToDouble(c.Top) * Convert.ToDouble(frm.Height) / startingHeight);
                    c.Top = Convert.ToInt32(temp);
                }
                if (c is DataGridView)
                {
                    DataGridView dg = (DataGridView)c;
                    for (int i = 0; i <= dg.Columns.Count - 1; i++)
                    {
                        rat = Convert.ToInt32(Convert.ToDouble(dg.Columns[i].Width) * Convert.ToDouble(frm.Width) / startingWidth);
                        dg.Columns[i].Width = Convert.ToInt32(rat);
                    }
                }

            }
        }
        /// <summary>
        /// Draws at x posleft, y postop. Drawing through CreateGraphics is wiped by the panel's next
        /// repaint.
        /// </summary>
        public static void drawrectanglePanel(Panel pnl, int postop, int posleft, int width, int height)
        {
            Graphics g = pnl.CreateGraphics();

            // Red pen two pixels wide. The stroke is centered on the outline, so it extends about
            // a pixel on each side of the given bounds.
            Pen SelectPen = new Pen(Color.Red, 2);

            g.DrawRectangle(SelectPen, posleft, postop, width, height);
        }

        /// <summary>
        /// Writes one audit row with the workstation IP, the wall-clock time to the second and
        /// objmain's current user, plus the caller's fields. A failed insert shows a message box
        /// and is not thrown, so the caller's operation goes on without its log entry.
        /// </summary>
        public static void InsertTransactionLog(string Trn, string remark, string reason, string refno, string mod, string transtype)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "Insert into POS_Transaction_log(IPADD,DT,UID,TRN,Remark,Reason,Ref_No,MODI,Trans_Type) values(@IP,@DT,@UID,@Trn,@Remark,@Reason,@RefNo,@Mod,@Type)";
                cmd.Parameters.Add(Prm("@IP", objmain.Get_IPADD()));
                cmd.Parameters.Add(Prm("@DT", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                cmd.Parameters.Add(Prm("@UID", objmain.GetUID()));
                cmd.Parameters.Add(Prm("@Trn", Trn));
                cmd.Parameters.Add(Prm("@Remark", remark));
                cmd.Parameters.Add(Prm("@Reason", reason));
                cmd.Parameters.Add(Prm("@RefNo", refno));
                cmd.Parameters.Add(Prm("@Mod", mod));
                cmd.Parameters.Add(Prm("@Type", transtype));
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// Description for a UOM ID. The last matching row wins, no match gives "", and a failed
        /// query throws NullReferenceException at ds.Tables.
        /// </summary>
        public static string finduomdesc(string uomcode)
        {
            string name = "";
            DataSet ds = GetDataset("select UOM_DESC from POS_UOM_MST where ID=@ID ", "tbl", Prm("@ID", uomcode));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                name = dr["UOM_DESC"].ToString();
            }
            return name;
        }
        /// <summary>
        /// Reverse lookup of finduomdesc: the UOM ID for a description, returned as text.
        /// </summary>
        public static string finduomID(string uomcode)
        {
            string name = "";
            DataSet ds = GetDataset("select ID from POS_UOM_MST where UOM_DESC=@Desc ", "tbl", Prm("@Desc", uomcode));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                name = dr["ID"].ToString();
            }
            return name;
        }

        /// <summary>
        /// Records an error with the workstation IP and the wall-clock time. The Remark column
        /// receives remark with Application.ProductVersion appended directly in SQL, with no
        /// separator between them. If this insert also fails, the failure is only shown in a
        /// message box.
        /// </summary>
        public static void InsertErrorLog(string remark, string error)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "Insert into POS_Error_Detail(IPADD,DT,Remark,Error) values(@IP,@DT,@Remark+@Version,@Error)";
                cmd.Parameters.Add(Prm("@IP", objmain.Get_IPADD()));
                cmd.Parameters.Add(Prm("@DT", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                cmd.Parameters.Add(Prm("@Remark", remark));
                cmd.Parameters.Add(Prm("@Version", Application.ProductVersion));
                cmd.Parameters.Add(Prm("@Error", error));
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
        /// <summary>
        /// Sends mail through the SMTP server, sender address, port and password in the first
        /// POS_Config row. It uses SSL, a 10-second timeout and an HTML body in UTF-8. Returns
        /// false on any failure without saying why.
        /// </summary>
        public static bool sendEmail(string subject, string mailtext, string tomail, string ccmail, string attpath)
        {
            try
            {
                string smtpServer = "", fromMail = "", port = "", password = "";
                SqlCommand objCmd1 = new SqlCommand();
                objCmd1.CommandText = "Select * from POS_Config";
                objCmd1.Connection = conn;
                SqlDataReader dr = objCmd1.ExecuteReader();
                if (dr.Read())
                {
                    smtpServer = dr["Smtp_Server"].ToString();
                    fromMail = dr["Email"].ToString();
                    port = dr["port"].ToString();
                    password = dr["password"].ToString();
                }
                dr.Dispose();
                objCmd1.Dispose();

                SmtpClient SC = new SmtpClient();
                // With no config row or an empty port, Convert.ToInt32("") throws FormatException
                // and the method returns false before any mail is built.
                SC.Port = Convert.ToInt32(port);
                SC.Host = smtpServer;
                SC.EnableSsl = true;
                // The timeout is in milliseconds: 10000 allows ten seconds for the whole send.
                SC.Timeout = 10000;
                SC.DeliveryMethod = SmtpDeliveryMethod.Network;
                SC.UseDefaultCredentials = false;
                SC.Credentials = new NetworkCredential(fromMail, password); //fromMail-from mail pwd-password

                // tomail may list several addresses separated by commas (the day end's recipients).
                MailMessage MM = new MailMessage(fromMail, tomail);


                // MailAddress takes a single address, so ccmail cannot hold a list the way tomail
                // can. A null ccmail passes this test and makes the constructor throw, which
                // returns false.
                if (ccmail != "")
                    MM.CC.Add(new MailAddress(ccmail));
                if (attpath != "")
                {
                    // Several files are joined with '#' (the day end's reports).
                    foreach (string file in attpath.Split('#'))
                        MM.Attachments.Add(new System.Net.Mail.Attachment(file)); //Attachment For Mail
                }

                MM.BodyEncoding = System.Text.Encoding.UTF8;
                // A delivery status notification is requested only when delivery fails.
                MM.DeliveryNotificationOptions = System.Net.Mail.DeliveryNotificationOptions.OnFailure;
                MM.Subject = subject;
                MM.Body = mailtext;
                MM.IsBodyHtml = true;
                SC.Send(MM);
                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// Reads the database server's date and time through the output parameter of the
        /// GetServerDate stored procedure. conn must be open. A NULL output makes
        /// Convert.ToDateTime throw InvalidCastException.
        /// </summary>
        public static DateTime GetServerDate()
        {
            SqlCommand cmd = new SqlCommand("GetServerDate", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter spm = new SqlParameter("@ServerDate", SqlDbType.DateTime);
            spm.Size = 10;
            spm.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(spm);
            cmd.ExecuteNonQuery();
            return Convert.ToDateTime(spm.Value);
        }

        /// <summary>
        /// Integer form of finduomID: the ID of the last row with this description, 0 when there is
        /// none. A non-numeric ID makes Convert.ToInt32 throw.
        /// </summary>
        public static int GetUomCode(string uomdesc)
        {
            int uomno = 0;
            DataSet ds = GetDataset("select ID from POS_UOM_MST where UOM_Desc=@Desc", "tbl", Prm("@Desc", uomdesc));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                uomno = Convert.ToInt32(dr[0]);
            }
            return uomno;
        }

        /// <summary>
        /// Issue rate for an inventory item, chosen by the global IssuePrice. C and F take the
        /// master Cost of the last matching item row. L takes the Rate of the newest MR or PU row
        /// by AUTO_ID, in any store and on any date. A takes the weighted average below. Any other
        /// IssuePrice gives 0.
        /// </summary>
        public static double getinvitemrate(string itemcode, DateTime dt, string store)
        {
            double btrate = 0;
            if (IssuePrice == "C" || IssuePrice == "F")
            {
                DataSet ds = GetDataset("Select * from POS_INV_Item_Mst where ID=@ID", "tbl", Prm("@ID", itemcode));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    btrate = Convert.ToDouble(dr["Cost"]);
                }
            }
            else if (IssuePrice == "L")
            {
                DataSet ds = GetDataset("select top 1 * from POS_INV_ITEM_TRN where code=@Code and TRN_TYPE in('MR','PU') order by AUTO_ID desc", "tbl", Prm("@Code", itemcode));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    btrate = Convert.ToDouble(dr["Rate"]);
                }
            }
            else if (IssuePrice == "A")
            {
                // Weighted average up to dt: opening quantity and value plus MR and PU receipts in
                // the store, value divided by quantity. Example: opening stock of 10 at 40 (400)
                // and receipts of 20 worth 1000 give 1400 / 30 = 46.67. These receipt types differ
                // from the GR and SP used by getaverageprice.
                double opbal = 0;
                double opamt = 0;
                DataSet ds = GetDataset("select * from POS_INV_ITEM_QOH where code=@Code and S_Code=@Store", "tbl", Prm("@Code", itemcode), Prm("@Store", store));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["OP_BAL"].ToString() != "")
                        opbal = Convert.ToDouble(dr["OP_Bal"]);
                    if (dr["OP_BAL"].ToString() != "" && dr["OP_Rate"].ToString() != "")
                        opamt = opamt + Convert.ToDouble(dr["OP_BAL"]) * Convert.ToDouble(dr["OP_Rate"]);
                }
                DataSet ds1 = GetDataset("select sum(qty) as qty,sum(qty*rate-qty*rate*Disc/100) as amt from POS_INV_Item_Trn where Code=@Code and S_Code=@Store and Dt<=@Dt and TRN_TYPE in('MR','PU')", "trn", Prm("@Code", itemcode), Prm("@Store", store), Prm("@Dt", dt.ToString("yyyy/MM/dd")));
                foreach (DataRow dr in ds1.Tables[0].Rows)
                {
                    if (dr["qty"].ToString() != "")
                        opbal = opbal + Convert.ToDouble(dr["qty"]);
                    if (dr["amt"].ToString() != "")
                        opamt = opamt + Convert.ToDouble(dr["amt"]);
                }
                // With no stock recorded the divisor is 0 and the rate stays 0.
                if (opbal != 0)
                    btrate = (opamt) / (opbal);
            }
            return btrate;
        }
        /// <summary>
        /// Same rules, with the pricing type passed in. C, L and A are handled; F and any other
        /// value give 0. Empty Cost or Rate values are skipped instead of throwing.
        /// </summary>
        public static double getinvitemrate(string itemcode, DateTime dt, string store, string PriceType)
        {
            
            double btrate = 0;
            if (PriceType == "C")
            {
                DataSet ds = GetDataset("Select * from POS_INV_Item_Mst where ID=@ID", "tbl", Prm("@ID", itemcode));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["Cost"].ToString() != "")
                        btrate = Convert.ToDouble(dr["Cost"]);
                }
            }
            else if (PriceType == "L")
            {
                DataSet ds = GetDataset("select top 1 * from POS_INV_ITEM_TRN where code=@Code and TRN_TYPE in('MR','PU') order by AUTO_ID desc", "tbl", Prm("@Code", itemcode));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["Rate"].ToString() != "")
                        btrate = Convert.ToDouble(dr["Rate"]);
                }
            }
            else if (PriceType == "A")
            {
                double opbal = 0;
                double opamt = 0;
                DataSet ds = GetDataset("select * from POS_INV_ITEM_QOH where code=@Code and S_Code=@Store", "tbl", Prm("@Code", itemcode), Prm("@Store", store));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["OP_BAL"].ToString() != "")
                        opbal = Convert.ToDouble(dr["OP_Bal"]);
                    if (dr["OP_BAL"].ToString() != "" && dr["OP_Rate"].ToString() != "")
                        opamt = opamt + Convert.ToDouble(dr["OP_BAL"]) * Convert.ToDouble(dr["OP_Rate"]);
                }
                DataSet ds1 = GetDataset("select sum(qty) as qty,sum(qty*rate-qty*rate*Disc/100) as amt from POS_INV_Item_Trn where Code=@Code and S_Code=@Store and Dt<=@Dt and TRN_TYPE in('MR','PU')", "trn", Prm("@Code", itemcode), Prm("@Store", store), Prm("@Dt", dt.ToString("yyyy/MM/dd")));
                foreach (DataRow dr in ds1.Tables[0].Rows)
                {
                    if (dr["qty"].ToString() != "")
                        opbal = opbal + Convert.ToDouble(dr["qty"]);
                    if (dr["amt"].ToString() != "")
                        opamt = opamt + Convert.ToDouble(dr["amt"]);
                }
                if (opbal != 0)
                    btrate = (opamt) / (opbal);
            }
            return btrate;
        }
        /// <summary>
        /// Quantity on hand for an item in a store through dt, rounded to three decimals. It starts
        /// from the QOH row's OP_BAL, matched on ID. It adds receipt types SP, MI, RE, TR, HR and
        /// GR, and subtracts issue types IE, MD, CO, SW, ST, SA, PR, HI and HT. Example: 5 + 12.5 -
        /// 3.25 = 14.25. Errors show a message box and return 0.
        /// </summary>
        public static double findQOH(string itemcode,string store,DateTime dt)
        {
            try
            {
                double op = 0;
                double rec = 0;
                double recval = 0;
                double isu = 0;
                double isuval = 0;
                double qoh = 0;
                DataSet ds = GetDataset("Select OP_BAL from POS_inv_item_Qoh where ID=@ID and S_Code=@Store", "tbl", Prm("@ID", itemcode), Prm("@Store", store));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["OP_BAL"].ToString() != "")
                        op = Convert.ToDouble(dr["OP_BAL"]);
                }
                DataSet ds1 = GetDataset("Select sum(qty),sum(qty*rate) from POS_INV_ITEM_TRN where s_code=@Store  and code=@Code and DT<=@Dt and TRN_TYPE in('SP','MI','RE','TR','HR','GR')", "tbl", Prm("@Store", store), Prm("@Code", itemcode), Prm("@Dt", dt.ToString("yyyy/MM/dd")));
                foreach (DataRow dr in ds1.Tables[0].Rows)
                {
                    // SUM over no rows gives NULL, which prints as "", so an item with no such
                    // transactions keeps 0.
                    if (dr[0].ToString() != "")
                    {
                        rec = Convert.ToDouble(dr[0]);
                        recval = Convert.ToDouble(dr[1]);
                    }
                }
                DataSet ds2 = GetDataset("select sum(qty),sum(qty*rate) from POS_INV_ITEM_TRN where s_code=@Store  and code=@Code  and DT<=@Dt and TRN_TYPE in('IE','MD','CO','SW','ST','SA','PR','HI','HT')", "tbl", Prm("@Store", store), Prm("@Code", itemcode), Prm("@Dt", dt.ToString("yyyy/MM/dd")));
                foreach (DataRow dr in ds2.Tables[0].Rows)
                {
                    if (dr[0].ToString() != "")
                    {
                        isu = Convert.ToDouble(dr[0]);
                        isuval = Convert.ToDouble(dr[1]);
                    }
                }
                qoh = op + rec - isu;

                // Rounded through text with the current culture in both directions; for example,
                // 2.0004 becomes 2.
                return Convert.ToDouble(qoh.ToString("0.000"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return 0;
            }
        }

        /// <summary>
        /// Like findQOH, but counts only transactions dated before dt, which gives the stock at the
        /// start of that day, and does not round.
        /// </summary>
        public static double findQOHReport(string itemcode, string store, DateTime dt)
        {
            try
            {
                double op = 0;
                double rec = 0;
                double recval = 0;
                double isu = 0;
                double isuval = 0;
                double qoh = 0;
                DataSet ds = GetDataset("Select OP_BAL from POS_inv_item_Qoh where ID=@ID and S_Code=@Store", "tbl", Prm("@ID", itemcode), Prm("@Store", store));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["OP_BAL"].ToString() != "")
                        op = Convert.ToDouble(dr["OP_BAL"]);
                }
                DataSet ds1 = GetDataset("Select sum(qty),sum(qty*rate) from POS_INV_ITEM_TRN where s_code=@Store  and code=@Code and DT<@Dt and TRN_TYPE in('SP','MI','RE','TR','HR','GR')", "tbl", Prm("@Store", store), Prm("@Code", itemcode), Prm("@Dt", dt.ToString("yyyy/MM/dd")));
                foreach (DataRow dr in ds1.Tables[0].Rows)
                {
                    if (dr[0].ToString() != "")
                    {
                        rec = Convert.ToDouble(dr[0]);
                        recval = Convert.ToDouble(dr[1]);
                    }
                }
                DataSet ds2 = GetDataset("select sum(qty),sum(qty*rate) from POS_INV_ITEM_TRN where s_code=@Store  and code=@Code  and DT<@Dt and TRN_TYPE in('IE','MD','CO','SW','ST','SA','PR','HI','HT')", "tbl", Prm("@Store", store), Prm("@Code", itemcode), Prm("@Dt", dt.ToString("yyyy/MM/dd")));
                foreach (DataRow dr in ds2.Tables[0].Rows)
                {
                    if (dr[0].ToString() != "")
                    {
                        isu = Convert.ToDouble(dr[0]);
                        isuval = Convert.ToDouble(dr[1]);
                    }
                }
                qoh = op + rec - isu;
                return qoh;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return 0;
            }
        }
        /// <summary>
        /// Quantity on hand with no date limit, read inside the caller's transaction. Every command
        /// on a connection with a pending local transaction must carry that transaction, which is
        /// why each adapter's SelectCommand is given trn. The issue list has TE and SR where
        /// findQOH has ST and PR, so the two can differ for the same item.
        /// </summary>
        public static double findQOHTrn(string itemcode, string store, SqlTransaction trn)
        {
            try
            {
                double QOH = 0;
                SqlCommand cmdReport = new SqlCommand();
                DataSet ds = new DataSet();
                double rec = 0;
                double recval = 0;
                double isu = 0;
                double isuval = 0;
                double op = 0;
                DataSet dsop = new DataSet();
                SqlDataAdapter daop = new SqlDataAdapter("select * from POS_INV_ITEM_QOH where S_code=@Store and ID=@ID", conn);
                daop.SelectCommand.Parameters.Add(Prm("@Store", store));
                daop.SelectCommand.Parameters.Add(Prm("@ID", itemcode));
                daop.SelectCommand.Transaction = trn;
                daop.Fill(dsop);
                foreach(DataRow dr in dsop.Tables[0].Rows)
                {
                    if (dr["Op_bal"].ToString() != "")
                        op = Convert.ToDouble(dr["Op_bal"]);
                }

                SqlDataAdapter da = new SqlDataAdapter("Select sum(qty),sum(qty*rate) from POS_INV_ITEM_TRN where s_code=@Store  and code=@Code  and TRN_TYPE in('GR','MI','RE','TR','HR','SP')", conn);
                da.SelectCommand.Parameters.Add(Prm("@Store", store));
                da.SelectCommand.Parameters.Add(Prm("@Code", itemcode));
                da.SelectCommand.Transaction = trn;
                da.Fill(ds);
                foreach (DataRow dr1 in ds.Tables[0].Rows)
                {
                    if (dr1[0].ToString() != "")
                    {
                        rec = Convert.ToDouble(dr1[0]);
                        recval = Convert.ToDouble(dr1[1]);
                    }
                }
                ds.Clear();

                DataSet ds1 = new DataSet();
                SqlDataAdapter da1 = new SqlDataAdapter("select sum(qty),sum(qty*rate) from POS_INV_ITEM_TRN where s_code=@Store  and code=@Code   and TRN_TYPE in('IE','MD','CO','SW','TE','SA','SR','HI','HT')", conn);
                da1.SelectCommand.Parameters.Add(Prm("@Store", store));
                da1.SelectCommand.Parameters.Add(Prm("@Code", itemcode));
                da1.SelectCommand.Transaction = trn;
                da1.Fill(ds1);
                foreach (DataRow dr in ds1.Tables[0].Rows)
                {
                    if (dr[0].ToString() != "")
                    {
                        isu = Convert.ToDouble(dr[0]);
                        isuval = Convert.ToDouble(dr[1]);
                    }
                }
                ds1.Clear();

                // Opening balance plus receipts minus issues, returned unrounded.
                op = op+ rec - isu;
                return op;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return 0;
            }

        }
        /// <summary>
        /// Returns the quantity on hand through dt. dblvalue receives receipts value minus issues
        /// value, at undiscounted qty * rate; the opening value is not included. Its issue list
        /// (IE, PD, CO, WE, TE, SA, PR, HI, HT) differs again from findQOH's. Example: receipts of
        /// 20 worth 900 and issues of 5 worth 200 give dblvalue 700.
        /// </summary>
        public static double findQOHAsOnDate(string itemcode, string store, DateTime dt, out double dblvalue)
        {
            try
            {
                double QOH = 0;
                SqlCommand cmdReport = new SqlCommand();
                DataSet ds = new DataSet();
                double rec = 0;
                double recval = 0;
                double isu = 0;
                double isuval = 0;
                double op = 0;
                DataSet dsop = GetDataset("select * from POS_INV_ITEM_QOH where S_code=@Store and ID=@ID", "tbl", Prm("@Store", store), Prm("@ID", itemcode));
                foreach (DataRow dr in dsop.Tables[0].Rows)
                {
                    if (dr["Op_bal"].ToString() != "")
                        op = Convert.ToDouble(dr["Op_bal"]);
                }

                SqlDataAdapter da = new SqlDataAdapter("Select sum(qty),sum(qty*rate) from POS_INV_ITEM_TRN where s_code=@Store  and code=@Code and dt<=@Dt and TRN_TYPE in('GR','MI','RE','TR','HR','SP')", conn);
                da.SelectCommand.Parameters.Add(Prm("@Store", store));
                da.SelectCommand.Parameters.Add(Prm("@Code", itemcode));
                da.SelectCommand.Parameters.Add(Prm("@Dt", dt.ToString("yyyy/MM/dd")));
                da.Fill(ds);
                foreach (DataRow dr1 in ds.Tables[0].Rows)
                {
                    if (dr1[0].ToString() != "")
                    {
                        rec = Convert.ToDouble(dr1[0]);
                        recval = Convert.ToDouble(dr1[1]);
                    }
                }
                ds.Clear();

                DataSet ds1 = new DataSet();
                SqlDataAdapter da1 = new SqlDataAdapter("select sum(qty),sum(qty*rate) from POS_INV_ITEM_TRN where s_code=@Store  and code=@Code and dt<=@Dt  and TRN_TYPE in('IE','PD','CO','WE','TE','SA','PR','HI','HT')", conn);
                da1.SelectCommand.Parameters.Add(Prm("@Store", store));
                da1.SelectCommand.Parameters.Add(Prm("@Code", itemcode));
                da1.SelectCommand.Parameters.Add(Prm("@Dt", dt.ToString("yyyy/MM/dd")));
                da1.Fill(ds1);
                foreach (DataRow dr in ds1.Tables[0].Rows)
                {
                    if (dr[0].ToString() != "")
                    {
                        isu = Convert.ToDouble(dr[0]);
                        isuval = Convert.ToDouble(dr[1]);
                    }
                }
                ds1.Clear();

                dblvalue = (recval - isuval);

                op = (op + rec) - isu ;
                return op;
            }
            catch (Exception ex)
            {
                // An out parameter must be assigned on every path, so the catch sets it before
                // returning 0.
                dblvalue = 0;
                MessageBox.Show(ex.Message.ToString(), "Error");
                return 0;
            }

        }
        /// <summary>
        /// Name and main unit of an inventory item; with no match it returns "" and uom 1. A NULL
        /// Main_Unit makes Convert.ToInt32 throw, and the exception is not caught here.
        /// </summary>
        public static string FindInventoryItemName(string stritemcode, out int uom)
        {
            string stritemname = "";
            uom = 1;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "select Name,Main_Unit from POS_INV_ITEM_MST where ID=@ID";
            cmd.Parameters.Add(Prm("@ID", stritemcode));
            cmd.Connection = conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                stritemname = dr["Name"].ToString();
                uom = Convert.ToInt32(dr["Main_Unit"]);
            }
            dr.Dispose();
            cmd.Dispose();
            return stritemname;
        }

        /// <summary>
        /// Tax amount for one tax line of a structure. TaxOn Val charges factor percent of the item
        /// amount, and Disc charges factor percent of the amount after discount. Anything else
        /// charges factor percent of the tax computed recursively for the line named in taxNo, a
        /// tax on a tax. With several matching rows, the last row's result is returned. The chain
        /// of taxNo references has to end at a Val or Disc row; a cycle recurses until the stack
        /// overflows.
        /// </summary>
        private double dblRecTaxSecondStep(string strTaxNo, string strTaxStruCode, double dblItemAmt, double dblDiscAmt, string strTaxCode)
        {
            SqlDataAdapter sda = new SqlDataAdapter("select * from POS_taxstrutrn where TaxSrNo=@TaxNo and taxstrucode=@StruCode", conn);
            sda.SelectCommand.Parameters.Add(Prm("@TaxNo", strTaxNo));
            sda.SelectCommand.Parameters.Add(Prm("@StruCode", strTaxStruCode));
            double dblTaxAmt = 0;
            DataSet dsRem = new DataSet();
            sda.Fill(dsRem, "TaxStru");
            foreach (DataRow dr1 in dsRem.Tables[0].Rows)
            {
                if (dr1["TaxOn"].ToString() == "Val")
                {
                    dblTaxAmt = dblItemAmt * Convert.ToDouble(dr1["factor"].ToString()) / 100;
                }
                else if (dr1["TaxOn"].ToString() == "Disc")
                {
                    // Example: an item of 1000 with a discount of 100 and factor 10 gives 900 * 10
                    // / 100 = 90; a line taxing this one at 5 would then give 4.5.
                    dblTaxAmt = (dblItemAmt - dblDiscAmt) * Convert.ToDouble(dr1["factor"].ToString()) / 100;
                }
                else
                {
                    dblTaxAmt = dblRecTaxSecondStep(dr1["taxNo"].ToString(), strTaxStruCode, dblItemAmt, dblDiscAmt, strTaxCode) * Convert.ToDouble(dr1["factor"].ToString()) / 100;
                }
            }
            dsRem.Dispose();
            sda.Dispose();
            return dblTaxAmt;
        }

        /// <summary>
        /// True when an open form has this Name, the design-time name; the comparison is
        /// case-sensitive.
        /// </summary>
        public static bool CheckOpened(string name)
        {
            FormCollection fc = Application.OpenForms;

            foreach (Form frm in fc)
            {
                if (frm.Name == name)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same lookup as finduomID, done through a reader: the first matching ID as text, "" when
        /// there is none.
        /// </summary>
        public static string GetUOMCode(string UOMDesc)
        {
            string UOMCode = "";
            SqlCommand objUnits = new SqlCommand();
            objUnits.CommandText = "select ID from POS_UOM_MST where UOM_DESC=@Desc";
            objUnits.Parameters.Add(Prm("@Desc", UOMDesc));
            objUnits.Connection = conn;
            SqlDataReader dr = objUnits.ExecuteReader();
            if (dr.Read())
            {
                UOMCode = dr["ID"].ToString();
            }
            dr.Dispose();
            objUnits.Dispose();
            return UOMCode;
        }
        /// <summary>
        /// Same lookup as finduomdesc, done through a reader and taking the first matching row.
        /// </summary>
        public static string GetUOMDesc(string uomid)
        {
            string uomdesc = "";
            SqlCommand objUnits = new SqlCommand();
            objUnits.CommandText = "select UOM_DESC from POS_UOM_MST where ID=@ID";
            objUnits.Parameters.Add(Prm("@ID", uomid));
            objUnits.Connection = conn;
            SqlDataReader dr = objUnits.ExecuteReader();
            if (dr.Read())
            {
                uomdesc = dr["UOM_DESC"].ToString();
            }
            dr.Dispose();
            objUnits.Dispose();
            return uomdesc;
        }
        /// <summary>
        /// Empties the boxes with no entry selected. Under Mono, Text = "" keeps the entry selected
        /// underneath, and on a bound box -1 moves to the first entry when another is selected (a
        /// second -1 clears it); either way picking that entry with the mouse was no change.
        /// </summary>
        public static void ClearCombo(params ComboBox[] boxes)
        {
            foreach (ComboBox c in boxes) { c.SelectedIndex = -1; c.SelectedIndex = -1; c.Text = ""; }
        }
        /// <summary>
        /// The property's outlets in the combo (POS_DESC shown, ID the value), the session's
        /// outlet chosen.
        /// </summary>
        public static void FillOutlets(ComboBox cbo)
        {
            SqlDataAdapter da = new SqlDataAdapter("select ID,POS_DESC from POS_POS_MST where Property_ID=@Prop order by ID", conn);
            // Outlets are limited to objmain's current property.
            da.SelectCommand.Parameters.AddWithValue("@Prop", objmain.getPropertyID());
            DataTable dt = new DataTable();
            da.Fill(dt);
            // Display and value members are set before DataSource, so the binding uses them from
            // the start.
            cbo.DisplayMember = "POS_DESC";
            cbo.ValueMember = "ID";
            cbo.DataSource = dt;
            // SelectedValue matches items by equality, so the converted int has to be of the same
            // type as the ID column's values. A non-numeric outlet code throws FormatException.
            cbo.SelectedValue = Convert.ToInt32(objmain.Get_strPosCode());
        }

        /// <summary>
        /// Rebuilds the stored reference number for a store and transaction type from POS_INV_REF,
        /// without adding one. The text before the first digit is kept, and the digit run is
        /// re-padded to its own width. Example: GR00045 gives prefix GR, six zeros, and 45 padded
        /// to five digits, so GR00045 again. Any failure returns "" silently.
        /// </summary>
        public static string GetNextRefNo(string strStore, string trnType)
        {
            try
            {
                string prefix = "";
                string strrefno;
                int i;
                string strlastnum = "";
                string zero;
                string MyString;
                int startpos = 0;
                int j;
                // A store value equal to the text System.Data.DataRowView, which is what a
                // DataRowView item gives from ToString, skips the lookup, so the method returns
                // "".
                if (strStore != "System.Data.DataRowView")
                {
                    DataSet ds = GetDataset("select * from POS_INV_REF where s_Code=@Store and TRN_TYPE=@Type", "tbl", Prm("@Store", strStore), Prm("@Type", trnType));
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        strlastnum = dr["Ref_no"].ToString();
                    }
                }
                if (strlastnum == "")
                    return "";
                strrefno = strlastnum;
                // startpos stays 0 both when the first character is a digit and when there is no
                // digit at all. In the second case the whole text reaches Convert.ToInt32, which
                // throws, and the method returns "" from the catch.
                for (i = 0; i <= strrefno.Length - 1; i++)
                {
                    if (int.TryParse(strrefno.Substring(i, 1), out j))
                    {
                        startpos = i;
                        break;
                    }
                }
                if (startpos >= 1)
                {
                    prefix = strrefno.Substring(0, startpos);
                }
                zero = "";
                // Collects one more zero than the digit run has; the PadLeft below subtracts one
                // to compensate.
                for (i = startpos; i <= strrefno.Length; i++)
                {
                    zero = zero + "0";
                }
                // Leading zeros are dropped here and restored below. Letters after the digits, or
                // a value beyond the int range, make this line throw.
                MyString = (Convert.ToInt32(strrefno.Substring(startpos))).ToString();
                if (zero.Length > MyString.Length)
                {
                    MyString = MyString.PadLeft(zero.Length - 1, '0');
                }
                prefix = prefix + MyString;
                return prefix;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Kit_Code for a kitchen description: the first match, or "" when there is none.
        /// </summary>
        public static string GetKitchenCode(string kitdesc)
        {
            string kitcode="";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select Kit_Code from POS_KIT_MST where KIT_DESC=@Desc";
            cmd.Parameters.Add(Prm("@Desc", kitdesc));
            cmd.Connection = conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                kitcode = dr["Kit_Code"].ToString();
            }
            dr.Dispose();
            cmd.Dispose();
            return kitcode;
        }

        /// <summary>
        /// Kit_Desc for a kitchen code: the first match, or "" when there is none.
        /// </summary>
        public static string GetKitchenDescription(string kitdesc)
        {
            string kitcode="";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select Kit_Desc from POS_KIT_MST where KIT_Code=@Code";
            cmd.Parameters.Add(Prm("@Code", kitdesc));
            cmd.Connection = conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                kitcode = dr["Kit_Desc"].ToString();
            }
            dr.Dispose();
            cmd.Dispose();
            return kitcode;
        }
        /// <summary>
        /// Cat_Code for a category description. The column is read as cat_Code, which still
        /// resolves because the reader falls back to a case-insensitive match on column names.
        /// </summary>
        public static string GetCatCode(string catdesc)
        {
            string cat_code="";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select Cat_Code from POS_CAT_MST where CAT_DESC=@Desc";
            cmd.Parameters.Add(Prm("@Desc", catdesc));
            cmd.Connection = conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                cat_code = dr["cat_Code"].ToString();
            }
            dr.Dispose();
            cmd.Dispose();
            return cat_code;

        }

        /// <summary>
        /// Category description for a code: the first match, or "" when there is none.
        /// </summary>
        public static string GetCatDesc(string catCode)
        {
            string cat_code = "";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select Cat_desc from POS_CAT_MST where CAT_code=@Code";
            cmd.Parameters.Add(Prm("@Code", catCode));
            cmd.Connection = conn;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                cat_code = dr["Cat_desc"].ToString();
            }
            dr.Dispose();
            cmd.Dispose();
            return cat_code;

        }
        /// <summary>
        /// Opens a separate connection from objmain's connection string and disposes it before
        /// returning, so this lookup works whether conn is closed, open or busy with a reader.
        /// </summary>
        public static string GetGroupCode(string grpDesc)
        {
            string grpCode = "";
            SqlConnection fconn = new SqlConnection();
            fconn.ConnectionString = objmain.Get_ConnectionString();
            fconn.Open();
            SqlCommand objStockGrp = new SqlCommand();
            objStockGrp.CommandText = "Select grp_code from POS_GROUP_MST where grp_Desc=@Desc";
            objStockGrp.Parameters.Add(Prm("@Desc", grpDesc));
            objStockGrp.Connection = fconn;
            SqlDataReader dr = objStockGrp.ExecuteReader();
            if (dr.Read())
            {
                grpCode = dr["grp_code"].ToString();
            }
            dr.Dispose();
            objStockGrp.Dispose();
            fconn.Dispose();
            return grpCode;
        }
        /// <summary>
        /// Reverse of GetGroupCode, but run on the shared conn, which must be open and free of
        /// readers.
        /// </summary>
        public static string GetGroupdesc(string grpcode)//stock group code for desc
        {
            string grpcode1 = "";
            SqlCommand objStockGrp = new SqlCommand();
            objStockGrp.CommandText = "Select grp_desc from POS_GROUP_MST where grp_code=@Code";
            objStockGrp.Parameters.Add(Prm("@Code", grpcode));
            objStockGrp.Connection = conn;
            SqlDataReader dr = objStockGrp.ExecuteReader();
            if (dr.Read())
            {
                grpcode1 = dr["grp_desc"].ToString();
            }
            dr.Dispose();
            objStockGrp.Dispose();
            return grpcode1;
        }
        /// <summary>
        /// The property id is concatenated into the SQL as its integer text, which can only contain
        /// digits and a minus sign; the description goes in as a parameter. Returns the first
        /// matching ID, or "".
        /// </summary>
        public static string getPosCode(string posdesc, int propertyid)
        {
            string pos_code = "";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select ID from POS_pos_Mst where pos_desc=@Desc and property_Id=" + propertyid.ToString() + "";
            cmd.Parameters.Add(Prm("@Desc", posdesc));
            cmd.Connection = conn;
            SqlDataReader dr1 = cmd.ExecuteReader();
            if (dr1.Read())
            {
                pos_code = dr1[0].ToString();
            }
            dr1.Dispose();
            cmd.Dispose();
            return pos_code;
        }
        /// <summary>
        /// Store code for a store name within a property, built the same way as getPosCode.
        /// </summary>
        public static string getStoreCode(string posdesc, int propertyid)
        {
            string pos_code = "";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select S_CODE from POS_STORE_MST where s_name=@Name and property_Id=" + propertyid.ToString() + "";
            cmd.Parameters.Add(Prm("@Name", posdesc));
            cmd.Connection = conn;
            SqlDataReader dr1 = cmd.ExecuteReader();
            if (dr1.Read())
            {
                pos_code = dr1[0].ToString();
            }
            dr1.Dispose();
            cmd.Dispose();
            return pos_code;
        }

        /// <summary>
        /// Structure name for a tax structure ID: the first match, or "" when there is none.
        /// </summary>
        public static string getTaxStruDesc(string ID)
        {
            string s = "";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select TaxStruName from POS_Taxstru where ID=@ID";
            cmd.Parameters.Add(Prm("@ID", ID));
            cmd.Connection = conn;
            SqlDataReader dr1 = cmd.ExecuteReader();
            if (dr1.Read())
            {
                s = dr1[0].ToString();
            }
            dr1.Dispose();
            cmd.Dispose();
            return s;
        }
        /// <summary>
        /// First ID with this structure name in any module, or 0 when there is no match. A
        /// non-numeric ID makes Convert.ToInt32 throw.
        /// </summary>
        public static int getTaxStruCode(string TaxCode)
        {
            int i = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select ID from POS_Taxstru where TaxStruName=@Name";
            cmd.Parameters.Add(Prm("@Name", TaxCode));
            cmd.Connection = conn;
            SqlDataReader dr1 = cmd.ExecuteReader();
            if (dr1.Read())
            {
                i = Convert.ToInt32(dr1[0].ToString());
            }
            dr1.Dispose();
            cmd.Dispose();
            return i;
        }
        /// <summary>
        /// Same as getTaxStruCode, but limited to structures whose Modules is I.
        /// </summary>
        public static int getTaxStruCodeINV(string TaxCode)
        {
            int i = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Select ID from POS_Taxstru where TaxStruName=@Name and Modules='I'";
            cmd.Parameters.Add(Prm("@Name", TaxCode));
            cmd.Connection = conn;
            SqlDataReader dr1 = cmd.ExecuteReader();
            if (dr1.Read())
            {
                i = Convert.ToInt32(dr1[0].ToString());
            }
            dr1.Dispose();
            cmd.Dispose();
            return i;
        }
        /// <summary>
        /// Converts a quantity between units using the POS_CUR_Conversion row with flag U for this
        /// pair. Unit names that match, ignoring case, return qty as is. If From_R is not greater
        /// than To_R the quantity is multiplied by To_R; otherwise it is divided by From_R. From_R
        /// 1 and To_R 1000 turn 2.5 into 2500; From_R 1000 and To_R 1 turn 2500 into 2.5. No row
        /// gives 0. The result is rounded to three decimals.
        /// </summary>
        public static double UOM_Conversion(string FromUOM, string ToUOM, double qty)
        {
            double finalQty = 0;
            double from_r = 0;
            double to_r = 0;
            if (FromUOM.ToUpper() == ToUOM.ToUpper())
            {
                finalQty = qty;
            }
            else
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandText = "select From_R,To_R from POS_CUR_Conversion where From_CUR=@From and TO_CUR=@To and flag='U'";
                cmd.Parameters.Add(Prm("@From", FromUOM));
                cmd.Parameters.Add(Prm("@To", ToUOM));
                cmd.Connection = conn;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    from_r = Convert.ToDouble(dr["From_R"]);
                    to_r = Convert.ToDouble(dr["to_R"]);
                    if (from_r <= to_r)
                    {
                        finalQty = qty * to_r;
                    }
                    else
                    {
                        finalQty = qty / from_r;
                    }
                }
                dr.Dispose();
                cmd.Dispose();
            }
            return Convert.ToDouble(finalQty.ToString("0.000"));
        }

        /// <summary>
        /// Same lookup and arithmetic as UOM_Conversion, without the rounding.
        /// </summary>
        public static double Rate_Conversion(string FromUOM, string ToUOM, double qty)
        {
            double finalQty = 0;
            double from_r = 0;
            double to_r = 0;
            if (FromUOM.ToUpper() == ToUOM.ToUpper())
            {
                finalQty = qty;
            }
            else
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "select From_R,To_R from POS_CUR_Conversion where From_CUR=@From and TO_CUR=@To and flag='U'";
                cmd.Parameters.Add(Prm("@From", FromUOM));
                cmd.Parameters.Add(Prm("@To", ToUOM));
                cmd.Connection = conn;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    from_r = Convert.ToDouble(dr["From_R"]);
                    to_r = Convert.ToDouble(dr["to_R"]);
                    if (from_r <= to_r)
                    {
                        finalQty = qty * to_r;
                    }
                    else
                    {
                        finalQty = qty / from_r;
                    }
                }
                dr.Dispose();
                cmd.Dispose();
            }
            return finalQty;
        }

        /// <summary>
        /// Applies objmain's theme colors to a form. Labels colored Brown take the mandatory color,
        /// and labels colored Black take the label color. Text boxes and combo boxes take the text
        /// colors; radio buttons and check boxes take the label color under the conditions below.
        /// It walks top-level controls, group boxes one level deep, panels two levels deep, and tab
        /// pages together with the group boxes on them.
        /// </summary>
        public static void setFormLabel(Form frm)
        {
            foreach (Control c in frm.Controls)
            {
                if (c is Label)
                {
                    // Color equality also compares the named-color state, so a label set to
                    // Brown's ARGB value without using the named color does not match.
                    if (c.ForeColor == Color.Brown)
                    {
                        c.ForeColor = objmain.Get_mandatorycolor();
                    }
                    // The Black test runs after the Brown one, so if the mandatory color is itself
                    // Black, the label ends up with the label color.
                    if (c.ForeColor == Color.Black)
                    {
                        c.ForeColor = objmain.Get_labelforecolor();
                    }
                }
                if (c is TextBox)
                {
                    c.BackColor = objmain.Get_txtbackcolor();
                    c.ForeColor = objmain.Get_txtforecolor();
                }
                if (c is ComboBox)
                {
                    c.BackColor = objmain.Get_txtbackcolor();
                    c.ForeColor = objmain.Get_txtforecolor();
                }
                if (c is RadioButton)
                {
                    // Top-level radio buttons change only when they are Black; those inside
                    // containers always take the label color.
                    if (c.ForeColor == Color.Black)
                        c.ForeColor = objmain.Get_labelforecolor();
                }
                if (c is CheckBox)
                {
                    c.ForeColor = objmain.Get_labelforecolor();
                }
                if (c is GroupBox)
                {
                    foreach (Control c2 in c.Controls)
                    {
                        if (c2 is Label)
                        {
                            if (c2.ForeColor == Color.Brown)
                            {
                                c2.ForeColor = objmain.Get_mandatorycolor();
                            }
                            if (c2.ForeColor == Color.Black)
                            {
                                c2.ForeColor = objmain.Get_labelforecolor();
                            }
                        }
                        if (c2 is TextBox)
                        {
                            c2.BackColor = objmain.Get_txtbackcolor();
                            c2.ForeColor = objmain.Get_txtforecolor();
                        }
                        if (c2 is RadioButton)
                        {
                            c2.ForeColor = objmain.Get_labelforecolor();
                        }
                        if (c2 is ComboBox)
                        {
                            c2.BackColor = objmain.Get_txtbackcolor();
                            c2.ForeColor = objmain.Get_txtforecolor();
                        }
                    }
                }
                if (c is Panel)
                {
                    foreach (Control c2 in c.Controls)
                    {
                        if (c2 is Label)
                        {
                            if (c2.ForeColor == Color.Brown)
                            {
                                c2.ForeColor = objmain.Get_mandatorycolor();
                            }
                            if (c2.ForeColor == Color.Black)
                            {
                                c2.ForeColor = objmain.Get_labelforecolor();
                            }
                        }
                        if (c2 is TextBox)
                        {
                            c2.BackColor = objmain.Get_txtbackcolor();
                            c2.ForeColor = objmain.Get_txtforecolor();
                        }
                        if (c2 is RadioButton)
                        {
                            c2.ForeColor = objmain.Get_labelforecolor();
                        }
                        if (c2 is ComboBox)
                        {
                            c2.BackColor = objmain.Get_txtbackcolor();
                            c2.ForeColor = objmain.Get_txtforecolor();
                        }
                        if (c2 is Panel)
                        {
                            foreach (Control c1 in c2.Controls)
                            {
                                if (c1 is Label)
                                {
                                    if (c1.ForeColor == Color.Brown)
                                    {
                                        c1.ForeColor = objmain.Get_mandatorycolor();
                                    }
                                    if (c1.ForeColor == Color.Black)
                                    {
                                        c1.ForeColor = objmain.Get_labelforecolor();
                                    }
                                }
                                if (c1 is TextBox)
                                {
                                    c1.BackColor = objmain.Get_txtbackcolor();
                                    c1.ForeColor = objmain.Get_txtforecolor();
                                }
                                if (c1 is RadioButton)
                                {
                                    c1.ForeColor = objmain.Get_labelforecolor();
                                }
                                if (c1 is ComboBox)
                                {
                                    c1.BackColor = objmain.Get_txtbackcolor();
                                    c1.ForeColor = objmain.Get_txtforecolor();
                                }
                            }
                        }
                    }
                }
                if (c is TabControl)
                {
                    foreach (Control c1 in c.Controls)
                    {
                        // Each tab page's controls. Group boxes on a page are entered one level;
                        // panels on a page are not.
                        foreach (Control c2 in c1.Controls)
                        {
                            if (c2 is GroupBox)
                            {
                                foreach (Control c3 in c2.Controls)
                                {
                                    if (c3 is Label)
                                    {
                                        if (c3.ForeColor == Color.Brown)
                                        {
                                            c3.ForeColor = objmain.Get_mandatorycolor();
                                        }
                                        if (c3.ForeColor == Color.Black)
                                        {
                                            c3.ForeColor = objmain.Get_labelforecolor();
                                        }
                                    }
                                    if (c3 is TextBox)
                                    {
                                        c3.BackColor = objmain.Get_txtbackcolor();
                                        c3.ForeColor = objmain.Get_txtforecolor();
                                    }
                                    if (c3 is RadioButton)
                                    {
                                        c3.ForeColor = objmain.Get_labelforecolor();
                                    }
                                    if (c3 is ComboBox)
                                    {
                                        c3.BackColor = objmain.Get_txtbackcolor();
                                        c3.ForeColor = objmain.Get_txtforecolor();
                                    }
                                }
                            }
                            if (c2 is Label)
                            {
                                if (c2.ForeColor == Color.Brown)
                                {
                                    c2.ForeColor = objmain.Get_mandatorycolor();
                                }
                                if (c2.ForeColor == Color.Black)
                                {
                                    c2.ForeColor = objmain.Get_labelforecolor();
                                }
                            }
                            if (c2 is TextBox)
                            {
                                c2.BackColor = objmain.Get_txtbackcolor();
                                c2.ForeColor = objmain.Get_txtforecolor();
                            }
                            if (c2 is ComboBox)
                            {
                                c2.BackColor = objmain.Get_txtbackcolor();
                                c2.ForeColor = objmain.Get_txtforecolor();
                            }
                            if (c2 is CheckBox)
                            {
                                c2.ForeColor = objmain.Get_labelforecolor();
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Reads the reference stored in the POS_Config column named by trntype and rebuilds it
        /// with the same rules as GetNextRefNo, without adding one. The column name is
        /// bracket-quoted with ] doubled, so it stays a single identifier. Failures such as a
        /// missing column or an empty value show a message box and return "".
        /// </summary>
        public static string FindNextRefNo(string trntype)
        {
            try
            {
                string prefix = "";
                SqlCommand cmd = new SqlCommand();
                string strlastnum = "";
                string strrefno = "";
                cmd.CommandText = "Select [" + trntype.Replace("]", "]]") + "] from POS_Config";
                cmd.Connection = conn;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    strlastnum = dr[0].ToString();
                }
                dr.Dispose();
                cmd.Dispose();
                strrefno = strlastnum;
                int i;
                int startpos=0;
                int j;
                // Index of the first digit; it is 0 both when the value starts with a digit and
                // when it has none.
                for (i = 0; i <= strrefno.Length - 1; i++)
                {
                    if (int.TryParse(strrefno.Substring(i, 1), out j))
                    {
                        startpos = i;
                        break;
                    }
                }
                if (startpos > 0)
                {
                    prefix = strrefno.Substring(0, startpos);
                }
                string zero = "";
                for (i = startpos; i <= strrefno.Length; i++)
                {
                    zero = zero + "0";
                }
                // Example: BILL0007 gives prefix BILL, five zeros in zero, and 7 padded to four
                // digits, so BILL0007 again. An all-zero run such as 000 gives 0, which is padded
                // back to 000.
                string MyString = (Convert.ToInt32(strrefno.Substring(startpos))).ToString();
                if (zero.Length > MyString.Length)
                {
                    MyString = MyString.PadLeft(zero.Length - 1, '0');
                }

                prefix = prefix + MyString;
                return prefix;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                return "";
            }
        }



    }
}
