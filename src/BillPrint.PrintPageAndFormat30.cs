/*
 * Prints a bill on a receipt printer through System.Drawing.Printing. BillPrint_Format30 copies
 * every bill value into the class's fields, picks this machine's bill printer from POS_Printer,
 * sets a 315 by 1000 receipt page and calls Print. Print raises BillPrintDocument_PrintPage30,
 * which draws the whole bill on one page from those fields. BillPrintDocument_PrintPage draws the
 * same bill from the same fields with its totals in another order, so the fields must be set
 * before either handler runs. Both handlers move a running y coordinate down the page, and the
 * static helpers at the end draw text or a rule and advance y by the space used.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Restaurant
{
    partial class BillPrint
    {
        /// <summary>
        /// Draws the whole bill on one page from the fields that BillPrint_Format30 sets, moving y
        /// down section by section. In this layout the tax rows come before the rule and the Gross
        /// Amount row, with each tax labelled by its description alone.
        /// </summary>
        private void BillPrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // The page is laid out in hundredths of an inch, the same unit as the PaperSize set
            // in BillPrint_Format30, so page widths and the 283 cap compare directly. They are
            // points scaled by PointsPerUnit, not Display units: under Mono a printer's text is
            // placed in points whatever the PageUnit, but it follows the world transform.
            g.PageUnit = GraphicsUnit.Point;
            g.ScaleTransform(PointsPerUnit, PointsPerUnit);

            float left = 0f;
            // PageBounds is in hundredths of an inch, so with the 315-wide receipt paper set in
            // BillPrint_Format30 this is 315. The rules below run across this full width.
            float printWidth = e.PageBounds.Width;
            float width = printWidth - left;
            // Text is confined to at most 283 units. On the 315-wide paper this gives 283, so text
            // stops short of the right edge while the rules reach it.
            width = Math.Min(width, 283f);

            // Page margins are set to zero, so this 5-unit offset is the only space above the
            // first line.
            float y = 5f;

            // Each size is divided by PointsPerUnit because the world transform multiplies it
            // back. For example, 8 / 0.72 is about 11.11 units, and times 0.72 that prints as 8
            // points.
            using (Font normal = new Font("Arial", 8f / PointsPerUnit, FontStyle.Regular))
            using (Font bold = new Font("Arial", 8f / PointsPerUnit, FontStyle.Bold))
            using (Font title = new Font("Arial", 11f / PointsPerUnit, FontStyle.Bold))
            using (Font total = new Font("Arial", 12f / PointsPerUnit, FontStyle.Bold))
            using (Font small = new Font("Arial", 10f / PointsPerUnit, FontStyle.Bold))
            using (Pen rule = new Pen(Color.Black, 1f))
            using (StringFormat leftAlign = CreateFormat(StringAlignment.Near))
            using (StringFormat centerAlign = CreateFormat(StringAlignment.Center))
            using (StringFormat rightAlign = CreateFormat(StringAlignment.Far))
            {
                // The bare rethrow passes any failure unchanged to the Print call in
                // BillPrint_Format30, which shows the message and returns false.
                try
                {
                    // Feed before bill
                    y += Math.Max(0, _billBefore) * 10f;

                    // Logo optional
                    if (File.Exists(Application.StartupPath + "/clientlogo.bmp"))
                    {
                        // The logo file is optional. If clientlogo.bmp is absent from the startup
                        // folder, the bill starts with the status banner or company name.
                        Image logo = Image.FromFile(Application.StartupPath + "/clientlogo.bmp");
                        if (logo != null)
                        {
                            int LImgWidth = logo.Width;
                            int LImgHeight = logo.Height;
                            // The logo is drawn one page unit per pixel and centred in the text
                            // width. For example, a 200-wide logo at width 283 starts at x 41.5.
                            float x = left + (width - LImgWidth) / 2f;
                            g.DrawImage(logo, x, y, LImgWidth, LImgHeight);
                            // y moves past the image plus 5 units, so the banner or company name
                            // starts below the logo.
                            y += LImgHeight + 5;
                        }
                    }

                    // Cancelled / NC
                    if (_billstatus == "Q")
                        DrawWrapped(g, "***** NC BILL *****", small, left, width, ref y, centerAlign);
                    else if (_billstatus == "C")
                        DrawWrapped(g, "***** CANCELLED BILL *****", small, left, width, ref y, centerAlign);


                    // The company name comes from the main object, followed by the header text,
                    // both centred. DrawWrapped skips a null or empty header without moving y.
                    DrawWrapped(g, @global.objmain.getCompName(), title, left, width, ref y, centerAlign);
                    DrawWrapped(g, _Header, bold, left, width, ref y, centerAlign);
                    // DrawRule draws from left to printWidth, the full page width, and then moves
                    // y down 5.
                    DrawRule(g, rule, left, printWidth, ref y);

                    // ----- Header -----
                    DrawWrapped(g, "Bill No : " + Safe(_BillNo), bold, left, width, ref y, leftAlign);
                    // The bill number, cashier and date lines use Safe, so a null value prints as
                    // an empty value after its label.
                    DrawWrapped(g, "Cashier : " + Safe(_uid), bold, left, width, ref y, leftAlign);
                    // The date is formatted as two-digit day, two-digit month and four-digit year
                    // separated by slashes. The time string is printed as given.
                    DrawWrapped(g, "Date : " + _dt.ToString("dd/MM/yyyy") + "    Time : " + Safe(_time), bold, left, width, ref y, leftAlign);

                    // Only postype "0" or "3" gets this line, labelled Table for "0" and Room for
                    // "3", along with the Pax and Stw values. Any other postype prints no place
                    // line.
                    if (_postype == "0" || _postype == "3")
                    {

                        string placeLabel = (_postype == "0" ? "Table" : "Room");
                        DrawWrapped(g, placeLabel + " : " + Safe(_tbl) + "    Pax : " + Safe(_pax) + "    Stw : " + Safe(_stw), bold, left, width, ref y, leftAlign);
                    }

                    // A non-blank GSTIN puts the full guest block under the header, including
                    // company, GSTIN and state. Without a GSTIN, a shorter guest block prints
                    // after the payments if a name is set.
                    if (!string.IsNullOrWhiteSpace(_gstin))
                    {

                        DrawWrapped(g, "Name : " + Safe(_GuestName), normal, left, width, ref y, leftAlign);
                        if (!string.IsNullOrWhiteSpace(_companyname))
                            DrawWrapped(g, "Company : " + Safe(_companyname), normal, left, width, ref y, leftAlign);

                        DrawWrapped(g, "Address : " + Safe(_GuestAddress1), normal, left, width, ref y, leftAlign);
                        // The second address line has no label. When it is empty, DrawWrapped
                        // prints nothing and adds no gap.
                        DrawWrapped(g, Safe(_GuestAddress2), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, "Phone : " + Safe(_guestPhone), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, "GSTIN : " + Safe(_gstin), normal, left, width, ref y, leftAlign);
                        // The state is added in brackets only when _state is not blank. For
                        // example, statename "X" and state "Y" print "State : X (Y)", while a
                        // blank state prints just "State : X".
                        DrawWrapped(g, "State : " + Safe(_statename) + (string.IsNullOrWhiteSpace(_state) ? "" : " (" + _state + ")"),
                            normal, left, width, ref y, leftAlign);
                    }

                    DrawRule(g, rule, left, printWidth, ref y);

                    // ----- Items -----
                    float colItem = width * 0.48f;
                    float colQty = width * 0.12f;
                    float colRate = width * 0.17f;
                    // The Amount column takes whatever is left, so the four columns add up exactly
                    // to width. At width 283 they are 135.84, 33.96, 48.11 and 65.09 units.
                    float colAmt = width - colItem - colQty - colRate;

                    // The column headings share a fixed 17-unit row, and y moves by that same 17
                    // afterwards.
                    DrawCell(g, "Item", bold, left, y, colItem, 17f, leftAlign);
                    DrawCell(g, "Qty", bold, left + colItem, y, colQty, 17f, rightAlign);
                    DrawCell(g, "Rate", bold, left + colItem + colQty, y, colRate, 17f, rightAlign);
                    DrawCell(g, "Amount", bold, left + colItem + colQty + colRate, y, colAmt, 17f, rightAlign);
                    y += 17f;
                    DrawRule(g, rule, left, printWidth, ref y);

                    // A null name list prints no item rows and gives a zero subtotal. Quantity and
                    // rate are read through GetArrayDouble, so a shorter or missing list yields 0
                    // for the missing entries.
                    int itemCount = (_itemname == null) ? 0 : _itemname.Count;

                    for (int i = 0; i < itemCount; i++)
                    {
                        string itemName = Safe(_itemname[i]);
                        double qty = GetArrayDouble(_itemqty, i);
                        double rate = GetArrayDouble(_itemRate, i);
                        // The line amount is computed here from quantity times rate. For example,
                        // "2" and "45.5" give 91.00.
                        double amt = qty * rate;

                        // The row is as tall as the wrapped item name needs, with a floor of one
                        // line plus 3. A long name makes the row taller, while qty, rate and
                        // amount stay aligned with its first line.
                        float h1 = MeasureWrappedHeight(g, itemName, normal, colItem);
                        float h2 = normal.GetHeight(g) + 3f;
                        float rowHeight = Math.Max(h1, h2);

                        DrawCell(g, itemName, normal, left, y, colItem, rowHeight, leftAlign);
                        // The "0.##" format drops trailing zeros, so 2 prints as "2" and 1.5 as
                        // "1.5". Rate and amount always show two decimals.
                        DrawCell(g, qty.ToString("0.##"), normal, left + colItem, y, colQty, rowHeight, rightAlign);
                        DrawCell(g, rate.ToString("0.00"), normal, left + colItem + colQty, y, colRate, rowHeight, rightAlign);
                        DrawCell(g, amt.ToString("0.00"), normal, left + colItem + colQty + colRate, y, colAmt, rowHeight, rightAlign);
                        y += rowHeight + 2f;

                        // A variant line is drawn below its item only when the variants list has a
                        // non-blank entry at the same index. It is indented by two spaces and may
                        // use the full text width.
                        if (_variants != null && i < _variants.Count && !string.IsNullOrWhiteSpace(Safe(_variants[i])))
                        {
                            DrawWrapped(g, "  " + Safe(_variants[i]), normal, left, width, ref y, leftAlign);
                        }

                    }

                    // This rule closes the item table before the totals.
                    DrawRule(g, rule, left, printWidth, ref y);

                    // ----- Totals -----
                    double subTotal = 0;
                    // The subtotal is summed again from the same quantity and rate values, so it
                    // matches the row amounts printed above. It does not come from _billamt.
                    for (int i = 0; i < itemCount; i++)
                        subTotal += GetArrayDouble(_itemqty, i) * GetArrayDouble(_itemRate, i);
                    DrawAmountRow(g, "Sub Total", subTotal, normal, left, width, ref y, leftAlign, rightAlign, 2f);

                    if (_strdiscount != null && _dbldiscount != null)
                    {
                        // Descriptions and amounts are paired by index, up to the shorter list's
                        // length. Entries whose amount parses to 0 are skipped.
                        int cnt = Math.Min(_strdiscount.Count, _dbldiscount.Count);
                        for (int i = 0; i < cnt; i++)
                        {
                            double dAmt = GetArrayDouble(_dbldiscount, i);
                            if (dAmt == 0) continue;
                            // The description is printed as a percentage. For example, "10" prints
                            // "Discount 10%", with the paired amount on the right.
                            DrawAmountRow(g, "Discount " + Safe(_strdiscount[i]) + "%", dAmt, normal, left, width, ref y, leftAlign, rightAlign, 2f);
                        }
                    }

                    if (_strtaxdesc != null && _dbltax != null)
                    {
                        // Tax descriptions and amounts are paired by index in the same way as the
                        // discounts, and zero taxes are skipped.
                        int cnt = Math.Min(_strtaxdesc.Count, _dbltax.Count);
                        for (int i = 0; i < cnt; i++)
                        {
                            double tax = GetArrayDouble(_dbltax, i);
                            if (tax == 0) continue;
                            DrawAmountRow(g, Safe(_strtaxdesc[i]), tax, normal, left, width, ref y, leftAlign, rightAlign, 2f);
                        }
                    }

                    DrawRule(g, rule, left, printWidth, ref y);
                    // Gross Amount comes from _billamt rounded to two decimals by formatting and
                    // parsing it back. For example, 123.456 becomes 123.46. It uses the largest
                    // font and a width 2 units narrower.
                    DrawAmountRow(g, "Gross Amount", Convert.ToDouble(_billamt.ToString("0.00")), total, left, width - 2f, ref y, leftAlign, rightAlign, 4f);

                    // The combined total row appears only when _totalbillamount is nonzero.
                    if (_totalbillamount != 0)
                        DrawAmountRow(g, "Total of Bills", _totalbillamount, bold, left, width, ref y, leftAlign, rightAlign, 2f);


                    // Payment mode
                    bool paymentPrinted = false;
                    if (_paymode != null && _payamt != null)
                    {
                        // Payment modes are paired with amounts by index, up to the shorter list's
                        // length. paymentPrinted records that at least one row was drawn, which
                        // decides the rule after the room number.
                        int cnt = Math.Min(_paymode.Count, _payamt.Count);
                        for (int i = 0; i < cnt; i++)
                        {
                            paymentPrinted = true;
                            DrawAmountRow(g, Safe(_paymode[i]), GetArrayDouble(_payamt, i), normal, left, width, ref y, leftAlign, rightAlign, 2f);
                        }
                    }

                    // The room number prints whenever it is set, whether or not any payment rows
                    // were drawn.
                    if (!string.IsNullOrWhiteSpace(_RoomNo))
                        DrawWrapped(g, "Room No : " + Safe(_RoomNo), normal, left, width, ref y, leftAlign);

                    // The rule follows the room number only when payment rows exist. With no
                    // payments, the guest block or remarks follow directly.
                    if (paymentPrinted)
                        DrawRule(g, rule, left, printWidth, ref y);

                    // Guest info below payment
                    if (string.IsNullOrWhiteSpace(_gstin) && !string.IsNullOrWhiteSpace(_GuestName))
                    {
                        // This short block has no company, GSTIN or state. It prints only when no
                        // GSTIN is set and a name is present, so the guest never appears in both
                        // places.
                        DrawWrapped(g, "Name : " + Safe(_GuestName), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, "Address : " + Safe(_GuestAddress1), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, Safe(_GuestAddress2), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, "Phone : " + Safe(_guestPhone), normal, left, width, ref y, leftAlign);
                    }

                    // The reason line is printed for the same two statuses that get the banner at
                    // the top.
                    if (_billstatus == "Q" || _billstatus == "C")
                        DrawWrapped(g, "Comp. Guest : " + Safe(_billreason), normal, left, width, ref y, leftAlign);

                    if (!string.IsNullOrWhiteSpace(_billremark))
                        DrawWrapped(g, "Remark : " + Safe(_billremark), normal, left, width, ref y, leftAlign);

                    if (!string.IsNullOrWhiteSpace(_cardno))
                    {
                        // The card number is joined to the session with a slash, for example "Card
                        // No : 123/2".
                        DrawWrapped(g, "Card No : " + _cardno + "/" + Safe(_session), normal, left, width, ref y, leftAlign);
                        DrawAmountRow(g, "Refundable", _depositrefundable, normal, left, width, ref y, leftAlign, rightAlign, 2f);

                        // A balance that parses as a number is printed less the refundable
                        // deposit. For example, "500" with 100 refundable prints 400.00. A balance
                        // that does not parse is printed as text, with nothing subtracted.
                        if (double.TryParse(_cardbalance, out double bal))
                            DrawAmountRow(g, "Balance", bal - _depositrefundable, normal, left, width, ref y, leftAlign, rightAlign, 2f);
                        else
                            DrawWrapped(g, "Balance : " + Safe(_cardbalance), normal, left, width, ref y, leftAlign);
                    }

                    // A status "Q" bill leaves 12 blank units above the centred "Auth. Signature"
                    // label.
                    if (_billstatus == "Q")
                    {
                        // Space for manual signature
                        y += 12f;
                        DrawWrapped(g, "Auth. Signature", normal, left, width, ref y, centerAlign);
                    }

                    // This rule always separates the body from the footer, whatever sections came
                    // before it.
                    DrawRule(g, rule, left, printWidth, ref y);

                    // Footer
                    DrawWrapped(g, _Footer, normal, left, width, ref y, centerAlign);

                    string MerchantName = "";
                    string UPIID = "";
                    // The merchant name and UPI id are read from POS_Config on every page drawn.
                    DataSet ds3 = @global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                    // Each row overwrites the two values, so the last row returned is the one
                    // used. An empty table leaves both empty, and no QR code is printed.
                    foreach (DataRow dr1 in ds3.Tables[0].Rows)
                    {

                        MerchantName = dr1["Merchant_Name"].ToString();
                        UPIID = dr1["UPI_ID"].ToString();
                    }
                    // The QR section needs a UPI id, a merchant name and a nonzero billamt. If any
                    // of these is missing, the footer is the last content on the page.
                    if (UPIID != "" && MerchantName != "" && billamt != 0)
                    {

                        // The payment link carries the UPI id, the merchant name, the amount with
                        // two decimals and the currency INR.
                        string UPICONTENT = "upi://pay?pa=" + UPIID + "&pn=" + MerchantName + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                        // printqrpayment is given the link. The code then reads the image from
                        // tmp.bmp in the startup folder, and if that file does not exist the QR
                        // code is skipped without an error.
                        printqrpayment(UPICONTENT);

                        if (File.Exists(Application.StartupPath + "/tmp.bmp"))
                        {
                            Image QCUPI = Image.FromFile(Application.StartupPath + "/tmp.bmp");
                            if (QCUPI != null)
                            {
                                int QImgWidth = 200;
                                int QImgHeight = 200;
                                // The QR code is drawn 200 by 200 units, which is two inches
                                // square, and centred in the text width. At width 283 it starts at
                                // x 41.5.
                                float xx = left + (width - 200) / 2f;
                                g.DrawImage(QCUPI, xx, y, QImgWidth, QImgHeight);
                                y += QImgHeight + 5;
                            }
                        }
                    }

                    y += Math.Max(0, _billAfter) * 10f;
                    // Setting this to false ends the job after this page, so the whole bill is
                    // drawn on the single 1000-unit page.
                    e.HasMorePages = false;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Stores the bill values in the fields the page handlers read, chooses the printer and
        /// prints synchronously. It returns true once Print completes, and on any exception it
        /// shows the message and returns false.
        /// </summary>
        private bool BillPrint_Format30(string Header, string Footer, int billBefore, int billAfter,
                                 string posName, string BillNo, DateTime dt, string time, string uid,
                                 ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty,
                                 bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt,
                                 string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount,
                                 string GuestName, string GuestAddress1, string GuestAddress2,
                                 string guestPhone, string gstin, string state, string statename,
                                 string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session,
                                 ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string RoomNo, string companyname,
                                 double totalbillamount)
        {
            try
            {
                _Header = Header;
                _Footer = Footer;
                _billBefore = billBefore;
                _billAfter = billAfter;
                _posName = posName;
                _BillNo = BillNo;
                _dt = dt;
                _time = time;
                _uid = uid;
                _itemcode = itemcode;
                _itemname = itemname;
                _itemRate = itemRate;
                _itemqty = itemqty;
                _ShowFlag = ShowFlag;
                _strtaxdesc = strtaxdesc;
                _dbltaxable = dbltaxable;
                _dbltax = dbltax;
                _billamt = billamt;
                _postype = postype;
                _tbl = tbl;
                _stw = stw;
                _tender = tender;
                _strdiscount = strdiscount;
                _dbldiscount = dbldiscount;
                _GuestName = GuestName;
                _GuestAddress1 = GuestAddress1;
                _GuestAddress2 = GuestAddress2;
                _guestPhone = guestPhone;
                _gstin = gstin;
                _state = state;
                _statename = statename;
                _billstatus = billstatus;
                _billremark = billremark;
                _billreason = billreason;
                _cardbalance = cardbalance;
                _cardno = cardno;
                _session = session;
                _variants = variants;
                _compguest = compguest;
                _depositrefundable = depositrefundable;
                _pax = pax;
                _paymode = paymode;
                _payamt = payamt;
                _RoomNo = RoomNo;
                _companyname = companyname;
                _totalbillamount = totalbillamount;
                printItemIndex = 0;
                // A fresh PrintDocument is created for each bill, so printer settings and handlers
                // from earlier calls do not carry over.
                billPrintDocument = new PrintDocument();

                string printerName = "";

                // SqlCommand.ExecuteReader needs an open connection. If @global.conn is not open,
                // the resulting exception is reported by the catch block below.
                using (SqlCommand cmdget = new SqlCommand(
                    "select Printer from POS_Printer where Flag='B' and MachineName=@MachineName",
                    @global.conn))
                {
                    cmdget.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName());

                    using (SqlDataReader dr = cmdget.ExecuteReader())
                    {
                        // Only the first matching row is used.
                        if (dr.Read())
                            printerName = dr["Printer"].ToString();
                    }
                }

                // When no bill printer is configured for this machine name, the PrintDocument
                // keeps the system's default printer.
                if (!string.IsNullOrEmpty(printerName))
                {
                    billPrintDocument.PrinterSettings.PrinterName = printerName;
                }

                // The handler must be attached before Print, since Print raises PrintPage while
                // drawing.
                billPrintDocument.PrintPage += new PrintPageEventHandler(BillPrintDocument_PrintPage30);
                // The paper is 315 by 1000 hundredths of an inch, which is 3.15 by 10 inches, with
                // zero margins.
                billPrintDocument.DefaultPageSettings.PaperSize = new PaperSize("Receipt", 315, 1000);
                billPrintDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);

                // Print runs BillPrintDocument_PrintPage30 before it returns, so an exception in
                // drawing reaches the catch block below.
                billPrintDocument.Print();
                billPrintDocument.PrintPage -= new PrintPageEventHandler(BillPrintDocument_PrintPage30);
                return true;
            }
            catch (Exception ex)
            {
                // The user sees the exception message, and false tells the caller that the bill
                // did not print.
                MessageBox.Show(ex.Message, "Print Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Draws the bill in the same way as BillPrintDocument_PrintPage, with one difference in
        /// the totals. Gross Amount follows the discounts directly and is ruled off, then the taxes
        /// follow, each labelled with its taxable value, and another rule closes them.
        /// </summary>
        private void BillPrintDocument_PrintPage30(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Point;
            g.ScaleTransform(PointsPerUnit, PointsPerUnit);

            float left = 0f;
            float printWidth = e.PageBounds.Width;
            float width = printWidth - left;
            // As in the other handler, the 315-wide page gives a 283-unit text width, while the
            // rules span all 315 units.
            width = Math.Min(width, 283f);

            float y = 5f;

            using (Font normal = new Font("Arial", 8f / PointsPerUnit, FontStyle.Regular))
            using (Font bold = new Font("Arial", 8f / PointsPerUnit, FontStyle.Bold))
            using (Font title = new Font("Arial", 11f / PointsPerUnit, FontStyle.Bold))
            using (Font total = new Font("Arial", 12f / PointsPerUnit, FontStyle.Bold))
            using (Font small = new Font("Arial", 10f / PointsPerUnit, FontStyle.Bold))
            using (Pen rule = new Pen(Color.Black, 1f))
            using (StringFormat leftAlign = CreateFormat(StringAlignment.Near))
            using (StringFormat centerAlign = CreateFormat(StringAlignment.Center))
            using (StringFormat rightAlign = CreateFormat(StringAlignment.Far))
            {
                try
                {
                    // Feed before bill
                    y += Math.Max(0, _billBefore) * 10f;

                    // Logo optional
                    if (File.Exists(Application.StartupPath + "/clientlogo.bmp"))
                    {
                        Image logo = Image.FromFile(Application.StartupPath + "/clientlogo.bmp");
                        if (logo != null)
                        {
                            int LImgWidth = logo.Width;
                            int LImgHeight = logo.Height;
                            float x = left + (width - LImgWidth) / 2f;
                            g.DrawImage(logo, x, y, LImgWidth, LImgHeight);
                            y += LImgHeight + 5;
                        }
                    }

                    // Cancelled / NC
                    if (_billstatus == "Q")
                        DrawWrapped(g, "***** NC BILL *****", small, left, width, ref y, centerAlign);
                    else if (_billstatus == "C")
                        DrawWrapped(g, "***** CANCELLED BILL *****", small, left, width, ref y, centerAlign);


                    DrawWrapped(g, @global.objmain.getCompName(), title, left, width, ref y, centerAlign);
                    DrawWrapped(g, _Header, bold, left, width, ref y, centerAlign);
                    DrawRule(g, rule, left, printWidth, ref y);

                    // ----- Header -----
                    DrawWrapped(g, "Bill No : " + Safe(_BillNo), bold, left, width, ref y, leftAlign);
                    DrawWrapped(g, "Cashier : " + Safe(_uid), bold, left, width, ref y, leftAlign);
                    DrawWrapped(g, "Date : " + _dt.ToString("dd/MM/yyyy") + "    Time : " + Safe(_time), bold, left, width, ref y, leftAlign);

                    if (_postype == "0" || _postype == "3")
                    {

                        string placeLabel = (_postype == "0" ? "Table" : "Room");
                        DrawWrapped(g, placeLabel + " : " + Safe(_tbl) + "    Pax : " + Safe(_pax) + "    Stw : " + Safe(_stw), bold, left, width, ref y, leftAlign);
                    }

                    if (!string.IsNullOrWhiteSpace(_gstin))
                    {

                        DrawWrapped(g, "Name : " + Safe(_GuestName), normal, left, width, ref y, leftAlign);
                        if (!string.IsNullOrWhiteSpace(_companyname))
                            DrawWrapped(g, "Company : " + Safe(_companyname), normal, left, width, ref y, leftAlign);

                        DrawWrapped(g, "Address : " + Safe(_GuestAddress1), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, Safe(_GuestAddress2), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, "Phone : " + Safe(_guestPhone), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, "GSTIN : " + Safe(_gstin), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, "State : " + Safe(_statename) + (string.IsNullOrWhiteSpace(_state) ? "" : " (" + _state + ")"),
                            normal, left, width, ref y, leftAlign);
                    }

                    DrawRule(g, rule, left, printWidth, ref y);

                    // ----- Items -----
                    float colItem = width * 0.48f;
                    float colQty = width * 0.12f;
                    float colRate = width * 0.17f;
                    float colAmt = width - colItem - colQty - colRate;

                    DrawCell(g, "Item", bold, left, y, colItem, 17f, leftAlign);
                    DrawCell(g, "Qty", bold, left + colItem, y, colQty, 17f, rightAlign);
                    DrawCell(g, "Rate", bold, left + colItem + colQty, y, colRate, 17f, rightAlign);
                    DrawCell(g, "Amount", bold, left + colItem + colQty + colRate, y, colAmt, 17f, rightAlign);
                    y += 17f;
                    DrawRule(g, rule, left, printWidth, ref y);

                    // A null name list means no rows here, and a zero subtotal below.
                    int itemCount = (_itemname == null) ? 0 : _itemname.Count;

                    for (int i = 0; i < itemCount; i++)
                    {
                        string itemName = Safe(_itemname[i]);
                        double qty = GetArrayDouble(_itemqty, i);
                        double rate = GetArrayDouble(_itemRate, i);
                        double amt = qty * rate;

                        float h1 = MeasureWrappedHeight(g, itemName, normal, colItem);
                        float h2 = normal.GetHeight(g) + 3f;
                        float rowHeight = Math.Max(h1, h2);

                        DrawCell(g, itemName, normal, left, y, colItem, rowHeight, leftAlign);
                        DrawCell(g, qty.ToString("0.##"), normal, left + colItem, y, colQty, rowHeight, rightAlign);
                        DrawCell(g, rate.ToString("0.00"), normal, left + colItem + colQty, y, colRate, rowHeight, rightAlign);
                        DrawCell(g, amt.ToString("0.00"), normal, left + colItem + colQty + colRate, y, colAmt, rowHeight, rightAlign);
                        y += rowHeight + 2f;

                        if (_variants != null && i < _variants.Count && !string.IsNullOrWhiteSpace(Safe(_variants[i])))
                        {
                            DrawWrapped(g, "  " + Safe(_variants[i]), normal, left, width, ref y, leftAlign);
                        }

                    }

                    DrawRule(g, rule, left, printWidth, ref y);

                    // ----- Totals -----
                    double subTotal = 0;
                    for (int i = 0; i < itemCount; i++)
                        subTotal += GetArrayDouble(_itemqty, i) * GetArrayDouble(_itemRate, i);
                    DrawAmountRow(g, "Sub Total", subTotal, normal, left, width, ref y, leftAlign, rightAlign, 2f);

                    if (_strdiscount != null && _dbldiscount != null)
                    {
                        int cnt = Math.Min(_strdiscount.Count, _dbldiscount.Count);
                        for (int i = 0; i < cnt; i++)
                        {
                            double dAmt = GetArrayDouble(_dbldiscount, i);
                            if (dAmt == 0) continue;
                            DrawAmountRow(g, "Discount " + Safe(_strdiscount[i]) + "%", dAmt, normal, left, width, ref y, leftAlign, rightAlign, 2f);
                        }
                    }

                    // Gross Amount is rounded to two decimals by the format and parse, and it
                    // appears before the taxes in this layout.
                    DrawAmountRow(g, "Gross Amount", Convert.ToDouble(_billamt.ToString("0.00")), total, left, width - 2f, ref y, leftAlign, rightAlign, 4f);

                    DrawRule(g, rule, left, printWidth, ref y);

                    if (_strtaxdesc != null && _dbltax != null)
                    {
                        int cnt = Math.Min(_strtaxdesc.Count, _dbltax.Count);
                        for (int i = 0; i < cnt; i++)
                        {
                            double tax = GetArrayDouble(_dbltax, i);
                            if (tax == 0) continue;
                            // The label joins the tax description and the taxable entry at the
                            // same index with a space. For example, "D" and 500 give "D 500". The
                            // taxable entry is printed through its own ToString, not through
                            // GetArrayDouble.
                            DrawAmountRow(g, Safe(_strtaxdesc[i]?.ToString() + " " + _dbltaxable[i].ToString()), tax, normal, left, width, ref y, leftAlign, rightAlign, 2f);
                        }
                    }

                    // This rule closes the tax rows before the combined total and the payments.
                    DrawRule(g, rule, left, printWidth, ref y);


                    if (_totalbillamount != 0)
                        DrawAmountRow(g, "Total of Bills", _totalbillamount, bold, left, width, ref y, leftAlign, rightAlign, 2f);


                    // Payment mode
                    bool paymentPrinted = false;
                    if (_paymode != null && _payamt != null)
                    {
                        int cnt = Math.Min(_paymode.Count, _payamt.Count);
                        for (int i = 0; i < cnt; i++)
                        {
                            paymentPrinted = true;
                            DrawAmountRow(g, Safe(_paymode[i]), GetArrayDouble(_payamt, i), normal, left, width, ref y, leftAlign, rightAlign, 2f);
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(_RoomNo))
                        DrawWrapped(g, "Room No : " + Safe(_RoomNo), normal, left, width, ref y, leftAlign);

                    if (paymentPrinted)
                        DrawRule(g, rule, left, printWidth, ref y);

                    // Guest info below payment
                    if (string.IsNullOrWhiteSpace(_gstin) && !string.IsNullOrWhiteSpace(_GuestName))
                    {
                        DrawWrapped(g, "Name : " + Safe(_GuestName), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, "Address : " + Safe(_GuestAddress1), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, Safe(_GuestAddress2), normal, left, width, ref y, leftAlign);
                        DrawWrapped(g, "Phone : " + Safe(_guestPhone), normal, left, width, ref y, leftAlign);
                    }

                    if (_billstatus == "Q" || _billstatus == "C")
                        DrawWrapped(g, "Comp. Guest : " + Safe(_billreason), normal, left, width, ref y, leftAlign);

                    if (!string.IsNullOrWhiteSpace(_billremark))
                        DrawWrapped(g, "Remark : " + Safe(_billremark), normal, left, width, ref y, leftAlign);

                    if (!string.IsNullOrWhiteSpace(_cardno))
                    {
                        DrawWrapped(g, "Card No : " + _cardno + "/" + Safe(_session), normal, left, width, ref y, leftAlign);
                        DrawAmountRow(g, "Refundable", _depositrefundable, normal, left, width, ref y, leftAlign, rightAlign, 2f);

                        if (double.TryParse(_cardbalance, out double bal))
                            DrawAmountRow(g, "Balance", bal - _depositrefundable, normal, left, width, ref y, leftAlign, rightAlign, 2f);
                        else
                            DrawWrapped(g, "Balance : " + Safe(_cardbalance), normal, left, width, ref y, leftAlign);
                    }

                    if (_billstatus == "Q")
                    {
                        // Space for manual signature
                        y += 12f;
                        DrawWrapped(g, "Auth. Signature", normal, left, width, ref y, centerAlign);
                    }

                    DrawRule(g, rule, left, printWidth, ref y);

                    // Footer
                    DrawWrapped(g, _Footer, normal, left, width, ref y, centerAlign);

                    string MerchantName = "";
                    string UPIID = "";
                    DataSet ds3 = @global.GetDataset("select Merchant_Name,UPI_ID from POS_Config", "tbl");
                    // As above, the last POS_Config row returned supplies the merchant name and
                    // UPI id.
                    foreach (DataRow dr1 in ds3.Tables[0].Rows)
                    {

                        MerchantName = dr1["Merchant_Name"].ToString();
                        UPIID = dr1["UPI_ID"].ToString();
                    }
                    if (UPIID != "" && MerchantName != "" && billamt != 0)
                    {

                        string UPICONTENT = "upi://pay?pa=" + UPIID + "&pn=" + MerchantName + "&am=" + billamt.ToString("0.00") + "&cu=INR";
                        printqrpayment(UPICONTENT);

                        if (File.Exists(Application.StartupPath + "/tmp.bmp"))
                        {
                            Image QCUPI = Image.FromFile(Application.StartupPath + "/tmp.bmp");
                            if (QCUPI != null)
                            {
                                int QImgWidth = 200;
                                int QImgHeight = 200;
                                // The QR code is centred in the 283-unit width, starting 41.5
                                // units from the left.
                                float xx = left + (width - 200) / 2f;
                                g.DrawImage(QCUPI, xx, y, QImgWidth, QImgHeight);
                                y += QImgHeight + 5;
                            }
                        }
                    }

                    y += Math.Max(0, _billAfter) * 10f;
                    e.HasMorePages = false;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Points in a hundredth of an inch. The world transform scales the fonts as well, so
        /// their sizes are divided by it to print at their point size.
        /// </summary>
        private const float PointsPerUnit = 0.72f;

        /// <summary>
        /// LineLimit draws only whole lines that fit the rectangle, and Word trimming cuts at a
        /// word boundary. A row sized for one line therefore shows only its first line. NoClip,
        /// as in the KOT's format: on Mono's printer graphics text lands 100/72 further down and
        /// right than its rectangle, whose clip then drops every line below the first few.
        /// </summary>
        private static StringFormat CreateFormat(StringAlignment alignment)
        {
            // Near line alignment keeps text at the top of its rectangle. This is why qty, rate
            // and amount sit level with the first line of a tall item row.
            return new StringFormat()
            {
                Alignment = alignment,
                LineAlignment = StringAlignment.Near,
                Trimming = StringTrimming.Word,
                FormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip
            };
        }

        private static string Safe(object value)
        {
            // Null becomes an empty string, and anything else goes through Convert.ToString, so
            // numbers stored in the lists print with their default formatting.
            return value == null ? "" : Convert.ToString(value);
        }

        private static double GetArrayDouble(ArrayList values, int index)
        {
            // A null list, an out-of-range index or a null entry all count as 0, so mismatched
            // list lengths never throw here.
            if (values == null || index < 0 || index >= values.Count || values[index] == null) return 0;
            double d;
            // The entry is converted to text and parsed with the current culture. Text that does
            // not parse gives 0: "12.5" gives 12.5 and "abc" gives 0.
            return double.TryParse(Convert.ToString(values[index]), out d) ? d : 0;
        }

        private static float MeasureWrappedHeight(Graphics g, string text, Font font, float width)
        {
            // Empty text still reserves one line plus 2 units, so a row with a blank item name
            // keeps its height.
            if (string.IsNullOrEmpty(text)) return font.GetHeight(g) + 2f;
            using (StringFormat fmt = CreateFormat(StringAlignment.Near))
            {
                // The 10000-unit height limit lets MeasureString report every wrapped line. The
                // result is never less than one line of the font.
                SizeF s = g.MeasureString(text, font, new SizeF(width, 10000f), fmt);
                return Math.Max(font.GetHeight(g), s.Height);
            }
        }

        private static void DrawCell(Graphics g, string text, Font font, float x, float y, float width, float height, StringFormat format)
        {
            // Width and height are floored at 1, so a zero or negative size still gives a usable
            // rectangle.
            RectangleF r = new RectangleF(x, y, Math.Max(1f, width), Math.Max(1f, height));
            g.DrawString(text ?? "", font, Brushes.Black, r, format);
        }

        private static void DrawWrapped(Graphics g, string text, Font font, float x, float width, ref float y,
                                        StringFormat format, float extraSpace = 2f)
        {
            // Null or empty text draws nothing and leaves y unchanged, which is how optional lines
            // vanish without leaving gaps.
            if (string.IsNullOrEmpty(text)) return;
            float h = MeasureWrappedHeight(g, text, font, width);
            // The rectangle is 2 units taller than measured. With LineLimit drawing only whole
            // lines that fit, this keeps the last measured line from being dropped.
            DrawCell(g, text, font, x, y, width, h + 2f, format);
            // y moves by the measured height plus extraSpace, which is 2 by default.
            y += h + extraSpace;
        }

        private static void DrawRule(Graphics g, Pen pen, float left, float right, ref float y)
        {
            // The line is drawn at the current y, and the next content starts 5 units below it.
            g.DrawLine(pen, left, y, right, y);
            y += 5f;
        }

        private static void DrawAmountRow(Graphics g, string description, double amount, Font font,
                                          float left, float width, ref float y,
                                          StringFormat leftFormat, StringFormat rightFormat, float extraSpace = 2f)
        {
            // The amount column is 30 percent of the width, capped at 80 units, with a 4-unit gap
            // before it. At width 283 the columns are 80 and 199, and at width 200 they are 60 and
            // 136.
            float amtColWidth = Math.Min(80f, width * 0.30f);
            float descColWidth = width - amtColWidth - 4f;
            // The row is one line tall, so a description wider than its column shows only the
            // first line under LineLimit.
            float rowHeight = font.GetHeight(g) + 4f;

            DrawCell(g, description, font, left, y, descColWidth, rowHeight, leftFormat);
            DrawCell(g, amount.ToString("0.00"), font, left + descColWidth + 4f, y, amtColWidth, rowHeight, rightFormat);
            // y moves by the row height plus extraSpace. The Gross Amount row passes 4 for the
            // extra space.
            y += rowHeight + extraSpace;
        }
    }
}
