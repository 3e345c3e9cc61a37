// Placeholders until the owning areas land: the screens of other areas that the tools screen
// opens. The lead deletes each one when the real class merges.
using System;
using System.Windows.Forms;

namespace Restaurant
{
    // settlement (issue 3)
    public partial class frmBillSettlement : Form
    {
        public DateTimePicker dtpSettDate;
        public DateTimePicker dtpCancelDate;
        public DateTimePicker dtpundo;
        public DateTimePicker dtpundosettlement;
    }

    // manager screens, part 2 (issue 9)
    public partial class frmNCKotModify : Form { }
    public partial class frmNCbillmodification : Form { }
}
