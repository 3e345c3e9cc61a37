/*
 * Builds a 42-column restaurant receipt. When ShowFlag is false it produces printer bytes and
 * sends them to every bill printer registered for this machine; when true it returns plain text
 * for an on-screen preview. Both methods follow the same path. They assemble the header, guest,
 * item, discount, tax, total, payment and card sections into one string, then write that string
 * into a MemoryStream through a BinaryWriter after the logo. They then append optional payment and
 * feedback QR codes configured in POS_Config, and finish with a paper feed and cut. Format 18
 * differs from format 17 only in spacing, labels and omitted lines, and in both the parallel
 * ArrayList arguments are read by a shared index.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Restaurant
{
    partial class BillPrint
    {
        /// <summary>
        /// Returns true once the bill bytes have gone to the printers or the preview text has been
        /// stored, and false after any exception has been shown in a message box. In print mode,
        /// lines carry control sequences for text size and emphasis; in preview mode the same lines
        /// are plain text.
        /// </summary>
        private bool BillPrintFormat17(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo,
            DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag,
            ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount,
            ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state,
            string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session,
            ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string KOT, string RoomNo,string companyname)
        {
            // The database reads and the printer calls sit inside this try, so a failure before
            // the printer loop means nothing is sent at all.
            try
            {
                string previewText = "";
                string bill1 = "";
                double TotalAmt = 0;
                // msBill collects the bytes in the order they are written: logo, text, QR images,
                // then the trailing feed. It is read with ToArray after the using block has
                // disposed the writer, which a MemoryStream still allows.
                MemoryStream msBill = new MemoryStream();
                using (BinaryWriter pr = new BinaryWriter(msBill))
                {
                    // ESC @ resets the printer to its defaults. It is added only when printing, so
                    // the preview text does not start with it.
                    if (ShowFlag == false)
                        if (ShowFlag == false)
                        {
                            bill1 += Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
                        }


                    // The loop runs billBefore + 1 times, so billBefore = 2 gives three blank
                    // lines.
                    for (int prln = 0; prln <= billBefore; prln++)
                        bill1 = bill1 + "\n";
                    // ESC a 1 centres the lines that follow, and this sequence is appended in both
                    // modes.
                    bill1 = bill1 + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();

                    // RenderLogo writes straight into pr, while bill1 is only written after the
                    // footer. In the stream, the logo bytes therefore come before the reset, the
                    // leading blank lines and the centring built up above.
                    RenderLogo(pr);

                    // "Q" marks a no-charge bill and "C" a cancelled one. Each gets a banner here
                    // and the reason line further down; "Q" also gets a signature space.
                    if (billstatus == "Q")
                    {
                        bill1 += "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        bill1 += "***** Cancelled Bill *****\n";
                    }
                    // ESC ! 16 selects double-height text for the company name.
                    if (ShowFlag)
                        bill1 = bill1 + global.objmain.getCompName() + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + global.objmain.getCompName() + "\n";
                    // ESC ! 8 selects emphasised text for the header.
                    if (ShowFlag)
                        bill1 = bill1 + Header + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";
                    if (ShowFlag)
                        bill1 = bill1 + posName.PadRight(40) + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString() + posName.PadRight(40) + "\n";
                    // The fields are sized to fill 42 columns (10 + 12 + 10 + 10). PadRight never
                    // truncates, so a longer bill number or user id pushes the rest of the row
                    // along.
                    bill1 = bill1 + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    bill1 = bill1 + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    // A postype of "0" prints a table row and "3" prints a room row, both taken
                    // from tbl; any other value prints neither.
                    if (postype == "0")
                        bill1 = bill1 + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        bill1 = bill1 + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";

                    //Guest Information
                    if (gstin != "")
                    {
                        // With a GSTIN, the guest block prints here above the items and skips
                        // empty optional fields. Without one, a named guest is printed after the
                        // payments instead.
                        bill1 = bill1 + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            bill1 = bill1 + "Company : " + companyname.PadRight(30) + "\n";
                        if (GuestAddress1 != "")
                            bill1 = bill1 + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        if (GuestAddress2 != "")
                            bill1 = bill1 + GuestAddress2.PadRight(40) + "\n";
                        if (guestPhone != "")
                            bill1 = bill1 + "Phone : " + guestPhone.PadRight(32) + "\n";
                        bill1 = bill1 + "GSTIN : " + gstin.PadRight(32) + "\n";
                        if (statename != "")
                            bill1 = bill1 + "State : " + statename.PadRight(32) + "\n";
                    }
                    bill1 = bill1 + "------------------------------------------\n";
                    double itemQty = 0;
                    // The heading matches the item rows: name 20, quantity 3, space, rate 7,
                    // space, amount 10.
                    bill1 = bill1 + "Item Name           Qty    Rate     Amount" + "\n";
                    // ESC ! 0 returns to normal text after the emphasised header lines.
                    if (ShowFlag)
                        bill1 = bill1 + "------------------------------------------\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------" + "\n";

                    // Names longer than 20 characters are split across two lines. For example, a
                    // 28-character name with qty 2 and rate 150 prints its first 20 characters
                    // followed by "  2  150.00     300.00". Its last 8 characters then follow on
                    // the next line, padded to 40.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        if (itemname[i].ToString().Length > 20)
                        {

                            bill1 += itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            bill1 += itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            bill1 += itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";

                        // itemQty and TotalAmt sum only the listed items. TotalAmt feeds the Sub
                        // Total line and is not compared with billamt, which arrives already
                        // computed.
                        itemQty = itemQty + Convert.ToDouble(itemqty[i]);
                        // variants is read at the same index as itemname, so it needs one entry
                        // per item, left empty where an item has no variant.
                        if (variants[i].ToString() != "")
                            bill1 = bill1 + variants[i].ToString().PadRight(40) + "\n";
                        TotalAmt = TotalAmt + Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]);
                    }
                    bill1 = bill1 + "------------------------------------------\n";
                    // The label takes 20 columns, the quantity 3 and the amount 19. The "0" format
                    // rounds the quantity, so 3.6 shows as 4.
                    if (ShowFlag)
                        bill1 = bill1 + "Sub Total           " + itemQty.ToString("0").PadLeft(3) + TotalAmt.ToString("0.00").PadLeft(19) + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Sub Total           " + itemQty.ToString("0").PadLeft(3) + TotalAmt.ToString("0.00").PadLeft(19) + "\n";
                    string newstr = "";
                    // Discount rows appear only for nonzero amounts, and the matching strdiscount
                    // entry must parse as a number. For example, "10" with an amount of 25 prints
                    // "Discount 10.00%" padded to 32, followed by "     25.00".
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            newstr = "Discount " + Convert.ToDouble((strdiscount[i]).ToString()).ToString("0.00") + "%";
                            bill1 = bill1 + newstr.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    // Tax rows likewise skip zero amounts. dbltax must have at least as many
                    // entries as strtaxdesc.
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            bill1 = bill1 + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    bill1 = bill1 + "------------------------------------------\n";
                    // When printing, ESC ! 32 selects double-width text, so 12 + 9 characters span
                    // the same paper width that 32 + 10 fill in the preview.
                    if (ShowFlag)
                        bill1 = bill1 + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    if (ShowFlag)
                        bill1 = bill1 + "------------------------------------------\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";

                    // blnPay only records whether any payment line was printed, so the closing
                    // divider is skipped when arpaymode is empty. Each amount is read from
                    // arpayamt at the same index.
                    bool blnPay = false;
                    for (int ipr = 0; ipr <= arpaymode.Count - 1; ipr++)
                    {
                        blnPay = true;
                        bill1 = bill1 + arpaymode[ipr].ToString().PadRight(30) + Convert.ToDouble(arpayamt[ipr]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (blnPay) bill1 += "------------------------------------------\n";

                    // The Room No line depends only on RoomNo, separately from the postype room
                    // row near the top.
                    if (RoomNo != "")
                        bill1 = bill1 + "Room No: " + RoomNo.PadRight(31) + "\n";
                    // Here all four lines print regardless of content, so an empty address or
                    // phone still produces a padded, blank-valued line.
                    if (gstin == "" && GuestName != "")
                    {
                        bill1 = bill1 + "Name : " + GuestName.PadRight(33) + "\n";
                        bill1 = bill1 + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        bill1 = bill1 + GuestAddress2.PadRight(40) + "\n";
                        bill1 = bill1 + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    // billreason is printed for both no-charge and cancelled bills.
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        bill1 = bill1 + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        bill1 = bill1 + billremark + "\n";
                    if (cardno != "")
                    {
                        // The inner try stops a non-numeric cardbalance from aborting the bill. In
                        // that case the Card No and Refundable lines are already appended and only
                        // the Balance line is lost. For example, a cardbalance of "500" with
                        // depositrefundable 100 prints 400.00.
                        try
                        {
                            bill1 = bill1 + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            bill1 = bill1 + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            bill1 = bill1 + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }
                    // On no-charge bills, two blank lines leave room for a signature above the
                    // caption.
                    if (billstatus == "Q")
                    {
                        bill1 = bill1 + "\n";
                        bill1 = bill1 + "\n";
                        bill1 = bill1 + "                    Auth. Signature\n";
                    }
                    // The KOT line prints even when KOT is empty, showing just the label.
                    bill1 = bill1 + "KOT No:" + KOT + "\n";
                    if (ShowFlag)
                        bill1 = bill1 + Footer + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";
                    // The preview keeps only this text. The logo, QR codes and trailing feed that
                    // are written into pr never reach it.
                    previewText = bill1;
                    // BinaryWriter encodes these characters with its default UTF-8 encoding, so
                    // control characters below 128 become single bytes.
                    pr.Write(bill1.ToCharArray());
                    string merchent = "";
                    string merchentUPI = "";
                    // The payment QR is added only in print mode, and only when both the merchant
                    // name and the UPI id are set. If POS_Config has several rows, the last row's
                    // values are used.
                    if (ShowFlag == false)
                    {
                        DataSet ds2UPI = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow rsUPI in ds2UPI.Tables[0].Rows)
                        {
                            merchent = rsUPI["Merchant_Name"].ToString();
                            merchentUPI = rsUPI["UPI_ID"].ToString();
                        }
                        if (merchentUPI != "" && merchent != "")
                        {
                            // The link carries the bill amount to two decimals, so billamt 1234.5
                            // gives am=1234.50, together with currency INR.
                            string qrstring = "upi://pay?pa=" + merchentUPI + "&pn=" + merchent + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            // printqrpayment receives the link first, and RenderQR then writes
                            // into pr. The same pair of calls produces the second QR below.
                            printqrpayment(qrstring);
                            RenderQR(pr);
                        }
                    }
                    // A second QR, built from the FURL column, follows the payment QR whenever
                    // that value is non-empty.
                    if (ShowFlag == false)
                    {
                        DataSet ds2UPI = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow rsUPI in ds2UPI.Tables[0].Rows)
                        {
                            merchent = rsUPI["FURL"].ToString();
                        }
                        if (merchent != "")
                        {
                            string qrstring = merchent;
                            printqrpayment(qrstring);
                            RenderQR(pr);
                        }
                    }

                    // bill1 is cleared so that only the trailing feed is written next. billAfter =
                    // 4 feeds five lines.
                    bill1 = "";
                    for (int prln = 0; prln <= billAfter; prln++)
                        bill1 = bill1 + "\n";

                    // ESC i asks the printer to cut the paper, and it is sent only when printing.
                    if (!ShowFlag)
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "i";
                    pr.Write(bill1.ToCharArray());
                    pr.Flush();

                }
                // The same byte array goes to each POS_Printer row flagged 'B' for this machine
                // name. Two such rows print two copies, and none prints nothing, but the method
                // still returns true.
                if (!ShowFlag)
                {
                    SqlCommand cmd = new SqlCommand();
                    // The machine name is passed as a parameter. The command runs on the shared
                    // global.conn, which this method neither opens nor closes.
                    cmd.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    cmd.Connection = global.conn;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Print(dr["Printer"].ToString(), msBill.ToArray());
                        }
                    }
                    cmd.Dispose();
                }
                else
                {
                    // In preview mode the text is handed back through Set_ReturnValue and the
                    // bytes in msBill go unused.
                    global.objmain.Set_ReturnValue(previewText);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The error is shown to the user, and callers see the failure only through the
                // false return value.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }


        /// <summary>
        /// Follows the same flow and takes the same arguments as BillPrintFormat17, but with a
        /// roomier layout. It adds blank lines between sections and after every item, drops the POS
        /// name line and the KOT line, and prints "Payable Amt." where format 17 prints "Gross
        /// Amount". It returns true after printing or storing the preview, and false after showing
        /// an exception.
        /// </summary>
        private bool BillPrintFormat18(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo,
           DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag,
           ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount,
           ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state,
           string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session,
           ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string KOT, string RoomNo,string companyname)
        {
            try
            {
                string previewText = "";
                string bill1 = "";
                double TotalAmt = 0;
                MemoryStream msBill = new MemoryStream();
                using (BinaryWriter pr = new BinaryWriter(msBill))
                {
                    // ESC @ resets the printer and is added only in print mode.
                    if (ShowFlag == false)
                        if (ShowFlag == false)
                        {
                            bill1 += Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
                        }


                    // As in format 17, billBefore + 1 blank lines are added.
                    for (int prln = 0; prln <= billBefore; prln++)
                        bill1 = bill1 + "\n";
                    bill1 = bill1 + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();

                    // The logo bytes land in the stream ahead of everything accumulated in bill1.
                    RenderLogo(pr);

                    if (billstatus == "Q")
                    {
                        bill1 += "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        bill1 += "***** Cancelled Bill *****\n";
                    }
                    if (ShowFlag)
                        bill1 = bill1 + global.objmain.getCompName() + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + global.objmain.getCompName() + "\n";
                    // Two blank lines separate the company name from the header. No POS name row
                    // follows in this format.
                    bill1 = bill1 + "\n";
                    bill1 = bill1 + "\n";
                    if (ShowFlag)
                        bill1 = bill1 + Header + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";
                    // The bill number and cashier fields fill 42 columns, as in format 17.
                    bill1 = bill1 + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    bill1 = bill1 + "\n";
                    bill1 = bill1 + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    if (postype == "0")
                        bill1 = bill1 + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3")
                        bill1 = bill1 + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    bill1 = bill1 + "\n";
                    //Guest Information
                    if (gstin != "")
                    {
                        // The guest block prints here only when a GSTIN is present, skipping empty
                        // optional fields.
                        bill1 = bill1 + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            bill1 = bill1 + "Company : " + companyname.PadRight(30) + "\n";
                        if (GuestAddress1 != "")
                            bill1 = bill1 + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        if (GuestAddress2 != "")
                            bill1 = bill1 + GuestAddress2.PadRight(40) + "\n";
                        if (guestPhone != "")
                            bill1 = bill1 + "Phone : " + guestPhone.PadRight(32) + "\n";
                        bill1 = bill1 + "GSTIN : " + gstin.PadRight(32) + "\n";
                        if (statename != "")
                            bill1 = bill1 + "State : " + statename.PadRight(32) + "\n";
                    }
                    bill1 = bill1 + "------------------------------------------\n";
                    bill1 = bill1 + "\n";
                    double itemQty = 0;
                    // The heading columns are 20, 3, 7 and 10 wide, with single spaces between
                    // them, matching the item rows.
                    bill1 = bill1 + "Item Name           Qty    Rate     Amount" + "\n";
                    if (ShowFlag)
                        bill1 = bill1 + "------------------------------------------\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------" + "\n";
                    bill1 = bill1 + "\n";
                    // Item rows are laid out and split exactly as in format 17; names over 20
                    // characters continue on a second line.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        if (itemname[i].ToString().Length > 20)
                        {

                            bill1 += itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            bill1 += itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            bill1 += itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";


                        itemQty = itemQty + Convert.ToDouble(itemqty[i]);
                        if (variants[i].ToString() != "")
                            bill1 = bill1 + variants[i].ToString().PadRight(40) + "\n";
                        TotalAmt = TotalAmt + Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]);

                        // A blank line follows each item and its variant line, so every item adds
                        // at least two lines to the receipt.
                        bill1 = bill1 + "\n";
                    }
                    bill1 = bill1 + "------------------------------------------\n";
                    // Sub Total uses the same 20 + 3 + 19 layout as format 17.
                    if (ShowFlag)
                        bill1 = bill1 + "Sub Total           " + itemQty.ToString("0").PadLeft(3) + TotalAmt.ToString("0.00").PadLeft(19) + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Sub Total           " + itemQty.ToString("0").PadLeft(3) + TotalAmt.ToString("0.00").PadLeft(19) + "\n";
                    string newstr = "";
                    // Only nonzero discounts print, and each percentage must parse as a number.
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            newstr = "Discount " + Convert.ToDouble((strdiscount[i]).ToString()).ToString("0.00") + "%";
                            bill1 = bill1 + newstr.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    bill1 = bill1 + "\n";
                    // Only nonzero taxes print, with descriptions padded to 32 columns.
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            bill1 = bill1 + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }

                    bill1 = bill1 + "------------------------------------------\n";
                    bill1 = bill1 + "\n";
                    // In print mode the double-width line fits 12 + 9 characters.
                    if (ShowFlag)
                        bill1 = bill1 + "Payable Amt.".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "Payable Amt.".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    bill1 = bill1 + "\n";
                    if (ShowFlag)
                        bill1 = bill1 + "------------------------------------------\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    bill1 = bill1 + "\n";
                    bool blnPay = false;
                    {
                        // Each payment mode is printed with the amount at the same index in
                        // arpayamt, and the divider follows only if at least one payment printed.
                        for (int ipr = 0; ipr <= arpaymode.Count - 1; ipr++)
                        {
                            blnPay = true;
                            bill1 = bill1 + arpaymode[ipr].ToString().PadRight(30) + Convert.ToDouble(arpayamt[ipr]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    if (blnPay) bill1 += "------------------------------------------\n";

                    if (RoomNo != "")
                        bill1 = bill1 + "Room No: " + RoomNo.PadRight(31) + "\n";
                    // Without a GSTIN, a named guest's four lines print here even when some fields
                    // are empty.
                    if (gstin == "" && GuestName != "")
                    {
                        bill1 = bill1 + "Name : " + GuestName.PadRight(33) + "\n";
                        bill1 = bill1 + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        bill1 = bill1 + GuestAddress2.PadRight(40) + "\n";
                        bill1 = bill1 + "Phone : " + guestPhone.PadRight(32) + "\n";

                    }
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        bill1 = bill1 + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        bill1 = bill1 + billremark + "\n";
                    if (cardno != "")
                    {
                        // Only the Balance line is lost if cardbalance does not parse; the lines
                        // before it remain.
                        try
                        {
                            bill1 = bill1 + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            bill1 = bill1 + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            bill1 = bill1 + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }
                    if (billstatus == "Q")
                    {
                        bill1 = bill1 + "\n";
                        bill1 = bill1 + "\n";
                        bill1 = bill1 + "                    Auth. Signature\n";
                    }
                    // The footer follows directly, since this format prints no KOT line.
                    if (ShowFlag)
                        bill1 = bill1 + Footer + "\n";
                    else
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";
                    // The preview text excludes the logo, the QR codes and the trailing feed.
                    previewText = bill1;
                    pr.Write(bill1.ToCharArray());

                    string merchent = "";
                    string merchentUPI = "";
                    // The payment QR needs both the merchant name and the UPI id, and takes them
                    // from the last POS_Config row.
                    if (ShowFlag == false)
                    {
                        DataSet ds2UPI = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow rsUPI in ds2UPI.Tables[0].Rows)
                        {
                            merchent = rsUPI["Merchant_Name"].ToString();
                            merchentUPI = rsUPI["UPI_ID"].ToString();
                        }
                        if (merchentUPI != "" && merchent != "")
                        {
                            string qrstring = "upi://pay?pa=" + merchentUPI + "&pn=" + merchent + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            printqrpayment(qrstring);
                            RenderQR(pr);
                        }
                    }
                    // The feedback QR from FURL prints after the payment QR.
                    if (ShowFlag == false)
                    {
                        DataSet ds2UPI = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow rsUPI in ds2UPI.Tables[0].Rows)
                        {
                            merchent = rsUPI["FURL"].ToString();
                        }
                        if (merchent != "")
                        {
                            string qrstring = merchent;
                            printqrpayment(qrstring);
                            RenderQR(pr);
                        }
                    }

                    // billAfter + 1 newlines are written, then the cut command in print mode.
                    bill1 = "";
                    for (int prln = 0; prln <= billAfter; prln++)
                        bill1 = bill1 + "\n";

                    if (!ShowFlag)
                        bill1 = bill1 + Convert.ToChar(27).ToString() + "i";
                    pr.Write(bill1.ToCharArray());
                    pr.Flush();

                }
                // Every bill printer registered for this machine receives an identical copy of the
                // bytes.
                if (!ShowFlag)
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    cmd.Connection = global.conn;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Print(dr["Printer"].ToString(), msBill.ToArray());
                        }
                    }
                    cmd.Dispose();
                }
                else
                {
                    // Preview mode returns the text through Set_ReturnValue instead of printing.
                    global.objmain.Set_ReturnValue(previewText);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is shown in a message box and reported to the caller as false.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }




    }
}
