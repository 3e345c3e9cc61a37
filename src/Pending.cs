// Placeholders until the owning areas land: the bill printing (issue 4) that the manager screens
// of issue 8 call. The lead deletes each one when the real class merges.
using System;

namespace Restaurant
{
    // bill printing (issue 4)
    partial class BillPrint
    {
        public static void Print(string printerName, byte[] document) { throw new NotImplementedException(); }
        public bool PrintStockReceipt(DateTime dt, string trntype, string Vendor, bool ShowFlag) { throw new NotImplementedException(); }
        public bool PrintGuestReceipt(DateTime dt, string recno, bool ShowFlag) { throw new NotImplementedException(); }
    }
}
