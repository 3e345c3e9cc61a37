/*
 * Builds a customer bill in one of two layouts as a single text block. On the printer path it
 * sends the text, with control codes, to each bill printer set up for this machine; when ShowFlag
 * is true it hands the plain text back through Set_ReturnValue instead. Each method appends the
 * heading, guest details, item rows, discount and tax lines, totals and footer to billText and
 * writes it to a BinaryWriter over a MemoryStream. On the printer path it then adds a UPI payment
 * QR and a feedback QR read from POS_Config, followed by trailing line feeds. Both methods return
 * true after printing or returning the text, and false after a message box if anything outside the
 * card block throws. BillPrintFormat10 also adds a logo, a company remark, paid and payment lines,
 * and triggers the cash drawer before printing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.NetworkInformation;
using System.Drawing.Printing;
using QRCoder;
using static QRCoder.PayloadGenerator;
using System.Collections;

namespace Restaurant
{
    partial class BillPrint
    {
        /// <summary>
        /// itemname, itemqty, itemRate and variants are read by the same index, as are strdiscount
        /// with dbldiscount and strtaxdesc with dbltax. If a partner list is shorter, the index
        /// throws and the outer catch makes the method return false. billamt, roundoff and
        /// totalbillamount are printed exactly as passed in; only the item subtotal and total
        /// quantity are computed here.
        /// </summary>
        private bool BillPrintFormat9(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, double roundoff,string RoomNo,string companyname,double totalbillamount)
        {

            try
            {

                string StringToPrint = "";
                string billText = "";
                double subtotal = 0;
                // ms is read with ToArray after the using block has disposed bw, which also closes
                // ms. This still works because MemoryStream.ToArray is allowed on a closed stream.
                MemoryStream ms = new MemoryStream();
                using (BinaryWriter bw = new BinaryWriter(ms))
                {




                    // The reset sequence is added only on the printer path, so the text returned
                    // for ShowFlag starts without it.
                    if (!ShowFlag)
                        if (!ShowFlag)
                            billText = billText + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
                  
                    // The loop runs billBefore + 1 times: billBefore 2 gives three line feeds, and
                    // a negative value gives none.
                    for (int i = 0; i <= billBefore; i++)
                        billText = billText + "\n";
                    // This ESC a justification sequence is not guarded by ShowFlag, so the text
                    // returned through Set_ReturnValue also contains these three control
                    // characters.
                    billText = billText + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();


                    // Status "Q" gets this banner, a Comp. Guest line and signature space further
                    // down. Status "C" gets its banner and the Comp. Guest line only.
                    if (billstatus == "Q")
                    {
                        
                        
                        billText += "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        
                        billText += "***** Cancelled Bill *****\n";
                    }

                    // On the printer path each block is preceded by an ESC ! print-mode sequence.
                    // The mode stays in force until the next ESC ! sequence, so the order of these
                    // blocks decides how each line prints.
                    if (ShowFlag)
                        billText = billText + @global.objmain.getCompName() + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + @global.objmain.getCompName() + "\n";

                    if (ShowFlag)
                        billText = billText + Header + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";

                    // The guest block appears only when GuestName is not empty. Inside it, each
                    // optional line is skipped when its value is blank after trimming, but the
                    // printed value itself is not trimmed. Label plus padding make 40 characters,
                    // e.g. "Name : " (7) + 33.
                    if (GuestName != "")
                    {
                        billText += "------------------------------------------\n";
                        billText = billText + "Name : " + GuestName.PadRight(33) + "\n";
                        if(companyname!="")
                        billText = billText + "Company : " + companyname.PadRight(30) + "\n";

                        if (GuestAddress1.Trim() != "")
                            billText = billText + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        if (GuestAddress2.Trim() != "")
                            billText = billText + GuestAddress2.PadRight(40) + "\n";
                        if (guestPhone.Trim() != "")
                            billText = billText + "Phone : " + guestPhone.PadRight(32) + "\n";
                        if (gstin.Trim() != "")
                            billText = billText + "GSTIN : " + gstin.PadRight(32) + "\n";
                        billText += "------------------------------------------\n";
                    }

                    // When the guest block printed, its closing rule is followed directly by this
                    // one, so two dashed lines appear together.
                    billText += "------------------------------------------\n";                    
                    // posName and tbl are padded to 12 and 8 characters but never cut, so longer
                    // values make this line wider than the 42-character rule.
                    billText = billText + "Date    : " + dt.ToString("dd/MM/yyyy") + " " + posName.PadRight(12) + " " + tbl.PadRight(8) + "\n";
                    billText = billText + "Time    : " + time.PadRight(30) + "\n";
                    billText = billText + "Cashier: " + uid.PadRight(11) + "Bill No : " + BillNo.PadRight(10) + "\n";
                    billText += "------------------------------------------\n";



                    // The column heading matches the row format below: name 20, quantity 3, space,
                    // rate 7, space, amount 10, which adds up to the 42 characters of the dash
                    // rule.
                    billText += "Item Name           Qty.    Price   Amount\n";
                    if (ShowFlag)
                        billText += "------------------------------------------\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    double totqty = 0;
                    // Example: qty "2" and rate 150 print as "  2" + " " + " 150.00" + " " + "
                    // 300.00" after the 20-character name. PadLeft never truncates, so a quantity
                    // longer than 3 characters widens the row.
                    for (int j = 0; j <= itemname.Count - 1; j++)
                    {
                        // Names longer than 20 characters are split: the first 20 stay on the item
                        // row and the rest goes on its own line. For example, a 25-character name
                        // leaves its last 5 characters on the next line, padded to 40.
                        if (itemname[j].ToString().Length > 20)
                        {
                            billText = billText + itemname[j].ToString().Substring(0, 20) + itemqty[j].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[j]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[j]) * Convert.ToDouble(itemqty[j])).ToString("0.00").PadLeft(10) + "\n";
                            billText = billText + itemname[j].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            billText = billText + itemname[j].ToString().PadRight(20) + itemqty[j].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[j]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[j]) * Convert.ToDouble(itemqty[j])).ToString("0.00").PadLeft(10) + "\n";

                        // Quantities are summed as doubles and printed later with the default
                        // ToString, so quantities 2 and 1.5 show as "3.5".
                        totqty += Convert.ToDouble(itemqty[j]);

                        // variants needs one entry per item. An empty entry prints nothing, and
                        // any other text gets its own line under the item.
                        if (variants[j].ToString() != "")
                            billText = billText + variants[j].ToString().PadRight(40) + "\n";

                        // The subtotal is the sum of quantity × rate before discounts and taxes.
                        // For example, 2 × 150 plus 1 × 80 gives 380.00.
                        subtotal += (Convert.ToDouble(itemqty[j]) * Convert.ToDouble(itemRate[j]));
                    }

                    billText += "------------------------------------------\n";

                    if (ShowFlag)
                        billText = billText + "Total Qty: " + totqty.ToString().PadRight(8) + "Sub Total: " + subtotal.ToString("0.00").PadLeft(12) + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Total Qty: " + totqty.ToString().PadRight(8) + "Sub Total: " + subtotal.ToString("0.00").PadLeft(12) + "\n";

                    string temp;
                    // A discount line prints only when its amount is non-zero. The rate text is
                    // parsed and reformatted, so "10" with amount 45 gives "Discount 10.00%"
                    // padded to 32, then "45.00" padded to 10. Text that does not parse throws
                    // into the outer catch.
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            temp = "Discount " + Convert.ToDouble(strdiscount[i].ToString()).ToString("0.00") + "%";
                            billText = billText + temp.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    // Tax lines use the same 32 + 10 layout, and entries with a zero amount are
                    // skipped.
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            billText = billText + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }

                    billText += "------------------------------------------\n";
                    // Round Off prints on every bill, even when it is 0.00.
                    billText = billText + "Round Off".PadRight(30) + roundoff.ToString("0.00").PadLeft(12) + "\n";
                    // On the printer path this line is 21 characters ("Grand Total" padded to 11 +
                    // amount padded to 10), half the 42-character rule width. The ShowFlag line is
                    // 28 characters.
                    if(ShowFlag)
                    billText = billText + "Grand Total:".PadRight(18) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "Grand Total".PadRight(10) + billamt.ToString("0.00").PadLeft(10) + "\n";

                    if (ShowFlag)
                        billText += "------------------------------------------\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    // The Total of Bills line appears only when totalbillamount is non-zero.
                    if (totalbillamount != 0)
                    {
                        if (ShowFlag)                        
                            billText = billText + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                        else
                            billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (RoomNo != "")
                        billText = billText + "Room No: " + RoomNo.PadRight(31) + "\n";

                    if (billstatus == "Q" || billstatus == "C")
                    {
                        billText = billText + "Comp. Guest: " + billreason + "\n";
                    }

                    if (billremark != "")
                        billText = billText + billremark + "\n";

                    // This inner catch swallows errors from the card lines only. If cardbalance is
                    // not numeric, the Card No and Refundable lines already appended stay, and
                    // only the Balance line is dropped.
                    if (cardno != "")
                    {
                        try
                        {
                            billText = billText + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            billText = billText + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            // The balance shown is cardbalance minus the refundable deposit, e.g.
                            // "500" and 100 give 400.00.
                            billText = billText + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }

                    if (billstatus == "Q")
                    {
                        billText = billText + "\n";
                        billText = billText + "\n";
                        billText = billText + "                    Auth. Signature\n";
                    }

                    if (ShowFlag)
                        billText = billText + Footer + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";




                    // StringToPrint is captured here, so the text returned on the ShowFlag path
                    // ends at the footer, without QR codes or trailing feeds.
                    StringToPrint = billText;
                    // BinaryWriter(Stream) encodes chars as UTF-8 by default, so characters
                    // outside ASCII become several bytes in ms.
                    bw.Write(billText.ToCharArray());


                    // If POS_Config has several rows, the loop keeps the last row's values. A QR
                    // is produced only when both the merchant name and the UPI ID are non-empty.
                    string mername = "", upiid = "";
                    if (!ShowFlag)
                    {
                        DataSet ds22 = @global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr1 in ds22.Tables[0].Rows)
                        {
                            mername = dr1["Merchant_Name"].ToString();
                            upiid = dr1["UPI_ID"].ToString();
                        }
                        if (upiid != "" && mername != "")
                        {
                            // The amount is billamt with two decimals, e.g. 1234.5 becomes
                            // am=1234.50.
                            string qrstring = "upi://pay" + "?" + "pa=" + upiid + "&" + "pn=" + mername + "&" + "am=" + billamt.ToString("0.00") + "&" + "cu=INR";
                            // printqrpayment is given the QR text before RenderQR writes to bw, so
                            // the QR bytes follow the bill text inside the same stream.
                            printqrpayment(qrstring);
                            RenderQR(bw);
                        }

                    }

                    // The feedback QR, when FURL is set, follows the payment QR using the same two
                    // calls.
                    string feedbackURL = "";
                    if (!ShowFlag)
                    {
                        DataSet ds2 = @global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr1 in ds2.Tables[0].Rows)
                        {
                            feedbackURL = dr1["FURL"].ToString();
                        }
                        if (feedbackURL != "")
                        {
                            printqrpayment(feedbackURL);
                            RenderQR(bw);
                        }
                    }

                    string EndFooter = "";
                    // This feed loop also runs billAfter + 1 times.
                    for (int i = 0; i <= billAfter; i++)
                        EndFooter = EndFooter + "\n";

                    // ESC i is appended after the trailing feeds, on the printer path only.
                    if (!ShowFlag)
                        EndFooter = EndFooter + Convert.ToChar(27).ToString() + "i";

                    bw.Write(EndFooter.ToCharArray());

                    bw.Flush();
                }

                // Each POS_Printer row with Flag 'B' for this machine receives the full byte
                // array. With no matching rows nothing is printed, yet the method still returns
                // true.
                if (!ShowFlag)
                {
                    SqlCommand objCommand2 = new SqlCommand();
                    objCommand2.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    objCommand2.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName());
                    objCommand2.Connection = @global.conn;

                    using (SqlDataReader dr2 = objCommand2.ExecuteReader())
                    {
                        while (dr2.Read())
                        {
                            Print(dr2["Printer"].ToString(), ms.ToArray());
                        }
                    }
                    objCommand2.Dispose();

                }
                else
                {
                    // On the ShowFlag path no printer is queried. The bytes built in ms are
                    // discarded, and only the plain text is passed on.
                    @global.objmain.Set_ReturnValue(StringToPrint);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The message box shows only the exception message, and nothing from the partly
                // built bill is printed or returned.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }

        /// <summary>
        /// This layout takes no roundoff parameter. It uses tender for the Paid and Return lines,
        /// and takes payment lines from arpaymode and arpayamt, matched by index.
        /// </summary>
        private bool BillPrintFormat10(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string RoomNo, string companyname, double totalbillamount)
        {

            try
            {

                string StringToPrint = "";
                string billText = "";
                double subtotal = 0;
                MemoryStream ms = new MemoryStream();
                using (BinaryWriter bw = new BinaryWriter(ms))
                {




                    if (!ShowFlag)
                        if (!ShowFlag)
                            billText = billText + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                    for (int i = 0; i <= billBefore; i++)
                        billText = billText + "\n";
                    // The logo is written to bw straight away, but billText is written only at the
                    // end. The logo bytes therefore come before the reset and the leading blank
                    // lines held in billText.
                    RenderLogo(bw);
                    // As in Format 9, this justification sequence is added on both paths.
                    billText = billText + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
                    if (billstatus == "Q")
                        billText += "***** NC Bill *****\n";
                    if (billstatus == "C")
                        billText += "***** Cancelled Bill *****\n";

                    // The first heading line is the Remark1 column of POS_Comp. With several rows
                    // the last one wins; with none, an empty line prints.
                    string name5 = "";
                    DataSet dss = @global.GetDataset("select * From POS_Comp", "tbl");
                    foreach (DataRow dri in dss.Tables[0].Rows)
                    {
                        name5 = dri["Remark1"].ToString();
                    }
                    if (ShowFlag)
                        billText = billText + name5 + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + name5 + "\n";
                    if (ShowFlag)
                        billText = billText + Header + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";

                    billText = billText + "Bill No : " + BillNo.PadRight(15) + "UID: " + uid.PadRight(10) + "\n";
                    billText = billText + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    // postype "0" labels tbl as a table and "3" labels it as a room; any other
                    // value leaves out the line and so drops pax and stw.
                    if (postype == "0")
                        billText = billText + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        billText = billText + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    // With a GSTIN, the full guest block prints here, including address, phone and
                    // state lines even when they are blank. Without one, the shorter block further
                    // down is used when GuestName is set.
                    if (gstin != "")
                    {
                        billText = billText + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            billText = billText + "Company : " + companyname.PadRight(30) + "\n";
                        billText = billText + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        billText = billText + GuestAddress2.PadRight(40) + "\n";
                        billText = billText + "Phone : " + guestPhone.PadRight(32) + "\n";
                        billText = billText + "GSTIN : " + gstin.PadRight(32) + "\n";
                        billText = billText + "State : " + statename.PadRight(32) + "\n";
                    }
                    billText += "------------------------------------------\n";
                    billText += "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag)
                        billText += "------------------------------------------\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    // Item rows use the same 20/3/7/10 layout and name splitting as Format 9, but
                    // no total quantity is kept.
                    for (int j = 0; j <= itemname.Count - 1; j++)
                    {
                        if (itemname[j].ToString().Length > 20)
                        {
                            billText = billText + itemname[j].ToString().Substring(0, 20) + itemqty[j].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[j]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[j]) * Convert.ToDouble(itemqty[j])).ToString("0.00").PadLeft(10) + "\n";
                            billText = billText + itemname[j].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            billText = billText + itemname[j].ToString().PadRight(20) + itemqty[j].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[j]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[j]) * Convert.ToDouble(itemqty[j])).ToString("0.00").PadLeft(10) + "\n";

                        if (variants[j].ToString() != "")
                            billText = billText + variants[j].ToString().PadRight(40) + "\n";

                        subtotal += (Convert.ToDouble(itemqty[j]) * Convert.ToDouble(itemRate[j]));
                    }

                    billText += "------------------------------------------\n";
                    // The literal "Sub Total" label is 32 characters wide, matching the
                    // 32-character labels of the discount and tax lines below.
                    if (ShowFlag)
                        billText = billText + "Sub Total                       " + subtotal.ToString("0.00").PadLeft(10) + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Sub Total                       " + subtotal.ToString("0.00").PadLeft(10) + "\n";
                    string temp;
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            temp = "Discount " + Convert.ToDouble(strdiscount[i].ToString()).ToString("0.00") + "%";
                            billText = billText + temp.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            billText = billText + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }

                    billText += "------------------------------------------\n";

                    // Gross Amount prints billamt as given. On the printer path it is 21
                    // characters ("Gross Amount" padded to 12 + amount padded to 9).
                    if (ShowFlag)
                    billText = billText + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    if (ShowFlag)
                        billText += "------------------------------------------\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";

                    if (totalbillamount != 0)
                    {
                        if (ShowFlag)
                            billText = billText + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                        else
                            billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                    }
                    // Paid and Return lines print only for a non-zero tender with no card number.
                    // The return is tender minus billamt, e.g. 500 and 432.10 give 67.90.
                    if (tender != 0 && cardno == "")
                    {
                        billText = billText + "Paid Amount".PadRight(30) + tender.ToString("0.00").PadLeft(10) + "\n";
                        billText = billText + "Return Amount".PadRight(30) + (tender - billamt).ToString("0.00").PadLeft(10) + "\n";
                        billText += "------------------------------------------\n";
                    }

                    bool paymentflag = false;
                    // Each entry of arpaymode prints with the amount at the same index of
                    // arpayamt. paymentflag only decides whether a closing rule follows the list.
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        paymentflag = true;
                        billText = billText + arpaymode[i].ToString().PadRight(30) + Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (paymentflag)
                        billText += "------------------------------------------\n";
                    if (RoomNo != "")
                        billText = billText + "Room No: " + RoomNo.PadRight(31) + "\n";

                    // This later guest block is used only when there is no GSTIN, so the guest
                    // details print either at the top or here, never in both places.
                    if (gstin == "" && GuestName!="")
                    {
                        billText = billText + "Name : " + GuestName.PadRight(33) + "\n";
                        billText = billText + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        billText = billText + GuestAddress2.PadRight(40) + "\n";
                        billText = billText + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }

                    if (billstatus == "Q" || billstatus == "C")
                    {
                        billText = billText + "Comp. Guest: " + billreason + "\n";
                    }

                    if (billremark != "")
                        billText = billText + billremark + "\n";

                    if (cardno != "")
                    {
                        try
                        {
                            billText = billText + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            billText = billText + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            billText = billText + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }

                    if (billstatus == "Q")
                    {
                        billText = billText + "\n";
                        billText = billText + "\n";
                        billText = billText + "                    Auth. Signature\n";
                    }

                    if (ShowFlag)
                        billText = billText + Footer + "\n";
                    else
                        billText = billText + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";




                    StringToPrint = billText;
                    // The text is written to bw after the logo already written to it, so the logo
                    // leads the output.
                    bw.Write(billText.ToCharArray());


                    string mername = "", upiid = "";
                    if (!ShowFlag)
                    {
                        DataSet ds22 = @global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr1 in ds22.Tables[0].Rows)
                        {
                            mername = dr1["Merchant_Name"].ToString();
                            upiid = dr1["UPI_ID"].ToString();
                        }
                        if (upiid != "" && mername != "")
                        {
                            string qrstring = "upi://pay" + "?" + "pa=" + upiid + "&" + "pn=" + mername + "&" + "am=" + billamt.ToString("0.00") + "&" + "cu=INR";
                            printqrpayment(qrstring);
                            RenderQR(bw);
                        }

                    }
                    string feedbackURL = "";
                    if (!ShowFlag)
                    {
                        DataSet ds2 = @global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr1 in ds2.Tables[0].Rows)
                        {
                            feedbackURL = dr1["FURL"].ToString();
                        }
                        if (feedbackURL != "")
                        {
                            printqrpayment(feedbackURL);
                            RenderQR(bw);
                        }
                    }
                    string EndFooter = "";
                    for (int i = 0; i <= billAfter; i++)
                        EndFooter = EndFooter + "\n";

                    if (!ShowFlag)
                        EndFooter = EndFooter + Convert.ToChar(27).ToString() + "i";

                    bw.Write(EndFooter.ToCharArray());


                    bw.Flush();
                }

                // On the printer path the cash drawer is triggered before the bill is printed. One
                // OpenDrawer call is made for each POS_Config row.
                if (!ShowFlag)
                {
                    SqlCommand objCommand2 = new SqlCommand();
                    DataSet dsa = @global.GetDataset("Select D_Port from POS_Config", "tbl");
                    foreach (DataRow dr in dsa.Tables[0].Rows)
                    {
                        // For port "LPT1", the drawer call gets the name of the last matching bill
                        // printer with mode "L". Any other port value is passed as it is with mode
                        // "C".
                        if (dr["D_Port"].ToString() == "LPT1")
                        {
                            string prname = "";
                            objCommand2.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                            objCommand2.Parameters.Clear();
                            objCommand2.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName());
                            objCommand2.Connection = @global.conn;
                            SqlDataReader dr2 = objCommand2.ExecuteReader();

                            while (dr2.Read())
                            {
                                prname = dr2["Printer"].ToString();
                            }

                            dr2.Dispose();
                            objCommand2.Dispose();
                            @global.OpenDrawer(prname, "L");
                        }
                        else
                            @global.OpenDrawer(dr["D_Port"].ToString(), "C");
                    }
                    // The command is set up again with fresh parameters and run here, so each
                    // matching bill printer receives the full bytes, as in Format 9.
                    objCommand2.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    objCommand2.Parameters.Clear();
                    objCommand2.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName());
                    objCommand2.Connection = @global.conn;

                    using (SqlDataReader dr4 = objCommand2.ExecuteReader())
                    {
                        while (dr4.Read())
                        {
                            Print(dr4["Printer"].ToString(), ms.ToArray());
                        }
                    }
                    objCommand2.Dispose();
                }
                else
                {
                    // As in Format 9, the returned text stops at the footer and contains none of
                    // the QR or drawer output.
                    @global.objmain.Set_ReturnValue(StringToPrint);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure after the drawer call has run, such as a printer query error, still
                // shows this message and returns false.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }

    }
}
