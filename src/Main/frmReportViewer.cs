/*
 * Hosts one Crystal Reports viewer that fills the whole window; the caller sets its ReportSource.
 * The window opens maximized, and 800 by 600 is its restored size.
 */
using System.Windows.Forms;

namespace Main
{
    /// <summary>
    /// The report preview window of objmain.showReportViewer.
    /// </summary>
    public class frmReportViewer : Form
    {
        public CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();

        public frmReportViewer()
        {
            crystalReportViewer1.Dock = DockStyle.Fill;
            Controls.Add(crystalReportViewer1);
            Text = "Report Viewer";
            Size = new System.Drawing.Size(800, 600);
            WindowState = FormWindowState.Maximized;
        }
    }
}
