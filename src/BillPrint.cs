/*
 * Lays out a restaurant bill on a PrintDocument page and builds a raw byte stream for a guest
 * payment receipt, backed by small SQL lookups for names, codes and prices. For the page bill,
 * prnDocument_PrintPage copies the margin bounds into fields. SetInvoiceHead then reloads the
 * heading text and draws each line top to bottom, centring it across InvoiceWidth and moving the
 * shared CurrentY cursor down by the previous line's font height. PrintGuestReceipt gathers
 * company, receipt and guest rows into one text block wrapped in printer control bytes. It either
 * sends those bytes to every printer registered for this machine or shows the text in a preview
 * form. The lookup helpers run parameterised queries on @global.conn and return an empty string,
 * or a fallback, when no row matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.IO;
using System.Data;
using Newtonsoft.Json;


namespace Restaurant
{
    partial class BillPrint
    {
        #region private variables
        /// <summary>
        /// Title drawn at the top of the page; ReadInvoiceHead refills it from the company name
        /// each time SetInvoiceHead runs.
        /// </summary>
        private String InvTitle;
        private String InvSubTitle1;
        /// <summary>
        /// Full path of the optional logo; SetInvoiceHead draws it only when the file exists.
        /// </summary>
        private String InvImage;
        /// <summary>
        /// Vertical drawing cursor in page units. SetInvoiceHead resets it to topMargin and every
        /// drawn line moves it down, so the order of drawing steps is the order the lines appear.
        /// </summary>
        private int CurrentY = 0;
        private int CurrentX = 0;
        /// <summary>
        /// The margin fields are copied from e.MarginBounds in prnDocument_PrintPage, so
        /// SetInvoiceHead depends on that handler having set them first.
        /// </summary>
        private int leftMargin;
        private int rightMargin;
        private int topMargin;
        private int bottomMargin;
        /// <summary>
        /// Width of the margin box used to centre every line: X = leftMargin + (InvoiceWidth - text
        /// width) / 2. A box 300 wide at left 50 with text 200 wide gives X = 100.
        /// </summary>
        private int InvoiceWidth;
        private int InvoiceHeight;
        /// <summary>
        /// Set to true once prnDocument_PrintPage has drawn the bill.
        /// </summary>
        private bool ReadInvoice = false;
        private DateTime dtBillDate;
        private PrintDocument prnDocument;
        /// <summary>
        /// Height of the title font; the subtitle is placed this far below the title's Y.
        /// </summary>
        private int InvTitleHeight = 0;
        /// <summary>
        /// After its first use this holds the font height of the line just drawn. Each following
        /// line adds it to CurrentY before drawing, so a line's gap above it depends on the
        /// previous line's font, not its own.
        /// </summary>
        private int InvSubTitleHeight = 0;
        private PrintDocument billPrintDocument;
        private string _Header;
        private string _Footer;
        private int _billBefore;
        private int _billAfter;
        private string _posName;
        private string _BillNo;
        private DateTime _dt;
        private string _time;
        private string _uid;
        private ArrayList _itemcode = new ArrayList();
        private ArrayList _itemname = new ArrayList();
        private ArrayList _itemRate = new ArrayList();
        private ArrayList _itemqty = new ArrayList();
        private bool _ShowFlag;
        private ArrayList _strtaxdesc = new ArrayList();
        private ArrayList _dbltaxable = new ArrayList();
        private ArrayList _dbltax = new ArrayList();
        private double _billamt;
        private string _postype;
        private string _tbl;
        private string _stw;
        private double _tender;
        private ArrayList _strdiscount = new ArrayList();
        private ArrayList _dbldiscount = new ArrayList();
        private string _GuestName;
        private string _GuestAddress1;
        private string _GuestAddress2;
        private string _guestPhone;
        private string _gstin;
        private string _state;
        private string _statename;
        private string _billstatus;
        private string _billremark;
        private string _billreason;
        private string _cardbalance;
        private string _cardno;
        private string _session;
        private ArrayList _variants = new ArrayList();
        private string _compguest;
        private double _depositrefundable;
        private string _pax;
        private ArrayList _paymode = new ArrayList();
        private ArrayList _payamt = new ArrayList();
        private string _RoomNo;
        private string _companyname;
        private double _totalbillamount;
        #endregion private variables

        #region Generate Invoice

        // Read Company Information and Invoice Headings
        private void ReadInvoiceHead()
        {
            // The company name becomes the title; SetInvoiceHead skips drawing it when it is
            // empty.
            InvTitle = @global.objmain.getCompName();
            // The subtitle comes from Header and is skipped when empty.
            InvSubTitle1 = Header;
            // The logo path is built under the application's startup folder.
            InvImage = Application.StartupPath + "/Images/InvPic.jpg";
        }

        //Prints Invoice Title, Subtitles & logo in the center of the paper
        private void SetInvoiceHead(Graphics g)
        {
            // Running money total of qty × rate over all item lines, printed on the Sub Total
            // line.
            Double sum = 0;
            // Heading text is reloaded before each layout, so a change to Header or the company
            // name between prints is picked up.
            this.ReadInvoiceHead();
            CurrentY = topMargin;
            CurrentX = leftMargin;
            int ImageHeight = 0;
            // Without the logo file ImageHeight stays 0 and the title starts at topMargin.
            if (File.Exists(InvImage))
            {
                System.Drawing.Image myImage = new Bitmap(InvImage);

                // Centres the image horizontally within the margin box.
                int X = CurrentX + ((InvoiceWidth - myImage.Width) / 2);
                //height of Image
                ImageHeight = myImage.Height;

                g.DrawImage(myImage, X, CurrentY);
            }
            // Font heights are taken from this Graphics so they are in the same units as the page
            // coordinates.
            InvTitleHeight = (int)InvTitleFont.GetHeight(g);

            InvSubTitleHeight = (int)InvSubTitleFont.GetHeight(g);
            int StringWidth1 = (int)g.MeasureString(InvTitle, InvTitleFont).Width;

            int StringWidth2 = (int)g.MeasureString(InvSubTitle1, InvSubTitleFont).Width;

            // To Align Invoice Title In the Center
            int TitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            int SubTitleX = CurrentX + ((InvoiceWidth - StringWidth2) / 2);
            // The image height is added only when a title follows it.
            if (InvTitle != "")
            {
                CurrentY = CurrentY + ImageHeight;
                g.DrawString(InvTitle, InvTitleFont, BlueBrush, TitleX, CurrentY);
            }
            // The subtitle sits one title-font height below the title's Y; this step is skipped as
            // well when the subtitle is empty.
            if (InvSubTitle1 != "")
            {
                CurrentY = CurrentY + InvTitleHeight;
                g.DrawString(InvSubTitle1, InvSubTitleFont, BlueBrush, SubTitleX, CurrentY);
            }
            string stite = "";

            // Bill number and cashier are padded to fixed widths of 12 and 10, so the two labels
            // keep their positions from bill to bill.
            stite = "Bill No :    " + StrBillNo.PadRight(12) + "Cashier :    " + UserId.PadRight(10);

            // From here each line repeats the same steps: move down by the last line's height,
            // measure, centre, record this font's height, draw.
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvSubTitleFont.GetHeight(g);

            g.DrawString(stite, InvSubTitleFont, BlackBrush, SubTitleX, CurrentY);

            // The date prints as dd/MM/yyyy from dtBillDate, and the time value is padded to 10
            // characters.
            stite = "Date    :    " + dtBillDate.ToString("dd/MM/yyyy") + "  Time    :    " + time.PadRight(10);
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvSubTitleFont.GetHeight(g);
            g.DrawString(stite, InvSubTitleFont, BlackBrush, SubTitleX, CurrentY);

            // Only a postype of "0" gets the table and steward line; any other value omits it, and
            // the dashes follow the date line directly.
            if (postype == "0")
            {
                stite = "Table   : " + tbl.PadRight(12) + "Steward : " + stw.PadRight(9);
                CurrentY = CurrentY + InvSubTitleHeight;
                StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
                SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
                InvSubTitleHeight = (int)InvSubTitleFont.GetHeight(g);
                g.DrawString(stite, InvSubTitleFont, BlackBrush, SubTitleX, CurrentY);
            }

            stite = "-------------------------------------------------------------";
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
            g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);

            // Column header for the item layout below: a name of 23 characters, qty in 3, rate in
            // 6 and amount in 8, with a single space before rate and before amount.
            stite = "Item Name                  Qty   Rate   Amount";
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
            g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);

            stite = "-------------------------------------------------------------";
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
            g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);

            // Total quantity across all items, shown on the Sub Total line.
            double qty = 0;
            // itemname, itemqty and itemrate are read by the same index, so the qty and rate lists
            // need at least as many entries as the name list. An empty name list prints no item
            // lines.
            for (int n = 0; n <= itemname.Count - 1; n++)
            {
                // Names over 23 characters are split. The first 23 share the line with the numbers
                // and the rest goes on the next line. For "Paneer Butter Masala Special", qty 2,
                // rate 150, the first line is "Paneer Butter Masala Sp  2 150.00   300.00" and the
                // second is "ecial".
                if (itemname[n].ToString().Length > 23)
                {
                    stite = itemname[n].ToString().Substring(0,23)+itemqty[n].ToString().PadLeft(3)+" " + (Convert.ToDouble(itemrate[n]).ToString("0.00")).PadLeft(6) + " " + ((Convert.ToDouble(itemrate[n]) * Convert.ToDouble(itemqty[n])).ToString("0.00")).PadLeft(8);
                    
                    CurrentY = CurrentY + InvSubTitleHeight;
                    StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
                    SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
                    InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
                    g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);

                    // The remainder of the name, from character 23 on, is centred on its own line
                    // with no numbers.
                    stite = itemname[n].ToString().Substring(23);
                    CurrentY = CurrentY + InvSubTitleHeight;
                    StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
                    SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
                    InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
                    g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);
                }
                else
                {
                    // Names of 23 characters or fewer are padded to 23 so the numeric columns
                    // start at the same character. Rate and amount use two decimals.
                    stite =  itemname[n].ToString().PadRight(23)+"" + itemqty[n].ToString().PadLeft(3)+" " + (Convert.ToDouble(itemrate[n]).ToString("0.00")).PadLeft(6) + " " + ((Convert.ToDouble(itemrate[n]) * Convert.ToDouble(itemqty[n])).ToString("0.00")).PadLeft(8);
                    CurrentY = CurrentY + InvSubTitleHeight;
                    StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
                    SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
                    InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
                    g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);
                }
                // The totals use the raw qty and rate values, not the formatted text, so display
                // rounding does not enter the sum.
                qty = qty + Convert.ToDouble(itemqty[n]);
                sum = sum + (Convert.ToDouble(itemqty[n])) * Convert.ToDouble(itemrate[n]);
            }

            stite = "-------------------------------------------------------------";
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
            g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);

            // The quantity total prints with default double formatting (3, or 2.5), while the
            // money sum uses two decimals padded to 10.
            stite = "Sub Total                           " + qty.ToString() + "         "+ sum.ToString("0.00").PadLeft(10);
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
            g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);

            // A discount row prints only when its amount is non-zero; dbldiscount is read with the
            // same index as strdiscount.
            for (int n = 0; n <= strdiscount.Count - 1; n++)
            {
                if (Convert.ToDouble(dbldiscount[n]) != 0)
                {
                    stite = strdiscount[n].ToString().PadRight(32) + Convert.ToDouble(dbldiscount[n]).ToString("0.00").PadLeft(10);
                    CurrentY = CurrentY + InvSubTitleHeight;
                    StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
                    SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
                    InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
                    g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);
                }
            }

            // Each tax row shows the description in 20, the taxable amount in 10 and the tax in
            // 12. Rows whose tax is zero are left out even when they have a taxable amount.
            for (int n = 0; n <= strtaxdesc.Count - 1; n++)
            {
                if (Convert.ToDouble(dbltax[n]) != 0)
                {
                    stite = strtaxdesc[n].ToString().PadRight(20) + Convert.ToDouble(dbltaxable[n]).ToString("0.00").PadLeft(10) + Convert.ToDouble(dbltax[n]).ToString("0.00").PadLeft(12);
                    CurrentY = CurrentY + InvSubTitleHeight;
                    StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
                    SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
                    InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
                    g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);
                }
            }
            stite = "-------------------------------------------------------------";
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
            g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);

            // Gross Amount comes from billamt, not from the computed sum, and is drawn in the
            // title font; the next line's gap therefore uses the title font height.
            stite = " " + "Gross Amount".PadRight(18) + billamt.ToString("0.00").PadLeft(9);
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvTitleFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvTitleFont.GetHeight(g);
            g.DrawString(stite, InvTitleFont, BlackBrush, SubTitleX, CurrentY);

            stite = "-------------------------------------------------------------";
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
            g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);

            // print tender amount
            if (tender != 0)
            {
                // The tender and change lines appear only for a non-zero tender.
                stite = "CASH                           " + (tender).ToString("0.00").PadLeft(10);
                CurrentY = CurrentY + InvSubTitleHeight;
                StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
                SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
                InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
                g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);

                // Change is tender minus billamt: a tender of 500 on a billamt of 472.50 prints
                // 27.50, and a tender below the bill gives a negative figure.
                stite = "Return                          " + (tender - billamt).ToString("0.00").PadLeft(10);
                CurrentY = CurrentY + InvSubTitleHeight;
                StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
                SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
                InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
                g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);
   
                // Adds an extra 8-unit gap before the closing separator.
                CurrentY = CurrentY + 8;
                stite = "-------------------------------------------------------------";
                CurrentY = CurrentY + InvSubTitleHeight;
                StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
                SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
                InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
                g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);
            }

            // The footer text closes the bill, centred like the other lines.
            stite = Footer;
            CurrentY = CurrentY + InvSubTitleHeight;
            StringWidth1 = (int)g.MeasureString(stite, InvoiceFont).Width;
            SubTitleX = CurrentX + ((InvoiceWidth - StringWidth1) / 2);
            InvSubTitleHeight = (int)InvoiceFont.GetHeight(g);
            g.DrawString(stite, InvoiceFont, BlackBrush, SubTitleX, CurrentY);
        }

        // Print the Table Name, Order Number & Date of Order
        private void SetOrderData(Graphics g)
        {
            
        }

        //Print Item Name, Qty , Rate & Amount
        private void SetInvoiceData(Graphics g, PrintPageEventArgs e)
        {
            SetInvoiceTotal(e.Graphics);
        }

        private void SetInvoiceTotal(Graphics g)
        {
        }

        #endregion Generate Invoice
        #region Misc Functions
        /// <summary>
        /// Turns an image file into a one-bit dot map: a pixel whose weighted luminance is below
        /// 127 becomes a set dot. Grey 50,50,50 gives 15 + 29.5 + 5.5 = 50, so its dot is set;
        /// 200,200,200 gives 200, so its dot is clear. Dots are stored row by row, so pixel (x, y)
        /// sits at index y × Width + x.
        /// </summary>
        private static BitmapData GetBitmapData(string bmpFileName)
        {
             
           using (var bitmap = (Bitmap)System.Drawing.Image.FromFile(bmpFileName))
            {
                var threshold = 127;
                var index = 0;

                var dimensions = bitmap.Width * bitmap.Height;
                var dots = new System.Collections.BitArray(dimensions);
                 
                for (var y = 0; y < bitmap.Height; y++)
                {
                    for (var x = 0; x < bitmap.Width; x++)
                    {
                        var color = bitmap.GetPixel(x, y);
                        var luminance = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);
                        dots[index] = (luminance < threshold);
                        index++;
                    }
                }

                // The bitmap is disposed when the using block ends. The returned object carries
                // the dot bits together with the width and height needed to read them back.
                return new BitmapData()
                {
                    Dots = dots,
                    Height = bitmap.Height,
                    Width = bitmap.Width
                };
            }
         
        }
        #endregion Misc Functions

        #region Printing Funtions

        //Print Canvas Size as per Standared
        private void prnDocument_PrintPage(Object sender, PrintPageEventArgs e)
        {
            // Margins are copied first because SetInvoiceHead reads them to place every line.
            leftMargin = e.MarginBounds.Left;
            rightMargin = e.MarginBounds.Right;
            topMargin = e.MarginBounds.Top;
            bottomMargin = e.MarginBounds.Bottom;

            InvoiceWidth = e.MarginBounds.Width;
            InvoiceHeight = e.MarginBounds.Height;

            // HasMorePages keeps its default of false, so the whole bill is laid out on one page.
            this.SetInvoiceHead(e.Graphics);

            ReadInvoice = true;   
        }
        #endregion Printing Functions
        #region Other Functions

        private DataSet GetParamDataset(string sql, string tableName, params SqlParameter[] parameters)
        {
            DataSet ds = new DataSet();
            using (SqlDataAdapter ad = new SqlDataAdapter(sql, @global.conn))
            {
                ad.SelectCommand.Parameters.AddRange(parameters);
                ad.Fill(ds, tableName);
            }
            return ds;
        }

        private string findtaxdesc(string taxcode)
        {
            string desc = "";
            SqlCommand comCustomer = new SqlCommand();
            comCustomer.CommandText = "select taxname from POS_taxcode where taxcode=@taxcode";
            comCustomer.Parameters.AddWithValue("@taxcode", taxcode ?? "");
            comCustomer.Connection = @global.conn;
            SqlDataReader drCustomer = comCustomer.ExecuteReader();
            if (drCustomer.Read())
            {
                desc = drCustomer[0].ToString();
            }
            // The reader is disposed before returning, so the shared connection is free to run the
            // next command.
            drCustomer.Dispose();
            comCustomer.Dispose();
            return desc;
        }

        /// <summary>
        /// Returns the employee's Name for a userid; when no row matches, the code passed in is
        /// returned unchanged.
        /// </summary>
        private string findstewardname(string stwcode)
        {
            string desc = stwcode;
            SqlCommand comCustomer = new SqlCommand();
            comCustomer.CommandText = "select * from POS_EMP_MST where userid=@userid";
            comCustomer.Parameters.AddWithValue("@userid", stwcode ?? "");
            comCustomer.Connection = @global.conn;
            SqlDataReader drCustomer = comCustomer.ExecuteReader();
            if (drCustomer.Read())
            {
                desc = drCustomer["Name"].ToString();
            }
            drCustomer.Dispose();
            comCustomer.Dispose();
            return desc;
        }

        /// <summary>
        /// Returns the hsn_Code column of the item whose id matches, or "" when none does.
        /// </summary>
        private string findhsncode(string itemcode)
        {
            string hsn_code = "";
            SqlCommand comCustomer = new SqlCommand();
            comCustomer.CommandText = "select * from POS_Item_Mst where id=@id";
            comCustomer.Parameters.AddWithValue("@id", itemcode ?? "");
            comCustomer.Connection = @global.conn;
            SqlDataReader drCustomer = comCustomer.ExecuteReader();
            if (drCustomer.Read())
            {
                hsn_code = drCustomer["hsn_Code"].ToString();
            }
            drCustomer.Dispose();
            comCustomer.Dispose();
            return hsn_code;
        }

        /// <summary>
        /// An empty batchNo reads the MRP from the item master by item_code. Any other value, null
        /// included, reads it from the batch master for that batch and item. The last non-empty row
        /// wins, formatted to two decimals (45.5 becomes "45.50"). With no rows, or only null
        /// prices, the result is "".
        /// </summary>
        private string findmrp(string batchNo, string itemcode)
        {
            string mrp = "";
            if (batchNo == "")
            {
                SqlDataAdapter ad = new SqlDataAdapter("select mrp from POS_item_mst where item_code=@itemcode", @global.conn);
                ad.SelectCommand.Parameters.AddWithValue("@itemcode", itemcode ?? "");
                DataSet ds = new DataSet();
                ad.Fill(ds);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr[0].ToString() != "")
                        mrp = Convert.ToDouble(dr[0]).ToString("0.00");
                }
            }
            else
            {
                SqlDataAdapter ad = new SqlDataAdapter("select mrp from POS_Batch_Master where Batch_No=@batchno and item_code=@itemcode", @global.conn);
                ad.SelectCommand.Parameters.AddWithValue("@batchno", batchNo ?? "");
                ad.SelectCommand.Parameters.AddWithValue("@itemcode", itemcode ?? "");
                DataSet ds = new DataSet();
                ad.Fill(ds);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr[0].ToString() != "")
                        mrp = Convert.ToDouble(dr[0]).ToString("0.00");
                }
            }
            return mrp;
        }

        /// <summary>
        /// Starts from the item master's Item_Desc. For an item with Item_Open set, a matching
        /// POS_Item_Deviation row for this POS, order and line number replaces it with that order
        /// line's description. With no deviation row the master text stays; with no item row the
        /// result is "".
        /// </summary>
        private string finditemName(int itemid, string posid, string orderno, string sno)
        {
            string itemDesc = "";
            DataSet ds = GetParamDataset("select * from POS_ITEM_MST where ID=@id", "tbl",
                new SqlParameter("@id", itemid.ToString()));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                itemDesc = dr["Item_Desc"].ToString();
                if (Convert.ToBoolean(dr["Item_Open"]))
                {
                    DataSet ds1 = GetParamDataset("select Item_Desc from POS_Item_Deviation where Posid=@posid and order_no=@orderno and itemid=@itemid and S_No=@sno", "tblo",
                        new SqlParameter("@posid", posid ?? ""),
                        new SqlParameter("@orderno", orderno ?? ""),
                        new SqlParameter("@itemid", itemid.ToString()),
                        new SqlParameter("@sno", sno ?? ""));
                    foreach (DataRow dr1 in ds1.Tables[0].Rows)
                    {
                        itemDesc = dr1["Item_Desc"].ToString();
                    }
                }
            }
            return itemDesc;
        }

        /// <summary>
        /// Maps a settlement ID to its SETT_DESC, or "" if no row matches; the receipt uses it for
        /// its Payment Mode line.
        /// </summary>
        private string findPaymentMode(string settid)
        {
            string paymode = "";

            SqlCommand comCustomer = new SqlCommand();
            comCustomer.CommandText = "select * from POS_SETTLEMENT_MST where ID=@id";
            comCustomer.Parameters.AddWithValue("@id", settid ?? "");
            comCustomer.Connection = @global.conn;
            SqlDataReader drCustomer = comCustomer.ExecuteReader();
            if (drCustomer.Read())
            {
                paymode = drCustomer["SETT_DESC"].ToString();
            }
            drCustomer.Dispose();
            comCustomer.Dispose();
            return paymode;

        }



        #endregion Other Functions
        #region New Print Routines

        /// <summary>
        /// Builds a receipt for reference recno on date dt. With ShowFlag false the bytes go to the
        /// printers registered for this machine; with ShowFlag true the text is previewed in
        /// frmShowBill. Returns true on completion. On any exception, including database errors, it
        /// shows the message and returns false.
        /// </summary>
        public bool PrintGuestReceipt(DateTime dt, string recno,bool ShowFlag)
        {
            try
            {
                string receiptText = "";
                Double linenofeed = 0;
                // Sets the trailing feed: the loop below runs n = 0 to 7 inclusive, adding eight
                // newlines.
                billAfter = 7;
                #region text setting

                // buff collects the bytes sent to the printer. receiptText is built up first and
                // written in a single call near the end.
                System.IO.MemoryStream buff = new System.IO.MemoryStream();
                using (System.IO.BinaryWriter txt = new System.IO.BinaryWriter(buff))
                {
                    // The leading control bytes and the alignment sequence are added only when
                    // printing.
                    if (!ShowFlag)
                    txt.Write((char)0x1B);
                    if (!ShowFlag)
                    txt.Write((char)0x40);
                    if (!ShowFlag)
                        receiptText += Convert.ToChar(0x1B).ToString() + Convert.ToChar(0x61) + Convert.ToChar(0x01) + "\n";
                    // This style prefix is added in both modes, so the preview text also begins
                    // with it.
                    receiptText +=  Convert.ToChar(0x1B)+ "!" + Convert.ToChar(0x08) + "***************************************\n";
                    receiptText += "Receipt\n";
                    receiptText += "***************************************\n";


                    // Each POS_Comp row adds its name and first address line to the heading.
                    DataSet ds = @global.GetDataset("select * from POS_Comp", "tbl");
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        receiptText = receiptText + dr["Comp_Name"].ToString() + "\n";
                        receiptText = receiptText + dr["Add1"].ToString() + "\n";
                    }
                    // The date is passed as yyyy/MM/dd text. Each matching transaction row adds a
                    // full block, so one reference on one date can produce more than one block.
                    DataSet dsT = GetParamDataset("Select * from POS_Buyer_Vendor_Trn where REF_No=@recno and DT=@dt", "tbl",
                        new SqlParameter("@recno", recno ?? ""),
                        new SqlParameter("@dt", dt.ToString("yyyy/MM/dd")));
                    foreach (DataRow dr in dsT.Tables[0].Rows)
                    {
                        receiptText = receiptText + "Receipt No   : " + recno.PadRight(25) + "\n";
                        // The row's Time column is shown in 24-hour HH:mm form.
                        receiptText = receiptText + "Receipt Date : " + dt.ToString("dd/MM/yyyy").PadRight(12) + " Time: "+Convert.ToDateTime(dr["Time"]).ToString("HH:mm")+"\n";
                        DataSet dst = GetParamDataset("select GuestName from POS_Guest where ID=@guestid", "tbl",
                            new SqlParameter("@guestid", dr["GuestID"].ToString()));
                        foreach (DataRow drt in dst.Tables[0].Rows)
                        {
                            receiptText = receiptText + "Guest Name: " + drt["GuestName"].ToString().PadRight(28) + "\n";
                        }
                        receiptText = receiptText + "Receipt Amount: " + Convert.ToDouble(dr["RecAmount"]).ToString("0.00").PadRight(24) + "\n";
                        receiptText = receiptText + "Payment Mode: " + findPaymentMode(dr["SETTID"].ToString()).PadRight(26) + "\n";
                        // Dues cover all of the guest's transactions, not only this receipt:
                        // PayAmount totalling 1000 and RecAmount totalling 600 print 400.00. SUM
                        // over no rows is NULL, which converts to an empty string and skips the
                        // line.
                        DataSet dst1 = GetParamDataset("Select Sum(PayAmount-RecAmount) as Dues from POS_Buyer_Vendor_Trn where GuestID=@guestid ", "tbl",
                            new SqlParameter("@guestid", dr["GuestID"].ToString()));
                        foreach (DataRow dr1 in dst1.Tables[0].Rows)
                        {
                            if (dr1[0].ToString() != "")
                            {
                                receiptText = receiptText + "Due Amount: " + Convert.ToDouble(dr1[0]).ToString("0.00").PadRight(28) + "\n";
                            }
                        }
                        receiptText = receiptText + "User ID : " + dr["UID"].ToString().PadRight(30) + "\n";
                        receiptText = receiptText + "Remark  : " + dr["Payment_Remark"].ToString().PadRight(30) + "\n";
                        receiptText +=  "***************************************\n";
                    }

                    for (int n = 0; n <= billAfter; n++)
                    {
                        receiptText +=  "\n";
                    }
                    // A closing control sequence is appended only when printing.
                    if (!ShowFlag)   receiptText += Convert.ToChar(0x1B) + "i";
                    // The buffer holds the text, then the four cut bytes below.
                    txt.Write(receiptText.ToCharArray());
                    txt.Write((byte)29); txt.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    txt.Write((byte)(0x42));
                    txt.Write((byte)(0x03));
                    // Disposing the writer closes buff, but MemoryStream.ToArray still returns its
                    // contents afterwards, and the printing branch relies on that.
                    txt.Flush();
                }


                #endregion test setting
                // Every printer row with Flag 'B' for this machine's name receives the same full
                // byte array. If none match, nothing is printed and the method still returns true.
                if (!ShowFlag)
                {
                    SqlCommand com = new SqlCommand();
                    com.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@machinename";
                    com.Parameters.AddWithValue("@machinename", @global.objmain.Get_MachineName() ?? "");
                    com.Connection = @global.conn;
                    using (SqlDataReader dr = com.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Print(dr["Printer"].ToString(), buff.ToArray());
                        }
                    }
                    com.Dispose();
                }
                else
                {
                    // The preview path passes the text to the main object's return value before
                    // opening frmShowBill modally; the byte buffer is not used in this branch.
                    @global.objmain.Set_ReturnValue(receiptText);
                    frmShowBill objfrm = new frmShowBill(); 
                    objfrm.ShowDialog();
                }        
                return true;
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message.ToString(), "Print Error");
                return false;
            }
        }  

        private string findunit(string itemcode)
        {
            string unit = "";

            DataSet ds = GetParamDataset("Select Item_UOM from POS_ITEM_MST where ID=@id", "tbl",
                new SqlParameter("@id", itemcode ?? ""));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (dr[0].ToString() != "")
                {
                    unit = @global.finduomdesc(dr[0].ToString());
                }
            }
            return unit;
        }

        #endregion New Print Routines
    }
}
