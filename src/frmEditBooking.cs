/*
 * Edits or cancels table reservations held in POS_TABLE_BOOKING. Choosing a date lists that date's
 * reservations still in Status 'B', each shown as time and guest and carrying its ID. Choosing one
 * of them loads its row into the edit fields. Save and Cancel Res. both go through SaveBooking,
 * which writes every field back with Status 'B' or 'C' and then reloads the list. Dates are stored
 * as yyyy/MM/dd text and times as HH:mm text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Edit Reservation: picks a booked reservation of a date and changes it, or cancels it
    /// (Status 'C').
    /// </summary>
    public partial class frmEditBooking : Form
    {
        public frmEditBooking()
        {
            InitializeComponent();
        }

        private void frmEditBooking_Load(object sender, EventArgs e)
        {
            // When this changes the picker's value it raises ValueChanged, which also fills the
            // list; the explicit call covers the case where the value stays the same.
            dtpDate.Value = global.objmain.Get_SYSDATE();
            FillBookings();
        }

        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            FillBookings();
        }

        private void FillBookings()
        {
            // Ordering by the HH:mm text gives time order because hours are zero-padded, so
            // '09:30' sorts before '13:00'.
            SqlDataAdapter da = new SqlDataAdapter("select ID,Time+' '+Guest as Booking from POS_TABLE_BOOKING where DT=@DT and Status='B' order by Time", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", dtpDate.Value.ToString("yyyy/MM/dd"));
            DataTable dt = new DataTable();
            da.Fill(dt);
            cboBooking.DisplayMember = "Booking";
            cboBooking.ValueMember = "ID";
            cboBooking.DataSource = dt;
            cboBooking.SelectedIndex = -1;
        }

        private void cboBooking_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No reservation chosen (FillBookings clears the one binding picked): no guest shown.
            if (cboBooking.SelectedIndex < 0)
            {
                txtGuest.Text = ""; txtPhone.Text = ""; txtTable.Text = ""; nudCovers.Value = 0;
                return;
            }
            SqlDataAdapter da = new SqlDataAdapter("select * from POS_TABLE_BOOKING where ID=@ID", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@ID", cboBooking.SelectedValue.ToString());
            DataTable dt = new DataTable();
            da.Fill(dt);
            // If no row matches the ID, the fields keep whatever they showed before.
            foreach (DataRow dr in dt.Rows)
            {
                txtGuest.Text = dr["Guest"].ToString();
                txtPhone.Text = dr["Phone"].ToString();
                dtpBookDate.Value = Convert.ToDateTime(dr["DT"]);
                // Time holds text such as '19:30'; TimeSpan.Parse turns it into 19 h 30 min, which
                // is added to today's date because the picker shows only the time.
                dtpTime.Value = DateTime.Today + TimeSpan.Parse(dr["Time"].ToString());
                // Covers must lie within the control's 0 to 500 range, or setting Value throws.
                nudCovers.Value = Convert.ToInt32(dr["Covers"]);
                txtTable.Text = dr["Tbl"].ToString();
            }
        }

        /// <summary>
        /// Changes the chosen reservation, or cancels it when Status is "C".
        /// </summary>
        private void SaveBooking(string status)
        {
            string missing = "";
            // The checks run in order, so only the first problem is reported.
            if (cboBooking.SelectedIndex < 0) missing = "Select the reservation";
            else if (txtGuest.Text.Trim() == "") missing = "Enter the guest name";
            if (missing != "")
            {
                MessageBox.Show(missing, "Edit Reservation");
                return;
            }
            SqlCommand cmd = new SqlCommand("update POS_TABLE_BOOKING set Guest=@Guest,Phone=@Phone,DT=@DT,Time=@Time,Covers=@Covers,Tbl=@Tbl,Status=@Status where ID=@ID", global.conn);
            cmd.Parameters.AddWithValue("@Guest", txtGuest.Text.Trim());
            cmd.Parameters.AddWithValue("@Phone", txtPhone.Text.Trim());
            cmd.Parameters.AddWithValue("@DT", dtpBookDate.Value.ToString("yyyy/MM/dd"));
            cmd.Parameters.AddWithValue("@Time", dtpTime.Value.ToString("HH:mm"));
            // Text can hold a number that was typed but not yet committed to Value, so it is
            // preferred; empty Text falls back to Value.
            cmd.Parameters.AddWithValue("@Covers", nudCovers.Text == "" ? Convert.ToInt32(nudCovers.Value) : Convert.ToInt32(nudCovers.Text));
            cmd.Parameters.AddWithValue("@Tbl", txtTable.Text.Trim());
            // 'B' keeps the reservation booked and 'C' cancels it, and the confirmation message
            // below picks its wording from the same value.
            cmd.Parameters.AddWithValue("@Status", status);
            cmd.Parameters.AddWithValue("@ID", cboBooking.SelectedValue.ToString());
            cmd.ExecuteNonQuery();
            MessageBox.Show(status == "C" ? "Reservation cancelled" : "Reservation saved", "Edit Reservation");
            // The list shows only Status 'B' reservations for dtpDate, so a cancelled reservation,
            // or one moved to another date, drops out of it.
            FillBookings();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveBooking("B");
        }

        private void btnCancelBooking_Click(object sender, EventArgs e)
        {
            SaveBooking("C");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
