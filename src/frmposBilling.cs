using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// The billing screen (global.posBiling).
    /// </summary>
    public partial class frmposBilling : Form
    {
        public frmposBilling()
        {
        }
    }
}
