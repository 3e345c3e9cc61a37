using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Table Reservation: books a table for a guest on a date and time (POS_TABLE_BOOKING,
    /// Status 'B').
    /// </summary>
    public partial class frmcreatebooking : Form
    {
        public frmcreatebooking()
        {
            InitializeComponent();
        }

        private void frmcreatebooking_Load(object sender, EventArgs e)
        {
            dtpDate.Value = global.objmain.Get_SYSDATE();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (txtGuest.Text.Trim() == "")
            {
                MessageBox.Show("Enter the guest name", "Table Reservation");
                return;
            }
            SqlCommand cmd = new SqlCommand("insert into POS_TABLE_BOOKING(Guest,Phone,DT,Time,Covers,Tbl,Status) values(@Guest,@Phone,@DT,@Time,@Covers,@Tbl,'B')", global.conn);
            cmd.Parameters.AddWithValue("@Guest", txtGuest.Text.Trim());
            cmd.Parameters.AddWithValue("@Phone", txtPhone.Text.Trim());
            cmd.Parameters.AddWithValue("@DT", dtpDate.Value.ToString("yyyy/MM/dd"));
            cmd.Parameters.AddWithValue("@Time", dtpTime.Value.ToString("HH:mm"));
            // Under Mono the number box's Value can miss a typed number: the text shown is saved
            // (an emptied box saves its Value, as the box does on Windows).
            cmd.Parameters.AddWithValue("@Covers", nudCovers.Text == "" ? Convert.ToInt32(nudCovers.Value) : Convert.ToInt32(nudCovers.Text));
            cmd.Parameters.AddWithValue("@Tbl", txtTable.Text.Trim());
            cmd.ExecuteNonQuery();
            MessageBox.Show("Reservation saved", "Table Reservation");
            txtGuest.Text = "";
            txtPhone.Text = "";
            txtTable.Text = "";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
