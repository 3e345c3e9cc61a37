/*
 * Load fills the property's outlets with none chosen. After that, changing the outlet or the date
 * refills the number list, reading the bill or order table that PrintFlag names, from the live or
 * _HIS set according to the business date. Print checks that both choices are made and passes the
 * date, the outlet ID and the chosen number to OrderPrint or BillPrint. PrintFlag has to be set
 * before the form loads, because Load reads it to rename the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Reprints a bill (PrintFlag "B") or a KOT (PrintFlag "O") of a date and an outlet. The
    /// business date's bills and orders are in the live tables, earlier ones in the _HIS tables.
    /// </summary>
    public partial class frmBillReprintW : Form
    {
        /// <summary>
        /// Any value other than "O" is handled as a bill everywhere in this form.
        /// </summary>
        public string PrintFlag = "B";

        public frmBillReprintW()
        {
            InitializeComponent();
        }

        private void frmBillReprintW_Load(object sender, EventArgs e)
        {
            if (PrintFlag == "O")
            {
                Text = "KOT Reprint";
                lblBillNo.Text = "Order No";
            }
            // Changing the date raises ValueChanged, so FillBills runs here; it only empties the
            // number list, since no outlet is chosen yet.
            dtpDate.Value = global.objmain.Get_SYSDATE();
            SqlDataAdapter da = new SqlDataAdapter("Select ID,POS_DESC from POS_POS_MST where Property_ID=@propertyid order by ID", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@propertyid", global.objmain.getPropertyID().ToString());
            DataTable dt = new DataTable();
            da.Fill(dt);
            cboPOS.DisplayMember = "POS_DESC";
            cboPOS.ValueMember = "ID";
            cboPOS.DataSource = dt;
            // Binding can select the first outlet. Resetting the index to -1 makes the user pick
            // an outlet, and the resulting change event leaves the number list empty.
            cboPOS.SelectedIndex = -1;
        }

        /// <summary>
        /// Lists the bills (or orders) of the chosen date and outlet, none selected.
        /// </summary>
        private void FillBills(object sender, EventArgs e)
        {
            // The list is cleared before the early return so it never keeps numbers from the
            // previous date or outlet.
            cboBillNo.DataSource = null;
            if (cboPOS.SelectedIndex == -1)
                return;
            string table = PrintFlag == "O" ? "POS_Order_trn" : "POS_BILL_TRN";
            string column = PrintFlag == "O" ? "Order_No" : "Bill_No";
            // Any date other than the business date reads the _HIS table, whether it is earlier or
            // later.
            if (global.objmain.Get_SYSDATE() != dtpDate.Value.Date)
                table = table + "_HIS";
            // The table and column names are spliced into the SQL from the two choices above. Only
            // the date (as yyyy/MM/dd text) and the outlet ID are bound as parameters.
            SqlDataAdapter da = new SqlDataAdapter("Select " + column + " from " + table + " where dt=@dt and POSID=@posid order by " + column, global.conn);
            da.SelectCommand.Parameters.AddWithValue("@dt", dtpDate.Value.ToString("yyyy/MM/dd"));
            da.SelectCommand.Parameters.AddWithValue("@posid", cboPOS.SelectedValue.ToString());
            DataTable dt = new DataTable();
            da.Fill(dt);
            cboBillNo.DisplayMember = column;
            cboBillNo.ValueMember = column;
            cboBillNo.DataSource = dt;
            cboBillNo.SelectedIndex = -1;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The outlet is checked before the number, and the first missing choice gets focus.
            if (cboPOS.Text == "")
            {
                MessageBox.Show("Select Outlet", "Outlet");
                cboPOS.Focus();
            }
            else if (cboBillNo.Text == "")
            {
                if (PrintFlag == "O")
                    MessageBox.Show("Select Order Number", "Order Number");
                else
                    MessageBox.Show("Select Bill Number", "Bill Number");
                cboBillNo.Focus();
            }
            else if (PrintFlag == "O")
                new OrderPrint().PrintOrder(dtpDate.Value.Date, cboPOS.SelectedValue.ToString(), cboBillNo.Text, false, "O");
            else
                new BillPrint().PrintBill(dtpDate.Value.Date, cboPOS.SelectedValue.ToString(), cboBillNo.Text, false, 0);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
