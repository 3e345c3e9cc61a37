/*
 * Builds a 42-column restaurant bill in two layouts. In printer mode the result is ESC/POS bytes
 * sent to every bill printer configured for this machine; in preview mode it is plain text handed
 * back for display. Each method gathers header, item, discount, tax, payment, guest and card lines
 * into one string. It writes the logo and that string into an in-memory BinaryWriter, adds UPI and
 * URL QR codes when printing, and ends with a paper feed and cut. ShowFlag picks the mode: false
 * adds control codes and QR codes and sends the bytes through Print, while true omits them and
 * passes the text to global.objmain.Set_ReturnValue. The layouts differ in header labels, the
 * source of the company name and discount lines, and whether a total-of-bills line appears.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Data.SqlClient;
using Restaurant;


namespace Restaurant
{
    internal partial class BillPrint
    {
        /// <summary>
        /// Renders layout 23 and returns true on success, or false after showing the exception in a
        /// message box. itemname, itemqty, itemRate and variants are read at the same index, and so
        /// are strdiscount with dbldiscount and strtaxdesc with dbltax. Each partner list must
        /// therefore be at least as long as the list driving its loop, or the read throws and ends
        /// in the error path. billamt is printed as given and is not derived from the item,
        /// discount or tax lines.
        /// </summary>
        private bool BillPrintFormat23(string Header, string Footer,
         int billBefore, int billAfter, string posName, string BillNo,
         DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag,
         ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl,
         string stw, double tender, System.Collections.ArrayList strdiscount, System.Collections.ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2,
         string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable,
         string pax, ArrayList paymode, ArrayList payamt, string RoomNo, string companyname,double totalbillamount)
        {
            try
            {

                string stringToPrint = "";
                string prints = "";
                // Running sum of quantity times rate over all items; it feeds only the Sub Total
                // line.
                double subtotal = 0;

                // Collects every byte of the job. It is read back with ToArray after the using
                // block, which MemoryStream still allows once the writer has closed it.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    if (ShowFlag == false)
                    {
                        // ESC @ (ESC/POS initialize) clears any print mode left over from a
                        // previous job.
                        if (ShowFlag == false) prints += Convert.ToChar(27).ToString() + Convert.ToChar(64);
                    }

                    // The <= makes this run billBefore + 1 times, so billBefore = 2 gives three
                    // blank lines and billBefore = -1 gives none.
                    for (int i = 0; i <= billBefore; i++)
                    {
                        prints += "\n";
                    }

                    // RenderLogo writes straight to bw, while the text is only collected in prints
                    // and written later. The logo bytes therefore land in the stream ahead of the
                    // reset and blank lines already gathered above.
                    RenderLogo(bw);


                    // ESC a 1 centres all following lines; nothing later switches the alignment
                    // back.
                    prints += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(1);
                    // Status Q marks a no-charge bill and C a cancelled one; any other value
                    // prints no banner.
                    if (billstatus == "Q")
                    {
                        prints += "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        prints += "***** Cancelled Bill *****\n";
                    }

                    string comp_name = "";
                    DataSet ds = new DataSet();
                    ds = global.GetDataset("select * From POS_Comp", "tbl");
                    // If POS_Comp holds several rows, the last row's Remark1 wins; with no rows
                    // the name line prints empty.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        comp_name = dr["Remark1"].ToString();
                    }

                   // ESC ! n sets the ESC/POS print mode: 16 is double height, 8 is emphasized for
                   // the header, 0 is normal and 32 is double width further down. Preview mode
                   // leaves the codes out and keeps only the text.
                   if (ShowFlag == true) prints = prints + comp_name + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(16) + comp_name + "\n";
                   if (ShowFlag == true) prints = prints + Header + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(8) + Header + "\n";

                    // BillNo is padded to 15 characters and uid to 10; longer values are not cut
                    // and push the rest of the line to the right.
                    prints = prints + "Serial No: " + BillNo.PadRight(15) + "UID: " + uid.PadRight(10) + "\n";
                    prints = prints + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    // postype "0" prints a table line and "3" a room line, both taking the number
                    // from tbl; any other type prints neither.
                    if (postype == "0")
                        prints = prints + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        prints = prints + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";


                    // A non-empty GSTIN puts the full guest block, with company, GSTIN and state
                    // name, in the header. Without one, a shorter guest block may appear after the
                    // payments instead, so the two never both print.
                    if (gstin != "")
                    {
                        prints = prints + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            prints = prints + "Company : " + companyname.PadRight(30) + "\n";
                        prints = prints + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        prints = prints + GuestAddress2.PadRight(40) + "\n";
                        prints = prints + "Phone : " + guestPhone.PadRight(32) + "\n";
                        prints = prints + "GSTIN : " + gstin.PadRight(32) + "\n";
                        prints = prints + "State : " + statename.PadRight(32) + "\n";
                    }
                    prints = prints + "------------------------------------------\n";

                    // The columns below are 20 for name, 3 for quantity, 7 for rate and 10 for
                    // amount, plus two single spaces, which adds up to the 42 characters of the
                    // dashed rule.
                    prints = prints + "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag == true) prints = prints + "------------------------------------------\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(0) + "------------------------------------------\n";
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        // Names over 20 characters are cut at 20 on the item line, and the rest
                        // goes on its own line without being shortened. Example: "Paneer Tikka"
                        // with qty 2 and rate 150 gives the name padded to 20, then "  2", "
                        // 150.00" and "    300.00".
                        if (itemname[i].ToString().Length > 20)
                        {
                            prints = prints + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            prints = prints + itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            prints = prints + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                        // variants needs an entry, possibly empty, for every item; a non-empty
                        // entry prints on its own line under the item.
                        if (variants[i].ToString() != "")
                            prints = prints + variants[i].ToString().PadRight(40) + "\n";
                        subtotal = subtotal + (Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]));
                    }

                    prints = prints + "------------------------------------------\n";
                    if (ShowFlag == true) prints = prints + "Sub Total                       " + subtotal.ToString("0.00").PadLeft(10) + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Sub Total                       " + subtotal.ToString("0.00").PadLeft(10) + "\n";

                    string discname = "";
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        // Zero-amount discounts are skipped. strdiscount holds the rate and
                        // dbldiscount the amount, so "10" with 45 prints "Discount 10.00%" padded
                        // to 32, then "45.00" right-aligned in 10.
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            discname = "Discount " + Convert.ToDouble(strdiscount[i].ToString()).ToString("0.00")+"%";
                            prints = prints + discname.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    // Tax lines with a zero amount are skipped, so fewer lines than
                    // strtaxdesc.Count may print.
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            prints = prints + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }



                    prints = prints + "------------------------------------------\n";
                    // In printer mode double width (ESC ! 32) doubles each character, so the label
                    // is padded to 12 and the amount to 9. Those 21 characters fill the 42-column
                    // paper, while the preview keeps the normal 32 + 10 layout.
                    if (ShowFlag == true) prints = prints + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    if (ShowFlag == true) prints = prints + "------------------------------------------\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(0) + "------------------------------------------\n";
                    // The total-of-bills line appears only when totalbillamount is non-zero, and
                    // prints double height on the printer.
                    if (!(totalbillamount == 0))
                    {
                        if (ShowFlag == true) prints = prints + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                    }
                    bool ispmt = false;
                    // Prints one line per entry of arpaymode, with the amount from the same index
                    // of arpayamt. A closing rule follows only when at least one payment line was
                    // printed.
                    for (int k = 0; k <= arpaymode.Count - 1; k++)
                    {
                        ispmt = true;
                        prints = prints + arpaymode[k].ToString().PadRight(30) + Convert.ToDouble(arpayamt[k]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (ispmt) prints = prints + "------------------------------------------\n";

                    if (RoomNo != "")
                        prints = prints + "Room No: " + RoomNo.PadRight(31) + "\n";
                    if (gstin == "" && GuestName != "")
                    {
                        prints = prints + "Name : " + GuestName.PadRight(33) + "\n";
                        prints = prints + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        prints = prints + GuestAddress2.PadRight(40) + "\n";
                        prints = prints + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    // The reason line prints for both no-charge and cancelled bills.
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        prints = prints + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        prints = prints + billremark + "\n";
                    // The inner catch swallows a cardbalance that does not parse, so the card and
                    // refundable lines still print and only the balance line is lost. Balance is
                    // cardbalance minus depositrefundable: "500" and 100 print 400.00.
                    if (cardno != "")
                    {
                        try
                        {
                            prints = prints + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            prints = prints + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            prints = prints + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }
                    // No-charge bills get two blank lines to leave room for a handwritten
                    // signature.
                    if (billstatus == "Q")
                    {
                        prints += "\n";
                        prints += "\n";
                        prints += "                    Auth. Signature\n";
                    }

                    if (ShowFlag == true) prints = prints + Footer + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(8) + Footer + "\n";
                    // The preview text is captured here, before the QR codes and the trailing
                    // feed, so the returned string ends with the footer.
                    stringToPrint = prints;
                    // BinaryWriter writes the chars in its default UTF-8 encoding. ASCII text and
                    // the control characters stay single bytes, while other characters take
                    // several.
                    bw.Write(prints.ToCharArray());

                    string Cname = "";
                    string UPI_ID = "";
                    // QR codes are printer-only. The last POS_Config row supplies the merchant
                    // name and UPI ID, and a code prints only when both are non-empty.
                    if (ShowFlag == false)
                    {
                        ds = new DataSet();
                        ds = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            Cname = dr["Merchant_Name"].ToString();
                            UPI_ID = dr["UPI_ID"].ToString();
                        }
                        if (UPI_ID != "" && Cname != "")
                        {
                            // A UPI payment link for billamt in INR with two decimals, for example
                            // am=1250.00. printqrpayment receives the link first and RenderQR then
                            // writes the code into the same stream, always in that order.
                            string URL = "upi://pay?pa=" + UPI_ID + "&pn=" + Cname + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            printqrpayment(URL);
                            RenderQR(bw);
                        }
                    }

                    // A second QR code is printed from the FURL column when the value in Cname is
                    // non-empty.
                    if (ShowFlag == false)
                    {
                        ds = new DataSet();
                        ds = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            Cname = dr["FURL"].ToString();
                        }
                        if (Cname != "")
                        {
                            string URL = Cname;
                            printqrpayment(URL);
                            RenderQR(bw);
                        }
                    }

                    // prints is reset so only the trailing feed goes out next; the bill text was
                    // already written by the earlier bw.Write.
                    prints = "";
                    // As at the top, billAfter + 1 line feeds are written; in printer mode ESC i
                    // then issues the ESC/POS cut command.
                    for (int i = 0; i <= billAfter; i++)
                    {
                        prints += "\n";
                    }
                    if (ShowFlag == false)
                        prints += Convert.ToChar(27) + "i";
                    bw.Write(prints.ToCharArray());
                    bw.Flush();

                }

                // Every POS_Printer row flagged B for this machine receives the same byte array.
                // With no such rows nothing prints, yet the method still returns true.
                // ExecuteReader needs global.conn to be open already.
                if (ShowFlag == false)
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd1.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    cmd1.Connection = global.conn;
                    using (SqlDataReader dr1 = cmd1.ExecuteReader())
                    {
                        while (dr1.Read())
                        {
                            Print(dr1["Printer"].ToString(), ms.ToArray()); //passing bytes to print  
                        }
                    }
                    cmd1.Dispose();
                }
                else
                {
                    // Preview mode sends no bytes anywhere; the text goes back through
                    // Set_ReturnValue.
                    global.objmain.Set_ReturnValue(stringToPrint);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception lands here, whether from a database call, a list index or a
                // conversion. Printers already served by the loop keep what they received.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }

        /// <summary>
        /// Renders layout 11 with the same parameter rules and return values as BillPrintFormat23.
        /// The differences are "Bill No" and "Cashier" labels, a company name from getCompName,
        /// discounts read from POS_Bill_Agent_Cust and no total-of-bills line.
        /// </summary>
        private bool BillPrintFormat11(string Header, string Footer,
       int billBefore, int billAfter, string posName, string BillNo,
       DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag,
       ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl,
       string stw, double tender, System.Collections.ArrayList strdiscount, System.Collections.ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2,
       string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable,
       string pax, ArrayList paymode, ArrayList payamt, string RoomNo, string companyname)
        {
            try
            {

                string stringToPrint = "";
                string prints = "";
                double subtotal = 0;

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    if (ShowFlag == false)
                    {
                        if (ShowFlag == false) prints += Convert.ToChar(27).ToString() + Convert.ToChar(64);
                    }

                    for (int i = 0; i <= billBefore; i++)
                    {
                        prints += "\n";
                    }
                    // Here the centring code is collected before RenderLogo is called, but prints
                    // is written later, so the logo bytes still come first in the stream.
                    prints += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(1);
                    RenderLogo(bw);
                    if (billstatus == "Q")
                    {
                        prints += "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        prints += "***** Cancelled Bill *****\n";
                    }
                    // getCompName supplies the company name in place of a POS_Comp query; the
                    // print modes match layout 23.
                    if (ShowFlag == true) prints = prints + global.objmain.getCompName() + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(16) + global.objmain.getCompName() + "\n";
                    if (ShowFlag == true) prints = prints + Header + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(8) + Header + "\n";

                    // BillNo is padded to 12 here, so for short numbers the Cashier label starts
                    // at column 22.
                    prints = prints + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    prints = prints + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    if (postype == "0")
                        prints = prints + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        prints = prints + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";


                    if (gstin != "")
                    {
                        prints = prints + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            prints = prints + "Company : " + companyname.PadRight(30) + "\n";
                        prints = prints + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        prints = prints + GuestAddress2.PadRight(40) + "\n";
                        prints = prints + "Phone : " + guestPhone.PadRight(32) + "\n";
                        prints = prints + "GSTIN : " + gstin.PadRight(32) + "\n";
                        prints = prints + "State : " + statename.PadRight(32) + "\n";
                    }
                    prints = prints + "------------------------------------------\n";

                    prints = prints + "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag == true) prints = prints + "------------------------------------------\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(0) + "------------------------------------------\n";
                    // Item lines follow the same 20/3/7/10 column rule and the wrapping of long
                    // names used in layout 23.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        if (itemname[i].ToString().Length > 20)
                        {
                            prints = prints + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            prints = prints + itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            prints = prints + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                        if (variants[i].ToString() != "")
                            prints = prints + variants[i].ToString().PadRight(40) + "\n";
                        subtotal = subtotal + (Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]));
                    }

                    prints = prints + "------------------------------------------\n";
                    if (ShowFlag == true) prints = prints + "Sub Total                       " + subtotal.ToString("0.00").PadLeft(10) + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Sub Total                       " + subtotal.ToString("0.00").PadLeft(10) + "\n";

                    string discname = "";

                    DataSet dt1 = new DataSet();
                    // Discount lines come from POS_Bill_Agent_Cust rows matching this bill's date,
                    // formatted yyyy/MM/dd, and its number. Apostrophes in BillNo are doubled so
                    // they stay inside the SQL string literal. Each matching row can add one agent
                    // line and one customer line.
                    dt1 = global.GetDataset("Select * from POS_Bill_Agent_Cust where  DT='" + dt.ToString("yyyy/MM/dd") + "' and Bill_No='" + BillNo.Replace("'", "''") + "'", "tbl");
                    foreach (DataRow dr in dt1.Tables[0].Rows)
                    {
                        if (dr["Agent_Disc"].ToString() != "")
                        {
                            if (Convert.ToDouble(dr["Agent_Disc"]) != 0)
                            {
                                discname = "Agent Discount ";
                                prints = prints + discname.PadRight(32) + Convert.ToDouble(dr["Agent_Disc"]).ToString("0.00").PadLeft(10) + "\n";
                            }
                        }
                        if (dr["Cust_Disc"].ToString() != "")
                        {
                            if (Convert.ToDouble(dr["Cust_Disc"]) != 0)
                            {
                                discname = "Customer Discount ";
                                prints = prints + discname.PadRight(32) + Convert.ToDouble(dr["Cust_Disc"]).ToString("0.00").PadLeft(10) + "\n";
                            }
                        }

                    }
                    // Zero tax amounts are skipped, as in layout 23.
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            prints = prints + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }



                    prints = prints + "------------------------------------------\n";
                    // Same double-width sizing as layout 23: 12 + 9 characters at double width
                    // fill 42 columns.
                    if (ShowFlag == true) prints = prints + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    if (ShowFlag == true) prints = prints + "------------------------------------------\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(0) + "------------------------------------------\n";
                    bool ispmt = false;
                    // Payment lines come from arpaymode and arpayamt by index, with a closing rule
                    // only if any printed.
                    for (int k = 0; k <= arpaymode.Count - 1; k++)
                    {
                        ispmt = true;
                        prints = prints + arpaymode[k].ToString().PadRight(30) + Convert.ToDouble(arpayamt[k]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (ispmt) prints = prints + "------------------------------------------\n";

                    if (RoomNo != "")
                        prints = prints + "Room No: " + RoomNo.PadRight(31) + "\n";
                    if (gstin == "" && GuestName != "")
                    {
                        prints = prints + "Name : " + GuestName.PadRight(33) + "\n";
                        prints = prints + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        prints = prints + GuestAddress2.PadRight(40) + "\n";
                        prints = prints + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        prints = prints + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        prints = prints + billremark + "\n";
                    // As in layout 23, a non-numeric cardbalance drops only the balance line.
                    if (cardno != "")
                    {
                        try
                        {
                            prints = prints + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            prints = prints + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            prints = prints + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }
                    if (billstatus == "Q")
                    {
                        prints += "\n";
                        prints += "\n";
                        prints += "                    Auth. Signature\n";
                    }

                    if (ShowFlag == true) prints = prints + Footer + "\n"; else prints = prints + Convert.ToChar(27) + "!" + Convert.ToChar(8) + Footer + "\n";
                    // Captured before the QR codes and feed, so the preview ends with the footer.
                    stringToPrint = prints;
                    bw.Write(prints.ToCharArray());

                    string Cname = "";
                    string UPI_ID = "";
                    // Printer-only UPI QR built from the last POS_Config row; the link carries
                    // billamt with two decimals in INR.
                    if (ShowFlag == false)
                    {
                        DataSet ds = new DataSet();
                        ds = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            Cname = dr["Merchant_Name"].ToString();
                            UPI_ID = dr["UPI_ID"].ToString();
                        }
                        if (UPI_ID != "" && Cname != "")
                        {
                            string URL = "upi://pay?pa=" + UPI_ID + "&pn=" + Cname + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            printqrpayment(URL);
                            RenderQR(bw);
                        }
                    }

                    // Second printer-only QR code, taken from the FURL column when the value in
                    // Cname is non-empty.
                    if (ShowFlag == false)
                    {
                        DataSet ds = new DataSet();
                        ds = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            Cname = dr["FURL"].ToString();
                        }
                        if (Cname != "")
                        {
                            string URL = Cname;
                            printqrpayment(URL);
                            RenderQR(bw);
                        }
                    }

                    prints = "";
                    // billAfter + 1 feeds, followed by the ESC i cut in printer mode.
                    for (int i = 0; i <= billAfter; i++)
                    {
                        prints += "\n";
                    }
                    if (ShowFlag == false)
                        prints += Convert.ToChar(27) + "i";
                    bw.Write(prints.ToCharArray());
                    bw.Flush();

                }

                // Same dispatch as layout 23: each bill printer for this machine gets identical
                // bytes, and preview mode returns the text instead.
                if (ShowFlag == false)
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd1.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    cmd1.Connection = global.conn;
                    using (SqlDataReader dr1 = cmd1.ExecuteReader())
                    {
                        while (dr1.Read())
                        {
                            Print(dr1["Printer"].ToString(), ms.ToArray()); //passing bytes to print  
                        }
                    }
                    cmd1.Dispose();
                }
                else
                {
                    global.objmain.Set_ReturnValue(stringToPrint);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and reported to the caller as false.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }
    }
}
