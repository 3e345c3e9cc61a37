using System;

// Placeholders until the owning areas land: OrderPrint (KOT printing, issue 5) and BillPrint
// (bill printing, issue 4). Only the members the billing screen calls; the lead deletes each
// when the real class merges.
namespace Restaurant
{
    partial class OrderPrint
    {
        public bool PrintOrder(DateTime dt, string poscode, string OrderNo, bool ShowFlag, string OrderFlag) { throw new NotImplementedException(); }
        public bool PrintOrderBillModify(DateTime dt, string poscode, string BillNo, bool ShowFlag, string OrderFlag) { throw new NotImplementedException(); }
    }

    partial class BillPrint
    {
        public bool PrintBill(DateTime dt, string poscode, string BillNo, bool ShowFlag, double totalbillamount) { throw new NotImplementedException(); }
    }
}
