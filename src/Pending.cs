// Placeholders until the owning areas land: the screens frmManager opens that other issues
// write. Each holds only the members its callers use; the lead deletes each one when the real
// class merges.
using System;
using System.Windows.Forms;

namespace Restaurant.Reports
{
}

namespace Restaurant
{
    public partial class frmBillReprintW : Form { public string PrintFlag; }
    public partial class frmSaleView : Form { }
    public partial class frmReceiptPrinterReport : Form { }
    public partial class frmBarCodePrint : Form { }
    public partial class frmbasicstockoperation : Form { }
    public partial class frmItemMasterDetail : Form { }
    public partial class frmTransferItemBill : Form { }
    public partial class frmGuestReceipt : Form { }
    public partial class frmselectSteward : Form { }
    public partial class frmNCKotModify : Form { }
    public partial class frmNCbillmodification : Form { }
    public partial class frmcreatebooking : Form { }
    public partial class frmBookingExplorer : Form { }
    public partial class frmEditBooking : Form { }
    public partial class FrmQrOrder : Form { }
}
