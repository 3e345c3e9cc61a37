// Placeholders until the owning areas land. The lead deletes each one when the real class merges.
using System;
using System.Windows.Forms;

namespace Restaurant
{
    // bill printing (issue 4)
    partial class BillPrint
    {
        public static void Print(string printerName, byte[] document) { throw new NotImplementedException(); }
        public bool PrintStockReceipt(DateTime dt, string trntype, string Vendor, bool ShowFlag) { throw new NotImplementedException(); }
        public bool PrintGuestReceipt(DateTime dt, string recno, bool ShowFlag) { throw new NotImplementedException(); }
        public bool PrintBill(DateTime dt, string poscode, string BillNo, bool ShowFlag, double totalbillamount) { throw new NotImplementedException(); }
    }

    public partial class frmBillReprintW : Form { public string PrintFlag; }
}
