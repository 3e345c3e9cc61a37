/*
 * Loads the settlement modes and the guest and company list, shows the chosen guest's outstanding
 * dues, and records and prints a receipt. Choosing a guest runs the dues query. btnSave_Click
 * calls SaveReceipt, which checks the inputs, takes the next number, inserts the row, advances the
 * stored counter, clears the inputs and reruns the dues query so the label includes the new row.
 * The receipt prints only when SaveReceipt returns a number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Money received from a guest (POS_Guest Flag 'D') or a company (Flag 'C'): a RecAmount row
    /// in POS_Buyer_Vendor_Trn numbered from POS_Config.Rec_RefNo, then the receipt prints on
    /// the bill printer. The guest's dues are the sum of PayAmount - RecAmount.
    /// </summary>
    public partial class frmGuestReceipt : Form
    {
        public frmGuestReceipt()
        {
            InitializeComponent();
        }

        private void frmGuestReceipt_Load(object sender, EventArgs e)
        {
            cboSettMode.DataSource = global.GetDataset("select ID,SETT_DESC from POS_SETTLEMENT_MST where Status='A' order by ID", "tbl").Tables[0];
            cboSettMode.DisplayMember = "SETT_DESC";
            cboSettMode.ValueMember = "ID";
            cboGuest.DataSource = global.GetDataset("select ID,GuestName from POS_Guest where Flag in('D','C') order by GuestName", "tbl").Tables[0];
            cboGuest.DisplayMember = "GuestName";
            cboGuest.ValueMember = "ID";
            cboGuest.SelectedIndex = -1;
            // Binding the list and resetting the index to -1 come before this line, so they run no
            // dues query at load and no guest starts out chosen.
            cboGuest.SelectedIndexChanged += new EventHandler(cboGuest_SelectedIndexChanged);
        }

        private void cboGuest_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblDues.Text = "";
            if (cboGuest.SelectedIndex < 0)
                return;
            // Dues are summed over every transaction row of the guest, payments minus receipts;
            // for example, rows Pay 500/Rec 0 and Pay 0/Rec 200 give 300.
            SqlDataAdapter da = new SqlDataAdapter("Select Sum(PayAmount-RecAmount) as Dues from POS_Buyer_Vendor_Trn where GuestID=@GuestID", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@GuestID", cboGuest.SelectedValue.ToString());
            DataTable dt = new DataTable();
            da.Fill(dt);
            // SUM over no rows gives NULL, which ToString renders as empty, so a guest with no
            // rows shows Dues : 0.00 instead of failing the conversion.
            lblDues.Text = "Dues : " + (dt.Rows[0][0].ToString() == "" ? 0 : Convert.ToDouble(dt.Rows[0][0])).ToString("0.00");
        }

        /// <summary>
        /// Saves the receipt under the next number of the series and returns that number, or ""
        /// when the guest or the amount is missing.
        /// </summary>
        private string SaveReceipt()
        {
            double amount;
            if (cboGuest.SelectedIndex < 0)
            {
                MessageBox.Show("Select Guest", "Guest Receipt");
                return "";
            }
            // Text that is not a number, zero and negative amounts are all refused.
            if (!double.TryParse(txtAmount.Text, out amount) || amount <= 0)
            {
                MessageBox.Show("Enter Amount", "Guest Receipt");
                return "";
            }
            string recno = global.FindNextRefNo("Rec_RefNo");
            // An empty number from FindNextRefNo stops the save here, with nothing written and no
            // message from this method.
            if (recno == "")
                return "";
            // PayAmount is fixed at 0, so this row lowers the guest's dues by exactly the amount
            // received.
            SqlCommand cmd = new SqlCommand("Insert into POS_Buyer_Vendor_Trn(REF_No,DT,Time,GuestID,RecAmount,PayAmount,SETTID,UID,Payment_Remark) values(@RefNo,@DT,@Time,@GuestID,@RecAmount,0,@SettID,@UID,@Remark)", global.conn);
            cmd.Parameters.AddWithValue("@RefNo", recno);
            // DT is the business date as a yyyy/MM/dd string, while Time takes the machine clock,
            // so the two can differ.
            cmd.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            cmd.Parameters.AddWithValue("@Time", DateTime.Now);
            cmd.Parameters.AddWithValue("@GuestID", cboGuest.SelectedValue.ToString());
            cmd.Parameters.AddWithValue("@RecAmount", amount);
            cmd.Parameters.AddWithValue("@SettID", cboSettMode.SelectedValue);
            cmd.Parameters.AddWithValue("@UID", global.objmain.GetUID());
            cmd.Parameters.AddWithValue("@Remark", txtRemark.Text);
            cmd.ExecuteNonQuery();
            // The counter advances only after the insert has run; if the insert throws, this
            // update is not reached and the number is not used up.
            cmd = new SqlCommand("Update POS_Config set Rec_RefNo=@NextRefNo", global.conn);
            cmd.Parameters.AddWithValue("@NextRefNo", global.GenNextNumber(recno));
            cmd.ExecuteNonQuery();
            txtAmount.Text = "";
            txtRemark.Text = "";
            // The handler is called directly so the dues label is refreshed with the new receipt
            // included.
            cboGuest_SelectedIndexChanged(cboGuest, EventArgs.Empty);
            return recno;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string recno = SaveReceipt();
            if (recno != "")
            {
                BillPrint bp = new BillPrint();
                bp.PrintGuestReceipt(global.objmain.Get_SYSDATE(), recno, false);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
