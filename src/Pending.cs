// Placeholders until the owning areas land: OrderPrint (KOT printing, issue 5) and BillPrint
// (bill printing, issue 4). Each holds only the members the manager screens of issue 9 call;
// the lead deletes each one when the real class merges.
using System;

namespace Restaurant
{
    partial class OrderPrint
    {
        public bool PrintOrder(DateTime dt, string poscode, string OrderNo, bool ShowFlag, string OrderFlag) { throw new NotImplementedException(); }
        public bool PrintTableTransfer(DateTime dt, string poscode, string OrderNo, string fromtbl, string totbl) { throw new NotImplementedException(); }
    }

    partial class BillPrint
    {
        public bool PrintBill(DateTime dt, string poscode, string BillNo, bool ShowFlag, double totalbillamount) { throw new NotImplementedException(); }
    }
}
