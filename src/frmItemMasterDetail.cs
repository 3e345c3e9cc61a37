/*
 * Fills the five pickers with plain description strings and the grid with ID, code, description
 * and rate. Clicking a row loads that item into the fields. Save turns each picked description
 * back into the value the item row stores, checks the fields, then inserts or updates depending on
 * itemID. New clears the fields and itemID, which puts the form back into insert mode; Save calls
 * it afterwards and reloads the grid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Item Master: lists the sale items of POS_ITEM_MST and adds or changes one. Category,
    /// group, kitchen, unit and tax structure are picked by description; global.cs's lookups give
    /// the master's code, and the item stores that master's ID (shown back through the reverses).
    /// </summary>
    public partial class frmItemMasterDetail : Form
    {
        /// <summary>
        /// ID of the item loaded from the grid; an empty value makes Save insert a new row instead
        /// of updating.
        /// </summary>
        string itemID = "";

        public frmItemMasterDetail()
        {
            InitializeComponent();
        }

        private void frmItemMasterDetail_Load(object sender, EventArgs e)
        {
            FillCombo(cboCategory, "select Cat_Desc from POS_CAT_MST order by Cat_Desc");
            FillCombo(cboGroup, "select Grp_Desc from POS_GROUP_MST order by Grp_Desc");
            FillCombo(cboKitchen, "select Kit_Desc from POS_KIT_MST order by Kit_Desc");
            FillCombo(cboUOM, "select UOM_Desc from POS_UOM_MST order by UOM_Desc");
            FillCombo(cboTaxStru, "select TaxStruName from POS_Taxstru order by TaxStruName");
            FillItems();
        }

        private void FillCombo(ComboBox cbo, string sql)
        {
            // The items hold only description text, so a selection carries no ID; codes and IDs
            // are looked up again at save time.
            cbo.Items.Clear();
            foreach (DataRow dr in global.GetDataset(sql, "tbl").Tables[0].Rows)
                cbo.Items.Add(dr[0].ToString());
        }

        private void FillItems()
        {
            // grdItems_CellClick reads the ID column from this result to load the full row.
            grdItems.DataSource = global.GetDataset("select ID,Item_Code,Item_Desc,Rate as Item_Rate from POS_ITEM_MST order by ID", "tbl").Tables[0];
        }

        private void grdItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header arrive with RowIndex -1.
            if (e.RowIndex < 0)
                return;
            SqlDataAdapter da = new SqlDataAdapter("select * from POS_ITEM_MST where ID=@ID", global.conn);
            da.SelectCommand.Parameters.AddWithValue("@ID", grdItems.Rows[e.RowIndex].Cells["ID"].Value.ToString());
            DataTable dt = new DataTable();
            da.Fill(dt);
            foreach (DataRow dr in dt.Rows)
            {
                itemID = dr["ID"].ToString();
                txtItemCode.Text = dr["Item_Code"].ToString();
                txtItemDesc.Text = dr["Item_Desc"].ToString();
                // CatID, GrpID and KitID hold master IDs, so each is turned first into that
                // master's code and then into its description. The unit and tax values are
                // converted from the stored value in one step.
                cboCategory.Text = global.GetCatDesc(Lookup("select Cat_Code from POS_CAT_MST where ID=@V", dr["CatID"].ToString()));
                cboGroup.Text = global.GetGroupdesc(Lookup("select Grp_Code from POS_GROUP_MST where ID=@V", dr["GrpID"].ToString()));
                cboKitchen.Text = global.GetKitchenDescription(Lookup("select Kit_Code from POS_KIT_MST where ID=@V", dr["KitID"].ToString()));
                cboUOM.Text = global.GetUOMDesc(dr["Item_UOM"].ToString());
                txtRate.Text = dr["Rate"].ToString();
                cboTaxStru.Text = global.getTaxStruDesc(dr["TaxID"].ToString());
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // This is the reverse path: description to code through global, then code to ID.
            // Lookup yields an empty string when the second step finds no ID, and the checks below
            // treat that as not selected.
            string cat = Lookup("select ID from POS_CAT_MST where Cat_Code=@V", global.GetCatCode(cboCategory.Text));
            string grp = Lookup("select ID from POS_GROUP_MST where Grp_Code=@V", global.GetGroupCode(cboGroup.Text));
            string kit = Lookup("select ID from POS_KIT_MST where Kit_Code=@V", global.GetKitchenCode(cboKitchen.Text));
            string uom = global.GetUOMCode(cboUOM.Text);
            int tax = global.getTaxStruCode(cboTaxStru.Text);
            double rate;
            string missing = "";
            // Only the first missing field is reported. The item code is not checked, so it can be
            // saved empty.
            if (txtItemDesc.Text.Trim() == "") missing = "Enter the item description";
            else if (cat == "") missing = "Select the category";
            else if (grp == "") missing = "Select the group";
            else if (kit == "") missing = "Select the kitchen";
            else if (uom == "") missing = "Select the unit";
            else if (!double.TryParse(txtRate.Text, out rate)) missing = "Enter the rate";
            else if (tax == 0) missing = "Select the tax structure";
            if (missing != "")
            {
                MessageBox.Show(missing, "Item Master");
                return;
            }
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = global.conn;
            // A new ID is max(ID)+1, computed inside the insert. An empty table starts at 1, and
            // if the highest ID is 41 the new item gets 42.
            if (itemID == "")
                cmd.CommandText = "insert into POS_ITEM_MST(ID,Item_Code,Item_Desc,CatID,GrpID,KitID,Item_UOM,Rate,TaxID) values((select ISNULL(max(ID),0)+1 from POS_ITEM_MST),@Code,@Desc,@Cat,@Grp,@Kit,@UOM,@Rate,@Tax)";
            else
                cmd.CommandText = "update POS_ITEM_MST set Item_Code=@Code,Item_Desc=@Desc,CatID=@Cat,GrpID=@Grp,KitID=@Kit,Item_UOM=@UOM,Rate=@Rate,TaxID=@Tax where ID=@ID";
            cmd.Parameters.AddWithValue("@Code", txtItemCode.Text.Trim());
            cmd.Parameters.AddWithValue("@Desc", txtItemDesc.Text.Trim());
            cmd.Parameters.AddWithValue("@Cat", cat);
            cmd.Parameters.AddWithValue("@Grp", grp);
            cmd.Parameters.AddWithValue("@Kit", kit);
            cmd.Parameters.AddWithValue("@UOM", uom);
            cmd.Parameters.AddWithValue("@Rate", Convert.ToDouble(txtRate.Text));
            cmd.Parameters.AddWithValue("@Tax", tax);
            // @ID is added in both modes, but the insert text has no @ID, so it takes effect only
            // in the update.
            cmd.Parameters.AddWithValue("@ID", itemID);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            // Clearing resets itemID, so the next Save inserts again unless a grid row is clicked
            // first.
            btnNew_Click(sender, e);
            FillItems();
        }

        private string Lookup(string sql, string value)
        {
            SqlCommand cmd = new SqlCommand(sql, global.conn);
            cmd.Parameters.AddWithValue("@V", value);
            object o = cmd.ExecuteScalar();
            cmd.Dispose();
            // ExecuteScalar gives null when no row comes back and DBNull when the value is NULL;
            // both become an empty string.
            return o == null || o == DBNull.Value ? "" : o.ToString();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            itemID = "";
            txtItemCode.Text = "";
            txtItemDesc.Text = "";
            global.ClearCombo(cboCategory, cboGroup, cboKitchen, cboUOM, cboTaxStru);
            txtRate.Text = "";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
