/*
 * Shows and saves one outlet's item rates. The load handler fills the outlet list and the grid,
 * and each change of outlet reloads the grid from the database into the shared items table. Save
 * replaces that outlet's stored rates with every row of that table, in one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// The sale items' rates at one outlet (POS_ITEM_RATE); an item without one shows its
    /// POS_ITEM_MST rate.
    /// </summary>
    public partial class frmitemRatePos : Form
    {
        /// <summary>
        /// Save reads rates from this table, so it must be the one last bound to the grid.
        /// </summary>
        DataTable items = new DataTable();

        public frmitemRatePos()
        {
            InitializeComponent();
        }

        private void frmitemRatePos_Load(object sender, EventArgs e)
        {
            cboPOS.DataSource = global.GetDataset("select ID,POS_DESC from POS_POS_MST order by ID", "tbl").Tables[0];
            cboPOS.DisplayMember = "POS_DESC";
            cboPOS.ValueMember = "ID";
            // Hooked only after ValueMember is set, so the handler reads an outlet ID and not a
            // row object; the direct call then loads the first outlet.
            cboPOS.SelectedIndexChanged += new EventHandler(cboPOS_SelectedIndexChanged);
            cboPOS_SelectedIndexChanged(cboPOS, EventArgs.Empty);
        }

        private void cboPOS_SelectedIndexChanged(object sender, EventArgs e)
        {
            SqlDataAdapter da = new SqlDataAdapter("select a.ID,a.ITEM_DESC as Description,ISNULL(b.ITEM_RATE,a.RATE) as Rate from POS_ITEM_MST a left join POS_ITEM_RATE b on b.ITEMID=a.ID and b.POSID=@pos order by a.ID", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@pos", Convert.ToInt32(cboPOS.SelectedValue));
            // A new table stops one outlet's rows from piling onto another's.
            items = new DataTable();
            da.Fill(items);
            grdItems.DataSource = items;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Every row is written back, so each item, even one showing its master rate, gets a
            // stored rate for this outlet.
            SqlCommand cmd = new SqlCommand("delete from POS_ITEM_RATE where POSID=@pos", global.conn);
            cmd.Parameters.AddWithValue("@pos", Convert.ToInt32(cboPOS.SelectedValue));
            cmd.Transaction = global.conn.BeginTransaction();
            cmd.ExecuteNonQuery();
            cmd.CommandText = "insert into POS_ITEM_RATE(POSID,ITEMID,ITEM_RATE) values(@pos,@item,@rate)";
            // Added once as placeholders; each row sets only their values, and @pos keeps the
            // outlet ID.
            cmd.Parameters.AddWithValue("@item", 0);
            cmd.Parameters.AddWithValue("@rate", 0m);
            foreach (DataRow dr in items.Rows)
            {
                cmd.Parameters["@item"].Value = dr["ID"];
                cmd.Parameters["@rate"].Value = dr["Rate"];
                cmd.ExecuteNonQuery();
            }
            cmd.Transaction.Commit();
            MessageBox.Show("Rates Saved", "Item Rate POS");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
