using CrystalDecisions.CrystalReports.Engine;

namespace Restaurant.Reports
{
    /// <summary>
    /// The typed report compiled from RERP_Bill_Print_Format5.rpt (the layout is missing; the report engine
    /// stand-in lists its formula values and data).
    /// </summary>
    public class RERP_Bill_Print_Format5 : ReportDocument
    {
    }
}
