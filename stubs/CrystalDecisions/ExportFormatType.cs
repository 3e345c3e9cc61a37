// Stand-in for the Crystal Reports engine (CrystalDecisions.Shared), with no layout: the .rpt
// layouts are missing, so reports are output as plain text lines (see ReportDocument.cs).
namespace CrystalDecisions.Shared
{
    /// <summary>
    /// Export formats. The stand-in writes PortableDocFormat (a real PDF of the report's text
    /// lines) and Text (the same lines as UTF-8 text); the others throw NotSupportedException.
    /// </summary>
    public enum ExportFormatType
    {
        NoFormat = 0,
        CrystalReport = 1,
        RichText = 2,
        WordForWindows = 3,
        Excel = 4,
        PortableDocFormat = 5,
        HTML32 = 6,
        HTML40 = 7,
        ExcelRecord = 8,
        Text = 9,
        CharacterSeparatedValues = 10,
        TabSeperatedText = 11,
        EditableRTF = 12,
        Xml = 13,
        RPTR = 14,
        ExcelWorkbook = 15,
    }
}
