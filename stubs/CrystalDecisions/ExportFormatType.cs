// Stand-in for the Crystal Reports engine (CrystalDecisions.Shared), with no layout: the .rpt
// layouts are missing, so reports are output as plain text lines (see ReportDocument.cs).
namespace CrystalDecisions.Shared
{
    /// <summary>
    /// The export format the program uses: PortableDocFormat (here a real PDF of the report's
    /// text lines).
    /// </summary>
    public enum ExportFormatType
    {
        PortableDocFormat = 5,
    }
}
