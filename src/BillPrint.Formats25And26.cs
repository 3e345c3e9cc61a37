/*
 * Builds two restaurant receipt layouts as ESC/POS text and either sends them to every bill
 * printer registered for this machine or hands the plain text back as a preview. Each method
 * builds the receipt in the string billText and writes it once to a BinaryWriter over a
 * MemoryStream. It then adds a payment QR code, a feedback QR code and a paper-feed and cut
 * trailer through the same writer. In preview mode (ShowFlag true) the text goes to
 * global.objmain.Set_ReturnValue and nothing is printed. BillPrintFormat25 adds an item count,
 * per-category taxable lines and a loyalty balance, while BillPrintFormat26 shows tendered and
 * change amounts and opens the cash drawer before printing.
 */
using System.Data.SqlClient;
using System.Data.OleDb;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace Restaurant
{
    internal partial class BillPrint
    {
        /// <summary>
        /// Returns true once the receipt is built and either handed to each matching printer or
        /// stored as preview text, and returns false only after an exception has been shown in a
        /// message box. Several lists are read by the same index: itemname with itemqty, itemRate
        /// and variants; strdiscount with dbldiscount; strtaxdesc with dbltax; catName with catAmt.
        /// Each second list must therefore hold at least as many entries as the first. Payment
        /// lines are taken from arpaymode and arpayamt, paired by index.
        /// </summary>
        private bool BillPrintFormat25(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string KOT, string RoomNo, string companyname, string guestid, double totalbillamount, ArrayList catName, ArrayList catAmt)
        {
            try
            {
                string ret = "";
                string billText = "";
                double subtot = 0;
                // PrinterData collects the raw bytes for the printer. It is read with ToArray
                // after the using block has closed the writer, which a MemoryStream still allows
                // once closed.
                MemoryStream PrinterData = new MemoryStream();
                // BinaryWriter uses UTF-8 by default when writing a char array, so each control
                // character below 0x80 becomes exactly one byte.
                using (BinaryWriter bw = new BinaryWriter(PrinterData))
                {
                    // ESC @ resets the printer to its defaults and is sent only when printing, so
                    // the preview text does not start with it.
                    if (ShowFlag == false)
                    {
                        if (ShowFlag == false)
                        {
                            billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x40);
                        }
                    }

                    // The loop runs billBefore + 1 times because of the <= test, so billBefore 0
                    // still feeds one blank line and 2 feeds three.
                    for (int i = 0; i <= billBefore; i++)
                    {
                        billText = billText + "\n";
                    }

                    // ESC a 1 centres all following text. It is added in preview mode too, so ret
                    // also carries these three characters.
                    billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x61) + Convert.ToChar(1);

                    // RenderLogo writes straight to bw while billText is still only a string. Its
                    // output therefore lands in the stream ahead of everything billText has collected
                    // so far, including the ESC @ reset. It is also called in preview mode.
                    RenderLogo(bw);

                    // Status "Q" marks a no-charge bill and "C" a cancelled one. Both codes also
                    // print the Comp. Guest reason line further down, and "Q" alone adds space for
                    // a signature.
                    if (billstatus == "Q")
                    {
                        billText = billText + "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        billText = billText + "***** Cancelled Bill *****\n";
                    }
                    if (ShowFlag == true)
                    {
                        billText = billText + global.objmain.getCompName() + "\n";
                    }
                    else
                    {
                        // In print mode, ESC ! 16 switches to double-height text for the company
                        // name. The preview shows the name unformatted.
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(16) + global.objmain.getCompName() + "\n";
                    }

                    if (ShowFlag == true)
                    {
                        billText = billText + Header + "\n";
                    }
                    else
                    {
                        // ESC ! 8 selects emphasized text. It stays on through the bill details,
                        // the guest block and the column titles until the ESC ! 0 that follows the
                        // titles.
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(8) + Header + "\n";
                    }
                    // Bill No and Cashier are padded to 12 and 10 characters. PadRight never
                    // truncates, so a longer value pushes the rest of the line to the right.
                    billText = billText + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    billText = billText + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    // postype "0" prints a Table line and "3" the same layout labelled Room, with
                    // tbl holding the number in both cases. Any other postype prints neither line.
                    if (postype == "0") billText = billText + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3") billText = billText + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    // A non-empty GSTIN puts the guest block here under the header; with an empty
                    // GSTIN the guest details print near the footer instead, so the two blocks
                    // never both appear. In this layout Name and GSTIN always print, and the other
                    // lines only when they have a value.
                    if (gstin != "")
                    {
                        billText = billText + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "") billText = billText + "Company : " + companyname.PadRight(30) + "\n";
                        if (GuestAddress1 != "") billText = billText + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        if (GuestAddress2 != "") billText = billText + GuestAddress2.PadRight(40) + "\n";
                        if (guestPhone != "") billText = billText + "Phone : " + guestPhone.PadRight(32) + "\n";
                        billText = billText + "GSTIN : " + gstin.PadRight(32) + "\n";
                        if (statename != "") billText = billText + "State : " + statename.PadRight(32) + "\n";
                    }


                    billText = billText + "------------------------------------------\n";
                    double qty = 0;
                    // The column titles match the item rows: 20 characters of name, 3 for
                    // quantity, a space, 7 for rate, a space and 10 for amount, 42 in all.
                    billText = billText + "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag) billText = billText + "------------------------------------------\n";
                    else billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(0) + "------------------------------------------\n";
                    // Each row's amount is rate times quantity, computed here rather than passed
                    // in; rate 125 and qty 2 print "  2  125.00     250.00" after the name. A name
                    // over 20 characters is split: the first 20 go on the item row and the rest,
                    // padded to 40, on a line of its own. "Paneer Butter Masala Full" therefore
                    // leaves " Full" on the second line.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        if (itemname[i].ToString().Length > 20)
                        {
                            billText = billText + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            billText = billText + itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            billText = billText + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";

                        qty = qty + Convert.ToDouble(itemqty[i]);
                        // A non-empty variant adds its own line beneath the item, so variants
                        // needs an entry for every item index.
                        if (variants[i].ToString() != "") billText = billText + variants[i].ToString().PadRight(40) + "\n";
                        // subtot is the sum of rate × qty over all items. It is printed as
                        // computed, independently of billamt.
                        subtot = subtot + Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]);


                    }

                    billText = billText + "------------------------------------------\n";
                    if (ShowFlag == true)
                    {
                        // The Sub Total row is the 20-character label, the item count padded to 3
                        // and the subtotal padded to 19, giving 42 columns. The "0" format prints
                        // the count as a whole number, rounding fractional quantities.
                        billText = billText + "Sub Total           " + qty.ToString("0").PadLeft(3) + subtot.ToString("0.00").PadLeft(19) + "\n";
                    }
                    else
                    {
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(8) + "Sub Total           " + qty.ToString("0").PadLeft(3) + subtot.ToString("0.00").PadLeft(19) + "\n";
                    }


                    string strdesc = "";


                    // Discounts with a zero amount are skipped. The label is printed as given,
                    // padded to 32, with the amount right-aligned in 10 columns.
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            strdesc = strdiscount[i].ToString();
                            billText = billText + strdesc.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }

                    }



                    billText = billText + "------------------------------------------\n";

                    // One "Taxable" line is printed per category from catName and catAmt, even
                    // when its amount is zero.
                    for (int i = 0; i <= catName.Count - 1; i++)
                    {
                        strdesc = catName[i].ToString() + " Taxable";
                        billText = billText + strdesc.PadRight(32) + Convert.ToDouble(catAmt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }

                    // Tax lines use a 30-wide label and a 12-wide amount, still 42 columns. Zero
                    // tax amounts are left out.
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            billText = billText + strtaxdesc[i].ToString().PadRight(30) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(12) + "\n";
                    }



                    billText = billText + "------------------------------------------\n";
                    // The preview pads Gross Amount to 42 normal columns. Print mode uses ESC ! 32
                    // (double width), so each character takes two columns, and the 12-character
                    // label plus the 9-character amount give the same 42-column width.
                    if (ShowFlag)
                    {
                        billText = billText + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    }
                    else
                    {
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    }
                    // ESC ! 0 returns to normal-size text after the enlarged total.
                    if (ShowFlag)
                        billText = billText + "------------------------------------------\n";
                    else
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(0) + "------------------------------------------\n";

                    // Total of Bills appears only when totalbillamount is non-zero, and in print
                    // mode it is double height.
                    if (totalbillamount != 0)
                    {
                        if (ShowFlag)
                        {
                            billText = billText + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                        }
                        else
                        {
                            billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(16) + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    // binpay records whether any payment line was printed, so the closing rule
                    // appears only under a non-empty payment list.
                    bool binpay = false;
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        binpay = true;
                        billText = billText + arpaymode[i].ToString().PadRight(30) + Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (binpay) billText = billText + "------------------------------------------\n";

                    // RoomNo prints its own line regardless of postype and the Room line in the
                    // header.
                    if (RoomNo != "") billText = billText + "Room No: " + RoomNo.PadRight(31) + "\n";

                    // Guest details without a GSTIN go here. All four lines print, including an
                    // empty address or phone, as long as GuestName is set.
                    if (gstin == "" && GuestName != "")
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

                    if (billremark != "") billText = billText + billremark + "\n";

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

                    // No-charge bills get two blank lines and a signature caption below the
                    // details.
                    if (billstatus == "Q")
                    {
                        billText = billText + "\n";
                        billText = billText + "\n";
                        billText = billText + "                    Auth. Signature\n";
                    }

                    //Loyal Balance
                    bool bloyal = false;
                    // Loyalty printing is switched on by Loyality_Active. Every POS_Config row is
                    // read and the last non-empty value decides; with no such value, bloyal stays
                    // false.
                    DataSet dscloy = global.GetDataset("Select * from POS_Config", "tbl");
                    foreach (DataRow drloy in dscloy.Tables[0].Rows)


                    {
                        if (drloy["Loyality_Active"].ToString() != "") bloyal = Convert.ToBoolean(drloy["Loyality_Active"]);

                    }

                    double dbpoint = 0;
                    if (bloyal)
                    {
                        // Sums earned minus redeemed points for this guest. Single quotes in
                        // guestid are doubled so the value stays inside the SQL literal, and a
                        // null guestid is searched as an empty string. A guest with no rows gets a
                        // DBNull sum, whose empty ToString leaves dbpoint at 0.
                        DataSet dsloy = global.GetDataset("select sum(Earn_Point-Redim_Point) from POS_Loyalty_Trn where guestid='" + (guestid ?? "").Replace("'", "''") + "'", "tbl");
                        foreach (DataRow drloy in dsloy.Tables[0].Rows)
                        {
                            if (drloy[0].ToString() != "") dbpoint = Convert.ToDouble(drloy[0]);

                        }

                    }
                    // The loyalty block prints only for a non-zero balance, so a net of exactly
                    // zero shows nothing. The number uses default double formatting, not "0.00".
                    if (dbpoint != 0)
                    {
                        billText = billText + "------------------------------------------\n";
                        billText = billText + "Loyalty Balance Point:" + dbpoint.ToString() + "\n";
                        billText = billText + "------------------------------------------\n";
                    }

                    //End Of Loyal


                    if (ShowFlag)
                        billText = billText + Footer + "\n";
                    else
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(8) + Footer + "\n";
                    // ret is taken at this point, so the preview holds everything from the reset
                    // up to the footer but none of the QR codes or the trailing feed and cut.
                    ret = billText;
                    // Nothing built into billText reaches the stream until this write.
                    bw.Write(billText.ToCharArray());

                    //Print QR

                    string merid = "";
                    string upiid = "";
                    // QR codes print only on paper. Merchant_Name and UPI_ID come from the last
                    // POS_Config row, and both must be non-empty. The payment link carries billamt
                    // with two decimals in INR, so 420 gives am=420.00.
                    if (!ShowFlag)
                    {
                        DataSet dsqr = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr1 in dsqr.Tables[0].Rows)
                        {
                            merid = dr1["Merchant_Name"].ToString();
                            upiid = dr1["UPI_ID"].ToString();
                        }
                        if (upiid != "" && merid != "")
                        {
                            string toPrintQrString = "upi://pay?pa=" + upiid + "&pn=" + merid + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            // printqrpayment is given the text first and RenderQR then writes to
                            // bw. The same pair follows for the feedback link, so each code lands
                            // in the stream after the receipt text and before the trailer.
                            printqrpayment(toPrintQrString);
                            RenderQR(bw);
                        }
                    }


                    //Print RenlaVo Feedback QR
                    if (!ShowFlag)
                    {

                        string feedbackQRBPlusUrl = "";
                        // A non-empty FURL from the last POS_Config row prints as a second QR code
                        // below the payment one.
                        DataSet ds1 = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr2 in ds1.Tables[0].Rows)
                        {
                            feedbackQRBPlusUrl = dr2["FURL"].ToString();
                        }
                        if (feedbackQRBPlusUrl != "")
                        {
                            printqrpayment(feedbackQRBPlusUrl);
                            RenderQR(bw);
                        }
                    }

                    billText = "";
                    // billText is reused for the trailer: billAfter + 1 blank lines (billAfter 3
                    // gives 4), then the ESC i cut command, which is added only when printing.
                    for (int i = 0; i <= billAfter; i++)
                    {
                        billText = billText + "\n";
                    }

                    if (!ShowFlag)
                        billText = billText + Convert.ToChar(0x1B) + "i";

                    bw.Write(billText.ToCharArray());

                    // Flush moves any buffered bytes into PrinterData before the using block
                    // closes the writer and ToArray reads the stream.
                    bw.Flush();
                }

                // Every POS_Printer row with Flag 'B' for this machine receives the same byte
                // array, so two registered printers print two copies. With no rows nothing prints,
                // and the method still returns true. A null machine name is sent as an empty
                // string.
                if (ShowFlag == false)
                {
                    SqlCommand cmd3 = new SqlCommand();
                    cmd3.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd3.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");
                    cmd3.Connection = global.conn;
                    using (SqlDataReader dr3 = cmd3.ExecuteReader())
                    {
                        while (dr3.Read())
                        {
                            Print(dr3["Printer"].ToString(), PrinterData.ToArray());
                        }
                    }
                    cmd3.Dispose();

                }
                else
                {
                    // Preview mode never queries the printer table; the receipt text is handed to
                    // Set_ReturnValue instead.
                    global.objmain.Set_ReturnValue(ret);
                }
                return true;

            }
            catch (Exception err)
            {
                // Any exception from a conversion, a query or printing ends here: its message is
                // shown and false is returned. Copies already sent to an earlier printer in the
                // loop stay sent.
                MessageBox.Show(err.Message.ToString(), "Print Error");

                return false;
            }
        }


        /// <summary>
        /// Takes the same parameters as BillPrintFormat25 except KOT, guestid, catName and catAmt,
        /// and returns under the same rule. It has no item count, category lines or loyalty block.
        /// It prefixes discount labels, shows tendered and change amounts, and kicks the cash
        /// drawer before printing.
        /// </summary>
        private bool BillPrintFormat26(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string RoomNo, string companyname, double totalbillamount)
        {
            try
            {
                string ret = "";
                string billText = "";
                double subtot = 0;
                MemoryStream PrinterData = new MemoryStream();
                using (BinaryWriter bw = new BinaryWriter(PrinterData))
                {
                    if (ShowFlag == false)
                    {
                        if (ShowFlag == false)
                        {
                            billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x40);
                        }
                    }

                    for (int i = 0; i <= billBefore; i++)
                    {
                        billText = billText + "\n";
                    }

                    billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x61) + Convert.ToChar(1);

                    RenderLogo(bw);

                    if (billstatus == "Q")
                    {
                        billText = billText + "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        billText = billText + "***** Cancelled Bill *****\n";
                    }
                    if (ShowFlag == true)
                    {
                        billText = billText + global.objmain.getCompName() + "\n";
                    }
                    else
                    {
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(16) + global.objmain.getCompName() + "\n";
                    }

                    if (ShowFlag == true)
                    {
                        billText = billText + Header + "\n";
                    }
                    else
                    {
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(8) + Header + "\n";
                    }
                    billText = billText + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    billText = billText + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    if (postype == "0") billText = billText + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3") billText = billText + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    // Unlike the other layout, address, phone and state print here even when
                    // empty; only the company line depends on a value.
                    if (gstin != "")
                    {
                        billText = billText + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "") billText = billText + "Company : " + companyname.PadRight(30) + "\n";
                        billText = billText + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        billText = billText + GuestAddress2.PadRight(40) + "\n";
                        billText = billText + "Phone : " + guestPhone.PadRight(32) + "\n";
                        billText = billText + "GSTIN : " + gstin.PadRight(32) + "\n";
                        billText = billText + "State : " + statename.PadRight(32) + "\n";
                    }


                    billText = billText + "------------------------------------------\n";
                    billText = billText + "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag) billText = billText + "------------------------------------------\n";
                    else billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(0) + "------------------------------------------\n";
                    // Item rows follow the same 42-column split as the other layout. No quantity
                    // total is kept, so the Sub Total row shows only the amount.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        if (itemname[i].ToString().Length > 20)
                        {
                            billText = billText + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            billText = billText + itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            billText = billText + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " " + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " + (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                        if (variants[i].ToString() != "") billText = billText + variants[i].ToString().PadRight(40) + "\n";
                        subtot = subtot + Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]);


                    }
                    billText = billText + "------------------------------------------\n";
                    if (ShowFlag == true)
                    {
                        // The label takes 32 characters and the amount 10, so 850 prints "850.00"
                        // ending at column 42.
                        billText = billText + "Sub Total                       " + subtot.ToString("0.00").PadLeft(10) + "\n";
                    }
                    else
                    {
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(8) + "Sub Total                       " + subtot.ToString("0.00").PadLeft(10) + "\n";
                    }


                    string strdesc = "";


                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            // The label is built as "Discount " plus strdiscount plus "%", so a
                            // value of 10 prints "Discount 10%".
                            strdesc = "Discount " + strdiscount[i].ToString() + "%";
                            billText = billText + strdesc.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }

                    // Tax lines here use a 32 + 10 column split, and zero amounts are skipped.
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            billText = billText + strtaxdesc[i].ToString().PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }


                    billText = billText + "------------------------------------------\n";
                    if (ShowFlag)
                    {
                        billText = billText + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    }
                    else
                    {
                        // Same double-width 12 + 9 layout as the other format, filling 42 columns.
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    }
                    if (ShowFlag)
                        billText = billText + "------------------------------------------\n";
                    else
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(0) + "------------------------------------------\n";
                    if (totalbillamount != 0)
                    {
                        if (ShowFlag)
                        {
                            billText = billText + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                        }
                        else
                        {
                            billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(16) + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    // Paid and Return lines appear only for a non-zero tender on a bill without a
                    // card number. Return is tender minus billamt, so 500 tendered on 420 prints
                    // 80.00, and a tender below the bill prints a negative figure.
                    if (tender != 0 && cardno == "")
                    {
                        billText = billText + "Paid Amount".PadRight(30) + tender.ToString("0.00").PadLeft(10) + "\n";
                        billText = billText + "Return Amount".PadRight(30) + (tender - billamt).ToString("0.00").PadLeft(10) + "\n";
                        billText = billText + "------------------------------------------\n";
                    }
                    bool binpay = false;
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        binpay = true;
                        billText = billText + arpaymode[i].ToString().PadRight(30) + Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    // Here Room No comes before the rule that closes the payment lines, and it
                    // prints even when no payment lines were written.
                    if (RoomNo != "") billText = billText + "Room No: " + RoomNo.PadRight(31) + "\n";
                    if (binpay) billText = billText + "------------------------------------------\n";

                    if (gstin == "" && GuestName != "")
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
                    
                    if (billremark != "") billText = billText + billremark + "\n";

                    // A non-numeric cardbalance drops only the Balance line here too; the lines
                    // appended before it remain.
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
                        billText = billText + Convert.ToChar(0x1B) + Convert.ToChar(0x21) + Convert.ToChar(8) + Footer + "\n";
                    // As in the other layout, the preview text ends at the footer and excludes the
                    // QR codes and the trailer.
                    ret = billText;
                    bw.Write(billText.ToCharArray());


                    //Print QR
                    string merid = "";
                    string upiid = "";
                    if (!ShowFlag)
                    {
                        DataSet dsqr = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr1 in dsqr.Tables[0].Rows)
                        {
                            merid = dr1["Merchant_Name"].ToString();
                            upiid = dr1["UPI_ID"].ToString();
                        }
                        if (upiid != "" && merid != "")
                        {
                            string toPrintQrString = "upi://pay?pa=" + upiid + "&pn=" + merid + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            printqrpayment(toPrintQrString);
                            RenderQR(bw);
                        }
                    }

                    //Print RenlaVo Feedback QR
                    if (!ShowFlag)
                    {

                        string feedbackQRBPlusUrl = "";
                        DataSet ds1 = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr2 in ds1.Tables[0].Rows)
                        {
                            feedbackQRBPlusUrl = dr2["FURL"].ToString();
                        }
                        if (feedbackQRBPlusUrl != "")
                        {
                            printqrpayment(feedbackQRBPlusUrl);
                            RenderQR(bw);
                        }
                    }

                    billText = "";
                    for (int i = 0; i <= billAfter; i++)
                    {
                        billText = billText + "\n";
                    }

                    if (!ShowFlag)
                        billText = billText + Convert.ToChar(0x1B) + "i";

                    bw.Write(billText.ToCharArray());
                    bw.Flush();
                }

                // In print mode the cash drawer is kicked before the bill is printed. The
                // @MachineName parameter is added once and serves both printer queries that run on
                // cmd4.
                if (ShowFlag == false)
                {
                    SqlCommand cmd4 = new SqlCommand();
                    cmd4.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");

                    // Each POS_Config row triggers one drawer kick. A D_Port of "LPT1" sends it
                    // with mode "L" through the bill printer path found for this machine; any
                    // other port value goes straight to OpenDrawer with mode "C".
                    DataSet dscprn = global.GetDataset("Select D_Port from POS_Config", "tbl");
                    SqlDataReader dr3;
                    foreach (DataRow dr in dscprn.Tables[0].Rows)
                    {
                        if (dr["D_Port"].ToString() == "LPT1")
                        {
                            string ppath = "";
                            cmd4.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                            cmd4.Connection = global.conn;
                            SqlDataReader dr31 = cmd4.ExecuteReader();
                            // If several bill printers match, ppath keeps the last one, and with
                            // none it stays empty.
                            while (dr31.Read())
                            {
                                ppath = dr31["Printer"].ToString();
                            }
                            // The reader is closed before cmd4 runs again on global.conn, because
                            // a SqlConnection allows only one open reader at a time unless
                            // multiple active result sets are enabled.
                            dr31.Dispose();
                            cmd4.Dispose();
                            global.OpenDrawer(ppath, "L");
                        }
                        else
                            global.OpenDrawer(dr["D_Port"].ToString(), "C");
                    }

                        

                        // Printing then proceeds as in the other layout: every bill printer row
                        // for this machine receives the same bytes.
                        cmd4.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                        cmd4.Connection = global.conn;
                        using (dr3 = cmd4.ExecuteReader())
                        {
                            while (dr3.Read())
                            {
                                Print(dr3["Printer"].ToString(), PrinterData.ToArray());
                            }
                        }
                        cmd4.Dispose();
                    

                }
                else
                {
                    global.objmain.Set_ReturnValue(ret);
                }
                return true;

            }
            catch (Exception err)
            {
                // Any failure, including one while kicking the drawer, shows its message and
                // returns false, and the drawer may already have opened by then.
                MessageBox.Show(err.Message.ToString(), "Print Error");

                return false;
            }
        }
    }
}
