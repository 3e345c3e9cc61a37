/*
 * Opens and closes numbered shifts for the current business date by adding rows to POS_SHIFT_OP,
 * one 'O' row to open a shift and one 'C' row to close it. FillShifts rebuilds the form's state
 * from that day's rows: how many shifts were opened, which one is still open, and so which button
 * is enabled. Each button checks that state again, writes its row, tells objmain the current shift
 * name and then calls FillShifts so the counters match the table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Opens and closes the shifts of the business date in POS_SHIFT_OP (Flag 'O' open, 'C'
    /// close), at most POS_Config.No_Shift a day. ShiftOp "O" comes from prcCheckShift.
    /// </summary>
    public partial class frmShiftOp : Form
    {
        /// <summary>
        /// Set by the caller before the form is shown; "O" makes Load put focus on the open button
        /// when it is enabled.
        /// </summary>
        public string ShiftOp = "";
        string openShift = "";
        int opened = 0;

        public frmShiftOp()
        {
            InitializeComponent();
        }

        private void frmShiftOp_Load(object sender, EventArgs e)
        {
            FillShifts();
            if (ShiftOp == "O" && btnOpenShift.Enabled)
                btnOpenShift.Select();
        }

        private void FillShifts()
        {
            // Flag desc puts a name's 'O' row before its 'C' row, which the loop below needs in
            // order to clear an open shift once it is closed.
            SqlDataAdapter da = new SqlDataAdapter("select S_Name,Flag from POS_SHIFT_OP where DT=@DT order by S_Name,Flag desc", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            DataTable dt = new DataTable();
            da.Fill(dt);
            grdShift.DataSource = dt;
            opened = 0;
            openShift = "";
            // For rows Shift 1 O, Shift 1 C and Shift 2 O, opened ends at 2 and openShift ends as
            // "Shift 2".
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["Flag"].ToString() == "O") { opened++; openShift = dr["S_Name"].ToString(); }
                else if (dr["S_Name"].ToString() == openShift) openShift = "";
            }
            lblShift.Text = openShift == "" ? "No shift open" : openShift + " is open";
            // A new shift may be opened only when none is open and fewer than the configured
            // number of shifts have been opened today.
            btnOpenShift.Enabled = openShift == "" && opened < global.objmain.Get_intNoFShift();
            btnCloseShift.Enabled = openShift != "";
        }

        private void SaveShift(string name, string flag)
        {
            SqlCommand cmd = new SqlCommand("Insert into POS_SHIFT_OP(DT,S_Name,Flag) values(@DT,@Name,@Flag)", global.conn);
            cmd.Parameters.AddWithValue("@DT", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            cmd.Parameters.AddWithValue("@Name", name);
            cmd.Parameters.AddWithValue("@Flag", flag);
            cmd.ExecuteNonQuery();
        }

        private void btnOpenShift_Click(object sender, EventArgs e)
        {
            // Repeats the enable rule from FillShifts.
            if (openShift != "" || opened >= global.objmain.Get_intNoFShift())
            {
                MessageBox.Show("No more shifts can be opened today", "Shift");
                return;
            }
            // The name comes from the count of shifts opened today: with 1 opened, the new shift
            // is "Shift 2".
            string name = "Shift " + (opened + 1);
            SaveShift(name, "O");
            global.objmain.Set_Shift(name);
            FillShifts();
        }

        private void btnCloseShift_Click(object sender, EventArgs e)
        {
            if (openShift == "")
            {
                MessageBox.Show("No shift is open", "Shift");
                return;
            }
            SaveShift(openShift, "C");
            global.objmain.Set_Shift("");
            FillShifts();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
