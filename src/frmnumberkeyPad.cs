using System;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Digit pad: the caller names the entry with objmain.Set_Numkey (e.g. "OTP"); OK hands the
    /// digits back through objmain.Set_NumkeyVal.
    /// </summary>
    public partial class frmnumberkeyPad : Form
    {
        public frmnumberkeyPad()
        {
            InitializeComponent();
        }

        private void frmnumberkeyPad_Load(object sender, EventArgs e)
        {
            this.Text = global.objmain.Get_Numkey();
        }

        private void btnDigit_Click(object sender, EventArgs e)
        {
            txtNumber.Text += ((Button)sender).Text;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtNumber.Text = "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            global.objmain.Set_NumkeyVal(txtNumber.Text);
            Close();
        }
    }
}
