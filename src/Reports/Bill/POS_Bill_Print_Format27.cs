using CrystalDecisions.CrystalReports.Engine;

namespace Restaurant.Reports
{
    /// <summary>
    /// The typed report compiled from POS_Bill_Print_Format27.rpt (the layout is missing; the report engine
    /// stand-in lists its formula values and data).
    /// </summary>
    public class POS_Bill_Print_Format27 : ReportDocument
    {
    }
}
