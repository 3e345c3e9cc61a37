/*
 * Renders a bill in one of four layouts, and ShowFlag chooses between previewing it and sending it
 * to a printer. Format 22 builds a 42-column ESC/POS text receipt. It adds logo and QR images
 * through RenderLogo and RenderQR, then sends the raw bytes to each bill printer registered for
 * this machine. Format 4 routes paper printing through a PrintDocument and its
 * prnDocument_PrintPage handler, and builds text itself only for preview. Formats 5 and 2 fill
 * DataTables for items, taxes, discounts and company address, bind them to Crystal report classes
 * by subreport index, and pass header, footer and guest details as formula strings. Text previews
 * go back through global.objmain.Set_ReturnValue, and all four methods return false when an
 * exception is caught.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using Restaurant.Reports;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net.Mail;
using System.Net.Security;
using QRCoder;

namespace Restaurant
{
    internal partial class BillPrint
    {
        //Print Format 22
        private bool BillPrintFormat22(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname,
                             ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount,
                             string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance,
                             string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string KOT, string RoomNo, string companyname, string guestid, double totalbillamount)
        {
            // Builds the whole receipt as text in ptr and writes it, with any logo or QR images,
            // into one in-memory byte stream. It then either sends those bytes to the bill
            // printers or, when ShowFlag is set, hands the text back for on-screen preview without
            // mode or reset codes. Any exception shows a message box and returns false.
            try
            {
                // str1 receives a copy of the receipt text up to the footer. It is what the
                // preview gets, so the QR codes and trailing feeds are never part of it.
                string str1 = "";
                string ptr = "";
                double gtotal = 0;
                // The stream is used after the using block. The BinaryWriter disposes it there,
                // but MemoryStream.ToArray still returns the written bytes after disposal, and the
                // printing step below relies on that.
                var stream = new MemoryStream();
                using (var writer = new BinaryWriter(stream))
                {
                    if (!ShowFlag)
                        if (!ShowFlag)
                        {
                            // ESC @ (27, 64) is the ESC/POS initialise command, and it is only
                            // sent when printing to paper.
                            ptr = ptr + Convert.ToChar(27) + Convert.ToChar(64);
                            //Reset Printer
                        }
                    // The loop runs billBefore + 1 times, so billBefore = 2 gives three line feeds
                    // before the header.
                    for (int i = 0; i <= billBefore; i++)
                    {
                        ptr = ptr + "\n";
                    }

                    // ESC a 1 centres the following lines. It is added whatever ShowFlag is, so
                    // preview text also carries these three characters.
                    ptr = ptr + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);

                    // ptr is written to the stream only further down. Because of that, the logo
                    // bytes land ahead of the reset, the leading feeds and the alignment code
                    // already collected in ptr.
                    RenderLogo(writer);

                    // Status Q adds the no-charge banner and status C the cancelled banner, both
                    // above the company name.
                    if (billstatus == "Q")
                    {
                        ptr = ptr + "***** NC Bill *****" + "\n";
                    }
                    if (billstatus == "C")
                    {
                        ptr = ptr + "***** Cancelled Bill *****" + "\n";
                    }
                    // On paper, ESC ! 16 selects double height for the company name, and ESC ! 8
                    // below selects emphasised print for the header. Preview lines get neither
                    // code.
                    if (ShowFlag)
                        ptr = ptr + global.objmain.getCompName() + "" + "\n";
                    else
                        ptr = ptr + Convert.ToChar(27) + "!" + Convert.ToChar(16) + global.objmain.getCompName() + "" + "\n";

                    if (ShowFlag)
                        ptr = ptr + Header.ToString() + "\n";
                    else
                        ptr = ptr + Convert.ToChar(27) + "!" + Convert.ToChar(8) + Header.ToString() + "\n";

                    // Both heading rows use fixed widths so the second label always starts at the
                    // same column: a 10-character label plus a 12-character value come before
                    // Cashier.
                    ptr = ptr + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    ptr = ptr + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";

                    // postype 0 prints a table line and postype 3 a room line, both built from
                    // tbl. Any other type prints neither.
                    if (postype == "0")
                        ptr = ptr + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        ptr = ptr + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";

                    // A GSTIN moves the guest block to the top of the bill, and each optional line
                    // in it is skipped when empty. Without a GSTIN, a named guest is printed after
                    // the payments instead.
                    if (gstin != "")
                    {
                        ptr = ptr + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            ptr = ptr + "Company : " + companyname.PadRight(30) + "\n";
                        if (GuestAddress1 != "")
                            ptr = ptr + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        if (GuestAddress2 != "")
                            ptr = ptr + GuestAddress2.PadRight(40) + "\n";
                        if (guestPhone != "")
                            ptr = ptr + "Phone : " + guestPhone.PadRight(32) + "\n";
                        ptr = ptr + "GSTIN : " + gstin.PadRight(32) + "\n";
                        if (statename != "")
                            ptr = ptr + "State : " + statename.PadRight(32) + "\n";
                    }
                    ptr = ptr + "------------------------------------------" + "\n";

                    double TotQty = 0;
                    // Column plan for each item row: name 20, quantity 3, a space, rate 7, a
                    // space, amount 10. That fills the 42-character rule exactly.
                    ptr = ptr + "Item Name           Qty    Rate     Amount" + "\n";
                    // ESC ! 0 returns the printer to normal print after the emphasised header.
                    if (ShowFlag)
                        ptr = ptr + "------------------------------------------" + "\n";
                    else
                        ptr = ptr + Convert.ToChar(27) + "!" + Convert.ToChar(0) + "------------------------------------------" + "\n";

                    // itemname, itemRate, itemqty and variants are parallel lists read by the same
                    // index, so each of them needs at least as many entries as itemname.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        // A name longer than 20 characters is cut at 20 and the rest goes on its
                        // own line. For example, 'Paneer Butter Masala Large' prints 'Paneer
                        // Butter Masala' in the row and ' Large' beneath it. The amount is rate
                        // times quantity to two decimals, so rate 120 with quantity 3 gives
                        // 360.00.
                        if (itemname[i].ToString().Length > 20)
                        {
                            ptr = ptr + (itemname[i].ToString().Substring(0, 20)) + (itemqty[i].ToString()).PadLeft(3) + " " + (Convert.ToDouble(itemRate[i])).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            ptr = ptr + (itemname[i].ToString().Substring(20).PadRight(40)) + "\n";
                        }
                        else
                            ptr = ptr + (itemname[i].ToString().PadRight(20)) + (itemqty[i].ToString()).PadLeft(3) + " " + (Convert.ToDouble(itemRate[i])).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                        // TotQty sums the quantities and gtotal sums rate times quantity. Each
                        // item adds to gtotal the same product that is printed in its amount
                        // column.
                        TotQty = TotQty + Convert.ToDouble(itemqty[i]);
                        // A variant line is printed under its item only when the variant is
                        // non-empty.
                        if (variants[i].ToString() != "")
                            ptr = ptr + (variants[i].ToString().PadRight(40)) + "\n";
                        gtotal = gtotal + Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]);
                    }
                    ptr = ptr + "------------------------------------------" + "\n";
                    // The Sub Total row has a 20-character label, the whole-number quantity in 3
                    // columns and the money total in 19 columns, 42 in all. A quantity above 999
                    // widens the row.
                    if (ShowFlag)
                        ptr = ptr + "Sub Total           " + TotQty.ToString("0").PadLeft(3) + gtotal.ToString("0.00").PadLeft(19) + "\n";
                    else
                        ptr = ptr + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Sub Total           " + TotQty.ToString("0").PadLeft(3) + gtotal.ToString("0.00").PadLeft(19) + "\n";

                    string discname = "";
                    // Discount and tax lines print only when their amount is non-zero. Each pairs
                    // a 32-column label with a 10-column amount read from the list at the same
                    // index.
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            discname = strdiscount[i].ToString();
                            ptr = ptr + discname.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            ptr = ptr + (strtaxdesc[i].ToString().PadRight(32)) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    ptr = ptr + "------------------------------------------" + "\n";

                    // On paper, ESC ! 32 prints double width, so the label is padded to 12 and the
                    // amount to 9. Those 21 characters take the same 42-column width as the 32 +
                    // 10 preview row.
                    if (ShowFlag)
                        ptr = ptr + "Gross Amount".PadRight(32) + (billamt).ToString("0.00").PadLeft(10) + "\n";
                    else
                        ptr = ptr + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Gross Amount".PadRight(12) + (billamt).ToString("0.00").PadLeft(9) + "\n";

                    if (ShowFlag)
                        ptr = ptr + "------------------------------------------" + "\n";
                    else
                        ptr = ptr + Convert.ToChar(27) + "!" + Convert.ToChar(0) + "------------------------------------------" + "\n";

                    //Multibill Print
                    if (totalbillamount != 0)
                    {
                        // Only a non-zero totalbillamount prints this row. On paper it is printed
                        // double height.
                        if (ShowFlag)
                            ptr = ptr + "Total of Bills".PadRight(30) + (totalbillamount).ToString("0.00").PadLeft(10) + "\n";
                        else
                            ptr = ptr + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Total of Bills".PadRight(30) + (totalbillamount).ToString("0.00").PadLeft(10) + "\n";
                    }
                    //end of multibill
                    bool paymentPrinted = false;
                    // One row is printed per entry of arpaymode, with its amount from arpayamt at
                    // the same index. The closing rule appears only when at least one such row was
                    // printed.
                    for (int j = 0; j <= arpaymode.Count - 1; j++)
                    {
                        paymentPrinted = true;
                        ptr = ptr + arpaymode[j].ToString().PadRight(30) + Convert.ToDouble(arpayamt[j]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (paymentPrinted)
                        ptr = ptr + "------------------------------------------" + "\n";
                    // The room line prints whenever RoomNo is set, whatever postype is.
                    if (RoomNo != "")
                        ptr = ptr + "Room No: " + RoomNo.PadRight(31) + "\n";
                    // Without a GSTIN, a named guest gets all four detail lines here, including
                    // address and phone lines that are empty.
                    if (gstin == "" && GuestName != "")
                    {
                        ptr = ptr + "Name : " + GuestName.PadRight(33) + "\n";
                        ptr = ptr + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        ptr = ptr + GuestAddress2.PadRight(40) + "\n";
                        ptr = ptr + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    // No-charge and cancelled bills both show billreason after the
                    // complimentary-guest label.
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        ptr = ptr + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        ptr = ptr + billremark + "\n";
                    // The balance shown is cardbalance minus the refundable deposit, so 500 and
                    // 100 give 400.00. If cardbalance cannot be converted, the empty catch drops
                    // only the balance line; the card number and refundable lines were already
                    // added and stay.
                    if (cardno != "")
                    {
                        try
                        {
                            ptr = ptr + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            ptr = ptr + "Refundable :         " + (depositrefundable).ToString("0.00").PadRight(19) + "\n";
                            ptr = ptr + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch
                        {
                        }
                    }
                    // A no-charge bill ends this part with two blank lines and a signature caption
                    // indented to the right.
                    if (billstatus == "Q")
                    {
                        ptr = ptr + "\n";
                        ptr = ptr + "\n";
                        ptr = ptr + "                    Auth. Signature\n";

                    }
                    //Loyalty Balance
                    bool Active = false;
                    // Loyalty is on when POS_Config says so. With several rows, the last row whose
                    // flag is non-empty decides.
                    DataSet ds = global.GetDataset("Select * from POS_Config", "tbl");
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (dr["Loyality_Active"].ToString() != "")
                            Active = Convert.ToBoolean(dr["Loyality_Active"]);
                    }
                    double balpoint = 0;
                    if (Active == true)
                    {
                        // The balance is earned minus redeemed points, summed over the guest's
                        // transactions. The guest id is put into the SQL text with single quotes
                        // doubled, and a null id is looked up as an empty string. A null sum
                        // leaves the balance at 0.
                        DataSet ds1 = global.GetDataset("select sum(Earn_Point-Redim_Point) from POS_Loyalty_Trn where guestid='" + (guestid ?? "").Replace("'", "''") + "'", "tbl");
                        foreach (DataRow dr in ds1.Tables[0].Rows)
                        {
                            if (dr[0].ToString() != "")
                                balpoint = Convert.ToDouble(dr[0]);
                        }
                    }
                    // Any non-zero balance, including a negative one, gets its own ruled block.
                    if (balpoint != 0)
                    {
                        ptr = ptr + "------------------------------------------" + "\n";
                        ptr = ptr + "Loyalty Balance Point:" + balpoint.ToString() + "\n";
                        ptr = ptr + "------------------------------------------" + "\n";
                    }
                    
                    // The KOT line prints on every bill, even when KOT is empty.
                    ptr = ptr + "KOT No:" + KOT + "\n";

                    if (ShowFlag)
                        ptr = ptr + Footer.ToString() + "\n";
                    else
                        ptr = ptr + Convert.ToChar(27) + "!" + Convert.ToChar(8) + Footer.ToString() + "\n";

                    // The text is copied here, before the QR codes and trailing feeds, because ptr
                    // is reset for those further down.
                    str1 = ptr;
                    // BinaryWriter encodes chars as UTF-8 by default, so the control codes, all
                    // below 128, go out as single bytes. Characters above 127 take more than one
                    // byte.
                    writer.Write(ptr.ToCharArray());

                    // merchantName and upiId keep the values from the last POS_Config row read.
                    var merchantName = "";
                    var upiId = "";
                    // The payment QR is only printed on paper, and only when both the UPI ID and
                    // the merchant name are configured. printqrpayment receives the payload before
                    // RenderQR writes into the stream, and the second QR below uses the same
                    // order.
                    if (!ShowFlag)
                    {
                        DataSet ds3 = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr in ds3.Tables[0].Rows)
                        {
                            merchantName = dr["Merchant_Name"].ToString();
                            upiId = dr["UPI_ID"].ToString();
                        }
                        if (upiId != "" && merchantName != "")
                        {
                            // The UPI link carries the bill amount to two decimals, so billamt 360
                            // gives am=360.00.
                            string qrstring = @"upi://pay?pa=" + upiId + "&pn=" + merchantName + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            printqrpayment(qrstring);
                            RenderQR(writer);
                        }
                    }

                    // A second QR prints the FURL value as it is stored, with merchantName reused
                    // to hold it. Both queries read POS_Config, so if that table has no rows both
                    // values stay empty and no QR prints.
                    if (!ShowFlag)
                    {
                        DataSet ds3 = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr in ds3.Tables[0].Rows)
                        {
                            merchantName = dr["FURL"].ToString();
                        }
                        if (merchantName != "")
                        {
                            string qrstring = merchantName;
                            printqrpayment(qrstring);
                            RenderQR(writer);
                        }
                    }

                    // ptr is emptied so the text already written is not sent twice. Then billAfter
                    // + 1 feeds follow, and on paper ESC i, the ESC/POS cut command.
                    ptr = "";
                    for (int i = 0; i <= billAfter; i++)
                    {
                        ptr = ptr + "\n";
                    }
                    if (!ShowFlag)
                        ptr = ptr + Convert.ToChar(27) + "i";
                    writer.Write(ptr.ToCharArray());
                    writer.Flush();
                }

               
                // Each printer row flagged B for this machine receives the full byte array, so two
                // matching rows print the bill twice.
                if (!ShowFlag)
                {
                    SqlCommand cmdTemp2 = new SqlCommand();
                    cmdTemp2.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmdTemp2.Parameters.AddWithValue("@MachineName", (object)global.objmain.Get_MachineName() ?? DBNull.Value);

                    cmdTemp2.Connection = global.conn;
                    using (SqlDataReader dr1 = cmdTemp2.ExecuteReader())
                    {
                        while (dr1.Read())
                        {
                            Print(dr1["Printer"].ToString(), stream.ToArray());
                        }
                    }
                    cmdTemp2.Dispose();
                }
                else
                {
                    // The preview gets the text built up to the footer, and the stream with any
                    // logo bytes is discarded.
                    global.objmain.Set_ReturnValue(str1);
                }
                return true;
            }
            catch (Exception es)
            {
                MessageBox.Show(es.Message.ToString(), "Print Error");
                return false;
            }
        }

        //Print Format 4
        private bool BillPrintFormat4(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname,
                             ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string RoomNo)
        {
            // On paper, printing goes through a PrintDocument whose PrintPage handler is
            // prnDocument_PrintPage. Apart from the cashier and the date, none of this method's
            // arguments reach that job here; the text below is built only for preview.
            try
            {

                if (!ShowFlag)
                {

                    // The current default printer name is saved so it can be restored afterwards,
                    // because a new PrintDocument prints to the system default printer.
                    PrinterSettings ps = new PrinterSettings();
                    string strDefault = ps.PrinterName;
                    SqlCommand cmdTemp2 = new SqlCommand();
                    cmdTemp2.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmdTemp2.Parameters.AddWithValue("@MachineName", (object)global.objmain.Get_MachineName() ?? DBNull.Value);

                    cmdTemp2.Connection = global.conn;
                    SqlDataReader dr1 = cmdTemp2.ExecuteReader();
                    // Each matching row makes its printer the default in turn, so with several
                    // bill printers only the last one receives the job.
                    while (dr1.Read())
                    {
                        BillPrint.myPrinters.SetDefaultPrinter(dr1["Printer"].ToString());
                    }
                    dr1.Dispose();
                    cmdTemp2.Dispose();
                    // Only the cashier and the bill date are stored on the instance before Print
                    // runs.
                    UserId = uid; dtBillDate = dt;
                    // A new PrintDocument is created for each bill, so the handler is attached
                    // exactly once per document.
                    prnDocument = new PrintDocument();
                    prnDocument.PrintPage += new PrintPageEventHandler(prnDocument_PrintPage);
                    prnDocument.Print();
                    BillPrint.myPrinters.SetDefaultPrinter(strDefault);
                }
                else
                {
                    // Preview layout per item row: name 23, quantity 3, a space, rate 6, a space,
                    // amount 8, which makes 42 characters.
                    string str1 = Header.ToString() + "\n";
                    str1 = str1 + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    str1 = str1 + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";

                    // In this format postype 0 prints a table line and postype 4 a room line,
                    // whereas Format 22 uses 3 for the room line.
                    if (postype == "0")
                        str1 = str1 + "Table : " + tbl.PadRight(12) + "Steward : " + stw.PadRight(10) + "\n";
                    if (postype == "4")
                        str1 = str1 + "Room : " + tbl.PadRight(12) + "Steward : " + stw.PadRight(10) + "\n";

                    str1 = str1 + "------------------------------------------" + "\n";
                    str1 = str1 + "Item Name              Qty   Rate   Amount" + "\n";
                    str1 = str1 + "------------------------------------------" + "\n";

                    double TotQty = 0;
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        // Long names are split at 23 characters, and the remainder is printed on
                        // the next line without padding.
                        if (itemname[i].ToString().Length > 23)
                        {
                            str1 = str1 + (itemname[i].ToString().Substring(0, 23)) + (itemqty[i].ToString()).PadLeft(3) + " " + (Convert.ToDouble(itemRate[i])).ToString("0.00").PadLeft(6) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(8) + "\n";
                            str1 = str1 + (itemname[i].ToString().Substring(23)) + "\n";
                        }
                        else
                            str1 = str1 + (itemname[i].ToString().PadRight(23)) + (itemqty[i].ToString()).PadLeft(3) + " " + (Convert.ToDouble(itemRate[i])).ToString("0.00").PadLeft(6) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(8) + "\n";
                        // TotQty adds rate times quantity, so it holds the money subtotal and is
                        // printed with two decimals. For example, 2 at 50 plus 1 at 80 gives
                        // 180.00.
                        TotQty = TotQty + (Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]));
                    }
                    str1 = str1 + "------------------------------------------" + "\n";

                    str1 = str1 + "Sub Total                       " + TotQty.ToString("0.00").PadLeft(10) + "\n";
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                            str1 = str1 + strdiscount[i].ToString().PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    // Tax rows show the description (20), the taxable base (10) and the tax (12),
                    // and zero taxes are skipped.
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            str1 = str1 + (strtaxdesc[i].ToString().PadRight(20)) + Convert.ToDouble(dbltaxable[i]).ToString("0.00").PadLeft(10) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(12) + "\n";
                    }

                    str1 = str1 + "------------------------------------------" + "\n";
                    str1 = str1 + "Gross Amount".PadRight(32) + (billamt).ToString("0.00").PadLeft(10) + "\n";
                    str1 = str1 + "------------------------------------------" + "\n";

                    // Change is tender minus billamt, so 500 tendered on 360.00 returns 140.00. A
                    // tender smaller than the bill prints a negative return.
                    if (tender != 0)
                    {
                        str1 = str1 + "Paid Amount".PadRight(30) + (tender).ToString("0.00").PadLeft(10) + "\n";
                        str1 = str1 + "Return Amount".PadRight(30) + (tender - billamt).ToString("0.00").PadLeft(10) + "\n";
                        str1 = str1 + "------------------------------------------" + "\n";
                    }
                    if (RoomNo != "")
                        str1 = str1 + "Room No: " + RoomNo.PadRight(31) + "\n";

                    str1 = str1 + Footer.ToString() + "\n";

                    // billAfter + 1 blank lines close the preview text, the same count Format 22
                    // feeds on paper.
                    for (int i = 0; i <= billAfter; i++)
                    {
                        str1 = str1 + "\n";
                    }

                    global.objmain.Set_ReturnValue(str1);
                }
                return true;
            }
            catch (Exception es)
            {
                MessageBox.Show(es.Message.ToString(), "Print Error");
                return false;
            }
        }

        //Print Format 5
        private bool BillPrintFormat5(double BillAmt, string Header, string Footer, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname,
                             ArrayList itemRate, ArrayList itemqty, ArrayList UOM, ArrayList Batch, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, ArrayList itemhsn,
                             string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, ArrayList strdiscount, ArrayList dbldiscount, ArrayList itemRemark, ArrayList mrp, string RoomNo, string tbl)
        {
            // Fills three DataTables for taxes, discounts and items and loads the company rows. It
            // binds them to the compiled report and its subreports, fills the formula fields, then
            // either opens the viewer or prints one copy. Any failure returns false without a
            // message.
            try
            {


                ReportDocument _Doc = new ReportDocument();

                // Every tax entry becomes a row, zero amounts included, unlike the discounts
                // below.
                DataTable dtTax = new DataTable("Tax");
                dtTax.Columns.Add("taxdesc", typeof(string));
                dtTax.Columns.Add("dbltaxable", typeof(Double));
                dtTax.Columns.Add("dbltax", typeof(Double));
                DataRow drTax;

                for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                {
                    drTax = dtTax.NewRow();
                    drTax["taxdesc"] = strtaxdesc[i].ToString();
                    drTax["dbltaxable"] = Convert.ToDouble(dbltaxable[i].ToString());
                    drTax["dbltax"] = Convert.ToDouble(dbltax[i].ToString());
                    dtTax.Rows.Add(drTax);
                }

                DataTable dtDisc = new DataTable("Disc");
                dtDisc.Columns.Add("strdis", typeof(string));
                dtDisc.Columns.Add("dbldis", typeof(Double));
                DataRow drDisc;
                // Only non-zero discounts become rows, labelled with the description and a percent
                // sign, so '10' gives 'Discount 10%'.
                for (int i = 0; i <= strdiscount.Count - 1; i++)
                {
                    if (Convert.ToDouble(dbldiscount[i].ToString()) != 0)
                    {
                        drDisc = dtDisc.NewRow();
                        drDisc["strdis"] = "Discount " + strdiscount[i].ToString() + "%";
                        drDisc["dbldis"] = Convert.ToDouble(dbldiscount[i].ToString());
                        dtDisc.Rows.Add(drDisc);
                    }
                }

                // The Batch and MRP columns are declared but never set, so every row holds DBNull
                // there; the Batch and mrp arguments are not read.
                DataTable dtBill = new DataTable("BillPrint");
                dtBill.Clear();
                dtBill.Columns.Add("POS", typeof(string));
                dtBill.Columns.Add("BillNo", typeof(string));
                dtBill.Columns.Add("ItemCode", typeof(string));
                dtBill.Columns.Add("ItemName", typeof(string));
                dtBill.Columns.Add("ItemQty", typeof(double));
                dtBill.Columns.Add("ItemRate", typeof(double));
                dtBill.Columns.Add("UOM", typeof(string));
                dtBill.Columns.Add("Batch", typeof(string));
                dtBill.Columns.Add("hsn", typeof(string));
                dtBill.Columns.Add("ItemRemark", typeof(string));
                dtBill.Columns.Add("MRP", typeof(string));

                // itemcode, itemname, itemRate, itemqty, UOM, itemhsn and itemRemark are parallel
                // lists read by the same index.
                for (int i = 0; i <= itemname.Count - 1; i++)
                {
                    DataRow dr = dtBill.NewRow();
                    dr["POS"] = posName;
                    dr["BillNo"] = BillNo;
                    dr["ItemCode"] = itemcode[i].ToString();
                    dr["ItemName"] = itemname[i].ToString();
                    dr["ItemRate"] = Convert.ToDouble(itemRate[i]);
                    dr["ItemQty"] = Convert.ToDouble(itemqty[i]);
                    dr["UOM"] = UOM[i].ToString();
                    dr["hsn"] = itemhsn[i].ToString();
                    dr["ItemRemark"] = itemRemark[i].ToString();

                    dtBill.Rows.Add(dr);
                }

                // The typed report class replaces the empty ReportDocument created above.
                _Doc = new RERP_Bill_Print_Format5();

                _Doc.SetDataSource(dtBill);

                // The company name and address lines come from POS_COMP and feed a subreport.
                SqlDataAdapter dacomp = new SqlDataAdapter(@"Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                DataSet dscomp = new DataSet();
                dacomp.Fill(dscomp);

                // Subreports are bound by position. In this report, 0 and 1 take the discounts, 2
                // the company rows, and 3 and 4 the taxes. Reordering the subreports in the report
                // design would change which table each one receives.
                _Doc.Subreports[0].SetDataSource(dtDisc);
                _Doc.Subreports[2].SetDataSource(dscomp.Tables[0]);
                _Doc.Subreports[3].SetDataSource(dtTax);

                _Doc.Subreports[1].SetDataSource(dtDisc);
                _Doc.Subreports[4].SetDataSource(dtTax);

                // Each non-empty line becomes a quoted piece, joined by a line-feed character in
                // the report formula language. For example, "A\nB" becomes 'A'+ chr(010) +'B'+
                // chr(010) +'', and the quotes put around it at the formula fields close the outer pieces.
                string[] str = Footer.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Footer = "";
                foreach (string temp in str)
                {
                    Footer = Footer + EscapeFormulaText(temp) + "'+ chr(010) +'";
                }

                string[] str1 = Header.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Header = "";
                foreach (string temp in str1)
                {
                    Header = Header + EscapeFormulaText(temp) + "'+ chr(010) +'";
                }

                // Each formula is a quoted string literal. The header and footer already hold
                // closing and reopening quotes between lines, so one more outer pair completes the
                // expression, and an empty header becomes ''.
                _Doc.DataDefinition.FormulaFields["header"].Text = "'" + Header + "'";
                _Doc.DataDefinition.FormulaFields["footer"].Text = "'" + Footer + "'";
                _Doc.DataDefinition.FormulaFields["billno"].Text = "'" + EscapeFormulaText(BillNo) + "'";
                // The bill amount is passed as text with two decimals, so 360 becomes '360.00'.
                _Doc.DataDefinition.FormulaFields["billamount"].Text = "'" + BillAmt.ToString("0.00") + "'";
                _Doc.DataDefinition.FormulaFields["billdate"].Text = "'" + dt.ToString("dd/MM/yyyy") + "' ";
                _Doc.DataDefinition.FormulaFields["buyersname"].Text = "'" + EscapeFormulaText(GuestName) + "' ";
                // The two address lines are joined by one space, so when both are empty the
                // address formula holds a single space.
                string address = GuestAddress1 + " " + GuestAddress2;
                _Doc.DataDefinition.FormulaFields["address"].Text = "'" + EscapeFormulaText(address) + "' ";
                _Doc.DataDefinition.FormulaFields["gstin"].Text = "'" + EscapeFormulaText(gstin) + "' ";
                _Doc.DataDefinition.FormulaFields["state"].Text = "'" + EscapeFormulaText(statename) + "' ";
                _Doc.DataDefinition.FormulaFields["statecode"].Text = "'" + EscapeFormulaText(state) + "' ";
                // This format also passes the table and the time string, which Format 2 does not
                // set.
                _Doc.DataDefinition.FormulaFields["table"].Text = "'" + tbl + "' ";
                _Doc.DataDefinition.FormulaFields["time"].Text = "'" + time + "' ";


                // The viewer path leaves the document open for display. The print path sends one
                // collated copy of all pages (a 0 to 0 page range) to the printer set on the
                // report, then closes and disposes the document.
                if (ShowFlag)
                {
                    global.objmain.showReportViewer(_Doc);
                }
                else
                {
                    _Doc.PrintToPrinter(1, true, 0, 0);
                    _Doc.Close();
                    _Doc.Dispose();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        //Print Format 2
        private bool BillPrintFormat2(double BillAmt, string Header, string Footer, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname,
                             ArrayList itemRate, ArrayList itemqty, ArrayList UOM, ArrayList Batch, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, ArrayList itemhsn,
                             string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, ArrayList strdiscount, ArrayList dbldiscount, ArrayList itemRemark, ArrayList mrp, string RoomNo)
        {
            // Prepares the same tax, discount, item and company data as Format 5 and binds it to
            // the Format 2 report. It binds only subreports 0 to 2 and sets no table or time
            // formulas. Any failure returns false without a message.
            try
            {
                ReportDocument _Doc = new ReportDocument();

                DataTable dtTax = new DataTable("Tax");
                dtTax.Columns.Add("taxdesc", typeof(string));
                dtTax.Columns.Add("dbltaxable", typeof(Double));
                dtTax.Columns.Add("dbltax", typeof(Double));
                DataRow drTax;

                // All tax entries become rows, and only non-zero discounts do, as in Format 5.
                for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                {
                    drTax = dtTax.NewRow();
                    drTax["taxdesc"] = strtaxdesc[i].ToString();
                    drTax["dbltaxable"] = Convert.ToDouble(dbltaxable[i].ToString());
                    drTax["dbltax"] = Convert.ToDouble(dbltax[i].ToString());
                    dtTax.Rows.Add(drTax);
                }
                DataTable dtDisc = new DataTable("Disc");
                dtDisc.Columns.Add("strdis", typeof(string));
                dtDisc.Columns.Add("dbldis", typeof(Double));
                DataRow drDisc;
                for (int i = 0; i <= strdiscount.Count - 1; i++)
                {
                    if (Convert.ToDouble(dbldiscount[i].ToString()) != 0)
                    {
                        drDisc = dtDisc.NewRow();
                        drDisc["strdis"] = "Discount " + strdiscount[i].ToString() + "%";
                        drDisc["dbldis"] = Convert.ToDouble(dbldiscount[i].ToString());
                        dtDisc.Rows.Add(drDisc);
                    }
                }

                DataTable dtBill = new DataTable("BillPrint");
                dtBill.Clear();
                dtBill.Columns.Add("POS", typeof(string));
                dtBill.Columns.Add("BillNo", typeof(string));
                dtBill.Columns.Add("ItemCode", typeof(string));
                dtBill.Columns.Add("ItemName", typeof(string));
                dtBill.Columns.Add("ItemQty", typeof(double));
                dtBill.Columns.Add("ItemRate", typeof(double));
                dtBill.Columns.Add("UOM", typeof(string));
                dtBill.Columns.Add("Batch", typeof(string));
                dtBill.Columns.Add("hsn", typeof(string));
                dtBill.Columns.Add("ItemRemark", typeof(string));
                dtBill.Columns.Add("MRP", typeof(string));

                // Rows carry the same fields as in Format 5, with Batch and MRP left as DBNull.
                for (int i = 0; i <= itemname.Count - 1; i++)
                {
                    DataRow dr = dtBill.NewRow();
                    dr["POS"] = posName;
                    dr["BillNo"] = BillNo;
                    dr["ItemCode"] = itemcode[i].ToString();
                    dr["ItemName"] = itemname[i].ToString();
                    dr["ItemRate"] = Convert.ToDouble(itemRate[i]);
                    dr["ItemQty"] = Convert.ToDouble(itemqty[i]);
                    dr["UOM"] = UOM[i].ToString();
                    dr["hsn"] = itemhsn[i].ToString();
                    dr["ItemRemark"] = itemRemark[i].ToString();

                    dtBill.Rows.Add(dr);
                }

                _Doc = new RERP_Bill_Print_Format2();

                _Doc.SetDataSource(dtBill);

                SqlDataAdapter dacomp = new SqlDataAdapter(@"Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                DataSet dscomp = new DataSet();
                dacomp.Fill(dscomp);

                // The subreport order differs from Format 5: 0 takes discounts, 1 the company rows
                // and 2 the taxes.
                _Doc.Subreports[0].SetDataSource(dtDisc);
                _Doc.Subreports[1].SetDataSource(dscomp.Tables[0]);
                _Doc.Subreports[2].SetDataSource(dtTax);

                // Header and footer are converted as in Format 5: blank lines are dropped and the
                // rest are joined with chr(010) inside one quoted formula string.
                string[] str = Footer.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Footer = "";
                foreach (string temp in str)
                {
                    Footer = Footer + EscapeFormulaText(temp) + "'+ chr(010) +'";
                }

                string[] str1 = Header.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Header = "";
                foreach (string temp in str1)
                {
                    Header = Header + EscapeFormulaText(temp) + "'+ chr(010) +'";
                }

                _Doc.DataDefinition.FormulaFields["header"].Text = "'" + Header + "'";
                _Doc.DataDefinition.FormulaFields["footer"].Text = "'" + Footer + "'";
                _Doc.DataDefinition.FormulaFields["billno"].Text = "'" + EscapeFormulaText(BillNo) + "'";
                _Doc.DataDefinition.FormulaFields["billamount"].Text = "'" + BillAmt.ToString("0.00") + "'";
                _Doc.DataDefinition.FormulaFields["billdate"].Text = "'" + dt.ToString("dd/MM/yyyy") + "' ";
                _Doc.DataDefinition.FormulaFields["buyersname"].Text = "'" + EscapeFormulaText(GuestName) + "' ";
                string address = GuestAddress1 + " " + GuestAddress2;
                _Doc.DataDefinition.FormulaFields["address"].Text = "'" + EscapeFormulaText(address) + "' ";
                _Doc.DataDefinition.FormulaFields["gstin"].Text = "'" + EscapeFormulaText(gstin) + "' ";
                _Doc.DataDefinition.FormulaFields["state"].Text = "'" + EscapeFormulaText(statename) + "' ";
                _Doc.DataDefinition.FormulaFields["statecode"].Text = "'" + EscapeFormulaText(state) + "' ";


                // Preview keeps the document for the viewer, while printing sends one collated
                // copy of all pages and then releases the document.
                if (ShowFlag)
                {
                    global.objmain.showReportViewer(_Doc);
                }
                else
                {
                    _Doc.PrintToPrinter(1, true, 0, 0);
                    _Doc.Close();
                    _Doc.Dispose();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
