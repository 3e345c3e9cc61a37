/*
 * Builds two bill layouts for a 42-column receipt printer. Each method assembles the bill as one
 * string of ESC/POS control codes and text, and writes it with any logo and QR output into a
 * MemoryStream through a BinaryWriter. Both methods follow the same sequence: header and bill
 * details, item rows from parallel ArrayLists, sub total, discounts, taxes, gross amount,
 * payments, guest and card details, footer, then QR codes, feed lines and a cut. With ShowFlag
 * true, most style codes, the QR codes and the cut are left out, and the text goes to
 * @global.objmain.Set_ReturnValue. Otherwise the bytes go to every bill printer listed for this
 * machine in POS_Printer. BillPrintFormat19 adds the company name, a token line on every bill and
 * HSN/SAC codes under items, while BillPrintFormat12 shows the token only for some POS types and
 * lists Zomato and Swiggy order numbers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Collections;

using System.Drawing.Printing;
namespace Restaurant
{
    partial class BillPrint
    {
        /// <summary>
        /// Returns true once the bill has been sent to the printers or handed back as text, and
        /// false after showing any exception in a message box. itemqty, itemRate and variants are
        /// read by the index of itemname, dbldiscount by that of strdiscount, and dbltax by that of
        /// strtaxdesc, so a shorter companion list throws an exception and ends in the false path.
        /// </summary>
        private bool BillPrintFormat12(string Header, string Footer, int billBefore, int billAfter, string posName,
          string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate,
          ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc,
          ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender,
          ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone,
          string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance,
          string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax,
            ArrayList paymode, ArrayList payamt, string strKOT, string RoomNo, string billtyp, string companyname)
        {
            try
            {
                // Holds the text-only bill returned in preview mode; it is captured after the
                // footer, so it never includes the QR output or the trailing feed lines.
                string printstring = "";
                string st = "";
                // Sum of qty × rate over all items, printed as Sub Total; it is computed here,
                // independently of billamt, which is printed as Gross Amount after discounts and
                // taxes.
                double itemtotal = 0;
                // Declared outside the using block because its bytes are read with ToArray after
                // the writer has been disposed.
                System.IO.MemoryStream m = new System.IO.MemoryStream();
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(m))
                {
                    if (!ShowFlag)
                        if (!ShowFlag)
                        {
                            // ESC @ resets the printer to its default modes, so earlier jobs
                            // cannot leave bold or enlarged text behind; it is sent only when
                            // printing.
                            st = st + Convert.ToChar(0x1B).ToString() + Convert.ToChar(64).ToString();// printer start
                        }
                    // The loop runs billBefore + 1 times, e.g. billBefore = 2 gives three blank
                    // lines, and a value of -1 gives none.
                    for (int i = 0; i <= billBefore; i++) // feed lines
                    {
                        st = st + "\n";
                    }
                    st = st + Convert.ToChar(0x1B).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString(); // center align
                    // Anything RenderLogo writes goes into the stream at once, whereas the text
                    // gathered in st reaches the stream only after the footer is added, so logo
                    // output comes ahead of that text.
                    RenderLogo(writer);
                    // Status Q marks a no-charge bill, which also gets the Comp. Guest line and a
                    // signature caption further down; status C only adds the cancelled banner.
                    if (billstatus == "Q")
                    {
                        st = st + "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        st = st + "***** Cancelled Bill *****\n";
                    }
                    // ESC ! with value 8 selects emphasized (bold) print mode under ESC/POS; the
                    // mode stays on until the next ESC ! command.
                    if (ShowFlag)
                        st = st + Header + "\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";
                    // billtyp "D" prints DINE IN, and any other value, including an empty one,
                    // prints PACKING; on paper it uses ESC ! 32, which is double width.
                    if (ShowFlag)
                    {
                        if (billtyp == "D")
                            st = st + "DINE IN\n";
                        else
                            st = st + "PACKING\n";
                    }
                    else
                    {
                        if (billtyp == "D")
                            st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(32).ToString() + "DINE IN\n";
                        else
                            st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(32).ToString() + "PACKING\n";
                    }

                    // Only POS types 4, 5 and 12 get a token line, printed in double height (ESC !
                    // 16) with blank lines around it.
                    if (postype == "4" || postype == "5" || postype == "12")
                    {
                        st = st + "\n";
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(16).ToString() + "Token No : " + strKOT.PadRight(12) + "\n";
                        st = st + "\n";
                    }
                    // ESC ! 8 drops the double width or height used above. The widths add up to
                    // the full line: 10 + 12 + 10 + 10 = 42 characters.
                    st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(8).ToString() + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    // Same 42-character budget: 10 label characters, a 10-character date, a
                    // 12-character time label and 10 characters of time.
                    st = st + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    // POS type 0 prints tbl as a table number, and type 3 prints the same tbl
                    // value as a room number; other types print neither line.
                    if (postype == "0")
                        st = st + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " +
                         stw.PadRight(10) + "\n";
                    if (postype == "3")
                        st = st + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " +
                         stw.PadRight(10) + "\n";

                    // With a GSTIN the full buyer block, including company and state, prints above
                    // the items; without one, a shorter guest block prints after the payments.
                    if (gstin != "")
                    {
                        st = st + "Name : " + GuestName.PadRight(33) + "\n";
                        if (companyname != "")
                            st = st + "Company : " + companyname.PadRight(30) + "\n";
                        st = st + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        st = st + GuestAddress2.PadRight(40) + "\n";
                        st = st + "Phone : " + guestPhone.PadRight(32) + "\n";
                        st = st + "GSTIN : " + gstin.PadRight(32) + "\n";
                        st = st + "State : " + statename.PadRight(32) + "\n";
                    }
                    st = st + "------------------------------------------\n";
                    st = st + "Item Name           Qty    Rate     Amount\n";
                    // ESC ! 0 clears all print-mode bits, so the item rows print in the plain font
                    // that the 42-column layout assumes.
                    if (ShowFlag)
                        st = st + "------------------------------------------\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    // Each row is 20 name + 3 qty + 1 + 7 rate + 1 + 10 amount = 42 characters.
                    // For example, qty 2 at rate 45.5 prints "  2   45.50      91.00" after the
                    // name.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        // Names longer than 20 characters are split: a 28-character name shows its
                        // first 20 characters on the item row and the remaining 8 on the next
                        // line, padded to 40.
                        if (itemname[i].ToString().Length > 20)
                        {
                            st = st + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " "
                            + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " +
                                       (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            st = st + itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            st = st + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " "
                            + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " +
                                       (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";

                        // A non-empty variant text prints on its own line under the item; an empty
                        // entry prints nothing.
                        if (variants[i].ToString() != "")
                            st = st + variants[i].ToString().PadRight(40) + "\n";
                        itemtotal = itemtotal + (Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]));
                    }
                    st = st + "------------------------------------------\n";

                    // The label is padded to 32 characters, so with the 10-character amount the
                    // line fills 42 columns.
                    if (ShowFlag)
                        st = st + "Sub Total                       " + itemtotal.ToString("0.00").PadLeft(10) + "\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(8).ToString() + "Sub Total                       " + itemtotal.ToString("0.00").PadLeft(10) + "\n";

                    string stdisc = "";
                    // Discounts with a zero amount are skipped. strdiscount "10" with amount 25.5
                    // prints "Discount 10%" padded to 32, then "     25.50".
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            stdisc = "Discount " + strdiscount[i].ToString() + "%";
                            st = st + stdisc.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    // Each tax line is printed only when its amount is non-zero, using the
                    // description from strtaxdesc at the same index.
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            st = st + (strtaxdesc[i].ToString()).PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    st = st + "------------------------------------------\n";
                    // In preview the line uses 32 + 10 characters. On paper ESC ! 32 doubles the
                    // character width, so 12 + 9 = 21 characters fill the same 42 columns.
                    if (ShowFlag)
                        st = st + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(32).ToString() + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    if (ShowFlag)
                        st = st + "------------------------------------------\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    // Set when at least one payment row is printed, so the closing rule appears
                    // only under a non-empty payment list.
                    bool blnpaymode = false;
                    // Pairs arpaymode[i] with arpayamt[i] by index: a 30-character label and a
                    // 10-character amount per line.
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        blnpaymode = true;
                        st = st + arpaymode[i].ToString().PadRight(30) + Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    // Any non-empty room number gets its own line, whatever the POS type.
                    if (RoomNo != "")
                    {
                        st = st +  "Room No: " + RoomNo.PadRight(31) + "\n";
                        
                    }
                    if (blnpaymode)
                        st = st + "------------------------------------------\n";

                    // Without a GSTIN, the guest block appears only when a guest name exists; it
                    // has no company or state lines.
                    if (gstin == "" && GuestName != "")
                    {
                        st = st + "Name : " + GuestName.PadRight(33) + "\n";
                        st = st + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        st = st + GuestAddress2.PadRight(40) + "\n";
                        st = st + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    // Finds aggregator orders for this bill number and date; single quotes in the
                    // bill number are doubled, and the date is formatted as yyyy/MM/dd.
                    DataSet dsgoc = @global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='"
                        + BillNo.Replace("'", "''") + "' and DT='" + dt.ToString("yyyy/MM/dd") + "'", "tbl");
                    foreach (DataRow drgoc in dsgoc.Tables[0].Rows)
                    {
                        // Flag Z prints a Zomato order number and S a Swiggy one; rows with any
                        // other flag add nothing.
                        if (drgoc["Flag"].ToString() == "Z")
                        {
                            st = st + "Zomato Order No:" + drgoc["SOrder_No"].ToString() + "\n";
                        }
                        else if (drgoc["Flag"].ToString() == "S")
                        {
                            st = st + "Swiggy Order No:" + drgoc["SOrder_No"].ToString() + "\n";
                        }
                    }
                    // Both no-charge and cancelled bills print billreason after the Comp. Guest
                    // label.
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        st = st + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        st = st + billremark + "\n";
                    // Card details print only when a card number is given. For example, balance
                    // "500" with 100 refundable prints Balance 400.00.
                    if (cardno != "")
                    {
                        try
                        {
                            
                            st = st + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            st = st + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            st = st + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }
                    // Two blank lines leave room above the signature caption on no-charge bills.
                    if (billstatus == "Q")
                    {
                        st = st + "\n";
                        st = st + "\n";
                        st = st + "                    Auth. Signature\n";
                    }
                    if (ShowFlag)
                        st = st + Footer + "\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";
                    // From here on only QR output and the trailing feed lines reach the stream, so
                    // the preview text ends at the footer.
                    printstring = st;
                    // BinaryWriter created with only a stream encodes characters as UTF-8, so the
                    // control characters below 128 stay single bytes.
                    writer.Write(st.ToCharArray());

                    string merchantname = "";
                    string merchantupi = "";
                    // If POS_Config returns several rows, the last row's values win; both the UPI
                    // ID and the merchant name must be non-empty for a payment QR.
                    if (!ShowFlag)
                    {
                        DataSet dsqr1 = @global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr1 in dsqr1.Tables[0].Rows)
                        {
                            merchantname = dr1["Merchant_Name"].ToString();
                            merchantupi = dr1["UPI_ID"].ToString();
                        }
                        if (merchantupi != "" && merchantname != "")
                        {
                            // Builds a UPI payment link with payee, name, amount and currency.
                            // billamt 1180 gives am=1180.00&cu=INR.
                            string qrstring = "upi://pay?pa=" + merchantupi + "&pn=" + merchantname + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            // The link goes to printqrpayment first and the writer to RenderQR
                            // afterwards, in that order.
                            printqrpayment(qrstring);
                            RenderQR(writer);

                        }
                    }
                    if (!ShowFlag)
                    {
                        // merchantname is reused to hold FURL; a non-empty value is printed as a
                        // second QR code, encoded exactly as stored.
                        DataSet dsqr2 = @global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr2 in dsqr2.Tables[0].Rows)
                        {
                            merchantname = dr2["FURL"].ToString();
                         
                        }
                        if (merchantname != "")
                        {
                            string qrstring = merchantname ;
                            printqrpayment(qrstring);
                            RenderQR(writer);

                        }
                    }
                    // st is cleared because its earlier text is already in the stream; only the
                    // trailing feed lines and the cut remain to be written.
                    st = "";
                    for (int i = 0; i <= billAfter; i++)  // feed lines
                    {
                        st = st + "\n";
                    }
                    // The cut command is sent only when printing on paper, never in preview.
                    if (!ShowFlag)
                        st = st + Convert.ToChar(27).ToString() + "i"; // cutter
                    writer.Write(st.ToCharArray());

                    // Flushes the writer so every byte is in m before the using block disposes the
                    // writer.
                    writer.Flush();
                }
                if (!ShowFlag)
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    // A null machine name becomes an empty string, so the parameter always has a
                    // value.
                    cmd1.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName() ?? "");
                    cmd1.Connection = @global.conn;
                    using (SqlDataReader sdr1 = cmd1.ExecuteReader())
                    {
                        while (sdr1.Read())
                        {
                            // Every matching printer row gets the same byte array.
                            // MemoryStream.ToArray still works after the stream is closed. If no
                            // rows match, nothing prints, but the method still returns true.
                            Print(sdr1["Printer"].ToString(), m.ToArray());
                        }
                    }
                    cmd1.Dispose();
                }
                else
                {
                    // Preview mode hands back the text-only bill instead of printing it.
                    @global.objmain.Set_ReturnValue(printstring);
                }
                return true;
            }
            catch (Exception ex)
            {

                // Any exception in layout, database access or printing ends here with a message
                // box titled "Print Error" and a false result.
                MessageBox.Show(ex.Message.ToString(), "Print Error");

                return false;
            }
        }

        /// <summary>
        /// Same flow and return rules as BillPrintFormat12, with three differences: the company
        /// name above the header, a token line on every bill, and an HSN/SAC line per item from
        /// itemhsn, which is read by the itemname index. It has no aggregator order lookup.
        /// </summary>
        private bool BillPrintFormat19(string Header, string Footer, int billBefore, int billAfter, string posName,
          string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate,
          ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc,
          ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender,
          ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone,
          string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance,
          string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax,
            ArrayList paymode, ArrayList payamt, string strKOT, string RoomNo, string billtyp, string companyname,
            ArrayList itemhsn)
        {
            try
            {
                string printstring = "";
                string st = "";
                double itemtotal = 0;
                System.IO.MemoryStream m = new System.IO.MemoryStream();
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(m))
                {
                    if (!ShowFlag)
                        if (!ShowFlag)
                        {
                            // ESC @ resets the printer, as in format 12; preview mode skips it.
                            st = st + Convert.ToChar(0x1B).ToString() + Convert.ToChar(64).ToString();// printer start
                        }
                    // Runs billBefore + 1 times, as in format 12.
                    for (int i = 0; i <= billBefore; i++) // feed lines
                    {
                        st = st + "\n";
                    }
                    st = st + Convert.ToChar(0x1B).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString(); // center align
                    // As in format 12, RenderLogo writes to the stream before any of the text
                    // gathered in st.
                    RenderLogo(writer);
                    if (billstatus == "Q")
                    {
                        st = st + "***** NC Bill *****\n";
                    }
                    if (billstatus == "C")
                    {
                        st = st + "***** Cancelled Bill *****\n";
                    }
                    // On paper the company name uses ESC ! 24, which combines double height (16)
                    // with emphasized (8).
                    if (ShowFlag)
                        st = st + @global.objmain.getCompName() + "\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(24).ToString() + @global.objmain.getCompName() + "\n";
                    if (ShowFlag)
                        st = st + Header + "\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(8).ToString() + Header + "\n";
                    st = st + "\n";
                    // The token prints for every POS type, in double width (ESC ! 32) and without
                    // padding.
                    st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(32).ToString() + "Token No : " + strKOT + "\n";
                    st = st + "\n";
                    // ESC ! 8 ends the double-width token mode; the bill number line fills 42
                    // columns.
                    st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(8).ToString() + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    st = st + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    if (postype == "0")
                        st = st + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " +
                         stw.PadRight(10) + "\n";
                    if (postype == "3")
                        st = st + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " +
                         stw.PadRight(10) + "\n";

                    // The GSTIN buyer block works exactly as in format 12.
                    if (gstin != "")
                    {
                        st = st + "Name : " + GuestName.PadRight(33) + "\n";
                        if(companyname!="")
                            st = st +  "Company : " + companyname.PadRight(30) + "\n";
                        st = st + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        st = st + GuestAddress2.PadRight(40) + "\n";
                        st = st + "Phone : " + guestPhone.PadRight(32) + "\n";
                        st = st + "GSTIN : " + gstin.PadRight(32) + "\n";
                        st = st + "State : " + statename.PadRight(32) + "\n";
                    }
                    st = st + "------------------------------------------\n";
                    st = st + "Item Name           Qty    Rate     Amount\n";
                    if (ShowFlag)
                        st = st + "------------------------------------------\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    // Same 42-character item rows and 20-character name split as format 12, plus
                    // the optional HSN/SAC line.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        if (itemname[i].ToString().Length > 20)
                        {
                            st = st + itemname[i].ToString().Substring(0, 20) + itemqty[i].ToString().PadLeft(3) + " "
                            + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " +
                                       (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";
                            st = st + itemname[i].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            st = st + itemname[i].ToString().PadRight(20) + itemqty[i].ToString().PadLeft(3) + " "
                            + Convert.ToDouble(itemRate[i]).ToString("0.00").PadLeft(7) + " " +
                                       (Convert.ToDouble(itemRate[i]) * Convert.ToDouble(itemqty[i])).ToString("0.00").PadLeft(10) + "\n";

                        if (variants[i].ToString() != "")
                            st = st + variants[i].ToString().PadRight(40) + "\n";

                        // An item with HSN code 1234 gets a line "(HSN/SAC:1234)" padded to 40; an
                        // empty code prints nothing.
                        if (itemhsn[i].ToString() != "")
                        {
                            string hsnLine = "(HSN/SAC:" + itemhsn[i].ToString() + ")";
                            st = st + hsnLine.PadRight(40) + "\n";
                        }
                        // Adds qty × rate to the sub total, as in format 12.
                        itemtotal = itemtotal + (Convert.ToDouble(itemqty[i]) * Convert.ToDouble(itemRate[i]));
                    }
                    st = st + "------------------------------------------\n";

                    if (ShowFlag)
                        st = st + "Sub Total                       " + itemtotal.ToString("0.00").PadLeft(10) + "\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(8).ToString() + "Sub Total                       " + itemtotal.ToString("0.00").PadLeft(10) + "\n";

                    string stdisc = "";
                    // Zero-amount discounts are skipped, as in format 12.
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            stdisc = "Discount " + strdiscount[i].ToString() + "%";
                            st = st + stdisc.PadRight(32) + Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (Convert.ToDouble(dbltax[i]) != 0)
                            st = st + (strtaxdesc[i].ToString()).PadRight(32) + Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    st = st + "------------------------------------------\n";
                    // Gross Amount uses double width on paper, so 12 + 9 characters fill 42
                    // columns.
                    if (ShowFlag)
                        st = st + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(32).ToString() + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    if (ShowFlag)
                        st = st + "------------------------------------------\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(0).ToString() + "------------------------------------------\n";
                    bool blnpaymode = false;
                    // Payment lines pair arpaymode and arpayamt by index, as in format 12.
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        blnpaymode = true;
                        st = st + arpaymode[i].ToString().PadRight(30) + Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (RoomNo!="")
                    {
                        st = st + "Room No: " + RoomNo.PadRight(31) + "\n";

                    }
                    if (blnpaymode)
                        st = st + "------------------------------------------\n";


                    // Without a GSTIN, the guest block needs a non-empty name, as in format 12.
                    if (gstin == "" && GuestName != "")
                    {
                        st = st + "Name : " + GuestName.PadRight(33) + "\n";
                        st = st + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        st = st + GuestAddress2.PadRight(40) + "\n";
                        st = st + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        st = st + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "")
                        st = st + billremark + "\n";
                    if (cardno != "")
                    {
                        // A non-numeric cardbalance drops only the balance line, through the empty
                        // catch.
                        try
                        {
                         
                        st = st + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                        st = st + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                        st = st + "Balance : " + (Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch { }
                    }
                    if (billstatus == "Q")
                    {
                        st = st + "\n";
                        st = st + "\n";
                        st = st + "                    Auth. Signature\n";
                    }
                    if(ShowFlag)
                        st = st + Footer + "\n";
                    else
                        st = st + Convert.ToChar(0x1B).ToString() + "!" + Convert.ToChar(8).ToString() + Footer + "\n";
                    // The preview text ends at the footer; the QR codes and feed lines that follow
                    // are not included.
                    printstring = st;
                    writer.Write(st.ToCharArray());

                    string merchantname="";
                    string merchantupi="";
                    if (!ShowFlag)
                    {
                        // The last POS_Config row wins; a payment QR prints only when both the
                        // merchant name and the UPI ID are set.
                        DataSet dsqr1 = @global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr1 in dsqr1.Tables[0].Rows)
                        {
                            merchantname = dr1["Merchant_Name"].ToString();
                            merchantupi = dr1["UPI_ID"].ToString();
                        }
                        if (merchantupi != "" && merchantname != "")
                        {
                            string qrstring = "upi://pay?pa=" + merchantupi + "&pn=" + merchantname + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                            printqrpayment(qrstring);
                            RenderQR(writer);

                        }
                    }
                    if (!ShowFlag)
                    {
                        // FURL, when non-empty, prints as a second QR code, encoded as stored.
                        DataSet dsqr2 = @global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr2 in dsqr2.Tables[0].Rows)
                        {
                            merchantname = dr2["FURL"].ToString();
                         
                        }
                        if (merchantname != "")
                        {
                            string qrstring = merchantname ;
                            printqrpayment(qrstring);
                            RenderQR(writer);

                        }
                    }
                    // Only the trailing feed lines and the cut are still to be written.
                    st = "";
                    for (int i = 0; i <= billAfter; i++)  // feed lines
                    {
                        st = st + "\n";
                    }
                    if (!ShowFlag)
                        st = st + Convert.ToChar(27).ToString() + "i"; // cutter
                    writer.Write(st.ToCharArray());

                    writer.Flush();
                }
                if (!ShowFlag)
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    // A null machine name becomes an empty string before the printer lookup.
                    cmd1.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName() ?? "");
                    cmd1.Connection = @global.conn;
                    using (SqlDataReader sdr1 = cmd1.ExecuteReader())
                    {
                        while (sdr1.Read())
                        {
                            // Every bill printer for this machine receives the same bytes; with no
                            // match, nothing prints and the method still returns true.
                            Print(sdr1["Printer"].ToString(), m.ToArray());
                        }
                    }
                    cmd1.Dispose();
                }
                else
                {
                    @global.objmain.Set_ReturnValue(printstring);
                }
                return true;
            }
            catch (Exception ex)
            {

                // Any failure shows its message and makes the method return false.
                MessageBox.Show(ex.Message.ToString(), "Print Error");

                return false;
            }
        }
      
 
    }
}
