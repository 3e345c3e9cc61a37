// Stand-in for the Crystal Reports engine, with no layout: how the report's text lines
// (ReportDocument.ToTextLines) are formatted, written as a PDF (PDFsharp) and printed
// (System.Drawing.Printing).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace CrystalDecisions.CrystalReports.Engine
{
    internal static class ReportOutput
    {
        // Columns are padded to their widest value, up to this many characters.
        private const int MaxPaddedWidth = 40;

        /// <summary>On Unix a '\' in a path is taken as a folder separator, as on Windows.</summary>
        internal static string LocalPath(string path)
        {
            if (Path.DirectorySeparatorChar == '/') return path.Replace('\\', '/');
            return path;
        }

        /// <summary>
        /// The value of a formula: a plain string literal ('…' or "…", doubled quotes inside)
        /// gives its text; anything else is shown as written.
        /// </summary>
        internal static string FormulaValue(string text)
        {
            // Unlike the Crystal engine, which evaluates formula text, this only unwraps a plain
            // string literal; fields, operators and function calls stay as their source text.
            if (text == null) return "";
            string t = text.Trim();
            if (t.Length >= 2 && (t[0] == '\'' || t[0] == '"') && t[t.Length - 1] == t[0])
            {
                char q = t[0];
                string inner = t.Substring(1, t.Length - 2);
                string doubled = new string(q, 2);
                // A literal only if every quote inside is doubled.
                if (inner.Replace(doubled, "").IndexOf(q) < 0)
                    return OneLine(inner.Replace(doubled, q.ToString()));
            }
            return OneLine(text);
        }

        internal static void AppendTable(List<string> lines, string indent, DataTable t)
        {
            string name = string.IsNullOrEmpty(t.TableName) ? "(unnamed)" : t.TableName;
            int n = t.Rows.Count;
            lines.Add(indent + "Data table " + name + ": " + n.ToString(CultureInfo.InvariantCulture) + (n == 1 ? " row" : " rows"));

            int cols = t.Columns.Count;
            if (cols == 0) return;
            string[] header = new string[cols];
            List<string[]> rows = new List<string[]>();
            int[] width = new int[cols];
            for (int c = 0; c < cols; c++)
            {
                header[c] = t.Columns[c].ColumnName;
                width[c] = Math.Min(header[c].Length, MaxPaddedWidth);
            }
            foreach (DataRow r in t.Rows)
            {
                string[] cells = new string[cols];
                for (int c = 0; c < cols; c++)
                {
                    cells[c] = r.RowState == DataRowState.Deleted ? "" : FormatValue(r[c]);
                    width[c] = Math.Max(width[c], Math.Min(cells[c].Length, MaxPaddedWidth));
                }
                rows.Add(cells);
            }
            lines.Add(indent + "  " + JoinCells(header, width));
            foreach (string[] cells in rows)
                lines.Add(indent + "  " + JoinCells(cells, width));
        }

        private static string JoinCells(string[] cells, int[] width)
        {
            StringBuilder sb = new StringBuilder();
            for (int c = 0; c < cells.Length; c++)
            {
                if (c > 0) sb.Append(" | ");
                sb.Append(cells[c].PadRight(width[c]));
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>A value as text in the invariant culture; null and DBNull give "".</summary>
        internal static string FormatValue(object v)
        {
            if (v == null || v is DBNull) return "";
            if (v is DateTime)
            {
                DateTime d = (DateTime)v;
                return d.TimeOfDay == TimeSpan.Zero
                    ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                    : d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (v is byte[]) return "<" + ((byte[])v).Length.ToString(CultureInfo.InvariantCulture) + " bytes>";
            IFormattable f = v as IFormattable;
            string s = f != null ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
            return OneLine(s);
        }

        private static string OneLine(string s)
        {
            if (s.IndexOfAny(new[] { '\r', '\n', '\t' }) < 0) return s;
            return s.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
        }

        /// <summary>Splits a line into pieces of at most <paramref name="max"/> characters; continuations are indented.</summary>
        private static IEnumerable<string> Wrap(string line, int max)
        {
            const string cont = "    ";
            if (max < cont.Length + 8) max = cont.Length + 8;
            if (line.Length <= max)
            {
                yield return line;
                yield break;
            }
            yield return line.Substring(0, max);
            int pos = max;
            int step = max - cont.Length;
            while (pos < line.Length)
            {
                int len = Math.Min(step, line.Length - pos);
                yield return cont + line.Substring(pos, len);
                pos += len;
            }
        }

        private static List<string> WrapAll(string[] lines, int max)
        {
            List<string> result = new List<string>();
            foreach (string l in lines)
                result.AddRange(Wrap(l ?? "", max));
            return result;
        }

        // ---------------------------------------------------------------- PDF

        private static readonly object FontLock = new object();

        /// <summary>A text-only PDF of the lines: A4 landscape, monospaced, one page after another.</summary>
        internal static byte[] ToPdf(string title, string[] lines)
        {
            StandInFontResolver.Install();

            const double margin = 36;     // half an inch
            const double fontSize = 8;
            PdfDocument doc = new PdfDocument();
            doc.Info.Title = title;
            doc.Info.Creator = "report engine stand-in";
            // Streams are written uncompressed: under Mono, PDFsharp's deflated streams come out
            // truncated (Mono's DeflateStream does not flush), which PDF readers reject.
            doc.Options.NoCompression = true;
            doc.Options.CompressContentStreams = false;
            // Unicode encoding keeps characters outside WinAnsi (e.g. the rupee sign).
            XFont font = new XFont(StandInFontResolver.FamilyName, fontSize, XFontStyleEx.Regular,
                new XPdfFontOptions(PdfFontEncoding.Unicode));

            PdfPage page = NewPage(doc);
            double pageWidth = page.Width.Point, pageHeight = page.Height.Point;
            double lineHeight = fontSize * 1.2;
            XGraphics gfx = XGraphics.FromPdfPage(page);
            try
            {
                double charWidth = gfx.MeasureString("MMMMMMMMMM", font).Width / 10.0;
                int maxChars = (int)Math.Floor((pageWidth - 2 * margin) / charWidth);
                List<string> wrapped = WrapAll(lines, maxChars);
                // Two line heights are kept free at the bottom for the page footer.
                int perPage = Math.Max(1, (int)Math.Floor((pageHeight - 2 * margin) / lineHeight) - 2);
                int pages = Math.Max(1, (wrapped.Count + perPage - 1) / perPage);
                for (int p = 0; p < pages; p++)
                {
                    if (p > 0)
                    {
                        gfx.Dispose();
                        page = NewPage(doc);
                        gfx = XGraphics.FromPdfPage(page);
                    }
                    double y = margin;
                    int end = Math.Min(wrapped.Count, (p + 1) * perPage);
                    for (int i = p * perPage; i < end; i++)
                    {
                        if (wrapped[i].Length > 0)
                            gfx.DrawString(wrapped[i], font, XBrushes.Black, margin, y, XStringFormats.TopLeft);
                        y += lineHeight;
                    }
                    string footer = title + "  -  page " + (p + 1).ToString(CultureInfo.InvariantCulture) + " of " + pages.ToString(CultureInfo.InvariantCulture);
                    gfx.DrawString(footer, font, XBrushes.Gray, margin, pageHeight - margin - lineHeight, XStringFormats.TopLeft);
                }
            }
            finally
            {
                gfx.Dispose();
            }

            using (MemoryStream ms = new MemoryStream())
            {
                doc.Save(ms, false);
                return ms.ToArray();
            }
        }

        private static PdfPage NewPage(PdfDocument doc)
        {
            PdfPage page = doc.AddPage();
            page.Size = PdfSharp.PageSize.A4;
            page.Orientation = PdfSharp.PageOrientation.Landscape;
            return page;
        }

        /// <summary>
        /// Gives PDFsharp one monospaced TrueType font for every face it asks for: the file named
        /// by POS_REPORT_FONT, else DejaVu Sans Mono (Debian's fonts-dejavu-core) or another
        /// monospaced font found on the machine.
        /// </summary>
        private sealed class StandInFontResolver : IFontResolver
        {
            internal const string FamilyName = "ReportStandInMono";
            private static byte[] _fontData;
            private static bool _installed;

            internal static void Install()
            {
                lock (FontLock)
                {
                    if (_installed) return;
                    if (GlobalFontSettings.FontResolver == null)
                        GlobalFontSettings.FontResolver = new StandInFontResolver();
                    _installed = true;
                }
            }

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(FamilyName);
            }

            public byte[] GetFont(string faceName)
            {
                lock (FontLock)
                {
                    if (_fontData == null)
                    {
                        string path = FindFontFile();
                        if (path == null)
                            throw new InvalidOperationException("No TrueType font was found for the PDF export: install fonts-dejavu-core or set POS_REPORT_FONT to a .ttf file.");
                        _fontData = File.ReadAllBytes(path);
                    }
                    return _fontData;
                }
            }

            private static string FindFontFile()
            {
                string env = Environment.GetEnvironmentVariable("POS_REPORT_FONT");
                if (!string.IsNullOrEmpty(env) && File.Exists(env)) return env;

                string win = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                string[] candidates =
                {
                    "/usr/share/fonts/truetype/dejavu/DejaVuSansMono.ttf",
                    "/usr/share/fonts/dejavu/DejaVuSansMono.ttf",
                    "/usr/share/fonts/TTF/DejaVuSansMono.ttf",
                    "/usr/share/fonts/truetype/liberation/LiberationMono-Regular.ttf",
                    "/usr/share/fonts/truetype/freefont/FreeMono.ttf",
                    string.IsNullOrEmpty(win) ? null : Path.Combine(win, "consola.ttf"),
                    string.IsNullOrEmpty(win) ? null : Path.Combine(win, "cour.ttf"),
                };
                foreach (string c in candidates)
                    if (c != null && File.Exists(c)) return c;

                foreach (string dir in new[] { "/usr/share/fonts", "/usr/local/share/fonts" })
                {
                    if (!Directory.Exists(dir)) continue;
                    try
                    {
                        string any = null;
                        foreach (string f in Directory.GetFiles(dir, "*.ttf", SearchOption.AllDirectories))
                        {
                            if (Path.GetFileName(f).IndexOf("Mono", StringComparison.OrdinalIgnoreCase) >= 0) return f;
                            if (any == null) any = f;
                        }
                        if (any != null) return any;
                    }
                    catch (Exception)
                    {
                        // an unreadable folder: try the next
                    }
                }
                return null;
            }
        }

        // ---------------------------------------------------------------- printing

        [DllImport("winspool.Drv", EntryPoint = "GetDefaultPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
        private static extern bool GetDefaultPrinter(StringBuilder pszBuffer, ref int pcchBuffer);

        /// <summary>The printer set by SetDefaultPrinter (the winspool stand-in keeps it), or null.</summary>
        private static string SpoolerDefaultPrinter()
        {
            try
            {
                int size = 512;
                StringBuilder sb = new StringBuilder(size);
                if (GetDefaultPrinter(sb, ref size) && sb.Length > 0) return sb.ToString();
            }
            catch (Exception)
            {
                // no winspool library (or no such entry point): use the system default
            }
            return null;
        }

        /// <summary>The printer asked for is not installed.</summary>
        private sealed class PrinterNotFoundException : InvalidPrinterException
        {
            private readonly string _name;

            internal PrinterNotFoundException(string name, PrinterSettings settings) : base(settings)
            {
                _name = name;
            }

            public override string Message
            {
                get { return "Invalid printer specified: '" + _name + "' is not an installed printer."; }
            }
        }

        internal static void Print(string title, string[] lines, string printerName, int copies, bool collate, int startPage, int endPage)
        {
            PrinterSettings settings = new PrinterSettings();
            string name = !string.IsNullOrEmpty(printerName) ? printerName : SpoolerDefaultPrinter();
            if (!string.IsNullOrEmpty(name))
            {
                // Mono's PrinterSettings fails on a name that is not installed, so check first.
                bool installed = false;
                foreach (string p in PrinterSettings.InstalledPrinters)
                    if (string.Equals(p, name, StringComparison.OrdinalIgnoreCase)) { installed = true; name = p; break; }
                if (!installed) throw new PrinterNotFoundException(name, settings);
                settings.PrinterName = name;
            }
            if (!settings.IsValid) throw new InvalidPrinterException(settings);
            if (copies > 0) settings.Copies = (short)Math.Min(copies, short.MaxValue);
            settings.Collate = collate;

            using (Font font = new Font(FontFamily.GenericMonospace, 8f))
            using (PrintDocument pd = new PrintDocument())
            {
                pd.DocumentName = title;
                pd.PrinterSettings = settings;
                pd.PrintController = new StandardPrintController();

                List<string> wrapped = null;
                int next = 0;      // next line to print
                int pageNo = 0;    // number of the page being printed
                int perPage = 1;
                pd.PrintPage += (sender, e) =>
                {
                    // Points throughout: under Mono, text drawn in the default Display unit
                    // lands at other positions than measured; in points the two agree.
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    Rectangle mb = e.MarginBounds; // hundredths of an inch
                    RectangleF area = new RectangleF(mb.Left * 0.72f, mb.Top * 0.72f, mb.Width * 0.72f, mb.Height * 0.72f);
                    float lineHeight = font.GetHeight(e.Graphics);
                    if (wrapped == null)
                    {
                        float charWidth = e.Graphics.MeasureString("MMMMMMMMMM", font, PointF.Empty, StringFormat.GenericTypographic).Width / 10f;
                        wrapped = WrapAll(lines, Math.Max(1, (int)(area.Width / Math.Max(0.1f, charWidth))));
                        perPage = Math.Max(1, (int)(area.Height / lineHeight));
                        // Skip the pages before the first one asked for.
                        if (startPage > 1)
                        {
                            pageNo = startPage - 1;
                            next = Math.Min(wrapped.Count, (startPage - 1) * perPage);
                        }
                    }
                    pageNo++;
                    float y = area.Top;
                    for (int i = 0; i < perPage && next < wrapped.Count; i++, next++)
                    {
                        e.Graphics.DrawString(wrapped[next], font, Brushes.Black, area.Left, y, StringFormat.GenericTypographic);
                        y += lineHeight;
                    }
                    bool last = next >= wrapped.Count || (endPage > 0 && pageNo >= endPage);
                    e.HasMorePages = !last;
                };
                pd.Print();
            }
        }
    }
}
