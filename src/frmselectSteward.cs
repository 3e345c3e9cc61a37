using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Bill modification's first step (frmManager sets TrnType "BILLMODIFY" and shows this
    /// modally): the steward is picked, then the billing screen opens in that mode.
    /// </summary>
    public partial class frmselectSteward : Form
    {
        public frmselectSteward()
        {
            InitializeComponent();
        }

        private void frmselectSteward_Load(object sender, EventArgs e)
        {
            SqlDataAdapter da = new SqlDataAdapter("select userid,Name from POS_EMP_MST where Status='A' order by Name", global.conn);
            DataTable dt = new DataTable();
            da.Fill(dt);
            cboSteward.DataSource = dt;
            cboSteward.DisplayMember = "Name";
            cboSteward.ValueMember = "userid";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cboSteward.SelectedValue == null)
            {
                MessageBox.Show("Steward Can't be Blank", "Steward");
                return;
            }
            frmposBilling frm = new frmposBilling();
            frm.strSteward = cboSteward.SelectedValue.ToString();
            DialogResult = DialogResult.OK;
            Close();
            frm.Show();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmselectSteward_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Without a steward no billing screen opens, so the mode must not reach the next one.
            if (DialogResult != DialogResult.OK)
                global.objmain.Set_TrnType("");
        }
    }
}
