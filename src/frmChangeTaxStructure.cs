/*
 * Lets the user move every item in POS_ITEM_MST from one tax structure to another. On load, both
 * drop-down lists are bound to their own copy of the POS_TAXSTRU rows, showing TAXSTRUNAME and
 * carrying ID as the value. The Change button reads the two selected IDs and runs a single update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Moves the sale items of one tax structure (POS_TAXSTRU) to another.
    /// </summary>
    public partial class frmChangeTaxStructure : Form
    {
        public frmChangeTaxStructure()
        {
            InitializeComponent();
        }

        private void frmChangeTaxStructure_Load(object sender, EventArgs e)
        {
            cboFromTax.DataSource = global.GetDataset("select ID,TAXSTRUNAME from POS_TAXSTRU order by ID", "tbl").Tables[0];
            cboFromTax.DisplayMember = "TAXSTRUNAME";
            cboFromTax.ValueMember = "ID";
            // This list gets its own table from a second query, because two lists bound to one
            // DataSource would share a position and always show the same choice.
            cboToTax.DataSource = global.GetDataset("select ID,TAXSTRUNAME from POS_TAXSTRU order by ID", "tbl").Tables[0];
            cboToTax.DisplayMember = "TAXSTRUNAME";
            cboToTax.ValueMember = "ID";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SqlCommand cmd = new SqlCommand("update POS_ITEM_MST set TAXID=@to where TAXID=@from", global.conn);
            cmd.Parameters.AddWithValue("@from", Convert.ToInt32(cboFromTax.SelectedValue));
            cmd.Parameters.AddWithValue("@to", Convert.ToInt32(cboToTax.SelectedValue));
            // ExecuteNonQuery returns the number of rows the update touched, so the message
            // reports how many items now carry the target TAXID.
            MessageBox.Show(cmd.ExecuteNonQuery() + " Items Changed", "Change Tax Structure");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
