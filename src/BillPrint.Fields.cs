/*
 * Holds the per-instance state of the bill printer: ArrayList fields that start empty, bill-level
 * strings and numbers that start blank or zero, and fonts and brushes built once per instance. It
 * also nests three helper types: a holder for a single id string, a BitArray paired with a width
 * and height, and a static wrapper that sets the Windows default printer and then asks the
 * framework for the installed printer list.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Net.Http.Headers;
using System.Collections;
using System.Drawing.Imaging;
using System.Net.Http;
namespace Restaurant
{
    partial class BillPrint
    {
        #region Variable
        /// <summary>
        /// Every list is untyped and created empty with the instance, so any code reading them must
        /// cast each element back to its type.
        /// </summary>
        ArrayList MRP = new ArrayList();
        ArrayList variants = new ArrayList();
        ArrayList itemcode = new ArrayList();
        ArrayList itemRemark = new ArrayList();
        ArrayList itemname = new ArrayList();
        ArrayList itemqty = new ArrayList();
        ArrayList itemrate = new ArrayList();
        ArrayList itemcombo = new ArrayList();
        ArrayList itemhsn = new ArrayList();
        ArrayList itemdiscount = new ArrayList();
        ArrayList itemtaxes = new ArrayList();
        ArrayList orderrate = new ArrayList();
        ArrayList catDiscountName = new ArrayList();
        ArrayList catDiscountAmt = new ArrayList();
        ArrayList catName = new ArrayList();
        ArrayList catAmt = new ArrayList();
        ArrayList UOM = new ArrayList();
        ArrayList dblTaxRate = new ArrayList();
        ArrayList dblSGST = new ArrayList();
        ArrayList dblCGST = new ArrayList();
        ArrayList dblIGST = new ArrayList();
        ArrayList Batch = new ArrayList();

        String StrBillNo = "";
        String UserId = "";
        double billamt = 0;
        ArrayList strdiscount = new ArrayList();
        ArrayList dbldiscount = new ArrayList();
        ArrayList strtaxdesc = new ArrayList();
        ArrayList dbltaxable = new ArrayList();
        ArrayList dbltax = new ArrayList();
        ArrayList arpaymode = new ArrayList();
        ArrayList arpayamt = new ArrayList();
        int billformat = 0;
        int billBefore = 0;
        int billAfter = 0;
        double tender = 0;
        string Header = "";
        string PosName = "";
        string UserID = "";
        string pax = "";
        string time = "";
        string timeampm = "";
        string Footer = "";
        string postype = "";
        string tbl = "";
        string stw = "";
        /// <summary>
        /// Fonts and brushes wrap GDI+ handles and are created once per BillPrint instance, not
        /// once per drawing call.
        /// </summary>
        Font InvTitleFont = new Font("Arial", 15, FontStyle.Bold);
        Font InvSubTitleFont = new Font("Arial", 10, FontStyle.Bold);
        Font InvoiceFont = new Font("Arial", 10, FontStyle.Regular);
        SolidBrush BlueBrush = new SolidBrush(Color.Blue);
        SolidBrush RedBrush = new SolidBrush(Color.Red);
        SolidBrush BlackBrush = new SolidBrush(Color.Black);
        int printItemIndex = 0;
#endregion Variable


        #region WhatsApp Media api
    /// <summary>
    /// A plain holder with one settable id string and a public parameterless constructor.
    /// </summary>
    public class whatsappmedia
    {
        public string id { get; set; }
    }

        #endregion WhatsApp Media api

        #region class BitmapData

    /// <summary>
    /// Width and Height are set independently of Dots; nothing here checks that the array length
    /// matches them.
    /// </summary>
    private class BitmapData
    {
        public System.Collections.BitArray Dots { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }
    }
    #endregion class BitmapData

        #region Static Calss for Default Printer
        public static class myPrinters
        {
            /// <summary>
            /// SetDefaultPrinter Function
            /// </summary>
            /// <param name="Name">Printer Name</param>
            /// <returns>Bool Value</returns>
            [DllImport("winspool.drv", EntryPoint = "SetDefaultPrinter", CharSet = CharSet.Auto, SetLastError = true)]
            private static extern bool SetDefault(string Name);
            /// <summary>
            /// Reports the Win32 result of making Name the default printer; because SetLastError is
            /// set, Marshal.GetLastWin32Error gives the failure code when it returns false.
            /// </summary>
            public static bool SetDefaultPrinter(string Name)
            {
                bool ok = SetDefault(Name);
                // Mono reads the default printer once and again only when the printers are listed.
                PrinterSettings.InstalledPrinters.GetEnumerator();
                // The printer list refresh above runs whether or not the native call succeeded.
                return ok;
            }
        }
        #endregion Static Calss for Default Printer
    }
}
