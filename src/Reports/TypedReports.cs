using CrystalDecisions.CrystalReports.Engine;

namespace Restaurant.Reports
{
    // The typed reports the screens create (their .rpt layouts are not in the project): each is the
    // report engine's ReportDocument under the report's name.
    public class RERP_INV_LEDGER : ReportDocument { }
    public class POS_Hourly_Sale_Item : ReportDocument { }
    public class POS_Hourly_Sale_Bill : ReportDocument { }
    public class POS_Hourly_Sale_Bill_Old : ReportDocument { }
    public class POS_Hourly_Sale_Consol : ReportDocument { }
    public class POS_Hourly_Sale_Consol_old : ReportDocument { }
    public class POS_Time_Slot_Wise_Category : ReportDocument { }
}
