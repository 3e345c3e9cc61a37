// Stand-in for the Crystal Reports engine's viewer control (CrystalDecisions.Windows.Forms),
// with no layout: it shows the report's text lines (ReportDocument.ToTextLines) in a read-only
// text box, with buttons to export them as a PDF and to print them.
using System;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : UserControl
    {
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripButton btnExport = new ToolStripButton("Export PDF...");
        private readonly ToolStripButton btnPrint = new ToolStripButton("Print");
        private readonly TextBox txtReport = new TextBox();
        private object _reportSource;

        public CrystalReportViewer()
        {
            txtReport.Name = "txtReport";
            txtReport.Multiline = true;
            txtReport.ReadOnly = true;
            txtReport.WordWrap = false;
            txtReport.ScrollBars = ScrollBars.Both;
            txtReport.BackColor = SystemColors.Window;
            txtReport.Font = new Font(FontFamily.GenericMonospace, 9f);
            txtReport.Dock = DockStyle.Fill;

            btnExport.Name = "btnExport";
            btnExport.Click += btnExport_Click;
            btnPrint.Name = "btnPrint";
            btnPrint.Click += btnPrint_Click;
            toolStrip.Items.Add(btnExport);
            toolStrip.Items.Add(btnPrint);
            toolStrip.Dock = DockStyle.Top;
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;

            Controls.Add(txtReport);
            Controls.Add(toolStrip);
            Size = new Size(640, 480);
            UpdateButtons();
        }

        /// <summary>The report shown: a ReportDocument.</summary>
        public object ReportSource
        {
            get { return _reportSource; }
            set
            {
                _reportSource = value;
                RefreshReport();
            }
        }

        /// <summary>Shows the report's lines again, with its current formula values.</summary>
        public void RefreshReport()
        {
            // Only a ReportDocument is shown here. Any other source, such as a report file path
            // string, which the Crystal Reports viewer accepts, leaves the text box empty and
            // export and print disabled.
            ReportDocument doc = _reportSource as ReportDocument;
            txtReport.Text = doc == null ? "" : string.Join(Environment.NewLine, doc.ToTextLines());
            txtReport.Select(0, 0);
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            bool has = _reportSource is ReportDocument;
            btnExport.Enabled = has;
            btnPrint.Enabled = has;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            ReportDocument doc = _reportSource as ReportDocument;
            if (doc == null) return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "PDF files (*.pdf)|*.pdf";
                dlg.DefaultExt = "pdf";
                dlg.FileName = doc.Name + ".pdf";
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    doc.ExportToDisk(ExportFormatType.PortableDocFormat, dlg.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Export");
                }
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            ReportDocument doc = _reportSource as ReportDocument;
            if (doc == null) return;
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.UseEXDialog = true;
                if (!string.IsNullOrEmpty(doc.PrintOptions.PrinterName))
                    dlg.PrinterSettings.PrinterName = doc.PrintOptions.PrinterName;
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    string saved = doc.PrintOptions.PrinterName;
                    doc.PrintOptions.PrinterName = dlg.PrinterSettings.PrinterName;
                    try
                    {
                        doc.PrintToPrinter(dlg.PrinterSettings.Copies, dlg.PrinterSettings.Collate, 0, 0);
                    }
                    finally
                    {
                        doc.PrintOptions.PrinterName = saved;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Print");
                }
            }
        }
    }
}
