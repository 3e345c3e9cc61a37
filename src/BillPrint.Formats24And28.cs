/*
 * Builds a restaurant bill receipt in two layouts and either sends it to printers or returns the
 * text for preview. Each method concatenates a 42-column text body into prtStr. When ShowFlag is
 * false it mixes in ESC/POS control sequences, and RenderLogo and RenderQR write logo and QR
 * images into the same MemoryStream. For printing, the method looks up this machine's bill
 * printers in POS_Printer and passes the stream bytes to Print for each one. When ShowFlag is
 * true, the text up to the footer goes to Set_ReturnValue instead. Both methods read POS_Config,
 * POS_Loyalty_Trn and POS_AGG_Order, quoting string values with SqlText. BillPrintFormat24 adds a
 * guest block, and only BillPrintFormat28 can print a UPI payment QR.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using System.Runtime;
using CrystalDecisions.CrystalReports.Engine;
using System.Drawing.Printing;

namespace Restaurant
{
	partial class BillPrint
	{
		/// <summary>
		/// Escapes a value for use inside a single-quoted SQL literal by doubling each apostrophe,
		/// so O'Brien becomes O''Brien. A null value yields an empty string, so the concatenated
		/// queries below still form a complete quoted literal.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		#region for printing bill with new format

        /// <summary>
        /// Renders one bill in the plain layout, with no guest details. The parallel lists
        /// itemname, itemqty, itemRate and variants are read by the same index, so each needs at
        /// least as many entries as itemname. The same holds for dbldiscount against strdiscount
        /// and for dbltax against strtaxdesc. Returns true after printing or previewing, including
        /// when no printer row matches. Returns false after an exception has been shown in a
        /// message box.
        /// </summary>
        private Boolean BillPrintFormat28(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname,
                               ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender,
                               ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, 
                               string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable,
                               string pax, ArrayList paymode, ArrayList payamt, string KOT, string RoomNo, string companyname, string guestid, double totalbillamount)
        {
            try
            {
                string strbill = "";
                string prtStr = "";
                double totqty = 0;
                double totbillamt = 0;
                // Collects every byte sent to the printer. Logo and QR bytes are written to it
                // directly. The text in prtStr is written in two batches: header through footer,
                // then the feed and cut tail.
                MemoryStream BOS = new MemoryStream();
                // Disposing the writer also closes BOS, but MemoryStream.ToArray still returns the
                // contents of a closed stream. That is why the bytes can be read for printing
                // after this block ends.
                using (BinaryWriter BW = new BinaryWriter(BOS))
                {
                    // ESC @ resets the printer to its default modes at the start of the text. It
                    // is sent only for real printing.
                    if (!ShowFlag)
                    {
                        if (!ShowFlag)
                        {
                            prtStr = prtStr + System.Convert.ToChar(27) + System.Convert.ToChar(64);
                        }
                    }
                    // The inclusive bound emits billBefore + 1 line feeds, so billBefore 2 gives
                    // three feeds at the top.
                    for (Int32 i = 0; i <= billBefore; i++)
                    {
                        prtStr = prtStr + "\n";
                    }
                    // ESC a 1 centres the lines that follow. It is appended regardless of
                    // ShowFlag, so these control characters also end up in the preview string.
                    prtStr = prtStr + System.Convert.ToChar(27) + System.Convert.ToChar(97) + System.Convert.ToChar(1);
                    // The logo goes into the stream immediately, but prtStr is not written until
                    // after the footer. As a result the logo bytes come before the reset, the
                    // blank lines and every text line in the output.
                    RenderLogo(BW);
                    // Status Q prints the NC banner and status C the cancelled banner. Q also adds
                    // the comp guest line and the signature space further down; C adds only the
                    // comp guest line.
                    if (billstatus == "Q")
                    {
                        prtStr = prtStr + "***** NC Bill *****" + "\n";
                    }
                    if (billstatus == "C")
                    {
                        prtStr = prtStr + "***** Cancelled Bill *****" + "\n";
                    }
                    // In printer mode, ESC ! n sets the print mode: 16 gives double height for the
                    // company name, and 8 gives emphasized text for the header. Each mode lasts
                    // until the next ESC ! sequence.
                    if (ShowFlag) prtStr = prtStr + global.objmain.getCompName() + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(16) + global.objmain.getCompName() + "\n";
                    if (ShowFlag) prtStr = prtStr + Header + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(8) + Header + "\n";
                    // PadRight only widens a value and never cuts it. A bill number longer than 12
                    // or a cashier id longer than 10 therefore lengthens the line instead of being
                    // truncated.
                    prtStr = prtStr + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    prtStr = prtStr + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    // postype 0 prints a table line and postype 3 a room line, both taken from the
                    // same tbl value; any other type prints neither line.
                    if (postype == "0") prtStr = prtStr + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3") prtStr = prtStr + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    prtStr = prtStr + "------------------------------------------" + "\n";
                    totqty = 0;
                    prtStr = prtStr + "Item Name           Qty    Rate     Amount" + "\n";
                    // ESC ! 0 returns the printer to normal single-size text for the item table.
                    if (ShowFlag) prtStr = prtStr + "------------------------------------------" + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(0) + "------------------------------------------" + "\n";
                    // Each item row fills 42 columns: 20 for the name, 3 for quantity, a space, 7
                    // for rate, a space and 10 for amount. A name over 20 characters is split. For
                    // example, a 28-character name prints its first 20 characters on the priced
                    // row, and its last 8, padded to 40, on the next line.
                    for (Int32 j = 0; j <= itemname.Count - 1; j++)
                    {
                        if (itemname[j].ToString().Length > 20)
                        {
                            // The line amount is rate times quantity; rate 150 with quantity 2
                            // prints "150.00" in the rate column and "300.00" in the amount
                            // column.
                            prtStr = prtStr + itemname[j].ToString().Substring(0, 20) + itemqty[j].ToString().PadLeft(3) + " " + System.Convert.ToDouble(itemRate[j]).ToString("0.00").PadLeft(7) + " " + (System.Convert.ToDouble(itemRate[j]) * System.Convert.ToDouble(itemqty[j])).ToString("0.00").PadLeft(10) + "\n";
                            prtStr = prtStr + itemname[j].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            prtStr = prtStr + itemname[j].ToString().PadRight(20) + itemqty[j].ToString().PadLeft(3) + " " + System.Convert.ToDouble(itemRate[j]).ToString("0.00").PadLeft(7) + " " + (System.Convert.ToDouble(itemRate[j]) * System.Convert.ToDouble(itemqty[j])).ToString("0.00").PadLeft(10) + "\n";
                        // totqty and totbillamt are summed from the item rows, not taken from
                        // billamt. The sub total therefore covers the item lines only, before any
                        // discount or tax.
                        totqty = totqty + System.Convert.ToDouble(itemqty[j]);
                        // An empty variant prints nothing; a non-empty one appears on its own line
                        // under the item, padded to 40.
                        if (variants[j].ToString() != "")
                            prtStr = prtStr + variants[j].ToString().PadRight(40) + "\n";
                        totbillamt = totbillamt + System.Convert.ToDouble(itemqty[j]) * System.Convert.ToDouble(itemRate[j]);
                    }
                    prtStr = prtStr + "------------------------------------------" + "\n";
                    // The label with its padding takes 20 characters, then 3 for quantity and 19
                    // for amount, filling 42 columns. The "0" format prints a quantity of 3.0 as
                    // "3". The emphasized mode set here stays on through the discount and tax
                    // rows.
                    if (ShowFlag) prtStr = prtStr + "Sub Total           " + totqty.ToString("0").PadLeft(3) + totbillamt.ToString("0.00").PadLeft(19) + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(8) + "Sub Total           " + totqty.ToString("0").PadLeft(3) + totbillamt.ToString("0.00").PadLeft(19) + "\n";
                    #region for service charge
                    string strser = "";
                    // Only discounts with a nonzero amount are printed, and strdiscount supplies
                    // the percentage. For example, "10" with 45 prints "Discount 10.00%" padded to
                    // 32, followed by "45.00" right-aligned in 10.
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (System.Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            strser = "Discount " + System.Convert.ToDouble(strdiscount[i].ToString()).ToString("0.00") + "%";
                            prtStr = prtStr + strser.PadRight(32) + System.Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    #endregion
                    //variable used for tax     
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        // Tax rows whose amount is zero are skipped. Other rows print the
                        // description in 32 columns and the amount in 10.
                        if (System.Convert.ToDouble(dbltax[i]) != 0)
                            prtStr = prtStr + strtaxdesc[i].ToString().PadRight(32) + System.Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    prtStr = prtStr + "------------------------------------------" + "\n";
                    // In printer mode, ESC ! 32 doubles character width, so label and amount
                    // shrink to 12 + 9 = 21 characters, which fill the 42 columns at double width.
                    // An amount longer than 9 characters overruns that width.
                    if (ShowFlag) prtStr = prtStr + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    if (ShowFlag) prtStr = prtStr + "------------------------------------------" + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(0) + "------------------------------------------" + "\n";
                    // A zero total hides this line; any other value is printed in double height
                    // right after the gross amount.
                    if (totalbillamount != 0)
                    {
                        if (ShowFlag) prtStr = prtStr + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(16) + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                    }
                    // Payment rows come from arpaymode and arpayamt, read by the same index. The
                    // rule after them appears only when at least one row was printed.
                    bool paymentPrinted = false;
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        paymentPrinted = true;
                        prtStr = prtStr + arpaymode[i].ToString().PadRight(30) + System.Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (paymentPrinted) prtStr = prtStr + "------------------------------------------" + "\n";

                    // An empty RoomNo skips the line; otherwise the room number is padded to fill
                    // the 40 columns after the label.
                    if (RoomNo != "") prtStr = prtStr + "Room No: " + RoomNo.PadRight(31) + "\n";
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        prtStr = prtStr + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "") prtStr = prtStr + billremark + "\n";
                    // Only the card lines are wrapped in try, so a cardbalance that cannot be
                    // converted to a number stops just this block. The card number and refundable
                    // lines already appended stay, the balance line is dropped, and printing
                    // continues. The balance is the card balance minus the refundable deposit, so
                    // 500 and 100 give 400.00.
                    if (cardno != "")
                    {
                        try
                        {
                            prtStr = prtStr + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            prtStr = prtStr + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            prtStr = prtStr + "Balance : " + (System.Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch
                        {
                        }


                    }
                    // The signature space prints only for status Q, not for cancelled bills.
                    if (billstatus == "Q")
                    {
                        prtStr = prtStr + "\n";
                        prtStr = prtStr + "\n";
                        prtStr = prtStr + "                    Auth. Signature" + "\n";
                    }
                    // Loyalty is switched on by the Loyality_Active column. If POS_Config has
                    // several rows, the last row with a non-empty value decides; if every value is
                    // empty, loyalty stays off.
                    Boolean flg3 = false;
                    DataSet ds = global.GetDataset("Select * from POS_Config", "tbl");
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (dr["Loyality_Active"].ToString() != "") flg3 = System.Convert.ToBoolean(dr["Loyality_Active"]);
                    }
                    double loyaltypoint = 0;
                    if (flg3)
                    {
                        // The balance is earned minus redeemed points across all of the guest's
                        // rows. With no rows, SUM returns NULL, which reads as an empty string and
                        // leaves loyaltypoint at 0.
                        DataSet dsloy = global.GetDataset("select sum(Earn_Point-Redim_Point) from POS_Loyalty_Trn where guestid='" + SqlText(guestid) + "'", "tbl");
                        foreach (DataRow dr in dsloy.Tables[0].Rows)
                        {
                            if (dr[0].ToString() !="") loyaltypoint = System.Convert.ToDouble(dr[0]);
                        }
                    }
                    // Only a zero balance hides the block, so a negative balance still prints
                    // between two rules.
                    if (loyaltypoint != 0)
                    {
                        prtStr = prtStr + "------------------------------------------" + "\n";
                        prtStr = prtStr + "Loyalty Balance Point:" + loyaltypoint.ToString() + "\n";
                        prtStr = prtStr + "------------------------------------------" + "\n";
                    }
                    prtStr = prtStr + "KOT No:" + KOT + "\n";
                    // Aggregator order numbers are matched by bill number and by the bill date
                    // formatted as yyyy/MM/dd. Flag Z labels the number Zomato and flag S Swiggy;
                    // rows with any other flag print nothing.
                    DataSet dsZomato = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + SqlText(BillNo) + "' and DT='" + dt.ToString("yyyy/MM/dd") + "'", "tbl");
                    foreach (DataRow dr in dsZomato.Tables[0].Rows)
                    {
                        if (dr["Flag"].ToString() == "Z")
                        {
                            prtStr = prtStr + "Zomato Order No:" + dr["SOrder_No"].ToString()+ "\n";
                        }
                        else if (dr["Flag"].ToString() == "S")
                        {
                            prtStr = prtStr + "Swiggy Order No:" + dr["SOrder_No"].ToString() + "\n";
                        }
                    }
                    // ESC ! 8 prints the footer emphasized.
                    if (ShowFlag) prtStr = prtStr + Footer + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(8) + Footer + "\n";
                    // The preview text is captured here, so it stops at the footer and leaves out
                    // the QR codes and the trailing feed and cut sequence.
                    strbill = prtStr;
                    // BinaryWriter encodes the char array with its default UTF-8 encoding. Control
                    // characters below 128 go out as single bytes, while any non-ASCII character
                    // in names or remarks becomes several bytes.
                    BW.Write(prtStr.ToCharArray());
                    string merchantname = "";
                    string vpa = "";
                    // The payment QR is built only for real printing, and only when both
                    // Merchant_Name and UPI_ID are non-empty; the last POS_Config row supplies
                    // them. The link carries the gross amount with two decimals, so 1234.5 becomes
                    // am=1234.50, with INR as the currency.
                    if (!ShowFlag)
                    {
                        DataSet dsqr = global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                        foreach (DataRow dr in dsqr.Tables[0].Rows)
                        {
                            merchantname = dr["Merchant_Name"].ToString();
                            vpa = dr["UPI_ID"].ToString();
                        }
                        if (vpa != "" && merchantname != "")
                        {
                            String billAmt = "";
                            billAmt = billamt.ToString("0.00");
                            String url = "upi://pay?pa=" + vpa + "&pn=" + merchantname + "&am=" + billAmt + "&cu=INR";
                            // The URL is handed to printqrpayment, and RenderQR is called right
                            // after to append the QR to BW, following the text already written.
                            printqrpayment(url);
                            RenderQR(BW);
                        }
                    }
                    //Feedback url
                    if (!ShowFlag)
                    {
                        // The feedback URL reuses merchantname. When POS_Config returns rows, the
                        // value is replaced by FURL, and an empty FURL skips this second QR.
                        DataSet dsfurl = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr in dsfurl.Tables[0].Rows)
                        {
                            merchantname = dr["FURL"].ToString();
                        }
                        if (merchantname != "")
                        {

                            String url = merchantname;
                            printqrpayment(url);
                            RenderQR(BW);
                        }
                    }
                    prtStr = "";
                    // billAfter + 1 line feeds follow the QR codes, so billAfter 0 still feeds one
                    // line before the cut.
                    for (Int32 i = 0; i <= billAfter; i++)
                    {
                        prtStr = prtStr + "\n";
                    }
                    // ESC i cuts the paper at the end of the output in printer mode.
                    if (!ShowFlag) prtStr = prtStr + System.Convert.ToChar(27) + System.Convert.ToChar(105);
                    BW.Write(prtStr.ToCharArray());
                    BW.Flush();
                }
                // Printers are selected by flag B and by this machine's name, passed as a
                // parameter. Each matching row receives the same complete byte array. With no
                // matching rows nothing is printed, yet the method still returns true.
                if (!ShowFlag)
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    // A null machine name is sent as DBNull, so the parameter is still supplied
                    // and the query runs.
                    cmd1.Parameters.AddWithValue("@MachineName", (object)global.objmain.Get_MachineName() ?? DBNull.Value);
                    cmd1.Connection = global.conn;
                    using (SqlDataReader dr1 = cmd1.ExecuteReader())
                    {
                        while (dr1.Read())
                        {
                            Print(dr1["Printer"].ToString(), BOS.ToArray());
                        }
                    }
                    cmd1.Dispose();
                }
                else
                {
                    // In preview mode nothing is sent to a printer, and the text up to the footer
                    // goes to the main object instead.
                    global.objmain.Set_ReturnValue(strbill);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including database, conversion and index errors from mismatched
                // lists, is shown in a message box titled Print Error and reported as false. The
                // card block's inner catch is the only place in this method where an error is
                // ignored.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }
        #endregion

        #region for printing bill with new format with guest details

        /// <summary>
        /// Uses the same layout as BillPrintFormat28, plus guest details. With a GSTIN, the guest
        /// block goes above the item table; without one, a named guest's details go after the
        /// payments. The tail prints only the feedback QR. Return values and list pairing rules are
        /// the same as in the other layout.
        /// </summary>
        private Boolean BillPrintFormat24(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname,
                              ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender,
                              ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename,
                              string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable,
                              string pax, ArrayList paymode, ArrayList payamt, string KOT, string RoomNo, string companyname, string guestid, double totalbillamount)
        {
            try
            {
                string strbill = "";
                string prtStr = "";
                double totqty = 0;
                double totbillamt = 0;
                MemoryStream BOS = new MemoryStream();
                using (BinaryWriter BW = new BinaryWriter(BOS))
                {
                    if (!ShowFlag)
                    {
                        if (!ShowFlag)
                        {
                            prtStr = prtStr + System.Convert.ToChar(27) + System.Convert.ToChar(64);
                        }
                    }
                    // As in the other layout, the inclusive loop means billBefore 0 still emits
                    // one line feed.
                    for (Int32 i = 0; i <= billBefore; i++)
                    {
                        prtStr = prtStr + "\n";
                    }
                    prtStr = prtStr + System.Convert.ToChar(27) + System.Convert.ToChar(97) + System.Convert.ToChar(1);
                    // Here too the logo is written to BOS ahead of the accumulated text, including
                    // the reset sequence.
                    RenderLogo(BW);
                    if (billstatus == "Q")
                    {
                        prtStr = prtStr + "***** NC Bill *****" + "\n";
                    }
                    if (billstatus == "C")
                    {
                        prtStr = prtStr + "***** Cancelled Bill *****" + "\n";
                    }
                    if (ShowFlag) prtStr = prtStr + global.objmain.getCompName() + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(16) + global.objmain.getCompName() + "\n";
                    if (ShowFlag) prtStr = prtStr + Header + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(8) + Header + "\n";
                    prtStr = prtStr + "Bill No : " + BillNo.PadRight(12) + "Cashier : " + uid.PadRight(10) + "\n";
                    prtStr = prtStr + "Date    : " + dt.ToString("dd/MM/yyyy") + "  Time    : " + time.PadRight(10) + "\n";
                    if (postype == "0") prtStr = prtStr + "Table: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    if (postype == "3") prtStr = prtStr + "Room: " + tbl.PadRight(10) + "Pax: " + pax.PadRight(3) + "Stw: " + stw.PadRight(10) + "\n";
                    // A non-empty GSTIN puts the guest block near the top. The name and GSTIN
                    // lines always appear in it, while company, each address line, phone and state
                    // are skipped when empty. "Name : " is 7 characters, and padding the name to
                    // 33 brings the line to 40.
                    if (gstin != "")
                    {
                        prtStr = prtStr + "Name : " + GuestName.PadRight(33) + "\n";
                        if(companyname!="") prtStr = prtStr + "Company : " + companyname.PadRight(30) + "\n";
                        if (GuestAddress1 != "") prtStr = prtStr + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        if (GuestAddress2 != "") prtStr = prtStr + GuestAddress2.PadRight(40) + "\n";
                        if (guestPhone != "") prtStr = prtStr + "Phone : " + guestPhone.PadRight(32) + "\n";
                        prtStr = prtStr + "GSTIN : " + gstin.PadRight(32) + "\n";
                        if (statename != "") prtStr = prtStr + "State : " + statename.PadRight(32) + "\n";
                    }
                    prtStr = prtStr + "------------------------------------------" + "\n";
                    totqty = 0;
                    prtStr = prtStr + "Item Name           Qty    Rate     Amount" + "\n";
                    if (ShowFlag) prtStr = prtStr + "------------------------------------------" + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(0) + "------------------------------------------" + "\n";
                    for (Int32 j = 0; j <= itemname.Count - 1; j++)
                    {
                        // A name of exactly 20 characters takes the single-line branch with no
                        // continuation line. A 21-character name is split, leaving one character
                        // on the second line.
                        if (itemname[j].ToString().Length > 20)
                        {
                            prtStr = prtStr + itemname[j].ToString().Substring(0, 20) + itemqty[j].ToString().PadLeft(3) + " " + System.Convert.ToDouble(itemRate[j]).ToString("0.00").PadLeft(7) + " " + (System.Convert.ToDouble(itemRate[j]) * System.Convert.ToDouble(itemqty[j])).ToString("0.00").PadLeft(10) + "\n";
                            prtStr = prtStr + itemname[j].ToString().Substring(20).PadRight(40) + "\n";
                        }
                        else
                            prtStr = prtStr + itemname[j].ToString().PadRight(20) + itemqty[j].ToString().PadLeft(3) + " " + System.Convert.ToDouble(itemRate[j]).ToString("0.00").PadLeft(7) + " " + (System.Convert.ToDouble(itemRate[j]) * System.Convert.ToDouble(itemqty[j])).ToString("0.00").PadLeft(10) + "\n";
                        totqty = totqty + System.Convert.ToDouble(itemqty[j]);
                        if (variants[j].ToString() != "")
                            prtStr = prtStr + variants[j].ToString().PadRight(40) + "\n";
                        // The amount repeats the row's rate-times-quantity product so the sub
                        // total matches the printed line amounts.
                        totbillamt = totbillamt + System.Convert.ToDouble(itemqty[j]) * System.Convert.ToDouble(itemRate[j]);
                    }
                    prtStr = prtStr + "------------------------------------------" + "\n";
                    if (ShowFlag) prtStr = prtStr + "Sub Total           " + totqty.ToString("0").PadLeft(3) + totbillamt.ToString("0.00").PadLeft(19) + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(8) + "Sub Total           " + totqty.ToString("0").PadLeft(3) + totbillamt.ToString("0.00").PadLeft(19) + "\n";
                    #region for service charge
                    string strser = "";
                    for (int i = 0; i <= strdiscount.Count - 1; i++)
                    {
                        if (System.Convert.ToDouble(dbldiscount[i]) != 0)
                        {
                            strser = "Discount " + System.Convert.ToDouble(strdiscount[i].ToString()).ToString("0.00") + "%";
                            prtStr = prtStr + strser.PadRight(32) + System.Convert.ToDouble(dbldiscount[i]).ToString("0.00").PadLeft(10) + "\n";
                        }
                    }
                    #endregion
                    //variable used for tax     
                    for (int i = 0; i <= strtaxdesc.Count - 1; i++)
                    {
                        if (System.Convert.ToDouble(dbltax[i]) != 0)
                            prtStr = prtStr + strtaxdesc[i].ToString().PadRight(32) + System.Convert.ToDouble(dbltax[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    prtStr = prtStr + "------------------------------------------" + "\n";
                    // In preview mode the label is padded to 32 and the amount to 10, which fills
                    // 42 single-width columns. Printer mode uses the shorter double-width form.
                    if (ShowFlag) prtStr = prtStr + "Gross Amount".PadRight(32) + billamt.ToString("0.00").PadLeft(10) + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(32) + "Gross Amount".PadRight(12) + billamt.ToString("0.00").PadLeft(9) + "\n";
                    if (ShowFlag) prtStr = prtStr + "------------------------------------------" + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(0) + "------------------------------------------" + "\n";
                    if (totalbillamount != 0)
                    {
                        if (ShowFlag) prtStr = prtStr + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(16) + "Total of Bills".PadRight(30) + totalbillamount.ToString("0.00").PadLeft(10) + "\n";
                    }
                    bool paymentPrinted = false;
                    // As above, the rule under the payment rows is added only when arpaymode has
                    // entries.
                    for (int i = 0; i <= arpaymode.Count - 1; i++)
                    {
                        paymentPrinted = true;
                        prtStr = prtStr + arpaymode[i].ToString().PadRight(30) + System.Convert.ToDouble(arpayamt[i]).ToString("0.00").PadLeft(10) + "\n";
                    }
                    if (paymentPrinted) prtStr = prtStr + "------------------------------------------" + "\n";

                    if (RoomNo != "") prtStr = prtStr + "Room No: " + RoomNo.PadRight(31) + "\n";
                    // Without a GSTIN but with a guest name, the guest block prints after the
                    // totals. Unlike the top block, the address and phone lines print even when
                    // empty, leaving padded blank lines.
                    if (gstin == "" && GuestName != "")
                    {
                        prtStr = prtStr + "Name : " + GuestName.PadRight(33) + "\n";
                        prtStr = prtStr + "Address : " + GuestAddress1.PadRight(30) + "\n";
                        prtStr = prtStr + GuestAddress2.PadRight(40) + "\n";
                        prtStr = prtStr + "Phone : " + guestPhone.PadRight(32) + "\n";
                    }
                    // Status Q or C adds the billreason text after the comp guest label, even when
                    // that text is empty.
                    if (billstatus == "Q" || billstatus == "C")
                    {
                        prtStr = prtStr + "Comp. Guest: " + billreason + "\n";
                    }
                    if (billremark != "") prtStr = prtStr + billremark + "\n";
                    // As in the other layout, a non-numeric cardbalance drops only the balance
                    // line. For example, 250 with a deposit of 50 prints 200.00.
                    if (cardno != "")
                    {
                        try
                        {
                            prtStr = prtStr + "Card No : " + (cardno + "/" + session).PadRight(30) + "\n";
                            prtStr = prtStr + "Refundable :         " + depositrefundable.ToString("0.00").PadRight(19) + "\n";
                            prtStr = prtStr + "Balance : " + (System.Convert.ToDouble(cardbalance) - depositrefundable).ToString("0.00").PadRight(30) + "\n";
                        }
                        catch
                        {
                        }


                    }
                    if (billstatus == "Q")
                    {
                        prtStr = prtStr + "\n";
                        prtStr = prtStr + "\n";
                        prtStr = prtStr + "                    Auth. Signature" + "\n";
                    }
                    // Loyalty settings are read from every POS_Config row, and the last non-empty
                    // Loyality_Active value wins.
                    Boolean flg3 = false;
                    DataSet ds = global.GetDataset("Select * from POS_Config", "tbl");
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (dr["Loyality_Active"].ToString() != "") flg3 = System.Convert.ToBoolean(dr["Loyality_Active"]);
                    }
                    double loyaltypoint = 0;
                    if (flg3)
                    {
                        // Points are queried only when loyalty is on, so a guest with points still
                        // gets no block when the flag is off.
                        DataSet dsloy = global.GetDataset("select sum(Earn_Point-Redim_Point) from POS_Loyalty_Trn where guestid='" + SqlText(guestid) + "'", "tbl");
                        foreach (DataRow dr in dsloy.Tables[0].Rows)
                        {
                            if (dr[0].ToString()!="") loyaltypoint = System.Convert.ToDouble(dr[0]);
                        }
                    }
                    if (loyaltypoint != 0)
                    {
                        prtStr = prtStr + "------------------------------------------" + "\n";
                        prtStr = prtStr + "Loyalty Balance Point:" + loyaltypoint.ToString() + "\n";
                        prtStr = prtStr + "------------------------------------------" + "\n";
                    }
                    prtStr = prtStr + "KOT No:" + KOT + "\n";
                    // The same aggregator lookup as in the other layout: flags Z and S print
                    // labelled order numbers, and any other flag is skipped.
                    DataSet dsZomato = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + SqlText(BillNo) + "' and DT='" + dt.ToString("yyyy/MM/dd") + "'", "tbl");
                    foreach (DataRow dr in dsZomato.Tables[0].Rows)
                    {
                        if (dr["Flag"].ToString() == "Z")
                        {
                            prtStr = prtStr + "Zomato Order No:" + dr["SOrder_No"].ToString()+ "\n";
                        }
                        else if (dr["Flag"].ToString() == "S")
                        {
                            prtStr = prtStr + "Swiggy Order No:" + dr["SOrder_No"].ToString() + "\n";
                        }
                    }
                    if (ShowFlag) prtStr = prtStr + Footer + "\n"; else prtStr = prtStr + System.Convert.ToChar(27) + "!" + System.Convert.ToChar(8) + Footer + "\n";
                    // Preview text ends at the footer because it is captured before the QR and
                    // tail.
                    strbill = prtStr;
                    BW.Write(prtStr.ToCharArray());
                    string merchantname = "";
                    string vpa = "";
                    // This layout reads only FURL from POS_Config, so a non-empty feedback URL
                    // yields a single QR and no payment QR is printed.
                    if (!ShowFlag)
                    {
                        DataSet dsqr = global.GetDataset("select FURL from POS_Config", "tbl");
                        foreach (DataRow dr in dsqr.Tables[0].Rows)
                        {
                            merchantname = dr["FURL"].ToString();
                        }
                        if (merchantname != "")
                        {

                            String url = merchantname;
                            printqrpayment(url);
                            RenderQR(BW);
                        }                        
                    }
                    
                    prtStr = "";
                    // The inclusive bound again produces billAfter + 1 feeds before the cut
                    // sequence.
                    for (Int32 i = 0; i <= billAfter; i++)
                    {
                        prtStr = prtStr + "\n";
                    }
                    if (!ShowFlag) prtStr = prtStr + System.Convert.ToChar(27) + System.Convert.ToChar(105);
                    BW.Write(prtStr.ToCharArray());
                    BW.Flush();
                }
                // Printer lookup and fan-out match the other layout: every flag B printer
                // registered to this machine gets the full stream.
                if (!ShowFlag)
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd1.Parameters.AddWithValue("@MachineName", (object)global.objmain.Get_MachineName() ?? DBNull.Value);
                    cmd1.Connection = global.conn;
                    using (SqlDataReader dr1 = cmd1.ExecuteReader())
                    {
                        while (dr1.Read())
                        {
                            Print(dr1["Printer"].ToString(), BOS.ToArray());
                        }
                    }
                    cmd1.Dispose();
                }
                else
                {
                    // With ShowFlag set, the captured text is returned through Set_ReturnValue and
                    // no printer is queried.
                    global.objmain.Set_ReturnValue(strbill);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the database, from conversions or from mismatched list lengths all
                // end here as a Print Error message and a false result.
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }
        #endregion

    }
}
