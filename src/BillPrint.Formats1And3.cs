/*
 * Builds two thermal receipt layouts for a bill from parallel item, discount, tax and payment
 * lists. Each format method assembles the receipt text in a string. It writes logo bytes, that
 * text and printer commands into one BinaryWriter over a MemoryStream. When ShowFlag is false, the
 * stream's bytes go to every POS_Printer row flagged 'B' for this machine. When ShowFlag is true,
 * the text goes to Set_ReturnValue and nothing is printed. printqrpayment renders a QR bitmap to a
 * file in the startup folder, and BillPrintFormat3 calls it before each RenderQR.
 */
using System;
using System.Linq;
using System.Drawing.Printing;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Data;
using Main;
using Restaurant;
using System.Data.SqlClient;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using QRCoder;

namespace Restaurant
{
    partial class BillPrint
    {
        /// <summary>
        /// Lays out a 42-column receipt. Returns true after printing or handing back the text; any
        /// exception shows a message box and returns false, so callers never see it thrown.
        /// itemname sets the item count, and itemqty and itemRate are read at the same index.
        /// strdiscount drives dbldiscount, and strtaxdesc drives dbltax and dbltaxable. A partner
        /// list shorter than its driver throws and ends in false.
        /// </summary>
        private bool BillPrintFormat1(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid,
                                   ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax,
                                   double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName,
                                   string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string compguest, string billremark, string RoomNo, string companyname)
        {
            try
            {
                // str collects all receipt text, including the ESC sequences added when ShowFlag
                // is false. totalamount sums quantity times rate over the items.
                string str = "";
                double totalamount = 0;
                // m outlives the writer: it is read with ToArray after the using block has closed
                // it, which MemoryStream allows.
                MemoryStream m = new MemoryStream();
                using (BinaryWriter writer = new BinaryWriter(m))
                {
                    // ESC @ (27, 64) resets the printer. It is written straight to the stream, so
                    // it precedes the logo bytes and all of str.
                    if (!ShowFlag)
                        writer.Write((char)(27));
                    if (!ShowFlag)
                        writer.Write((char)64);
                    // The loop runs billBefore + 1 times, so billBefore 2 gives three leading
                    // newlines and a negative value gives none.
                    for (int k = 0; k <= billBefore; k++)
                    {
                        str += "\n";
                    }
                    RenderLogo(writer);
                    // ESC a 1 centres the lines that follow; nothing later in this method changes
                    // the alignment.
                    if (!ShowFlag)
                        str+= Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();

                    // A Q bill gets this do-not-pay banner above the header and again below the
                    // totals.
                    if (billstatus == "Q")
                    {
                        str += "******************************\n";
                        str += "Please Do Not Pay This Bill" + "\n";
                        str += "******************************\n";
                    }

                    // ESC ! sets the print mode for all later text until the next ESC !: 8 is
                    // emphasized, 16 double height, 32 double width, 0 normal. The emphasized
                    // header mode also covers the outlet, bill number and date lines.
                    if (ShowFlag)
                        str += Header + "\n";
                    else
                        str += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";
                    if (ShowFlag)
                        str += "Outlet  : " + posName.PadRight(32) + "\n";
                    else
                        str += "Outlet  : " + posName.PadRight(32) + "\n";
                    str += "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    str += "Date    : " + dt.ToString("dd/MM/yyyy")  + "  Time    : " + time.PadRight(10) + "\n";
                    // postype 0 prints a table line and postype 3 a room line, both built from
                    // tbl. The double height they set stays on through the guest block and the
                    // column heading until the ESC ! 0 below.
                    if (postype == "0")
                        str+=Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Table   : " + tbl.PadRight(12) + "Steward : " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        str += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Room   : " + tbl.PadRight(12) + "Steward : " + stw.PadRight(10) + "\n";

                    // A non-empty GSTIN puts the full guest block, with company and state, above
                    // the items. Without one, the shorter block near the end can print instead, so
                    // a bill never shows both.
                    if (gstin != "")
                    {
                        str += "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            str += "Company : " + companyname.PadRight(30) + "\n";
                        str += "Address : " + GuestAddress1.PadRight(30) + "\n";
                        str += GuestAddress2.PadRight(40) + "\n";
                        str += "Phone : " + guestPhone.PadRight(32) + "\n";
                        str += "GSTIN : " + gstin.PadRight(32) + "\n";
                        str += "State : " + statename.PadRight(32) + "\n";
                    }

                    str += "------------------------------------------\n";
                    str += "Item Name              Qty   Rate   Amount\n";
                    if (ShowFlag)
                        str += "------------------------------------------\n";
                    else
                        str += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    // The columns are name 23, qty 3, a space, rate 6, a space and amount 8, which
                    // totals 42 and matches the rules. A longer name is cut at 23 and the rest
                    // goes on its own line, so a 30-character name leaves 7 characters for line
                    // two. PadLeft never truncates, so a wider value lengthens the line.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        if (itemname[i].ToString().Length > 23)
                        {
                            
                            str += itemname[i].ToString().Substring(0, 23) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(6) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(8) + "\n";
                            str += itemname[i].ToString().Substring(23) + "\n";
                            
                        }
                        else
                            str += itemname[i].ToString().PadRight(23) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(6) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(8) + "\n";

                        // totalamount is rebuilt from the lists, separate from billamt. For
                        // example, 2 x 150.00 + 1 x 80.50 gives 380.50 for the Sub Total or Bill
                        // Amount line.
                        totalamount += Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]);
                    }
                    str += "------------------------------------------\n";
                    // Q bills show only the item total as Bill Amount; discounts, taxes and Gross
                    // Amount are left out.
                    if (billstatus == "Q")
                    {
                        if (ShowFlag)
                            str += "Bill Amount                     " + totalamount.ToString("0.00").PadLeft(10) + "\n";
                        else
                            str += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Bill Amount                     " + totalamount.ToString("0.00").PadLeft(10) + "\n";
                    }
                    else
                    {
                        if (ShowFlag)
                            str += "Sub Total                       " + totalamount.ToString("0.00").PadLeft(10) + "\n";
                        else
                            str += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Sub Total                       " + totalamount.ToString("0.00").PadLeft(10) + "\n";
                        if (!ShowFlag)
                            str += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString();
                        // Discount rows with a zero amount are skipped. The percentage is parsed
                        // and reformatted, so "10" prints as "Discount 10.00%" padded to 32, with
                        // the amount in 10 columns.
                        for (int igh = 0; igh <= strdiscount.Count - 1; igh++)
                        {
                            if (Convert.ToDouble(dbldiscount[igh]) != 0)
                                str += ("Discount " + Convert.ToDouble(strdiscount[igh]).ToString("0.00") + "%").PadRight(32) + Convert.ToDouble(dbldiscount[igh]).ToString("0.00").PadLeft(10) + "\n";
                        }
                        // Each non-zero tax prints its description in 20 columns, taxable value in
                        // 10 and tax in 12. A dbltaxable entry that matches the empty-string check
                        // is overwritten with 0 in the caller's own list.
                        for (int to = 0; to <= strtaxdesc.Count - 1; to++)
                        {
                            if (Convert.ToDouble(dbltax[to]) != 0)
                            {
                                if (dbltaxable[to] == (object)"")
                                    dbltaxable[to] = 0;
                                str += (strtaxdesc[to].ToString()).PadRight(20) + Convert.ToDouble(dbltaxable[to]).ToString("0.00").PadLeft(10) + Convert.ToDouble(dbltax[to]).ToString("0.00").PadLeft(12) + "\n";
                            }
                        }
                  
                        str += "------------------------------------------\n";
                        // Gross Amount shows billamt, the caller's figure, not totalamount. On the
                        // printer it uses double width (ESC ! 32), so 12 + 9 = 21 characters fill
                        // the 42-column line.
                        if (ShowFlag)
                            str += "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                        else
                            str += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    }
                    if (billremark!="")
                        str += "Remark: " + billremark.PadRight(32) + "\n";
                                        
