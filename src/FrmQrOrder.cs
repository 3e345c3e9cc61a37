/*
 * Lists the outside orders (POS_AGG_ORDER) of the current outlet for the chosen date. Loading sets
 * the date to the system date and fills the grid. Show refills the grid for the picked date and
 * reports when it is empty.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Guest Order: the outside orders of the outlet (POS_AGG_ORDER) of a date, listed.
    /// </summary>
    public partial class FrmQrOrder : Form
    {
        public FrmQrOrder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The row count from FillOrders is ignored here, so an empty day on opening shows an empty
        /// grid with no message.
        /// </summary>
        private void FrmQrOrder_Load(object sender, EventArgs e)
        {
            dtpDate.Value = global.objmain.Get_SYSDATE();
            FillOrders();
        }

        private int FillOrders()
        {
            // DT is matched against the date as yyyy/MM/dd text, and rows are ordered by order
            // number.
            SqlDataAdapter da = new SqlDataAdapter("select SOrder_No,Flag,Bill_No from POS_AGG_ORDER where DT=@DT and POSID=@POS order by SOrder_No", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", dtpDate.Value.ToString("yyyy/MM/dd"));
            da.SelectCommand.Parameters.AddWithValue("@POS", global.objmain.Get_strPosCode());
            DataTable dt = new DataTable();
            da.Fill(dt);
            grdOrders.DataSource = dt;
            return dt.Rows.Count;
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            // FillOrders returns the row count, so zero means no orders were found for that date.
            if (FillOrders() == 0)
                MessageBox.Show("No guest orders on " + dtpDate.Value.ToString("dd/MM/yyyy"), "Guest Order");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
