/*
 * Lists and records cash receipts and payouts for the current business date. Loading selects the
 * first type and fills the grid. Each save checks the amount, inserts one row with the amount in
 * the Rec or Pay column, clears the inputs and refills the grid. The list and the insert both
 * match rows on the business date formatted as yyyy/MM/dd, so a saved row appears in the refreshed
 * list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Restaurant;

namespace Main
{
    /// <summary>
    /// Receipt/Payout entry (objmain.showExpenseEntry): cash received (Rec) or paid out (Pay) on
    /// the business date, kept in POS_EXP_TRN, whose sums the day end prints as the cash lines.
    /// </summary>
    public partial class frmExpenseEntry : Form
    {
        public frmExpenseEntry()
        {
            InitializeComponent();
        }

        private void frmExpenseEntry_Load(object sender, EventArgs e)
        {
            // Selecting the first entry means cboType is never empty when the first save runs.
            cboType.SelectedIndex = 0;
            FillEntries();
        }

        private void FillEntries()
        {
            SqlDataAdapter da = new SqlDataAdapter("select Rec as Receipt,Pay as Payout,Remark from POS_EXP_TRN where DT=@DT", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            DataTable dt = new DataTable();
            da.Fill(dt);
            grdEntries.DataSource = dt;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            double amount;
            // Rejects text that is not a number, and any amount of zero or below.
            if (!double.TryParse(txtAmount.Text, out amount) || amount <= 0)
            {
                MessageBox.Show("Enter Amount", "Receipt/Payout");
                txtAmount.Focus();
                return;
            }
            SqlCommand cmd = new SqlCommand("Insert into POS_EXP_TRN(DT,Rec,Pay,Remark) values(@DT,@Rec,@Pay,@Remark)", global.conn);
            cmd.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            // Only one of the two columns gets the amount; a type other than Receipt or Payout
            // would store 0 in both.
            cmd.Parameters.AddWithValue("@Rec", cboType.Text == "Receipt" ? amount : 0);
            cmd.Parameters.AddWithValue("@Pay", cboType.Text == "Payout" ? amount : 0);
            cmd.Parameters.AddWithValue("@Remark", txtRemark.Text);
            // ExecuteNonQuery needs global.conn to be open already.
            cmd.ExecuteNonQuery();
            txtAmount.Text = "";
            txtRemark.Text = "";
            FillEntries();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
