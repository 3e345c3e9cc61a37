/*
 * Builds two bill layouts from item, discount, tax and guest lists, either as ESC/POS bytes for
 * receipt printers or as plain preview text. BillPrintFormat7 lays the bill out on 32 columns;
 * BillPrintFormat8 uses 42 columns and adds payment lines, card balance, loyalty points,
 * aggregator order numbers, a logo and QR codes. Each method appends its bill to a string and
 * writes it through a BinaryWriter into a MemoryStream. It then either sends the bytes to each
 * bill printer registered for this machine in POS_Printer or, when ShowFlag is true, passes the
 * text to global.objmain.Set_ReturnValue. Both use global.conn and report any failure with a
 * message box and a false result.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Drawing;


namespace Restaurant
{
    partial class BillPrint
    {
        /// <summary>
        /// itemname, itemqty and itemRate are read by the same index, as are strdiscount with
        /// dbldiscount and strtaxdesc with dbltax. Each pair needs matching lengths, or the
        /// indexing throws and the method returns false.
        /// </summary>
        private bool BillPrintFormat7(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason,string RoomNo)
        {
            try
            {
                // strlines collects the whole bill, escape codes included, and the same string is
                // what preview mode returns.
                string strlines = "";
                double subtotal = 0;
                // The stream sits outside the using block. Its bytes are read with ToArray after
                // the writer has closed it, which MemoryStream allows.
                MemoryStream m = new MemoryStream();

                using (BinaryWriter writer = new BinaryWriter(m))
                {
                    // ESC @ (27, 64) resets the printer to its defaults. Preview text gets no
                    // control codes here.
                    if (!ShowFlag)
                    {
                        if (!ShowFlag)
                        {
                            strlines = strlines + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
                        }
                    }

                    // The loop runs billBefore + 1 times, so 0 still feeds one blank line and only
                    // a negative value feeds none.
                    for (int i = 0; i <= billBefore; i++)
                    {
                        strlines = strlines + "\n";
                    }

                    // ESC a 1 centres every following printed line until changed. The preview text
                    // is not centred.
                    if (!ShowFlag)
                        strlines = strlines + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString()+ Convert.ToChar(1).ToString() +  "\n";
                    // Status "Q" adds the NC Bill label and "C" the cancelled label. Neither label
                    // ends in a newline, so the company name follows on the same line.
                    if (billstatus == "Q")
                        strlines += "NC Bill";
                    if (billstatus == "C")
                        strlines += "Cancelled Bill";

                    
                    // ESC ! 16 turns on double-height print for the company name. The ESC ! 8
                    // below switches to emphasized normal-height text for the header.
                    if (ShowFlag)
                        strlines = strlines + global.objmain.getCompName() + "\n" ;
                    else
                        strlines = strlines + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + global.objmain.getCompName() + "\n";

                    if (ShowFlag)
                        strlines = strlines + Header + "\n";
                    else
                        strlines = strlines + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";

                    // Fixed padding keeps the fields aligned: 9 + 10 + 6 + 7 = 32 columns when the
                    // values fit. Longer values are not cut and push the line wider.
                    strlines = strlines + "Bill No: " + BillNo.PadRight(10) + " UID: " + uid.PadRight(7) + "\n";
                    strlines = strlines + "Date   : " + dt.ToString("dd/MM/yyyy") + " Time: " + time.PadRight(6) + "\n";

                    // postype "0" prints tbl as a table and "3" prints it as a room. Any other
                    // type prints neither line.
                    if (postype == "0")
                        strlines = strlines + "Table  : " + tbl.PadRight(10) + " Stw: " + stw.PadRight(7) + "\n"; 
                    if (postype == "3")
                        strlines = strlines + "Room  : " + tbl.PadRight(10) + " Stw: " + stw.PadRight(7) + "\n"; 

                    strlines += "--------------------------------\n";
                    strlines += "Item Name            Qty  Amount\n";
                    // ESC ! 0 restores normal print for the item grid, so emphasis ends before the
                    // rule under the column titles.
                    if (ShowFlag)
                        strlines += "--------------------------------\n";
                    else
                        strlines = strlines + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "--------------------------------\n";

                    for (int i = 0; i <= (itemname.Count - 1); i++)
                    {
                        // Names over 20 characters are split: the first 20 go on the amount line
                        // and the rest on a padded line of their own. Example: a 26-character name
                        // gives 20 + 4 (qty) + 8 (amount) = 32 columns, then a second line with
                        // the last 6 characters.
                        if (itemname[i].ToString().Length > 20)
                        {
                            // The amount is rate times quantity with two decimals, so a quantity
                            // of 2 at rate 45.5 prints 91.00.
                            strlines = strlines + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(4) + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(8) + "\n";
                            strlines = strlines + itemname[i].ToString().Substring(20).PadRight(32) + "\n";

                        }
                        else
                            strlines = strlines + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(4) + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(8) + "\n";
                        // subtotal sums the same rate times quantity products before discounts and
                        // taxes. The gross amount printed later is billamt, not this sum.
                        subtotal = subtotal + (Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]));
                    }

                    strlines += "--------------------------------\n";
                        // The Sub Total label is 22 wide and the value 10, which fills the 32
                        // columns.
                        if (ShowFlag)
                        strlines = strlines + "Sub Total             " + subtotal.ToString("0.00").PadLeft(10) + "\n";
                        else
                        strlines = strlines + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Sub Total             " + subtotal.ToString("0.00").PadLeft(10) + "\n";

                    string strdis = "";
                    for (int i = 0; i <= (strdiscount.Count - 1); i++)
                    {
                        // Only non-zero discounts print. strdiscount holds the rate as text, so
                        // "10" becomes "Discount 10.00%" padded to 22, followed by the amount from
                        // dbldiscount. A rate that is not numeric throws.
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            strdis = "Discount " + Convert.ToDouble(strdiscount[i].ToString()).ToString("0.00") + "%";
                            strlines = strlines + strdis.PadRight(22) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }


                    for (int i = 0; i <= (strtaxdesc.Count - 1); i++)
                    {
                        // Zero tax amounts are skipped, so tax heads with no amount leave no line.
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            strlines = strlines + strtaxdesc[i].ToString().PadRight(22) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }


                    strlines += "--------------------------------\n";
                    // Gross Amount is billamt as passed in, printed in double height on the
                    // printer.
                    if (ShowFlag)
                        strlines = strlines + "Gross Amount".PadRight(22) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        strlines = strlines + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Gross Amount".PadRight(22) + billamt.ToString("0.00").PadLeft(10) + "\n";

                    strlines += "--------------------------------\n";

                    // A zero tender prints no cash lines. Otherwise change is tender minus
                    // billamt: 500 - 432.50 prints 67.50, and a short tender prints a negative
                    // value.
                    if (tender != 0)
                    {
                        strlines = strlines + "Paid Amount".PadRight(21) + tender.ToString("0.00").PadLeft(10) + "\n";
                        strlines = strlines + "Return Amount".PadRight(21) + (tender - billamt).ToString("0.00").PadLeft(10) + "\n";
                        strlines += "--------------------------------\n";
                    }

                    // Absent text fields are expected as "". A null passes this test and then
                    // throws at the string calls, ending in the error path.
                    if ( RoomNo != "")
                       strlines = strlines + "Room No: " + (RoomNo).ToString().PadRight(31) + "\n";

                    // Address, phone and GSTIN lines print only under a guest name, so without a
                    // name none of them appear.
                    if (GuestName != "")
                    {
                        strlines = strlines + "Name: " + GuestName.PadRight(26) + "\n";
                        if (GuestAddress1 != "")
                            strlines = strlines + "Address: " + GuestAddress1.PadRight(23) + "\n";
                        if (GuestAddress2 != "")
                            strlines = strlines + GuestAddress2.PadRight(23) + "\n";
                        if (guestPhone != "")
                            strlines = strlines + "Phone: " + guestPhone.PadRight(26) + "\n";
                        if (gstin != "")
                            strlines = strlines + "GSTIN: " + gstin.PadRight(26) + "\n";
                    }

                    // Cancelled and NC bills print billreason instead of billremark. Other bills
                    // print the remark when it is not empty.
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        strlines  = strlines + billreason + "\n";
                    }
                    else
                    {
                        if (billremark != "")
                            strlines = strlines + billremark + "\n";
                    }
                    // Two blank lines leave room to sign on an NC bill.
                    if (billstatus == "Q")
                    {
                        strlines += "\n";
                        strlines += "\n";
                        strlines += "              Auth. Signature\n";
                    }

                    // The footer prints emphasized and is the last styled text before the feed.
                    if (ShowFlag)
                        strlines = strlines + Footer + "\n";
                    else
                        strlines = strlines + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";

                    // The same billAfter + 1 count as the lead-in feed moves the paper on after
                    // the footer.
                    for (int i = 0; i <= billAfter; i++)
                    {
                        strlines = strlines + "\n";
                    }
                    // In ESC/POS, ESC i cuts the paper.
                    if (!ShowFlag)
                        strlines = strlines + Convert.ToChar(27).ToString() + "i";

                    // BinaryWriter encodes chars as UTF-8 by default. The control codes, all below
                    // 128, go out as single bytes, while non-ASCII characters in names take more
                    // than one byte.
                    writer.Write(strlines.ToCharArray());
                    writer.Flush();
                }

                // Each POS_Printer row flagged 'B' for this machine receives the same bytes, so a
                // bill can print on several printers. With no matching row nothing prints, yet the
                // method still returns true.
                if (!ShowFlag)
                {
                    System.Data.SqlClient.SqlCommand cmd2 = new System.Data.SqlClient.SqlCommand();
                    cmd2.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    // A null machine name is sent as "".
                    cmd2.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");
                    cmd2.Connection = global.conn;

                    using (System.Data.SqlClient.SqlDataReader dr2 = cmd2.ExecuteReader())
                    {
                        while (dr2.Read())
                        {
                            Print(dr2["Printer"].ToString(), m.ToArray());
                        }
                    }
                    cmd2.Dispose();
                    cmd2 = null;
                }
                else
                {
                    // Preview mode returns the text, including the leading and trailing blank
                    // lines, instead of printing.
                    global.objmain.Set_ReturnValue(strlines);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure in formatting, the query or Print shows the message and returns
                // false. Copies already sent to an earlier printer stay printed.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }

        
        /// <summary>
        /// Format 8 takes the format 7 data plus card, session, variant, KOT, room, company, guest
        /// id and a total over several bills. variants is read by item index, so it needs an entry,
        /// possibly empty, for each item.
        /// </summary>
        private bool BillPrintFormat8(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt,
                 string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag,
                 ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender,
                 ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone,
                 string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno,
                 string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt,string KOT,
                 string RoomNo,string companyname,string guestid,double totalbillamount)
        {
            try
            {
                // strlines2 holds the body. strlines later takes a copy of it for preview mode.
                string strlines = "",strlines2="";
                double subtotal = 0;
                MemoryStream m = new MemoryStream();

                using (BinaryWriter writer = new BinaryWriter(m))
                {
                    if (!ShowFlag)
                    {
                        if (!ShowFlag)
                        {
                            strlines2 = strlines2 + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
                        }
                    }
                    for (int i = 0; i <= billBefore; i++)
                    {
                        strlines2 = strlines2 + "\n";
                    }
                    // Centre alignment is added in both modes here, unlike in format 7.
                    strlines2 = strlines2 + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
                    // RenderLogo writes straight into the stream, while the text in strlines2
                    // reaches the writer later in one Write call, so the logo bytes come first in
                    // the stream.
                    RenderLogo(writer);

                    // Unlike in format 7, these labels end with a newline.
                    if (billstatus == "Q")  { strlines2 += "***** NC Bill *****\n"; }
                    if (billstatus == "C") {strlines2 += "***** Cancelled Bill *****\n"; }
                        if (ShowFlag)
                        strlines2 = strlines2 + global.objmain.getCompName() + "\n";
                    else
                        strlines2 = strlines2 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + global.objmain.getCompName() + "\n";

                    if (ShowFlag)
                        strlines2 = strlines2 + Header + "\n";
                    else
                        strlines2 = strlines2 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";
                    
                    // 10 + 12 + 10 + 10 = 42 columns when the values fit.
                    strlines2 = strlines2 + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    strlines2 = strlines2 + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";

                    // Pax joins the table or room line, and PadRight is called on it, so pax must
                    // not be null.
                    if (postype == "0")
                        strlines2 = strlines2 + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        strlines2 = strlines2 + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";

                    // A GSTIN places the guest block above the items and adds the GSTIN and, when
                    // set, the company and state name. Without a GSTIN the shorter guest block
                    // after the payments is used instead.
                    if (gstin != "")
                    {
                        strlines2 = strlines2 + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            strlines2 = strlines2 + "Company : " + companyname.PadRight(30) + "\n";
                        if (GuestAddress1 != "")
                            strlines2 = strlines2 + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        if (GuestAddress2 != "")
                            strlines2 = strlines2 + GuestAddress2.PadRight(40) + "\n";
                        if (guestPhone != "")
                            strlines2 = strlines2 + "Phone : " + guestPhone.PadRight(32) + "\n";
                        strlines2 = strlines2 + "GSTIN : " + gstin.PadRight(32) + "\n";
                        if (statename != "")
                            strlines2 = strlines2 + "State : " + statename.PadRight(32) + "\n";
                    }

                    strlines2 += "------------------------------------------\n";

                    double dblqty = 0;
                    // The columns are name 20, qty 3, a space, rate 7, a space and amount 10, 42
                    // in all.
                    strlines2 += "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag)
                        strlines2 += "------------------------------------------\n";
                    else
                        strlines2 = strlines2 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";

                    for (int i = 0; i <= (itemname.Count - 1); i++)
                    {
                        // Names split at 20 characters as in format 7, with the overflow padded to
                        // 40. Example: qty 3 at 120 gives "  3  120.00     360.00" after the name.
                        if (itemname[i].ToString().Length > 20)
                        {
                            strlines2 = strlines2 + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            strlines2 = strlines2 + itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            strlines2 = strlines2 + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                        // dblqty totals the quantities for the Sub Total line, so quantities 2 and
                        // 3 print "  5" under the Qty column.
                        dblqty += Convert.ToDouble(itemqty[i]);
                        // A non-empty variant prints as its own line under its item.
                        if (variants[i].ToString() != "")
                            strlines2 = strlines2 + variants[i].ToString().PadRight(40) + "\n";
                        subtotal = subtotal + (Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]));
                    }

                    strlines2 += "------------------------------------------\n";
                    // 20 + 3 + 19 = 42, which puts the item count under Qty and the subtotal under
                    // Amount.
                    if (ShowFlag)
                        strlines2 = strlines2 + "Sub Total           " + dblqty.ToString("0").PadLeft(3) + subtotal.ToString("0.00").PadLeft(19) + "\n";
                    else
                        strlines2 = strlines2 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Sub Total           " + dblqty.ToString("0").PadLeft(3) + subtotal.ToString("0.00").PadLeft(19) + "\n";

                    string strdis = "";
                    for (int i = 0; i <= (strdiscount.Count - 1); i++)
                    {
                        // Discount and tax lines follow format 7 but pad the label to 32, so the
                        // value ends at column 42.
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            strdis = "Discount " + Convert.ToDouble(strdiscount[i].ToString()).ToString("0.00") + "%";
                            strlines2 = strlines2 + strdis.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }


                    for (int i = 0; i <= (strtaxdesc.Count - 1); i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            strlines2 = strlines2 + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }


                    strlines2 += "------------------------------------------\n";
                    // On the printer, ESC ! 32 selects double width, so the text is cut to 12 + 9
                    // = 21 characters, which prints 42 columns wide. The preview uses 32 + 10.
                    if (ShowFlag)
                        strlines2 = strlines2 + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        strlines2 = strlines2 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                        // ESC ! 0 drops double width before the rule.
                        if (ShowFlag)
                        strlines2 += "------------------------------------------\n";
                    else
                        strlines2 = strlines2 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    // totalbillamount prints only when non-zero, in double height on the printer.
                    if (totalbillamount != 0)
                    {
                        if (ShowFlag)
                            strlines2 = strlines2 + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                        else
                            strlines2 = strlines2 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                    }
                    bool blnpayment = false;
                    // arpaymode and arpayamt are read in pairs by index, one payment line per
                    // entry. The closing rule appears only if at least one payment line printed.
                    for (int i = 0; i <= (arpaymode.Count - 1); i++)
                    {
                        blnpayment = true;
                        strlines2 = strlines2 + arpaymode[i].ToString().PadRight(30) + Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }

                    if (blnpayment)
                        strlines2 += "------------------------------------------\n";

                    if (RoomNo != "")
                        strlines2 = strlines2 + "Room No: " + (RoomNo).ToString().PadRight(31) + "\n";

                    // Without a GSTIN but with a name, the address and phone lines print even when
                    // empty, as blank padded lines.
                    if (gstin == "" && GuestName != "")
                    {
                        strlines2 = strlines2 + "Name : " + GuestName.PadRight(33) + "\n";
                        strlines2 = strlines2 + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        strlines2 = strlines2 + GuestAddress2.PadRight(40) + "\n";
                        strlines2 = strlines2 + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    // billreason prints with a Comp. Guest label on NC and cancelled bills. Unlike
                    // in format 7, the remark can print as well.
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        strlines2 = strlines2 + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        strlines2 = strlines2 + billremark + "\n"; 
                    // The card block has its own try. If cardbalance is not a number, the
                    // conversion throws: the lines already added stay, the Balance line is dropped
                    // and the bill continues. Example: balance 1000 with 200 refundable prints
                    // Balance 800.00.
                    if (cardno != "")
                    {
                        try
                        {
                            strlines2 = strlines2 + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            strlines2 = strlines2 + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            strlines2 = strlines2 + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch
                        { }

                    }
                    if (billstatus == "Q")
                    {
                        strlines2 += "\n";
                        strlines2 += "\n";
                        strlines2 += "                    Auth. Signature\n";
                    }

                    // Each POS_Config row with a non-empty Loyality_Active is converted, so the
                    // last such row decides. A value Convert.ToBoolean cannot read throws into the
                    // outer catch.
                    bool blnloyalty = false;
                    DataSet obj = global.GetDataset("Select * from POS_Config", "tbl");
                    foreach (DataRow dr in obj.Tables[0].Rows)
                    {
                        if (dr["Loyality_Active"].ToString() != "")
                            blnloyalty = Convert.ToBoolean(dr["Loyality_Active"]);
                    }
                    double dblbalpoint = 0;
                    if (blnloyalty)
                    {
                        DataSet ds3 = new DataSet();
                        // Sums earned minus redeemed points over all rows for the guest. With no
                        // rows the sum is NULL, which reads as "", so dblbalpoint stays 0.
                        using (System.Data.SqlClient.SqlCommand cmd3 = new System.Data.SqlClient.SqlCommand("select sum(Earn_Point-Redim_Point) from POS_Loyalty_Trn where guestid=@guestid", global.conn))
                        {
                            cmd3.Parameters.AddWithValue("@guestid", guestid ?? "");
                            using (System.Data.SqlClient.SqlDataAdapter da3 = new System.Data.SqlClient.SqlDataAdapter(cmd3))
                            {
                                da3.Fill(ds3, "tbl");
                            }
                        }
                        foreach (DataRow dr in ds3.Tables[0].Rows)
                        {
                            if ((dr[0].ToString() != ""))
                                dblbalpoint = Convert.ToDouble(dr[0]);
                        }
                    }
                    // A zero balance, including when loyalty is off, prints no loyalty block.
                    if (dblbalpoint != 0)
                    {
                        strlines2 += "------------------------------------------\n";
                        strlines2 = strlines2 + "Loyalty Balance Point:" + dblbalpoint.ToString() + "\n";
                        strlines2 += "------------------------------------------\n";
                    }
                    // The KOT line prints on every bill, even when KOT is empty.
                    strlines2 = strlines2 + "KOT No:" + KOT + "\n";
                    DataSet dsswiggy = new DataSet();
                    // Orders are matched by bill number and by the date sent as yyyy/MM/dd text,
                    // leaving SQL Server to compare it with DT.
                    using (System.Data.SqlClient.SqlCommand cmdagg = new System.Data.SqlClient.SqlCommand("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no=@BillNo and DT=@DT", global.conn))
                    {
                        cmdagg.Parameters.AddWithValue("@BillNo", BillNo);
                        cmdagg.Parameters.AddWithValue("@DT", dt.ToString("yyyy/MM/dd"));
                        using (System.Data.SqlClient.SqlDataAdapter daagg = new System.Data.SqlClient.SqlDataAdapter(cmdagg))
                        {
                            daagg.Fill(dsswiggy, "tbl");
                        }
                    }
                    foreach (DataRow dr in dsswiggy.Tables[0].Rows)
                    {
                        // Flag "Z" and "S" choose between the two order-number labels. Rows with
                        // any other flag print nothing.
                        if (dr["Flag"].ToString() == "Z")
                        {
                            strlines2 = strlines2 + "Zomato Order No:" + dr["SOrder_No"].ToString() + "\n";
                        }
                        else if (dr["Flag"].ToString() == "S")
                        {
                            strlines2 = strlines2 + "Swiggy Order No:" + dr["SOrder_No"].ToString() + "\n";
                        }
                    }
                    if (ShowFlag)
                        strlines2 = strlines2 + Footer + "\n";
                    else
                        strlines2 = strlines2 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";
                    // The preview copy is taken here, so it leaves out the QR codes and the
                    // trailing feed.
                    strlines = strlines2;

                    // The text is written before the QR codes, so the codes print below the
                    // footer.
                    writer.Write(strlines2.ToCharArray());
                    string upiID = "";
                    string merchantName = "";
                    if (!ShowFlag)
                    {
                        // The last POS_Config row supplies the merchant name and UPI ID, and both
                        // must be set for a payment QR.
                        DataSet ds2 = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr2 in ds2.Tables[0].Rows)
                        {
                            merchantName = dr2["Merchant_Name"].ToString();
                            upiID = dr2["UPI_ID"].ToString();
                        }
                        if (upiID != "" && merchantName!="")
                        {
                            // The UPI URI carries billamt with two decimals and INR currency, e.g.
                            // am=432.50. totalbillamount is not used here.
                            string upiUrl = $"upi://pay?pa={upiID}&pn={merchantName}&am={billamt.ToString("0.00")}&cu=INR";
                            // printqrpayment receives the text, then RenderQR writes the code into
                            // the stream. The two calls go together for each QR.
                            printqrpayment(upiUrl);
                            RenderQR(writer);
                        }
                    }
                    if (!ShowFlag)
                    {
                        // A second QR is built from FURL, with merchantName reused to hold it.
                        DataSet ds2 = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr2 in ds2.Tables[0].Rows)
                        {
                            merchantName = dr2["FURL"].ToString();
                        }
                      
                        if (merchantName != "")
                        {
                            string upiUrl = merchantName;
                            printqrpayment(upiUrl);
                            RenderQR(writer);
                        }
                    }
                    // strlines2 is cleared so that only the feed and the cut go out in the last
                    // write.
                    strlines2 = "";
                    // Tear Off
                    for (int i = 0; i <= billAfter; i++)
                    {
                        strlines2 = strlines2 + "\n";
                    }

                    if (!ShowFlag)
                        strlines2 = strlines2 + Convert.ToChar(27).ToString() + "i";

                    writer.Write(strlines2.ToCharArray());
                    writer.Flush();
                }

                // Printing follows the format 7 path: the same bytes go to each matching 'B'
                // printer for this machine.
                if (!ShowFlag)
                {
                    System.Data.SqlClient.SqlCommand cmd2 = new System.Data.SqlClient.SqlCommand();
                    cmd2.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd2.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");
                    cmd2.Connection = global.conn;

                    using (System.Data.SqlClient.SqlDataReader dr2 = cmd2.ExecuteReader())
                    {
                        while (dr2.Read())
                        {
                                Print(dr2["Printer"].ToString(), m.ToArray());
                            }
                    }
                    cmd2.Dispose();
                    cmd2 = null;
                }
                else
                {
                    // Preview gets strlines, the copy taken before the QR codes and the feed.
                    global.objmain.Set_ReturnValue(strlines);
                }

                return true;
                }
                    catch (Exception ex)
                    {
                        // As in format 7, any exception, including one from the config, loyalty or
                        // order queries, shows the message and returns false.
                        MessageBox.Show(ex.Message.ToString(), "Print Error");
                        return false;
                    }

        }
    }
}
