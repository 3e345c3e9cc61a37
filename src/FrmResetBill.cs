using System;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Tools > Reset Bill No.: starts the bill and order series of POS_OrderBill again at 1, as
    /// the day end does (frmchangedate.ResetSeries: the series marked Reset_Daily, per outlet
    /// or group as POS_Config.Series_On says).
    /// </summary>
    public partial class FrmResetBill : Form
    {
        public FrmResetBill()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            frmchangedate.ResetSeries();
            MessageBox.Show("Bill No. Reset", "Reset Bill No.");
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
