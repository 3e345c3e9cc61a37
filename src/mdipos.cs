using System;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// The main window (global.MDIPOS): its menu opens the program's screens.
    /// </summary>
    public partial class mdipos : Form
    {
        public mdipos()
        {
            InitializeComponent();
        }

        private void mdipos_Load(object sender, EventArgs e)
        {
            global.ResizeAllMdipos(this);
            lblStatus.Text = global.objmain.getCompName() + "   User: " + global.objmain.GetUID() + "   Outlet: " + global.objmain.Get_strPosName() + "   Date: " + global.objmain.Get_SYSDATE().ToString("dd/MM/yyyy");
        }

        private void mnuBilling_Click(object sender, EventArgs e)
        {
        }

        private void mnuManager_Click(object sender, EventArgs e)
        {
            frmManager frm = new frmManager();
            frm.ShowDialog();
        }

        private void mnuTools_Click(object sender, EventArgs e)
        {
        }

        private void mnuInventoryLedger_Click(object sender, EventArgs e)
        {
        }

        private void mnuHourlySale_Click(object sender, EventArgs e)
        {
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void mdipos_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }
    }
}
