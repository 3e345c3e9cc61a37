/*
 * Builds customer bills as text. The format 16 method lays out a 42-column receipt in one string.
 * With ShowFlag it hands that string back through global.objmain's return value. Otherwise it adds
 * ESC/POS control codes and payment QR codes, writes everything into a memory stream, and sends
 * the stream to the bill printers set up for this machine. The WhatsApp method asks
 * BillPrintFormat3 for its text with ShowFlag set, reads that text back from the same return
 * value, uploads it to the WhatsApp Cloud API and sends it to the guest as a document. Both
 * methods show any exception in a message box and return false.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Restaurant
{
    partial class BillPrint
    {
        //For Rept 16
        bool BillPrintFormat16(string Header, string Footer, int billBefore, int billAfter,
           string posName, string BillNo, DateTime dt, string time, string uid,
           ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag,
            ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax,
            double billamt, string postype, string tbl, string stw, double tender,
            ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2,
            string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance,
            string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode,
            ArrayList payamt, string RoomNo, string companyname)
        {
            // Format 16: the format 13 layout with the outlet name under the header and the
            // taxable value beside each tax.
            try
            {
                string strPrintnewch = "";
                double gtotal = 0;
                // The stream holds the whole print job so the same bytes can go to several
                // printers. Its buffer is read after the writer's using block has closed it, which
                // MemoryStream.ToArray allows.
                MemoryStream m = new MemoryStream();
                using (BinaryWriter br = new BinaryWriter(m))
                {
                    // ESC @ resets the printer and ESC a 1 centres the text. Preview text skips
                    // these so the returned string has no control characters.
                    if (!ShowFlag)
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) + Convert.ToChar(64) + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                    // Runs billBefore + 1 times, so a billBefore of 2 feeds three blank lines.
                    for (int l = 0; l <= billBefore; l++)
                        strPrintnewch = strPrintnewch + "\n";
                    if (billstatus == "Q")
                        strPrintnewch = strPrintnewch + "***** NC Bill *****\n";
                    if (billstatus == "C")
                        strPrintnewch = strPrintnewch + "***** Cancelled Bill *****\n";
                    // On the printer, ESC ! 16 prints the company name in double height and ESC !
                    // 8 prints the header emphasised.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + global.objmain.getCompName() + "\n" + Header + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) + "!" + Convert.ToChar(16) + global.objmain.getCompName() + "\n"
                            + Convert.ToChar(27) + "!" + Convert.ToChar(8) + Header + "\n";
                    strPrintnewch = strPrintnewch + "Outlet  : " + posName + "\n";
                    strPrintnewch = strPrintnewch + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    strPrintnewch = strPrintnewch + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    if (postype == "0")
                        strPrintnewch = strPrintnewch + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        strPrintnewch = strPrintnewch + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    // With a GSTIN the full guest block goes at the top. Without one, a named
                    // guest is printed further down, after the payment lines, and without the
                    // company, GSTIN and state.
                    if (gstin != "")
                    {
                        strPrintnewch = strPrintnewch + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            strPrintnewch = strPrintnewch + "Company : " + companyname.PadRight(30) + "\n";
                        strPrintnewch = strPrintnewch + "Address : " + GuestAddress1.PadRight(30) + "\n" + GuestAddress2.PadRight(40) + "\n";
                        strPrintnewch = strPrintnewch + "Phone : " + guestPhone.PadRight(32) + "\n" + "GSTIN : " + gstin.PadRight(32) + "\n" + "State : " + statename.PadRight(32) + "\n";
                    }
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    strPrintnewch = strPrintnewch + "Item Name           Qty    Rate     Amount\n";
                    // ESC ! 0 returns to normal print mode before the rule and the item lines.
                    if (!ShowFlag)
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) + "!" + Convert.ToChar(0);
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    for (int cnt = 0; cnt <= itemname.Count - 1; cnt++)
                    {
                        string name = itemname[cnt].ToString();
                        // The columns are 20 for the name, 3 for qty, 1 space, 7 for rate, 1 space
                        // and 10 for amount, which makes 42 characters, the width of the rules.
                        // For example, qty 2 at rate 45 gives "  2   45.00      90.00" after the
                        // name. A quantity longer than three characters widens the line.
                        strPrintnewch = strPrintnewch + (name.Length > 20 ? name.Substring(0, 20) : name.PadRight(20)) +
                            itemqty[cnt].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[cnt]).ToString("0.00").PadLeft(7) + " " +
                            (Convert.ToDouble(itemRate[cnt]) * Convert.ToDouble(itemqty[cnt])).ToString("0.00").PadLeft(10) + "\n";
                        // A name of 25 characters prints its first 20 above and its remaining 5 on
                        // a line of their own.
                        if (name.Length > 20)
                            strPrintnewch = strPrintnewch + name.Substring(20).PadRight(40) + "\n";
                        // variants is read at the same index as itemname, so it needs an entry for
                        // every item, even if that entry is empty.
                        if (variants[cnt].ToString() != "")
                            strPrintnewch = strPrintnewch + variants[cnt].ToString().PadRight(40) + "\n";
                        // The sub total is the sum of qty × rate. Discounts and taxes are listed
                        // below it but never subtracted or added here. The gross amount line
                        // prints billamt exactly as passed in.
                        gtotal = gtotal + (Convert.ToDouble(itemqty[cnt]) * Convert.ToDouble(itemRate[cnt]));
                    }
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    strPrintnewch = strPrintnewch + "Sub Total                       " + gtotal.ToString("0.00").PadLeft(10) + "\n";
                    // Lines with a zero amount are skipped. strdiscount supplies the percentage in
                    // the label and dbldiscount supplies the amount.
                    for (int cnt = 0; cnt <= strdiscount.Count - 1; cnt++)
                    {
                        if (Convert.ToDouble(dbldiscount[cnt]) != 0)
                            strPrintnewch = strPrintnewch + ("Discount " + strdiscount[cnt].ToString() + "%").PadRight(32) + Convert.ToDouble(dbldiscount[cnt]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    // Widths are 20 for the description, 10 for the taxable value and 12 for the
                    // tax, totalling 42. A row is skipped when its tax is zero, even if its
                    // taxable value is not.
                    for (int cnt = 0; cnt <= strtaxdesc.Count - 1; cnt++)
                    {
                        if (Convert.ToDouble(dbltax[cnt]) != 0)
                            strPrintnewch = strPrintnewch + strtaxdesc[cnt].ToString().PadRight(20) + Convert.ToDouble(dbltaxable[cnt]).ToString("0.00").PadLeft(10)
                                + Convert.ToDouble(dbltax[cnt]).ToString("0.00").PadLeft(12) + "\n";
                    }
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    // ESC ! 32 selects double width, which halves the columns. So a 12-character
                    // label plus a 9-character amount (21 characters) fills the line. The mode is
                    // then reset to normal.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n"
                            + Convert.ToChar(27) + "!" + Convert.ToChar(0);
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    // Payment rows come from the class's arpaymode and arpayamt lists, paired by
                    // index, 30 + 10 characters wide.
                    for (int cnt = 0; cnt <= arpaymode.Count - 1; cnt++)
                        strPrintnewch = strPrintnewch + arpaymode[cnt].ToString().PadRight(30) + Convert.ToDouble(arpayamt[cnt]).ToString("0.00").PadLeft(10) + "\n";
                    if (RoomNo != "")
                        strPrintnewch = strPrintnewch + "Room No: " + RoomNo.PadRight(31) + "\n";
                    // The closing rule is drawn only when at least one payment row was printed.
                    if (arpaymode.Count > 0)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    if (gstin == "" && GuestName != "")
                        strPrintnewch = strPrintnewch + "Name : " + GuestName.PadRight(33) + "\n" + "Address : " + GuestAddress1.PadRight(30) + "\n"
                            + GuestAddress2.PadRight(40) + "\n" + "Phone : " + guestPhone.PadRight(32) + "\n";
                    // The reason is printed for both NC and cancelled bills.
                    if (billstatus == "Q" || billstatus == "C")
                        strPrintnewch = strPrintnewch + "Comp. Guest: " + billreason + "\n";
                    if (billremark != "")
                        strPrintnewch = strPrintnewch + billremark + "\n";
                    if (cardno != "")
                    {
                        strPrintnewch = strPrintnewch + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                        strPrintnewch = strPrintnewch + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                        double balance;
                        // The balance shown is cardbalance minus the refundable deposit: "500"
                        // with 100 gives 400.00. If cardbalance does not parse as a number, the
                        // balance line is left out.
                        if (double.TryParse(cardbalance, out balance))
                            strPrintnewch = strPrintnewch + "Balance : " + (balance - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                    }
                    if (billstatus == "Q")
                        strPrintnewch = strPrintnewch + "\n\n                    Auth. Signature\n";
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + Footer + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) + "!" + Convert.ToChar(8) + Footer + "\n";
                    // The preview ends here, with the text handed over through Set_ReturnValue.
                    // There are no QR codes, no feed lines and no printer lookup.
                    if (ShowFlag)
                    {
                        global.objmain.Set_ReturnValue(strPrintnewch);
                        return true;
                    }
                    // BinaryWriter encodes chars with its encoding, UTF-8 by default. Any
                    // non-ASCII character in names or headers therefore becomes more than one byte
                    // on the printer.
                    br.Write(strPrintnewch.ToCharArray());

                    string MerchantName = "", UpiId = "", Furl = "";
                    // If POS_Config has several rows, the values from the last row read are used.
                    DataSet dsreturn = global.GetDataset("select Merchant_Name,UPI_ID,FURL from POS_Config", "tbl");
                    foreach (DataRow dr in dsreturn.Tables[0].Rows)
                    {
                        MerchantName = dr["Merchant_Name"].ToString();
                        UpiId = dr["UPI_ID"].ToString();
                        Furl = dr["FURL"].ToString();
                    }
                    // The UPI payment link carries the payee id, payee name, the bill amount to
                    // two decimals and the currency. Both the id and the name must be set. Each QR
                    // is prepared by printqrpayment before RenderQR gets the writer, with the UPI
                    // code coming before the FURL code.
                    if (UpiId != "" && MerchantName != "")
                    {
                        printqrpayment("upi://pay?pa=" + UpiId + "&pn=" + MerchantName + "&am=" + billamt.ToString("0.00") + "&cu=INR");
                        RenderQR(br);
                    }
                    if (Furl != "")
                    {
                        printqrpayment(Furl);
                        RenderQR(br);
                    }
                    strPrintnewch = "";
                    // Feeds billAfter + 1 lines, then sends ESC i, which ESC/POS printers take as
                    // a paper cut.
                    for (int l = 0; l <= billAfter; l++)
                        strPrintnewch = strPrintnewch + "\n";
                    br.Write((strPrintnewch + Convert.ToChar(27) + "i").ToCharArray());
                    br.Flush();
                }
                // Every POS_Printer row with Flag 'B' for this machine name gets the same bytes.
                // If there is no such row, nothing is printed and the method still returns true.
                SqlCommand cmdn = new SqlCommand("select * from POS_Printer where Flag='B' and MachineName=@MachineName", global.conn);
                cmdn.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                DataSet dsPrinter = new DataSet();
                new SqlDataAdapter(cmdn).Fill(dsPrinter);
                foreach (DataRow drn in dsPrinter.Tables[0].Rows)
                    Print(drn["Printer"].ToString(), m.ToArray());
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }

        /// <summary>
        /// The format 3 bill as plain text, sent to the guest's phone through the WhatsApp Cloud
        /// API: the text is uploaded as a document (media), then a document message carrying
        /// that media id goes to strPhone, and the reply is logged in POS_WHATSAPPSMS_LOG like
        /// global's messages. With ShowFlag the text is only left in the return value.
        /// </summary>
        bool BillPrintFormat3WhatsApp(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid,
                                  ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax,
                                  double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName,
                                  string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark,
                                  string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string strPhone)
        {
            try
            {
                // ShowFlag is passed as true so the bill text is left in the return value, which
                // the upload below reads. This call must come first.
                if (!BillPrintFormat3(Header, Footer, billBefore, billAfter, posName, BillNo, dt, time, uid, itemcode, itemname, itemRate, itemqty, true, strtaxdesc, dbltaxable, dbltax,
                        billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, GuestName, GuestAddress1, GuestAddress2, guestPhone, gstin, state, statename, billstatus, billremark,
                        billreason, cardbalance, cardno, session, variants, compguest, depositrefundable, pax, paymode, payamt, "", "", 0))
                    return false;
                // In preview, the method stops after producing the text and makes no network call.
                if (ShowFlag)
                    return true;

                // The API address (version and phone number id) and the token are settings.
                string apiurl = Main.objmain.Setting("WhatsAppApi", "https://graph.facebook.com/v20.0/<PHONE_NUMBER_ID>");
                string filename = "Bill_" + BillNo + ".txt";
                // The bearer token set on this client is sent with both the media upload and the
                // message request.
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Main.objmain.Setting("WhatsAppToken", "<ACCESS_TOKEN>"));

                    // The upload form holds messaging_product, the media type and the bill text as
                    // a UTF-8 file named Bill_<BillNo>.txt.
                    MultipartFormDataContent form = new MultipartFormDataContent();
                    form.Add(new StringContent("whatsapp"), "messaging_product");
                    form.Add(new StringContent("text/plain"), "type");
                    ByteArrayContent file = new ByteArrayContent(Encoding.UTF8.GetBytes(global.objmain.Get_ReturnValue()));
                    file.Headers.ContentType = new MediaTypeHeaderValue("text/plain");
                    form.Add(file, "file", filename);
                    HttpResponseMessage reply = client.PostAsync(apiurl + "/media", form).Result;
                    string temp = reply.Content.ReadAsStringAsync().Result;
                    // A non-success status throws before the body is parsed. The catch then shows
                    // the base exception's message, and nothing is logged.
                    reply.EnsureSuccessStatusCode();
                    // The id returned for the upload is the one the document message refers to.
                    whatsappmedia media = JsonConvert.DeserializeObject<whatsappmedia>(temp);

                    var msg = new
                    {
                        messaging_product = "whatsapp",
                        to = strPhone,
                        type = "document",
                        document = new { id = media.id, filename = filename, caption = global.objmain.getCompName() + " Bill " + BillNo }
                    };
                    reply = client.PostAsync(apiurl + "/messages", new StringContent(JsonConvert.SerializeObject(msg), Encoding.UTF8, "application/json")).Result;
                    temp = reply.Content.ReadAsStringAsync().Result;
                    reply.EnsureSuccessStatusCode();
                    Model.response txtDeserialized = JsonConvert.DeserializeObject<Model.response>(temp);
                    string msgstatus = "";
                    // If several messages come back, the last one wins. Its message_status is used
                    // when present, otherwise its id.
                    foreach (Model.Message message in txtDeserialized.messages)
                        msgstatus = message.message_status ?? message.id;

                    // The log row gets flag W, "Bill " plus the number, the current time as
                    // yyyy/MM/dd HH:mm text, process P, the status and the phone number. It is
                    // written only after both requests have succeeded.
                    SqlCommand cmd1 = new SqlCommand("Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Bill '+@BillNo,@DT,'P',@Status,@Num)", global.conn);
                    cmd1.Parameters.AddWithValue("@BillNo", BillNo);
                    cmd1.Parameters.AddWithValue("@DT", DateTime.Now.ToString("yyyy/MM/dd HH:mm"));
                    cmd1.Parameters.AddWithValue("@Status", msgstatus);
                    cmd1.Parameters.AddWithValue("@Num", strPhone);
                    cmd1.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetBaseException().Message, "WhatsApp");
                return false;
            }
        }
    }
}
