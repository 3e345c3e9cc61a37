/*
 * Builds restaurant bills as ESC/POS text for a 42-column receipt printer in two layouts, or
 * returns the plain text for display when ShowFlag is set. Each method collects the whole bill
 * body in one string. RenderLogo and RenderQR write image data straight into a shared BinaryWriter
 * over a MemoryStream. The string goes into that stream only after the footer, so the logo bytes
 * come before all text. After the writer is closed, the stream's bytes go to every POS_Printer row
 * flagged 'B' for this machine. Format 21 adds a header from POS_OrderBill, a GSTIN guest block, a
 * loyalty balance and the KOT number.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;

namespace Restaurant
{
    partial class BillPrint
    {
        #region Print Formats for Beneifits
        /// <summary>
        /// Lays out one bill and either prints it or hands back its text. Returns true when it ends
        /// without an exception, and false after showing any exception in a "Print Error" box.
        /// itemname, itemqty, itemRate and variants are read by the same index, as are strdiscount
        /// with dbldiscount and strtaxdesc with dbltax. So each list paired with the first must
        /// have at least as many entries.
        /// </summary>
        private bool BillPrintFormat20(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax,ArrayList paymode,ArrayList payamt,string KOT,string RoomNo,string companyname)
        {
            try 
            {
                // sPrint holds the text up to the footer and is what ShowFlag mode returns, so
                // trailing feeds and QR data never reach it.
                string sPrint="";
                var dataBytes = "";
                double totqty = 0, totalamt = 0;
                // The stream outlives the using block below: disposing the BinaryWriter closes it,
                // but MemoryStream.ToArray still returns the written bytes after close, which the
                // printing step relies on.
                var stream = new MemoryStream();
                using (BinaryWriter PrintBill = new BinaryWriter(stream)) 
                {
                    // ESC @ resets the printer to its defaults; it is sent only in print mode, so
                    // the display text carries no reset code.
                    if (!ShowFlag) if (!ShowFlag) {
                            dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x40) ;
                        }

                    // The loop runs from 0 to billBefore inclusive, so billBefore = 2 yields three
                    // leading blank lines.
                    for (int skipline = 0; skipline <= billBefore; skipline++)
                    {
                        dataBytes = dataBytes + "\n";
                    }
                    // ESC a 1 centres the following lines. It is appended in both modes, so the
                    // ShowFlag text also begins with these three characters.
                    dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x61) + Convert.ToChar(0x1);
                    // RenderLogo writes into the stream at once, while dataBytes is written only
                    // after the footer, so the logo bytes land before the reset and blank lines
                    // built above.
                    RenderLogo(PrintBill);
                    // billstatus "Q" marks an NC bill and "C" a cancelled one. Both also print the
                    // Comp. Guest reason further down, and only "Q" adds a signature line.
                    if (billstatus == "Q")
                    {
                        dataBytes = dataBytes + "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        dataBytes = dataBytes + "***** Cancelled Bill *****\n";
                    }
                    // In print mode, ESC ! 16 selects double height for the company name. The mode
                    // stays in effect until the next ESC ! command.
                    if (ShowFlag) dataBytes = dataBytes + global.objmain.getCompName() + "\n"; else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(16) + global.objmain.getCompName() + "\n";
                    dataBytes = dataBytes + "\n";
                    dataBytes = dataBytes + "\n";
                    // ESC ! 8 selects emphasised text, which stays on through the guest, bill and
                    // item heading lines until ESC ! 0 before the dashed line.
                    if (ShowFlag) dataBytes = dataBytes + Header + "\n"; else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(8) + Header + "\n";
                    
                    // All four guest lines print whenever GuestName is non-empty, even when
                    // address or phone are empty, which then gives padded blank lines.
                    if (GuestName != "")
                    {
                        dataBytes = dataBytes + "Name : " + GuestName.PadRight(33) + "\n";
                        dataBytes = dataBytes + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        dataBytes = dataBytes + GuestAddress2.PadRight(40) + "\n";
                        dataBytes = dataBytes + "Phone : " + guestPhone.PadRight(32) + "\n";
                        dataBytes = dataBytes + "------------------------------------------" + "\n";
                    }
                    // "Bill No : " (10) + 12 + "Cashier : " (10) + 10 = 42 columns when both
                    // values fit. PadRight never truncates, so longer values run past that width.
                    dataBytes = dataBytes + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    dataBytes=dataBytes + "\n";
                    dataBytes = dataBytes + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    // postype "0" prints a table line and "3" a room line from the same tbl value;
                    // any other postype prints neither.
                    if (postype == "0") dataBytes = dataBytes + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3") dataBytes = dataBytes + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    dataBytes = dataBytes + "\n";
                    dataBytes = dataBytes + "------------------------------------------" + "\n";
                    dataBytes = dataBytes + "\n";
                    totqty = 0;
                    dataBytes = dataBytes + "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag) dataBytes = dataBytes + "------------------------------------------" + "\n"; else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(0) + "------------------------------------------" + "\n";
                    dataBytes = dataBytes + "\n";
                    // Each item row is 20 name + 3 qty + space + 7 rate + space + 10 amount = 42
                    // columns. Example: qty 2 at rate 150 gives "  2", " 150.00" and "    300.00".
                    // The amount is recomputed as rate × qty, not read from a list.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        // Names over 20 characters are split: the first 20 go on the item row and
                        // the rest on a line of its own. A 25-character name leaves its last 5
                        // characters, padded to 40, on that second line.
                        if (itemname[i].ToString().Length > 20)
                        {
                            dataBytes = dataBytes + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + ((Convert.ToDouble(itemRate[i])) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            dataBytes = dataBytes + itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else dataBytes = dataBytes + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + ((Convert.ToDouble(itemRate[i])) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                        totqty= totqty + Convert.ToDouble(itemqty[i]);
                        // variants needs an entry for every item; a non-empty variant prints on
                        // its own line under the item.
                        if (variants[i].ToString() != "") dataBytes = dataBytes + variants[i].ToString().PadRight(40) + "\n";
                        // totalamt sums qty × rate only for the Sub Total line. Gross Amount and
                        // the UPI QR use billamt, which the caller supplies already computed.
                        totalamt = totalamt + Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]);
                        dataBytes = dataBytes + "\n";
                    }
                    dataBytes = dataBytes + "------------------------------------------" + "\n";
                    // "Sub Total" padded to 20, then quantity in 3 and amount in 19, giving 42
                    // columns with the quantity under the Qty heading.
                    if (ShowFlag) dataBytes = dataBytes + "Sub Total           " + totqty.ToString("0").PadLeft(3) + totalamt.ToString("0.00").PadLeft(19) + "\n"; else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(8) + "Sub Total           " + totqty.ToString("0").PadLeft(3) + totalamt.ToString("0.00").PadLeft(19) + "\n";
                    string strtext = "";
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        // Zero discount amounts are skipped. strdiscount supplies the percentage
                        // for the label: "10" with amount 30 prints "Discount 10.00%" padded to
                        // 32, then 30.00 in the last 10 columns.
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            strtext = "Discount " + Convert.ToDouble(strdiscount[i].ToString()).ToString("0.00") + "%";
                            dataBytes = dataBytes + strtext.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    dataBytes = dataBytes + "\n";
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        // Only non-zero tax amounts print, as the description padded to 32 plus
                        // the amount in 10.
                        if (Convert.ToDouble(dbltax[i]) != 0)
                        dataBytes = dataBytes + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    dataBytes = dataBytes + "------------------------------------------" + "\n";
                    dataBytes = dataBytes + "\n";
                    // ESC ! 32 selects double width, so each character takes two columns. The
                    // label and amount shrink to 12 + 9 = 21 characters, which still fill 42
                    // columns. The display text keeps the 32 + 10 layout.
                    if (ShowFlag) dataBytes = dataBytes + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n"; else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n"; 
                    dataBytes = dataBytes + "\n";
                    // ESC ! 0 returns to normal print before the dashed line.
                    if (ShowFlag) dataBytes = dataBytes + "------------------------------------------" + "\n"; else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(0) + "------------------------------------------" + "\n";
                    dataBytes = dataBytes + "\n";
                    var paymentPrinted = false;
                    // paymentPrinted records whether any payment line was printed, so the rule below follows
                    // only a non-empty payment list.
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        paymentPrinted = true;
                        // Each payment line is the mode padded to 30 plus the amount in 10.
                        dataBytes = dataBytes + arpaymode[i].ToString().PadRight(30) + Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (paymentPrinted) dataBytes = dataBytes + "------------------------------------------" + "\n";
                    // The room line prints whenever RoomNo is non-empty, whatever the postype.
                    if (RoomNo != "") dataBytes = dataBytes + "Room No: " + RoomNo.PadRight(31) + "\n";
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        dataBytes = dataBytes + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "") dataBytes = dataBytes + billremark + "\n";
                    // The card section appears only when cardno is non-empty.
                    if (cardno != "")
                    {
                        try
                        {
                            dataBytes = dataBytes + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            dataBytes = dataBytes + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            dataBytes = dataBytes + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }
                    if (billstatus == "Q")
                    {
                        dataBytes = dataBytes + "\n";
                        dataBytes = dataBytes + "\n";
                        dataBytes = dataBytes + "                    Auth. Signature\n";
                    }
                    // The footer is printed emphasised with ESC ! 8 in print mode.
                    if (ShowFlag) dataBytes = dataBytes + Footer + "\n"; else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(8) + Footer + "\n";

                    sPrint = dataBytes;
                    // BinaryWriter.Write(char[]) encodes with the writer's encoding, UTF-8 by
                    // default. ASCII text and the ESC codes map one byte each, but non-ASCII
                    // characters in names become multibyte sequences.
                    PrintBill.Write(dataBytes.ToCharArray());
                    string mname = "";
                    string upiid = "";
                    // The payment QR is added only in print mode.
                    if (!ShowFlag)
                    {
                        // If POS_Config has several rows, the last row's values win; with no rows
                        // both stay empty and no QR is printed.
                        DataSet dd = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr in dd.Tables[0].Rows)
                        {
                            mname = dr["Merchant_Name"].ToString();
                            upiid = dr["UPI_ID"].ToString();
                        }
                        if (upiid != "" && mname != "")
                        {
                            // The QR text carries the UPI ID, the merchant name and billamt with
                            // two decimals in INR. For example, billamt 1234.5 gives am=1234.50.
                            string qrstring = "upi://pay?pa=" + upiid + "&pn=" + mname + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            // printqrpayment receives the text before RenderQR writes into the
                            // stream. The pair is called in this order here and for FURL.
                            printqrpayment(qrstring);
                            RenderQR(PrintBill);
                        }
                    }
                    if (!ShowFlag)
                    {
                        // mname is reused for FURL. When POS_Config has rows, FURL replaces the
                        // merchant name, and an empty FURL prints no second QR.
                        DataSet dd = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr in dd.Tables[0].Rows)
                        {
                            mname = dr["FURL"].ToString();
                        }
                        if (mname != "")
                        {
                            string qrstring = mname;
                            printqrpayment(qrstring);
                            RenderQR(PrintBill);
                        }
                    }

                    // dataBytes is cleared so only the trailing feeds follow the QR codes, not a
                    // second copy of the bill.
                    dataBytes = "";
                    // This writes billAfter + 1 feed lines, mirroring the leading loop.
                    for (int skipline = 0; skipline <= billAfter; skipline++)
                    {
                        dataBytes = dataBytes + "\n";
                    }
                    // In print mode, ESC i follows the feeds so the cut falls below the last
                    // printed line.
                    if (!ShowFlag) dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x69);
                    PrintBill.Write(dataBytes.ToCharArray());
                    PrintBill.Flush();
                }
                // By this point the writer and stream are closed; ToArray below still reads the
                // bytes.
                if (!ShowFlag)
                {
                    SqlCommand cmd = new SqlCommand();
                    // The machine name goes in as a parameter, "" when null. Each matching row
                    // gets a full copy of the same bytes. With no match nothing prints, yet the
                    // method still returns true.
                    cmd.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");
                    cmd.Connection = global.conn;

                    // ExecuteReader needs global.conn to be open already; if it is not, the
                    // exception ends in the Print Error box.
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // An exception from Print for one printer leaves the loop through the
                            // outer catch, so later printers are skipped and false is returned.
                            Print(dr["Printer"].ToString(), stream.ToArray());
                        }
                    }
                    cmd.Dispose();
                }
                else
                {
                    // In display mode no printer is used; the text goes back through
                    // Set_ReturnValue.
                    global.objmain.Set_ReturnValue(sPrint);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Anything already sent to a printer before the exception stays printed.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }
        /// <summary>
        /// Follows the same flow and 42-column layout as BillPrintFormat20, with these changes: the
        /// header may come from POS_OrderBill, there is no company-name line, and guests with a
        /// GSTIN get a detail block at the top. Other named guests get a block after the payments.
        /// Items have no blank line between them. A loyalty balance and the KOT line come before
        /// the footer. guestid, poscode and GRPID feed the extra lookups.
        /// </summary>
        private bool BillPrintFormat21(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string KOT, string RoomNo, string companyname, string guestid,string poscode,int GRPID)
        {
            try
            {
                string sPrint = "";
                var dataBytes = "";
                double totqty = 0, totalamt = 0;
                var stream = new MemoryStream();
                using (BinaryWriter PrintBill = new BinaryWriter(stream))
                {
                    if (!ShowFlag) if (!ShowFlag)
                        {
                            dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x40);
                        }

                    for (int skipline = 0; skipline <= billBefore; skipline++)
                    {
                        dataBytes = dataBytes + "\n";
                    }
                    dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x61) + Convert.ToChar(0x1);
                    RenderLogo(PrintBill);
                    if (billstatus == "Q")
                    {
                        dataBytes = dataBytes + "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        dataBytes = dataBytes + "***** Cancelled Bill *****\n";
                    }
                    // The header stored for this poscode and GRPID replaces the Header argument;
                    // the last row wins, and the argument is kept when no row matches. Single
                    // quotes in poscode are doubled inside the SQL literal.
                    DataSet ds=global.GetDataset("select Header from POS_OrderBill where posid='"+(poscode ?? "").Replace("'", "''")+"' and GRPID='"+GRPID.ToString()+"'","tbl");
                    foreach (DataRow t in ds.Tables[0].Rows)
                    {
                        Header = t["Header"].ToString();
                    }
                    // There is no double-height company name here; the header is the first text
                    // line after the status banner.
                    if (ShowFlag) dataBytes = dataBytes + Header + "\n"; else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(8) + Header + "\n";
                    dataBytes = dataBytes + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    dataBytes = dataBytes + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    if (postype == "0") dataBytes = dataBytes + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3") dataBytes = dataBytes + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    // In the GSTIN block, Name and GSTIN always print and the other lines only
                    // when their value is non-empty.
                    if (gstin != "")
                    {
                        dataBytes = dataBytes + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "") dataBytes = dataBytes + "Company : " + companyname.PadRight(30) + "\n";
                        if (GuestAddress1 != "") dataBytes = dataBytes + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        if (GuestAddress2 != "") dataBytes = dataBytes + GuestAddress2.PadRight(40) + "\n";
                        if (guestPhone != "") dataBytes = dataBytes + "Phone : " + guestPhone.PadRight(32) + "\n";
                        dataBytes = dataBytes + "GSTIN : " + gstin.PadRight(32) + "\n";
                        if (statename != "") dataBytes = dataBytes + "State : " + statename.PadRight(32) + "\n";
                    }
                    dataBytes = dataBytes + "------------------------------------------" + "\n";

                    totqty = 0;
                    dataBytes = dataBytes + "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag) dataBytes = dataBytes + "------------------------------------------" + "\n"; 
                    else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(0) + "------------------------------------------" + "\n";
                    // Items follow each other with no blank line between them, unlike format 20.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        if (itemname[i].ToString().Length > 20)
                        {
                            dataBytes = dataBytes + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + ((Convert.ToDouble(itemRate[i])) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            dataBytes = dataBytes + itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else dataBytes = dataBytes + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + ((Convert.ToDouble(itemRate[i])) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                        totqty = totqty + Convert.ToDouble(itemqty[i]);
                        if (variants[i].ToString() != "") dataBytes = dataBytes + variants[i].ToString().PadRight(40) + "\n";
                        totalamt = totalamt + Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]);
                    }
                    dataBytes = dataBytes + "------------------------------------------" + "\n";
                    if (ShowFlag) dataBytes = dataBytes + "Sub Total           " + totqty.ToString("0").PadLeft(3) + totalamt.ToString("0.00").PadLeft(19) + "\n";
                    else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(8) + "Sub Total           " + totqty.ToString("0").PadLeft(3) + totalamt.ToString("0.00").PadLeft(19) + "\n";
                    string strtext = "";
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            strtext = "Discount " + Convert.ToDouble(strdiscount[i].ToString()).ToString("0.00") + "%";
                            dataBytes = dataBytes + strtext.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            dataBytes = dataBytes + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    dataBytes = dataBytes + "------------------------------------------" + "\n";
                    // The same double-width Gross Amount rule as format 20: 12 + 9 characters at
                    // two columns each fill 42.
                    if (ShowFlag) dataBytes = dataBytes + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n"; 
                    if (ShowFlag) dataBytes = dataBytes + "------------------------------------------" + "\n"; 
                    else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(0) + "------------------------------------------" + "\n";
                    var paymentPrinted = false;
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        paymentPrinted = true;
                        dataBytes = dataBytes + arpaymode[i].ToString().PadRight(30) + Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (paymentPrinted) dataBytes = dataBytes + "------------------------------------------" + "\n";
                    if (RoomNo != "") dataBytes = dataBytes + "Room No: " + RoomNo.PadRight(31) + "\n";
                    // A guest without a GSTIN but with a name gets the four-line block here, after
                    // the payments. A guest with a GSTIN was printed at the top, so the guest
                    // appears at most once.
                    if (gstin == "" && GuestName != "")
                    {
                        dataBytes = dataBytes + "Name : " + GuestName.PadRight(33) + "\n";
                        dataBytes = dataBytes + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        dataBytes = dataBytes + GuestAddress2.PadRight(40) + "\n";
                        dataBytes = dataBytes + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        dataBytes = dataBytes + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "") dataBytes = dataBytes + billremark + "\n";
                    if (cardno != "")
                    {
                        try
                        {
                            dataBytes = dataBytes + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            dataBytes = dataBytes + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            dataBytes = dataBytes + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }
                    if (billstatus == "Q")
                    {
                        dataBytes = dataBytes + "\n";
                        dataBytes = dataBytes + "\n";
                        dataBytes = dataBytes + "                    Auth. Signature\n";
                    }
                    // Loyalty is switched on by Loyality_Active in POS_Config. An empty value
                    // leaves it false and the last row wins. A string Convert.ToBoolean cannot
                    // parse, anything but True or False, throws and ends in Print Error.
                    bool loyality = false;
                    DataSet dsconfig = global.GetDataset("Select * from POS_Config", "tbl");
                    foreach (DataRow drr in dsconfig.Tables[0].Rows)
                    {
                        if (drr["Loyality_Active"].ToString() != "") loyality = Convert.ToBoolean(drr["Loyality_Active"]);
                    }
                    double loyalityamt = 0;
                    if (loyality)
                    {
                        // Sums earned minus redeemed points for guestid, with quotes doubled. With
                        // no transactions SUM yields NULL, whose DBNull text is "", so loyalityamt
                        // stays 0.
                        DataSet drr = global.GetDataset("select sum(Earn_Point-Redim_Point) from POS_Loyalty_Trn where guestid='" + (guestid ?? "").Replace("'", "''") + "'", "tbl");
                        foreach (DataRow dt1 in drr.Tables[0].Rows)
                        {
                            if (dt1[0].ToString() != "") loyalityamt = Convert.ToDouble(dt1[0]);
                        }
                    }
                    // A zero balance leaves out the section; a negative balance still prints. The
                    // value uses default formatting, e.g. 125.5 rather than 125.50.
                    if (loyalityamt != 0)
                    {
                        dataBytes = dataBytes + "------------------------------------------" + "\n";
                        dataBytes = dataBytes + "Loyalty Balance Point:" + loyalityamt.ToString() + "\n";
                        dataBytes = dataBytes + "------------------------------------------" + "\n";
                    }
                    // The KOT line always prints, as "KOT No:" alone when KOT is empty.
                    dataBytes = dataBytes + "KOT No:" + KOT + "\n";
                    if (ShowFlag) dataBytes = dataBytes + Footer + "\n"; else dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x21) + Convert.ToChar(8) + Footer + "\n";
                    sPrint = dataBytes;
                    PrintBill.Write(dataBytes.ToCharArray());
                    string mname = "";
                    string upiid = "";
                    // The UPI QR and FURL QR steps below work as in format 20, with the last
                    // POS_Config row winning and the FURL reusing mname.
                    if (!ShowFlag)
                    {
                        DataSet data = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr1 in data.Tables[0].Rows)
                        {
                            mname = dr1["Merchant_Name"].ToString();
                            upiid = dr1["UPI_ID"].ToString();
                        }
                        if (upiid != "" && mname != "")
                        {
                            string qrstring = "upi://pay?pa=" + upiid + "&pn=" + mname + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            printqrpayment(qrstring);
                            RenderQR(PrintBill);
                        }
                    }
                    if (!ShowFlag)
                    {
                        DataSet data = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr1 in data.Tables[0].Rows)
                        {
                            mname = dr1["FURL"].ToString();
                        }
                        if (mname != "")
                        {
                            string qrstring = mname;
                            printqrpayment(qrstring);
                            RenderQR(PrintBill);
                        }
                    }
                   
                    // The trailing feeds and cut command are built fresh, after the QR bytes.
                    dataBytes = "";
                    for (int skipline = 0; skipline <= billAfter; skipline++)
                    {
                        dataBytes = dataBytes + "\n";
                    }
                    if (!ShowFlag) dataBytes = dataBytes + Convert.ToChar(0x1b) + Convert.ToChar(0x69);
                    PrintBill.Write(dataBytes.ToCharArray());
                    PrintBill.Flush();
                }
                // The bytes go to every 'B' printer for this machine, as in format 20, and a
                // failure with one printer stops the rest.
                if (!ShowFlag)
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");
                    cmd.Connection = global.conn;

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Print(dr["Printer"].ToString(), stream.ToArray());
                        }
                    }
                    cmd.Dispose();
                }
                else
                {
                    global.objmain.Set_ReturnValue(sPrint);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a failed header, loyalty or printer lookup, is shown
                // here and reported as false.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }
        #endregion
    }
}
