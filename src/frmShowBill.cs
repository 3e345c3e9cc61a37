using System;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// The on-screen preview of a bill, ticket or slip: the text the print code left in
    /// objmain's return value.
    /// </summary>
    public partial class frmShowBill : Form
    {
        public frmShowBill()
        {
            InitializeComponent();
        }

        private void frmShowBill_Load(object sender, EventArgs e)
        {
            txtBill.Text = global.objmain.Get_ReturnValue().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
