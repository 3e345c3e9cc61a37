/*
 * Runs the main MDI window: on load it sizes itself through global.ResizeAllMdipos and fills the
 * status bar from global.objmain, and each menu item opens a screen. Billing reuses the one shared
 * global.posBiling form, Manager opens modally, and the other screens open as a new MDI child on
 * every click.
 */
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
            // global.posBiling is built at start-up; once closed it is disposed and built anew.
            if (global.posBiling.IsDisposed)
                global.posBiling = new frmposBilling();
            // MdiParent is set on every click so that a rebuilt form also opens inside this
            // window; Activate brings an already open form to the front.
            global.posBiling.MdiParent = this;
            global.posBiling.Show();
            global.posBiling.Activate();
        }

        private void mnuManager_Click(object sender, EventArgs e)
        {
            frmManager frm = new frmManager();
            // ShowDialog blocks this window until the manager screen closes, unlike the other menu
            // items.
            frm.ShowDialog();
        }

        private void mnuTools_Click(object sender, EventArgs e)
        {
            frmmiscTools frm = new frmmiscTools();
            frm.MdiParent = this;
            frm.Show();
        }

        private void mnuInventoryLedger_Click(object sender, EventArgs e)
        {
            Reports.frmInventoryLedger frm = new Reports.frmInventoryLedger();
            frm.MdiParent = this;
            frm.Show();
        }

        private void mnuHourlySale_Click(object sender, EventArgs e)
        {
            Reports.frmhorlysalereport frm = new Reports.frmhorlysalereport();
            frm.MdiParent = this;
            frm.Show();
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void mdipos_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Application.Exit closes every open form, so closing this window by its title bar
            // ends the program just as the Exit item does.
            Application.Exit();
        }
    }
}
