// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine), with no
// layout: the .rpt layouts are missing, so a report is output as plain text lines: its name,
// every formula field's value and every row of its data and of each subreport's data.
// ToTextLines() makes those lines; ExportToDisk (PDF), PrintToPrinter and the viewer
// control all output them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// A report: an optional layout path (Load), a copy of its data (SetDataSource), formula
    /// fields, and subreports, created on first use by index. Typed reports derive
    /// from it with a parameterless constructor; their name is the class name.
    /// </summary>
    public class ReportDocument
    {
        private string _fileName;
        private bool _fileFound;
        private string _subreportName;
        private DataSet _data;
        private readonly DataDefinition _dataDefinition = new DataDefinition();
        private readonly Subreports _subreports;
        private readonly PrintOptions _printOptions = new PrintOptions();

        public ReportDocument()
        {
            _subreports = new Subreports(this);
        }

        internal ReportDocument(string subreportName) : this()
        {
            _subreportName = subreportName;
        }

        /// <summary>
        /// The loaded .rpt file's name without its extension; else the subreport's name; else
        /// the typed report's class name.
        /// </summary>
        public string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(_fileName))
                    return Path.GetFileNameWithoutExtension(_fileName.Replace('\\', '/'));
                if (_subreportName != null) return _subreportName;
                if (GetType() != typeof(ReportDocument)) return GetType().Name;
                return "(no report loaded)";
            }
        }

        public DataDefinition DataDefinition
        {
            get { return _dataDefinition; }
        }

        public Subreports Subreports
        {
            get { return _subreports; }
        }

        public PrintOptions PrintOptions
        {
            get { return _printOptions; }
        }

        /// <summary>
        /// Records the layout path. The layout is not read, and a missing file does not throw:
        /// the output notes it.
        /// </summary>
        public virtual void Load(string filename)
        {
            if (filename == null) throw new ArgumentNullException("filename");
            _fileName = filename;
            try
            {
                _fileFound = File.Exists(ReportOutput.LocalPath(filename));
            }
            catch (Exception)
            {
                _fileFound = false;
            }
        }

        /// <summary>Takes a copy of the table, so later changes to it do not reach the report.</summary>
        public void SetDataSource(DataTable dataTable)
        {
            if (dataTable == null) throw new ArgumentNullException("dataTable");
            DataSet ds = new DataSet();
            ds.Tables.Add(dataTable.Copy());
            _data = ds;
        }

        /// <summary>Takes a copy of the data set (all its tables).</summary>
        public void SetDataSource(DataSet dataSet)
        {
            if (dataSet == null) throw new ArgumentNullException("dataSet");
            _data = dataSet.Copy();
        }

        /// <summary>
        /// The report as plain text lines: its name, its formula fields' values, every row of
        /// its data and then each subreport in the same form. Every output uses these lines.
        /// </summary>
        public string[] ToTextLines()
        {
            List<string> lines = new List<string>();
            lines.Add("Report: " + Name);
            lines.Add("(report engine stand-in: the layout is not rendered; formula values and data rows are listed)");
            AppendBody(lines, "");
            return lines.ToArray();
        }

        private void AppendBody(List<string> lines, string indent)
        {
            if (_fileName != null)
                lines.Add(indent + "Layout file: " + _fileName + (_fileFound ? "" : " (not found)"));

            if (_dataDefinition.FormulaFields.Count > 0)
            {
                lines.Add(indent + "Formula fields:");
                foreach (FormulaFieldDefinition f in _dataDefinition.FormulaFields)
                    lines.Add(indent + "  " + f.Name + " = " + ReportOutput.FormulaValue(f.Text));
            }

            if (_data == null || _data.Tables.Count == 0)
            {
                lines.Add(indent + "Data: none");
            }
            else
            {
                foreach (DataTable t in _data.Tables)
                    ReportOutput.AppendTable(lines, indent, t);
            }

            for (int i = 0; i < _subreports.Count; i++)
            {
                ReportDocument sub = _subreports[i];
                lines.Add("");
                lines.Add(indent + "Subreport " + i.ToString(CultureInfo.InvariantCulture) + ": " + sub.Name);
                sub.AppendBody(lines, indent + "  ");
            }
        }

        /// <summary>
        /// PortableDocFormat writes a PDF of the text lines.
        /// The folder must exist (DirectoryNotFoundException otherwise). '\' counts as a
        /// folder separator, as on Windows.
        /// </summary>
        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            string path = ReportOutput.LocalPath(fileName);
            switch (formatType)
            {
                case ExportFormatType.PortableDocFormat:
                    File.WriteAllBytes(path, ReportOutput.ToPdf(Name, ToTextLines()));
                    break;
                default:
                    throw new NotSupportedException("The report engine stand-in exports only PortableDocFormat, not " + formatType + ".");
            }
        }

        /// <summary>
        /// Prints the text lines through System.Drawing.Printing to PrintOptions.PrinterName,
        /// else to the printer last set by SetDefaultPrinter (winspool), else to the system's
        /// default printer. Start and end page 0 print every page.
        /// </summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            ReportOutput.Print(Name, ToTextLines(), _printOptions.PrinterName, nCopies, collated, startPageN, endPageN);
        }

        /// <summary>Releases the layout, the data and each subreport's data.</summary>
        public void Close()
        {
            _fileName = null;
            _data = null;
            foreach (ReportDocument sub in _subreports)
                sub.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>Subreports of a report, created on first use by index.</summary>
    public class Subreports : IEnumerable
    {
        private readonly ReportDocument _owner;
        private readonly List<ReportDocument> _items = new List<ReportDocument>();

        internal Subreports(ReportDocument owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>Subreport number <paramref name="index"/>; it and any before it are created when missing.</summary>
        public ReportDocument this[int index]
        {
            get
            {
                if (index < 0) throw new ArgumentOutOfRangeException("index");
                while (_items.Count <= index)
                    _items.Add(new ReportDocument("Subreport" + _items.Count.ToString(CultureInfo.InvariantCulture)));
                return _items[index];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class DataDefinition
    {
        private readonly FormulaFieldDefinitions _formulaFields = new FormulaFieldDefinitions();

        public FormulaFieldDefinitions FormulaFields
        {
            get { return _formulaFields; }
        }
    }

    /// <summary>Formula fields by name (case-insensitive), created on first use, kept in that order.</summary>
    public class FormulaFieldDefinitions : IEnumerable
    {
        private readonly List<FormulaFieldDefinition> _items = new List<FormulaFieldDefinition>();

        public int Count
        {
            get { return _items.Count; }
        }

        public FormulaFieldDefinition this[int index]
        {
            get { return _items[index]; }
        }

        public FormulaFieldDefinition this[string fieldName]
        {
            get
            {
                if (fieldName == null) throw new ArgumentNullException("fieldName");
                foreach (FormulaFieldDefinition f in _items)
                    if (string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase)) return f;
                FormulaFieldDefinition created = new FormulaFieldDefinition(fieldName);
                _items.Add(created);
                return created;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    /// <summary>A formula field: its name and its formula text (e.g. a quoted string literal).</summary>
    public class FormulaFieldDefinition
    {
        internal FormulaFieldDefinition(string name)
        {
            Name = name;
            Text = "";
        }

        public string Name { get; private set; }

        public string Text { get; set; }
    }

    public class PrintOptions
    {
        /// <summary>The printer PrintToPrinter uses; empty means the default printer.</summary>
        public string PrinterName { get; set; }
    }
}
