using System;
using System.Windows.Forms;

namespace Main
{
    /// <summary>
    /// The lookup dialog of objmain's Help_ calls: pick a row, its first column comes back.
    /// </summary>
    public partial class frmHelp : Form
    {
        public string SelectedValue = "";

        public frmHelp()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (grdHelp.CurrentRow == null)
            {
                MessageBox.Show("Select a row", "Help");
                return;
            }
            SelectedValue = grdHelp.CurrentRow.Cells[0].Value.ToString();
            DialogResult = DialogResult.OK;
        }

        private void grdHelp_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) btnOK_Click(sender, e);
        }
    }
}
