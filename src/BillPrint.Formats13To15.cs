/*
 * Builds a 42-column restaurant bill receipt in one of three near-identical layouts. The output is
 * either ESC/POS bytes for receipt printers or plain preview text. Each method concatenates one
 * string from the passed item, discount, tax, payment and guest data, and ShowFlag decides whether
 * printer control codes are included. When printing, the text, then up to two QR codes driven by
 * POS_Config, then trailing feeds and a cut command go into a MemoryStream, and the same bytes are
 * sent to every POS_Printer row flagged B for this machine. When previewing, only the text is
 * handed back through global.objmain.Set_ReturnValue, and failures show a message box and return
 * false.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data;

using System.Security.Cryptography;
using System.Net.Mail;
using Main;
using System.IO.Compression;
using QRCoder;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Restaurant
{
    partial class BillPrint
    {
        //For rept13
        bool BillPrintFormat13(string Header, string Footer, int billBefore, int billAfter,
           string posName, string BillNo, DateTime dt, string time, string uid,
           ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag,
            ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax,
            double billamt, string postype, string tbl, string stw, double tender,
            ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2,
            string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance,
            string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode,
            ArrayList payamt, string RoomNo,string companyname)
        {

            // Format 13 prints the header, then bill number, date and time, a table or room line
            // chosen by postype, then items, subtotal, discounts, taxes and gross amount, then
            // payments, guest, card and footer. The parallel lists are read by index. itemqty,
            // itemRate and variants need at least as many entries as itemname, dbldiscount as many
            // as strdiscount, and dbltax as many as strtaxdesc. Otherwise an index exception falls
            // through to the Print Error path and the method returns false.
            try
            {
                // Snapshot of the text section only. It is taken before any QR code or trailing
                // feed is written, and it is what preview mode hands back to the caller.
                string previewText = "";
                // Accumulates the whole text section. Most rows are padded to exactly 42
                // characters so the columns line up on the paper, but PadRight and PadLeft never
                // truncate, so longer values widen a row instead.
                string strPrintnewch = "";
                // Running sum of quantity times rate, printed as Sub Total. Discounts and taxes
                // are never subtracted from or added to it; the Gross Amount line prints billamt
                // from the caller instead of anything computed here.
                double gtotal = 0;

                // Holds the raw bytes for the printers. It is read with ToArray after the writer's
                // using block has closed it, and ToArray still returns the written contents of a
                // closed MemoryStream.
                MemoryStream m = new MemoryStream();
                // BinaryWriter.Write(char[]) encodes with the writer's default UTF-8 encoding.
                // ASCII text and control codes map to one byte each, while any non-ASCII character
                // in names or addresses becomes several bytes.
                using (BinaryWriter br = new BinaryWriter(m))
                {
                    //ENTRY POINT OF DOS LANGUAGE STARTS HERE
                    if (!ShowFlag)
                        if (!ShowFlag)
                        {
                            // ESC @ initializes the printer so modes left over from an earlier job
                            // do not leak into this bill. It is only sent in print mode.
                            strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                       Convert.ToChar(64);
                        }

                    // The bound is inclusive, so billBefore + 1 blank lines are fed. For example,
                    // billBefore = 2 gives three lines, 0 gives one, and a negative value gives
                    // none.
                    for (int l = 0; l <= billBefore; l++)
                    {
                        strPrintnewch = strPrintnewch + "\n";
                    }
                    // ESC a 1 selects centre alignment. It is appended whatever ShowFlag is, so
                    // these three characters also end up in the preview text.
                    strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                        Convert.ToChar(97) + Convert.ToChar(1);
                    // Status Q marks a no-charge bill. Further down it also adds the Comp. Guest
                    // reason line and the signature space.
                    if (billstatus == "Q")
                    {
                        strPrintnewch = strPrintnewch + "***** NC Bill *****\n";
                    }
                    // Status C marks a cancelled bill and, like Q, later prints the Comp. Guest
                    // reason line.
                    if (billstatus == "C")
                    {
                        strPrintnewch = strPrintnewch + "***** Cancelled Bill *****\n";
                    }
                    // In print mode, ESC ! 16 selects double-height characters for the company
                    // name; the preview gets the bare name.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + global.objmain.getCompName() + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                         "!" + Convert.ToChar(16) + global.objmain.getCompName() + "\n";

                    // ESC ! 8 selects emphasized print for the header. That mode stays on through
                    // the bill number, date, seating and guest lines until the ESC ! 0 before the
                    // item rows.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + Header + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                       "!" + Convert.ToChar(8) + Header + "\n";

                    // The widths add up to the paper width when the values fit: 10 label + 12 bill
                    // number + 10 label + 10 cashier = 42.
                    strPrintnewch = strPrintnewch + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    // The slash in a .NET custom date format stands for the current culture's date
                    // separator, so the printed separator follows the machine's settings. The row
                    // is 10 + 10 + 12 + 10 = 42 characters.
                    strPrintnewch = strPrintnewch + "Date    : " + dt.ToString("dd/MM/yyyy") +
                        "  Time    : " + time.PadRight(10) + "\n";
                    // Only postype 0 (table) and 3 (room) print a seating line, and both take the
                    // number from tbl; any other postype prints none.
                    if (postype == "0")
                        strPrintnewch = strPrintnewch + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) +
                         "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        strPrintnewch = strPrintnewch + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) +
                    "Stw: " + stw.PadRight(10) + "\n";
                    // A non-empty GSTIN puts the full guest block, with company, GSTIN and state
                    // name, above the items. Without a GSTIN, a shorter block may follow the
                    // payments instead, so at most one guest block is printed.
                    if (gstin != "")
                    {


                        strPrintnewch = strPrintnewch + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            strPrintnewch = strPrintnewch + "Company : " + companyname.PadRight(30) + "\n";
                        strPrintnewch = strPrintnewch + "Address : " + GuestAddress1.PadRight(30) + "\n";

                        // The second address line has no label and fills 40 columns.
                        strPrintnewch = strPrintnewch + GuestAddress2.PadRight(40) + "\n";
                        strPrintnewch = strPrintnewch + "Phone : " + guestPhone.PadRight(32) + "\n";
                        strPrintnewch = strPrintnewch + "GSTIN : " + gstin.PadRight(32) + "\n";
                        strPrintnewch = strPrintnewch + "State : " + statename.PadRight(32) + "\n";
                    }

                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    // The headings match the item row layout: name 20, quantity 3, a space, rate
                    // 7, a space, amount 10, for 42 in all.
                    strPrintnewch = strPrintnewch + "Item Name           Qty    Rate     Amount\n";
                    // ESC ! 0 returns to normal print before the item rows, ending the emphasized
                    // mode set for the header.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                    "!" + Convert.ToChar(0) + "------------------------------------------\n";
                    // Each item prints one row of name, quantity, rate and line amount, plus its
                    // variant line when present, and adds quantity times rate to gtotal. An empty
                    // itemname list prints no rows and a Sub Total of 0.00.
                    for (int cnt = 0; cnt <= itemname.Count - 1; cnt++)
                    {

                        // Names longer than 20 characters are cut at 20 for the row, and the rest
                        // goes on its own line. For example, a 26-character name with quantity 2
                        // and rate 150 prints its first 20 characters, "  2", " 150.00" and "
                        // 300.00", then the last 6 characters padded to 40.
                        if (itemname[cnt].ToString().Length > 20)
                        {
                            // The quantity uses its own ToString and is only padded to 3. A value
                            // such as 12.5 therefore pushes the rate and amount columns to the
                            // right.
                            strPrintnewch = strPrintnewch + itemname[cnt].ToString().Substring(0, 20) +
                            itemqty[cnt].ToString().PadLeft(3) + " " +
                            Convert.ToDouble(itemRate[cnt]).ToString("0.00").PadLeft(7) + " " +
                            (Convert.ToDouble(itemRate[cnt]) * Convert.ToDouble(itemqty[cnt])).ToString("0.00").PadLeft(10) + "\n";
                            strPrintnewch = strPrintnewch + itemname[cnt].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            strPrintnewch = strPrintnewch + itemname[cnt].ToString().PadRight(20) +
                                itemqty[cnt].ToString().PadLeft(3) + " " +
                                Convert.ToDouble(itemRate[cnt]).ToString("0.00").PadLeft(7) + " " +
                                (Convert.ToDouble(itemRate[cnt]) * Convert.ToDouble(itemqty[cnt])).ToString("0.00").PadLeft(10) + "\n";
                        // A non-empty variant string prints on its own line under the item; an
                        // empty one adds nothing.
                        if (variants[cnt].ToString() != "")
                            strPrintnewch = strPrintnewch + variants[cnt].ToString().PadRight(40) + "\n";
                        gtotal = gtotal + (Convert.ToDouble(itemqty[cnt]) * Convert.ToDouble(itemRate[cnt]));
                    }
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    // The Sub Total label is padded with spaces to 32 columns before the 10-wide
                    // amount. In print mode it is emphasized with ESC ! 8, which stays on for the
                    // discount and tax rows.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "Sub Total                       " + gtotal.ToString("0.00").PadLeft(10) + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                "!" + Convert.ToChar(8) + "Sub Total                       " + gtotal.ToString("0.00").PadLeft(10) + "\n";

                    string str = "";
                    // Discount rows with a zero amount are skipped. In this format every printed
                    // label is just "Discount" without the strdiscount entry, so two non-zero
                    // discounts appear as identical labels with different amounts.
                    for (int cnt = 0; cnt <= strdiscount.Count - 1; cnt++)
                    {
                        if (Convert.ToDouble(dbldiscount[cnt]) != 0)
                        {
                            str = "Discount ";
                            strPrintnewch = strPrintnewch + str.PadRight(32) + Convert.ToDouble(dbldiscount[cnt]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    // Each non-zero tax amount prints its strtaxdesc text in 32 columns followed
                    // by a 10-wide amount; zero taxes are left out entirely.
                    for (int cnt = 0; cnt <= strtaxdesc.Count - 1; cnt++)
                    {
                        if (Convert.ToDouble(dbltax[cnt]) != 0)
                            strPrintnewch = strPrintnewch + strtaxdesc[cnt].ToString().PadRight(32)
                            + Convert.ToDouble(dbltax[cnt]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    // ESC ! 32 selects double width, so in print mode the label and amount shrink
                    // to 12 + 9 = 21 characters. Doubled, they fill the same 42 columns; the
                    // preview keeps the normal 32 + 10 layout.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                 "!" + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";

                    // In print mode this rule is preceded by ESC ! 0, so the double width used for
                    // Gross Amount does not carry into the payment rows.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                    "!" + Convert.ToChar(0) + "------------------------------------------\n";

                    // Becomes true once any payment row is printed, so the closing rule after the
                    // payment section appears only when there was at least one payment.
                    bool FirstFlag = false;
                    // Payment rows pair arpaymode and arpayamt by index, each row being 30 + 10 =
                    // 40 characters.
                    for (int cnt = 0; cnt <= arpaymode.Count - 1; cnt++)
                    {

                        FirstFlag = true;
                        strPrintnewch = strPrintnewch + arpaymode[cnt].ToString().PadRight(30) + Convert.ToDouble(arpayamt[cnt]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    // The room number line is placed after the payment rows and before their
                    // closing rule, and only when RoomNo is non-empty.
                    if (RoomNo != "")
                        strPrintnewch = strPrintnewch + "Room No: " + RoomNo.PadRight(31) + "\n";
                    if (FirstFlag)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";


                    // This is the short guest block for bills without a GSTIN. It is skipped when
                    // the guest name is empty, even if address or phone are set.
                    if (gstin == "" && GuestName != "")
                    {


                        strPrintnewch = strPrintnewch + "Name : " + GuestName.PadRight(33) + "\n";
                        strPrintnewch = strPrintnewch + "Address : " + GuestAddress1.PadRight(30) + "\n";

                        strPrintnewch = strPrintnewch + GuestAddress2.PadRight(40) + "\n";
                        strPrintnewch = strPrintnewch + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    // Both NC and cancelled bills print billreason after this label.
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        //Guest
                        strPrintnewch = strPrintnewch + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        strPrintnewch = strPrintnewch + billremark + "\n";

                    // Card details print only when a card number is given; the session is joined
                    // to it with a slash.
                    if (cardno != "")
                    {
                        // If cardbalance is not numeric, the conversion throws and is swallowed
                        // here. The Card No and Refundable lines already appended stay in the
                        // text; only the Balance line is lost, and the bill still prints.
                        try
                        {
                            strPrintnewch = strPrintnewch + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            strPrintnewch = strPrintnewch + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            // The shown balance is the card balance minus the refundable deposit.
                            // For example, cardbalance "500" with depositrefundable 100 prints
                            // 400.00.
                            strPrintnewch = strPrintnewch + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch
                        {
                        }
                    }

                    // NC bills get two blank lines and a signature caption indented 20 spaces.
                    if (billstatus == "Q")
                    {
                        strPrintnewch = strPrintnewch + "\n";
                        strPrintnewch = strPrintnewch + "\n";
                        strPrintnewch = strPrintnewch + "                    Auth. Signature\n";
                    }
                    // In print mode the footer is emphasized with ESC ! 8.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + Footer + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
               "!" + Convert.ToChar(8) + Footer + "\n";
                    // Because the snapshot is taken here, the preview never contains QR data,
                    // trailing feed lines or the cut command.
                    previewText = strPrintnewch;

                    //For QR CODE Printing
                    br.Write(strPrintnewch.ToCharArray());

                    // MerchantName is reused further down to hold the FURL value.
                    string MerchantName, UpiId;
                    MerchantName = ""; UpiId = "";
                    // QR codes are produced only for the printer; preview mode runs neither
                    // POS_Config query.
                    if (!ShowFlag)
                    {
                        // With several POS_Config rows, the loop keeps the last row's values. With
                        // no rows, both stay empty and no payment QR is printed.
                        DataSet dsreturn = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr in dsreturn.Tables[0].Rows)
                        {
                            MerchantName = dr["Merchant_Name"].ToString();
                            UpiId = dr["UPI_ID"].ToString();
                        }
                        if (UpiId != "" && MerchantName != "")
                        {
                            // Builds a UPI payment link from the payee address, payee name, the
                            // bill amount to two decimals and currency INR. For example, billamt
                            // 1234.5 gives am=1234.50.
                            string Url = "upi://pay?pa=" + UpiId + "&pn=" + MerchantName + "&am=" + billamt.ToString("0.00") + "&cu=INR";

                            // printqrpayment receives the link first, then RenderQR writes into
                            // br. The QR therefore lands after the bill text and before the
                            // trailing feed lines.
                            printqrpayment(Url);
                            RenderQR(br);
                        }
                    }

                    if (!ShowFlag)
                    {

                        // A second QR is printed from the FURL column whenever it is non-empty,
                        // independently of the payment QR. The last row wins again, and with no
                        // rows MerchantName stays empty.
                        DataSet dsreturn = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr in dsreturn.Tables[0].Rows)
                        {
                            MerchantName = dr["FURL"].ToString();

                        }
                        if (MerchantName != "")
                        {
                            string Url = MerchantName;

                            printqrpayment(Url);
                            RenderQR(br);
                        }
                    }
                    // The buffer is cleared because the text section has already been written to
                    // br; only the trailing part is built from here.
                    strPrintnewch = "";
                    // The bound is inclusive again, so billAfter + 1 line feeds advance the paper
                    // after the last printed line.
                    for (int l = 0; l <= billAfter; l++)
                    {
                        strPrintnewch = strPrintnewch + "\n";
                    }
                    // ESC i is an ESC/POS paper cut command, sent only to a real printer.
                    if (!ShowFlag)
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) + "i";
                    br.Write(strPrintnewch.ToCharArray());
                    // The flush happens inside the using block so every text and QR byte is in m
                    // before ToArray reads it.
                    br.Flush();
                }
                // The bill goes to every printer registered with flag B for this machine name. If
                // no row matches, nothing is printed, yet the method still returns true.
                if (!ShowFlag)
                {
                    SqlCommand cmdn = new SqlCommand();
                    cmdn.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmdn.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    // The command runs on the shared global.conn without opening it, so that
                    // connection has to be open already or ExecuteReader throws.
                    cmdn.Connection = global.conn;

                    using (SqlDataReader drn = cmdn.ExecuteReader())
                    {
                        while (drn.Read())
                        {
                            // Every matching printer receives the same byte array.
                            Print(drn["Printer"].ToString(), m.ToArray());
                        }
                    }
                    // The reader is closed by its using block before the command is disposed, so
                    // the shared connection is free for later commands.
                    cmdn.Dispose();
                }
                else
                {
                    // Preview mode returns the plain text through the main object instead of
                    // printing.
                    global.objmain.Set_ReturnValue(previewText);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from formatting, the queries or printing ends here. The user sees
                // the message, the caller gets false, and in preview mode no text is set.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }



        //For Rept 14
        bool BillPrintFormat14(string Header, string Footer, int billBefore, int billAfter,
           string posName, string BillNo, DateTime dt, string time, string uid,
           ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag,
            ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax,
            double billamt, string postype, string tbl, string stw, double tender,
            ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2,
            string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance,
            string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode,
            ArrayList payamt, string RoomNo,string companyname)
        {

            // Format 14 builds the same receipt as format 13, with two differences. It always
            // prints the Room, Pax and Stw line without looking at postype, and each discount row
            // names its rate from strdiscount with a percent sign. The index rules on the parallel
            // lists are the same.
            try
            {
                // Holds the text-only copy returned in preview mode.
                string previewText = "";
                string strPrintnewch = "";
                // Totals quantity times rate; the Gross Amount line still uses billamt.
                double gtotal = 0;

                // Collects the text, any QR output and the trailing cut. It is read after the
                // writer closes it, once per matching printer.
                MemoryStream m = new MemoryStream();
                using (BinaryWriter br = new BinaryWriter(m))
                {
                    //ENTRY POINT OF DOS LANGUAGE STARTS HERE
                    if (!ShowFlag)
                        if (!ShowFlag)
                        {
                            // ESC @ resets the printer, in print mode only.
                            strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                       Convert.ToChar(64);
                        }

                    // Feeds billBefore + 1 lines; a value of 0 still feeds one.
                    for (int l = 0; l <= billBefore; l++)
                    {
                        strPrintnewch = strPrintnewch + "\n";
                    }
                    // Centre alignment is appended in both modes.
                    strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                        Convert.ToChar(97) + Convert.ToChar(1);
                    // Q adds the NC banner here and, later, the reason and signature lines.
                    if (billstatus == "Q")
                    {
                        strPrintnewch = strPrintnewch + "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        strPrintnewch = strPrintnewch + "***** Cancelled Bill *****\n";
                    }
                    // Double height for the company name on the printer.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + global.objmain.getCompName() + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                         "!" + Convert.ToChar(16) + global.objmain.getCompName() + "\n";

                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + Header + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                       "!" + Convert.ToChar(8) + Header + "\n";

                    // This row is 42 columns when the bill number and cashier fit their widths.
                    strPrintnewch = strPrintnewch + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    strPrintnewch = strPrintnewch + "Date    : " + dt.ToString("dd/MM/yyyy") +
                        "  Time    : " + time.PadRight(10) + "\n";
                    // This line is printed unconditionally, so a table bill also shows its tbl
                    // value under the Room label, and postype is never read in this format.
                    strPrintnewch = strPrintnewch + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) +
                "Stw: " + stw.PadRight(10) + "\n";
                    // A GSTIN moves the full guest block above the items.
                    if (gstin != "")
                    {


                        strPrintnewch = strPrintnewch + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            strPrintnewch = strPrintnewch + "Company : " + companyname.PadRight(30) + "\n";
                        strPrintnewch = strPrintnewch + "Address : " + GuestAddress1.PadRight(30) + "\n";

                        strPrintnewch = strPrintnewch + GuestAddress2.PadRight(40) + "\n";
                        strPrintnewch = strPrintnewch + "Phone : " + guestPhone.PadRight(32) + "\n";
                        strPrintnewch = strPrintnewch + "GSTIN : " + gstin.PadRight(32) + "\n";
                        strPrintnewch = strPrintnewch + "State : " + statename.PadRight(32) + "\n";
                    }

                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    strPrintnewch = strPrintnewch + "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                    "!" + Convert.ToChar(0) + "------------------------------------------\n";
                    // The item rows use the same 20/3/7/10 column layout as the heading.
                    for (int cnt = 0; cnt <= itemname.Count - 1; cnt++)
                    {

                        // Over-length names wrap: 20 characters on the row, and the rest on a
                        // 40-wide line.
                        if (itemname[cnt].ToString().Length > 20)
                        {
                            strPrintnewch = strPrintnewch + itemname[cnt].ToString().Substring(0, 20) +
                            itemqty[cnt].ToString().PadLeft(3) + " " +
                            Convert.ToDouble(itemRate[cnt]).ToString("0.00").PadLeft(7) + " " +
                            (Convert.ToDouble(itemRate[cnt]) * Convert.ToDouble(itemqty[cnt])).ToString("0.00").PadLeft(10) + "\n";
                            strPrintnewch = strPrintnewch + itemname[cnt].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            strPrintnewch = strPrintnewch + itemname[cnt].ToString().PadRight(20) +
                                itemqty[cnt].ToString().PadLeft(3) + " " +
                                Convert.ToDouble(itemRate[cnt]).ToString("0.00").PadLeft(7) + " " +
                                (Convert.ToDouble(itemRate[cnt]) * Convert.ToDouble(itemqty[cnt])).ToString("0.00").PadLeft(10) + "\n";
                        if (variants[cnt].ToString() != "")
                            strPrintnewch = strPrintnewch + variants[cnt].ToString().PadRight(40) + "\n";
                        // The subtotal never includes discounts or taxes.
                        gtotal = gtotal + (Convert.ToDouble(itemqty[cnt]) * Convert.ToDouble(itemRate[cnt]));
                    }
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "Sub Total                       " + gtotal.ToString("0.00").PadLeft(10) + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                "!" + Convert.ToChar(8) + "Sub Total                       " + gtotal.ToString("0.00").PadLeft(10) + "\n";

                    string str = "";
                    // Only non-zero discounts print.
                    for (int cnt = 0; cnt <= strdiscount.Count - 1; cnt++)
                    {
                        if (Convert.ToDouble(dbldiscount[cnt]) != 0)
                        {
                            // The label joins the strdiscount entry and a percent sign. For
                            // example, an entry of "10" prints "Discount 10%" padded to 32
                            // columns, then the amount in 10; the sign is added as text, so an
                            // entry that already contains one would print it twice.
                            str = "Discount " + strdiscount[cnt].ToString() + "%";
                            strPrintnewch = strPrintnewch + str.PadRight(32) + Convert.ToDouble(dbldiscount[cnt]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    for (int cnt = 0; cnt <= strtaxdesc.Count - 1; cnt++)
                    {
                        // Zero tax amounts are left out.
                        if (Convert.ToDouble(dbltax[cnt]) != 0)
                            strPrintnewch = strPrintnewch + strtaxdesc[cnt].ToString().PadRight(32)
                            + Convert.ToDouble(dbltax[cnt]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    // Double width in print mode uses the 12 + 9 layout.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                 "!" + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";

                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                    "!" + Convert.ToChar(0) + "------------------------------------------\n";

                    bool FirstFlag = false;
                    // Payment rows, and FirstFlag controls their closing rule.
                    for (int cnt = 0; cnt <= arpaymode.Count - 1; cnt++)
                    {

                        FirstFlag = true;
                        strPrintnewch = strPrintnewch + arpaymode[cnt].ToString().PadRight(30) + Convert.ToDouble(arpayamt[cnt]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (RoomNo != "")
                        strPrintnewch = strPrintnewch + "Room No: " + RoomNo.PadRight(31) + "\n";
                    if (FirstFlag)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";


                    // The short guest block is used only without a GSTIN and with a guest name.
                    if (gstin == "" && GuestName != "")
                    {


                        strPrintnewch = strPrintnewch + "Name : " + GuestName.PadRight(33) + "\n";
                        strPrintnewch = strPrintnewch + "Address : " + GuestAddress1.PadRight(30) + "\n";

                        strPrintnewch = strPrintnewch + GuestAddress2.PadRight(40) + "\n";
                        strPrintnewch = strPrintnewch + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        //Guest
                        strPrintnewch = strPrintnewch + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        strPrintnewch = strPrintnewch + billremark + "\n";

                    // Card lines appear only when cardno is set.
                    if (cardno != "")
                    {
                        try
                        {
                            strPrintnewch = strPrintnewch + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            strPrintnewch = strPrintnewch + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            // A non-numeric cardbalance drops only this line.
                            strPrintnewch = strPrintnewch + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch
                        {
                        }
                    }

                    if (billstatus == "Q")
                    {
                        strPrintnewch = strPrintnewch + "\n";
                        strPrintnewch = strPrintnewch + "\n";
                        strPrintnewch = strPrintnewch + "                    Auth. Signature\n";
                    }
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + Footer + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
               "!" + Convert.ToChar(8) + Footer + "\n";
                    // The preview text excludes QR and cut data.
                    previewText = strPrintnewch;

                    //For QR CODE Printing
                    br.Write(strPrintnewch.ToCharArray());

                    string MerchantName, UpiId;
                    MerchantName = ""; UpiId = "";
                    if (!ShowFlag)
                    {
                        // The last POS_Config row supplies the merchant values.
                        DataSet dsreturn = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr in dsreturn.Tables[0].Rows)
                        {
                            MerchantName = dr["Merchant_Name"].ToString();
                            UpiId = dr["UPI_ID"].ToString();
                        }
                        if (UpiId != "" && MerchantName != "")
                        {
                            // UPI link with amount to two decimals in INR.
                            string Url = "upi://pay?pa=" + UpiId + "&pn=" + MerchantName + "&am=" + billamt.ToString("0.00") + "&cu=INR";

                            printqrpayment(Url);
                            RenderQR(br);
                        }
                    }

                    if (!ShowFlag)
                    {

                        // The FURL QR is independent of the payment QR.
                        DataSet dsreturn = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr in dsreturn.Tables[0].Rows)
                        {
                            MerchantName = dr["FURL"].ToString();

                        }
                        if (MerchantName != "")
                        {
                            string Url = MerchantName;

                            printqrpayment(Url);
                            RenderQR(br);
                        }
                    }
                    strPrintnewch = "";
                    // Trailing feed of billAfter + 1 lines.
                    for (int l = 0; l <= billAfter; l++)
                    {
                        strPrintnewch = strPrintnewch + "\n";
                    }
                    // The cut command is only for the printer.
                    if (!ShowFlag)
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) + "i";
                    br.Write(strPrintnewch.ToCharArray());
                    br.Flush();
                }
                if (!ShowFlag)
                {
                    SqlCommand cmdn = new SqlCommand();
                    // Every B-flagged printer for this machine receives the same bytes.
                    cmdn.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmdn.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    cmdn.Connection = global.conn;

                    using (SqlDataReader drn = cmdn.ExecuteReader())
                    {
                        while (drn.Read())
                        {
                            Print(drn["Printer"].ToString(), m.ToArray());
                        }
                    }
                    cmdn.Dispose();
                }
                else
                {
                    // The preview returns the text through the main object.
                    global.objmain.Set_ReturnValue(previewText);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user, and false is returned.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }




        //For Rept 15
        bool BillPrintFormat15(string Header, string Footer, int billBefore, int billAfter,
         string posName, string BillNo, DateTime dt, string time, string uid,
         ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag,
          ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax,
          double billamt, string postype, string tbl, string stw, double tender,
          ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2,
          string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance,
          string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode,
          ArrayList payamt, string RoomNo, string companyname)
        {

            // Format 15 uses format 14's percent discount labels but keeps format 13's seating
            // line chosen by postype. Its date row shows the date without a time. Everything else,
            // including the QR and printer steps, matches the other two formats.
            try
            {
                string previewText = "";
                string strPrintnewch = "";
                double gtotal = 0;

                // The byte buffer is read after the using block for each printer.
                MemoryStream m = new MemoryStream();
                using (BinaryWriter br = new BinaryWriter(m))
                {
                    //ENTRY POINT OF DOS LANGUAGE STARTS HERE
                    if (!ShowFlag)
                        if (!ShowFlag)
                        {
                            // Printer reset, in print mode only.
                            strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                       Convert.ToChar(64);
                        }

                    // billBefore + 1 leading blank lines.
                    for (int l = 0; l <= billBefore; l++)
                    {
                        strPrintnewch = strPrintnewch + "\n";
                    }
                    // Centre alignment, also in the preview.
                    strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                        Convert.ToChar(97) + Convert.ToChar(1);
                    if (billstatus == "Q")
                    {
                        strPrintnewch = strPrintnewch + "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        strPrintnewch = strPrintnewch + "***** Cancelled Bill *****\n";
                    }
                    // Company name in double height on the printer.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + global.objmain.getCompName() + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                         "!" + Convert.ToChar(16) + global.objmain.getCompName() + "\n";

                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + Header + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                       "!" + Convert.ToChar(8) + Header + "\n";

                    strPrintnewch = strPrintnewch + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    // Only the date, padded to 30, making a 40-column row; the time parameter is
                    // not printed in this format.
                    strPrintnewch = strPrintnewch + "Date    : " + dt.ToString("dd/MM/yyyy").PadRight(30) + "\n";
                    // postype 0 prints a table line and 3 a room line, both from tbl.
                    if (postype == "0")
                        strPrintnewch = strPrintnewch + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) +
                         "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        strPrintnewch = strPrintnewch + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) +
                    "Stw: " + stw.PadRight(10) + "\n";
                    // With a GSTIN, the full guest block comes before the items.
                    if (gstin != "")
                    {


                        strPrintnewch = strPrintnewch + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            strPrintnewch = strPrintnewch + "Company : " + companyname.PadRight(30) + "\n";
                        strPrintnewch = strPrintnewch + "Address : " + GuestAddress1.PadRight(30) + "\n";

                        strPrintnewch = strPrintnewch + GuestAddress2.PadRight(40) + "\n";
                        strPrintnewch = strPrintnewch + "Phone : " + guestPhone.PadRight(32) + "\n";
                        strPrintnewch = strPrintnewch + "GSTIN : " + gstin.PadRight(32) + "\n";
                        strPrintnewch = strPrintnewch + "State : " + statename.PadRight(32) + "\n";
                    }

                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    strPrintnewch = strPrintnewch + "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                    "!" + Convert.ToChar(0) + "------------------------------------------\n";
                    // Items are laid out in 42 columns, and long names wrap after 20 characters.
                    for (int cnt = 0; cnt <= itemname.Count - 1; cnt++)
                    {

                        if (itemname[cnt].ToString().Length > 20)
                        {
                            strPrintnewch = strPrintnewch + itemname[cnt].ToString().Substring(0, 20) +
                            itemqty[cnt].ToString().PadLeft(3) + " " +
                            Convert.ToDouble(itemRate[cnt]).ToString("0.00").PadLeft(7) + " " +
                            (Convert.ToDouble(itemRate[cnt]) * Convert.ToDouble(itemqty[cnt])).ToString("0.00").PadLeft(10) + "\n";
                            strPrintnewch = strPrintnewch + itemname[cnt].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            strPrintnewch = strPrintnewch + itemname[cnt].ToString().PadRight(20) +
                                itemqty[cnt].ToString().PadLeft(3) + " " +
                                Convert.ToDouble(itemRate[cnt]).ToString("0.00").PadLeft(7) + " " +
                                (Convert.ToDouble(itemRate[cnt]) * Convert.ToDouble(itemqty[cnt])).ToString("0.00").PadLeft(10) + "\n";
                        if (variants[cnt].ToString() != "")
                            strPrintnewch = strPrintnewch + variants[cnt].ToString().PadRight(40) + "\n";
                        // Quantity times rate is added to the subtotal.
                        gtotal = gtotal + (Convert.ToDouble(itemqty[cnt]) * Convert.ToDouble(itemRate[cnt]));
                    }
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "Sub Total                       " + gtotal.ToString("0.00").PadLeft(10) + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                "!" + Convert.ToChar(8) + "Sub Total                       " + gtotal.ToString("0.00").PadLeft(10) + "\n";

                    string str = "";
                    for (int cnt = 0; cnt <= strdiscount.Count - 1; cnt++)
                    {
                        if (Convert.ToDouble(dbldiscount[cnt]) != 0)
                        {
                            // "Discount 10%" style label for an entry of "10".
                            str = "Discount " + strdiscount[cnt].ToString() + "%";
                            strPrintnewch = strPrintnewch + str.PadRight(32) + Convert.ToDouble(dbldiscount[cnt]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    for (int cnt = 0; cnt <= strtaxdesc.Count - 1; cnt++)
                    {
                        if (Convert.ToDouble(dbltax[cnt]) != 0)
                            strPrintnewch = strPrintnewch + strtaxdesc[cnt].ToString().PadRight(32)
                            + Convert.ToDouble(dbltax[cnt]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    // Gross Amount is shown double-width on the printer.
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                 "!" + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";

                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
                    "!" + Convert.ToChar(0) + "------------------------------------------\n";

                    bool FirstFlag = false;
                    // Payment rows pair arpaymode and arpayamt by index.
                    for (int cnt = 0; cnt <= arpaymode.Count - 1; cnt++)
                    {

                        FirstFlag = true;
                        strPrintnewch = strPrintnewch + arpaymode[cnt].ToString().PadRight(30) + Convert.ToDouble(arpayamt[cnt]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (RoomNo != "")
                        strPrintnewch = strPrintnewch + "Room No: " + RoomNo.PadRight(31) + "\n";
                    if (FirstFlag)
                        strPrintnewch = strPrintnewch + "------------------------------------------\n";


                    // Short guest block when there is no GSTIN.
                    if (gstin == "" && GuestName != "")
                    {


                        strPrintnewch = strPrintnewch + "Name : " + GuestName.PadRight(33) + "\n";
                        strPrintnewch = strPrintnewch + "Address : " + GuestAddress1.PadRight(30) + "\n";

                        strPrintnewch = strPrintnewch + GuestAddress2.PadRight(40) + "\n";
                        strPrintnewch = strPrintnewch + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        //Guest
                        strPrintnewch = strPrintnewch + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        strPrintnewch = strPrintnewch + billremark + "\n";

                    // Card number, deposit and balance are shown only for card bills.
                    if (cardno != "")
                    {
                        try
                        {
                            strPrintnewch = strPrintnewch + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            strPrintnewch = strPrintnewch + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            // The balance is cardbalance minus depositrefundable; a failed
                            // conversion is ignored.
                            strPrintnewch = strPrintnewch + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch
                        {
                        }
                    }

                    if (billstatus == "Q")
                    {
                        strPrintnewch = strPrintnewch + "\n";
                        strPrintnewch = strPrintnewch + "\n";
                        strPrintnewch = strPrintnewch + "                    Auth. Signature\n";
                    }
                    if (ShowFlag)
                        strPrintnewch = strPrintnewch + Footer + "\n";
                    else
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) +
               "!" + Convert.ToChar(8) + Footer + "\n";
                    // The preview text stops before the QR codes.
                    previewText = strPrintnewch;

                    //For QR CODE Printing
                    br.Write(strPrintnewch.ToCharArray());

                    string MerchantName, UpiId;
                    MerchantName = ""; UpiId = "";
                    if (!ShowFlag)
                    {
                        // The last row's merchant name and UPI id are used.
                        DataSet dsreturn = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr in dsreturn.Tables[0].Rows)
                        {
                            MerchantName = dr["Merchant_Name"].ToString();
                            UpiId = dr["UPI_ID"].ToString();
                        }
                        if (UpiId != "" && MerchantName != "")
                        {
                            string Url = "upi://pay?pa=" + UpiId + "&pn=" + MerchantName + "&am=" + billamt.ToString("0.00") + "&cu=INR";

                            // The QR link is set up before RenderQR writes into br.
                            printqrpayment(Url);

                            RenderQR(br);
                        }
                    }

                    if (!ShowFlag)
                    {

                        // Second QR from FURL when it is non-empty.
                        DataSet dsreturn = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr in dsreturn.Tables[0].Rows)
                        {
                            MerchantName = dr["FURL"].ToString();

                        }
                        if (MerchantName != "")
                        {
                            string Url = MerchantName;

                            printqrpayment(Url);
                            RenderQR(br);
                        }
                    }
                    strPrintnewch = "";
                    // billAfter + 1 trailing line feeds.
                    for (int l = 0; l <= billAfter; l++)
                    {
                        strPrintnewch = strPrintnewch + "\n";
                    }
                    if (!ShowFlag)
                        strPrintnewch = strPrintnewch + Convert.ToChar(27) + "i";
                    br.Write(strPrintnewch.ToCharArray());
                    br.Flush();
                }
                if (!ShowFlag)
                {
                    // The bytes are sent to every printer flagged B for this machine.
                    SqlCommand cmdn = new SqlCommand();
                    cmdn.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmdn.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    cmdn.Connection = global.conn;

                    using (SqlDataReader drn = cmdn.ExecuteReader())
                    {
                        while (drn.Read())
                        {
                            Print(drn["Printer"].ToString(), m.ToArray());
                        }
                    }
                    cmdn.Dispose();
                }
                else
                {
                    // Preview mode returns the text instead of printing.
                    global.objmain.Set_ReturnValue(previewText);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The failure is shown, and false is returned.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }


    }
}
