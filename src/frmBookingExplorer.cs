/*
 * Shows the reservations of the picked date in a read-only grid. Load sets the picker to the
 * business date and fills the grid once, and Show refills it for whatever date is picked. Only
 * Show reports an empty day; after Load an empty grid appears without a message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Reservation Explorer: the reservations of a date (POS_TABLE_BOOKING), booked and
    /// cancelled.
    /// </summary>
    public partial class frmBookingExplorer : Form
    {
        public frmBookingExplorer()
        {
            InitializeComponent();
        }

        private void frmBookingExplorer_Load(object sender, EventArgs e)
        {
            dtpDate.Value = global.objmain.Get_SYSDATE();
            FillBookings();
        }

        /// <summary>
        /// Replaces the grid's source with that date's rows, ordered by time, with the date bound
        /// as yyyy/MM/dd text. It returns the row count so the caller can react to an empty day.
        /// </summary>
        private int FillBookings()
        {
            SqlDataAdapter da = new SqlDataAdapter("select Time,Guest,Phone,Covers,Tbl as Table_No,Status from POS_TABLE_BOOKING where DT=@DT order by Time", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", dtpDate.Value.ToString("yyyy/MM/dd"));
            DataTable dt = new DataTable();
            da.Fill(dt);
            grdBookings.DataSource = dt;
            return dt.Rows.Count;
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            if (FillBookings() == 0)
                MessageBox.Show("No reservations on " + dtpDate.Value.ToString("dd/MM/yyyy"), "Reservation Explorer");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