                    // ESC ! 0 returns to normal size before the rule, so everything after it
                    // prints unscaled until the footer.
                    if (ShowFlag)
                        str += "------------------------------------------\n";
                    else
                        str += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";

                    if (billstatus == "Q")
                    {
                        str += "******************************" + "\n";
                        str += "Please Do Not Pay This Bill" + "\n";
                        str += "******************************" + "\n";
                    }

                    // A non-zero tender adds paid and change lines. Change is tender minus
                    // billamt, e.g. 500.00 - 432.50 = 67.50, and it prints negative when tender is
                    // short.
                    if (tender != 0)
                    {
                        str += "Paid Amount".PadRight(30) + tender.ToString("0.00").PadLeft(10) + "\n";
                        str += "Return Amount".PadRight(30) + (tender - billamt).ToString("0.00").PadLeft(10) + "\n";
                        str += "------------------------------------------\n";
                    }
                    // This short guest block, without company, GSTIN or state, needs a guest name
                    // and no GSTIN.
                    if (gstin=="" && GuestName != "")
                    {
                        str += "Name : " + GuestName.PadRight(33) + "\n";
                        str += "Address : " + GuestAddress1.PadRight(30) + "\n";
                        str += GuestAddress2.PadRight(40) + "\n";
                        str += "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    if (RoomNo != "")
                        str += "Room No: " + RoomNo.PadRight(31) + "\n";
                    // Q bills also list compguest and, after two blank lines, a signature line.
                    if (billstatus == "Q")
                    {
                        str += "Guest: " + compguest + "\n";
                    }
                    if (billstatus == "Q")
                    {
                        str += "\n";
                        str += "\n";
                        str += "                    Auth. Signature" + "\n";
                    }

                    if (ShowFlag)
                        str += Footer + "\n";
                    else
                        str += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";
                    RenderLogoFooter(writer);
                    // Like the leading feed, this emits billAfter + 1 newlines before the cut.
                    for (int k = 0; k <= billAfter; k++)
                    {
                        str += "\n";
                    }
                    // ESC i asks the printer to cut once the feed lines have gone out.
                    if (!ShowFlag)
                        str += Convert.ToChar(27).ToString() + "i";
                    // Everything gathered in str goes out in this one call. It lands after any
                    // bytes that RenderLogo and RenderLogoFooter already wrote to the stream.
                    writer.Write(str.ToCharArray());
                    writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    writer.Write((byte)(66));
                    writer.Write((byte)(0x3));
                    writer.Flush();
                }
                // Every POS_Printer row with Flag 'B' for this machine name gets the same bytes; a
                // null name is matched as an empty string. With no matching row nothing prints,
                // and the method still returns true.
                if(!ShowFlag)
                {
                    // The command uses the shared @global.conn, which must already be open.
                    // ExecuteReader throws on a closed connection, and the catch turns that into
                    // false.
                    SqlCommand COM_Printer = new SqlCommand();
                    COM_Printer.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    COM_Printer.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName() ?? "");
                    COM_Printer.Connection = @global.conn;
                    using (SqlDataReader dr_Printer = COM_Printer.ExecuteReader())
                    {
                        while (dr_Printer.Read())
                        {
                            Print(dr_Printer["Printer"].ToString(), m.ToArray());
                        }
                    }
                    COM_Printer.Dispose();
                }
                else
                {
                    // In show mode only str is handed back. The reset, logo and cut bytes went to
                    // the stream alone.
                    @global.objmain.Set_ReturnValue(str);
                }
                return true;

            }
            catch (Exception ex)
            {
                // Any failure in layout, parsing or printing ends here with the exception message
                // and a false result.
                MessageBox.Show(ex.Message, "Print Error");
                return false;
            }
        }

        /// <summary>
        /// Encodes qrstring as a QR image and saves it as tmp.bmp in the startup folder, replacing
        /// the previous file on every call.
        /// </summary>
        private void printqrpayment(string qrstring)
        {
            QRCodeGenerator qrGenerator = new QRCodeGenerator();
            // ECC level Q lets roughly a quarter of the symbol be damaged and still scan.
            QRCodeData qrCodeData = qrGenerator.CreateQrCode(qrstring, QRCodeGenerator.ECCLevel.Q);
            QRCode qrCode = new QRCode(qrCodeData);
            // The argument 6 draws each QR module as 6 by 6 pixels.
            Bitmap qrCodeImage = qrCode.GetGraphic(6);
            qrCodeImage.Save(Application.StartupPath+"/tmp.bmp");
        }

        /// <summary>
        /// Lays out a 42-column receipt with company name, pax, variants, payments, card balance
        /// and optional QR codes. It has the same true/false contract and list pairing as
        /// BillPrintFormat1. In addition, variants is read at each item index, and arpaymode pairs
        /// with arpayamt.
        /// </summary>
        private bool BillPrintFormat3(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid,
                                  ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax,
                                  double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName,
                                  string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark,
                                  string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string RoomNo, string companyname, double totalbillamount)
        {
            try
            {
                // bill is the working buffer, written to the stream in two pieces: first the body,
                // then, after any QR codes, the trailing feed and cut. str keeps the body for show
                // mode.
                string str = "";
                string bill = "";
                double totalamount = 0;
                MemoryStream m = new MemoryStream();
                using (BinaryWriter writer = new BinaryWriter(m))
                {
                    // The reset is part of bill, so it reaches the stream after any bytes
                    // RenderLogo writes below.
                    if (!ShowFlag)
                        if (!ShowFlag)
                        { bill += Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString(); } // This Command Resets the printer 
                    for (int k = 0; k <= billBefore; k++)
                    {
                        bill += "\n";
                    }
                    if (!ShowFlag) bill += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString(); // center
                    RenderLogo(writer);

                    // Status Q prints an NC banner and status C a cancelled banner; any other
                    // status prints neither.
                    if (billstatus == "Q")
                    {
                        bill += "***** NC Bill *****" + "\n";
                    }
                    if (billstatus == "C")
                    {
                        bill += "***** Cancelled Bill *****" + "\n";
                    }
                    // The company name from getCompName prints in double height, and then the
                    // header prints emphasized.
                    if (ShowFlag)
                        bill += @global.objmain.getCompName() + "\n";
                    else
                        bill += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + @global.objmain.getCompName() + "\n";
                    if (ShowFlag)
                        bill += Header + "\n";
                    else
                        bill += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";
                    bill += "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    bill += "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    // Table or room number, pax and steward share one line: 6 + 10 + 5 + 3 + 5 +
                    // 10 gives 39 characters when the values fit their pads.
                    if (postype == "0")
                        bill += "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        bill += "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (gstin != "")
                    {
                        bill += "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            bill += "Company : " + companyname.PadRight(30) + "\n";
                        bill += "Address : " + GuestAddress1.PadRight(30) + "\n";
                        bill += GuestAddress2.PadRight(40) + "\n";
                        bill += "Phone : " + guestPhone.PadRight(32) + "\n";
                        bill += "GSTIN : " + gstin.PadRight(32) + "\n";
                        bill += "State : " + statename.PadRight(32) + "\n";
                    }


                    bill += "------------------------------------------\n";
                    bill += "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag)
                        bill += "------------------------------------------\n";
                    else
                        bill += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";

                    // The columns here are 20 + 3 + 1 + 7 + 1 + 10 = 42. Overflow past 20
                    // characters goes to a second line padded to 40. A non-empty variants entry
                    // adds its own line under the item.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        if (itemname[i].ToString().Length > 20)
                        {
                            bill += itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            bill += itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            bill += itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                        if (variants[i].ToString() != "")
                            bill += variants[i].ToString().PadRight(40) + "\n";
                        totalamount += Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]);
                    }
                    bill += "------------------------------------------\n";
                    if (ShowFlag)
                        bill += "Sub Total                       " + totalamount.ToString("0.00").PadLeft(10) + "\n";
                    else
                        bill += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Sub Total                       " + totalamount.ToString("0.00").PadLeft(10) + "\n";
                    // The percentage is printed as passed, not parsed, so "10" shows as "Discount
                    // 10%" and "12.5" as "Discount 12.5%".
                    string dsc = "";
                    for (int to = 0; to <= strdiscount.Count - 1; to++)
                    {
                        if (Convert.ToDouble(dbldiscount[to]) != 0)
                        {
                            dsc = "Discount " + strdiscount[to].ToString() + "%";
                            bill += (dsc).PadRight(32) + Convert.ToDouble(dbldiscount[to]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    // Each non-zero tax gets description in 32 and amount in 10; unlike
                    // BillPrintFormat1, taxable values are not printed.
                    for (int to = 0; to <= strtaxdesc.Count - 1; to++)
                    {

                        if (Convert.ToDouble(dbltax[to]) != 0)
                            bill += ((strtaxdesc[to].ToString()).PadRight(32) + Convert.ToDouble(dbltax[to]).ToString("0.00").PadLeft(10) + "\n");
                    }
                    bill += "------------------------------------------\n";
                    if (ShowFlag)
                        bill += "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        bill += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";

                    if (ShowFlag)
                        bill += "------------------------------------------\n";
                    else
                        bill += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    // A non-zero totalbillamount adds a Total of Bills line, in double height when
                    // printing.
                    if (totalbillamount != 0)
                    {
                        if (ShowFlag)
                            bill += "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                        else
                            bill += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                    }
                    // paymentPrinted records whether any payment row was printed, so the closing rule
                    // appears only under a payment list.
                    bool paymentPrinted = false;
                    // Each payment prints its mode padded to 30 and its amount in 10. An empty
                    // list prints no rows and so no closing rule.
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        paymentPrinted = true;
                        bill += arpaymode[i].ToString().PadRight(30) + Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (RoomNo != "")
                        bill += "Room No: " + RoomNo.PadRight(31) + "\n";

                    if (paymentPrinted)
                        bill += "------------------------------------------\n";
                    if (gstin == "" && GuestName != "")
                    {

                        bill += "Name : " + GuestName.PadRight(33) + "\n";
                        bill += "Address : " + GuestAddress1.PadRight(30) + "\n";
                        bill += GuestAddress2.PadRight(40) + "\n";
                        bill += "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    // Q and C bills show billreason after the Comp. Guest label.
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        bill += "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        bill += (billremark) + "\n";
                    // Card lines need a card number. The balance is cardbalance minus the
                    // refundable deposit, e.g. 1000 - 200 = 800.00. If cardbalance is not numeric,
                    // the error is swallowed, and the card and refundable lines already added
                    // stay.
                    if (cardno != "")
                    {
                        try
                        {
                            bill += "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            bill += "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            bill += "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch
                        {
                        }
                    }

                    if (billstatus == "Q")
                    {
                        bill += "\n";
                        bill += "\n";
                        bill += "                    Auth. Signature" + "\n";
                    }
                    
                    if (ShowFlag)
                        bill += Footer + "\n";
                    else
                        bill += Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";

                    // str takes the body only, so the QR codes and trailing newlines added
                    // afterwards never reach the show-mode text.
                    str = bill;
                    writer.Write(bill.ToCharArray());

                    string upiid = "";string merid = "";
                    if (!ShowFlag)
                    {
                        // If POS_Config has several rows, the last row's values win. An empty
                        // merchant name or UPI ID skips the payment QR.
                        DataSet ds1 = @global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow drr in ds1.Tables[0].Rows)
                        {
                            merid = drr["Merchant_Name"].ToString();
                            upiid = drr["UPI_ID"].ToString();
                        }

                        if (upiid != "" && merid != "")
                        {
                            // The amount parameter is billamt with two decimals, so 432.5 becomes
                            // am=432.50, followed by the INR currency code.
                            string qrstring = "upi://pay?pa=" + upiid + "&pn=" + merid + "&am=" + billamt.ToString("0.00") + "&cu=INR";

                            // printqrpayment saves the bitmap file, and then RenderQR writes to
                            // the stream after the body text.
                            printqrpayment(qrstring);
                            RenderQR(writer);
                        }
                    }

                    if (!ShowFlag)
                    {
                        // merid is reused to hold FURL. A non-empty value is encoded verbatim as a
                        // second QR code after the payment one.
                        DataSet ds1 = @global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow drr in ds1.Tables[0].Rows)
                        {
                            merid = drr["FURL"].ToString();
                        }

                        if (merid != "")
                        {
                            string qrstring = merid;
                            printqrpayment(qrstring);
                            RenderQR(writer);
                        }
                    }

                    // bill is cleared so that the second write carries only the billAfter + 1 feed
                    // lines and the cut.
                    bill = "";
                    for (int k = 0; k <= billAfter; k++)
                    {
                        bill += "\n";
                    }
                    if (!ShowFlag)
                        bill += Convert.ToChar(27).ToString() + "i";
                    writer.Write(bill.ToCharArray());

                    writer.Flush();
                }
                // Printing works as in BillPrintFormat1: the same bytes go to each flagged printer
                // for this machine, over an already-open shared connection.
                if (!ShowFlag)
                {
                    SqlCommand COM_Printer = new SqlCommand();
                    COM_Printer.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    COM_Printer.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName() ?? "");
                    COM_Printer.Connection = @global.conn;
                    using (SqlDataReader dr_Printer = COM_Printer.ExecuteReader())
                    {
                        while (dr_Printer.Read())
                        {
                            Print(dr_Printer["Printer"].ToString(), m.ToArray());
                        }
                    }
                    COM_Printer.Dispose();
                }
                else
                {
                    @global.objmain.Set_ReturnValue(str);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the database or QR steps, is shown in a
                // message box and the method returns false.
                MessageBox.Show(ex.Message, "Print Error");
                return false;
            }
        }
    }
}
