// Placeholders until the owning areas land: the lead deletes each one when its real class merges.
using System;

namespace Restaurant
{
    // KOT printing (issue 5)
    partial class OrderPrint
    {
        public bool PrintOrder(DateTime dt, string poscode, string OrderNo, bool ShowFlag, string OrderFlag) { throw new NotImplementedException(); }
    }
}
