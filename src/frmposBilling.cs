/*
 * Takes a table's items from the grid and either saves them as an order or re-bills a loaded bill;
 * the Bill button instead bills the table's open orders read back from the database. Load picks
 * the mode once, and it decides which buttons show and how items are numbered. For an order, the
 * grid goes through ItemTable to POS_SAVE_ORDER and the order is printed. For a bill, the open
 * items go through BillTaxes to POS_SAVE_BILL. For a modification, LoadBill must run first: it
 * fills the grid and sets strBillNo, strLastOrder and intLastSN, which btnAdd and ModifyBill then
 * use before POS_MODIFY_BILL and both prints.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// The billing screen (global.posBiling). It takes a table's orders (POS_SAVE_ORDER, then the
    /// KOT) and bills the table's open orders (POS_SAVE_BILL, then the bill). Opened for a bill
    /// modification (TrnType "BILLMODIFY" from frmselectSteward, or return value "BMA" from the
    /// tools) it loads a billed, unsettled bill, lets its items change and re-bills it
    /// (POS_MODIFY_BILL, which keeps the old version in the _MOD tables).
    /// </summary>
    public partial class frmposBilling : Form
    {
        /// <summary>The steward picked in frmselectSteward for a bill modification.</summary>
        public string strSteward = "";
        /// <summary>
        /// Set only in Load. It decides which buttons show, whether btnAdd attaches new rows to the
        /// loaded bill's last order, and whether ItemTable keeps each row's own S_No or numbers the
        /// rows itself.
        /// </summary>
        bool modifyMode = false;
        // The bill being modified, its last order and that order's last item number: new items
        // join that order.
        string strBillNo = "", strLastOrder = "";
        /// <summary>
        /// Example: if the last loaded row has S_No 5, the next item added gets 6 and the one after
        /// that gets 7.
        /// </summary>
        int intLastSN = 0;

        public frmposBilling()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs a parameterised query on the shared global.conn and returns every row. A
        /// SqlParameter can sit in only one command's collection, so callers that run two queries
        /// need new parameter objects for the second.
        /// </summary>
        DataTable Rows(string sql, params SqlParameter[] prms)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, global.conn);
            da.SelectCommand.Parameters.AddRange(prms);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Returns "" when no outlet is selected, and SaveOrder refuses to save in that case.
        /// </summary>
        string PosCode()
        {
            return cboPOS.SelectedValue == null ? "" : cboPOS.SelectedValue.ToString();
        }

        private void frmposBilling_Load(object sender, EventArgs e)
        {
            // The mode is read once and cleared, so the next billing screen opens for orders.
            modifyMode = global.objmain.Get_TrnType() == "BILLMODIFY" || global.objmain.Get_ReturnValue() == "BMA";
            global.objmain.Set_TrnType("");
            // Only "BMA" is cleared; any other return value is left as it is.
            if (global.objmain.Get_ReturnValue() == "BMA") global.objmain.Set_ReturnValue("");

            cboPOS.DataSource = Rows("select ID,POS_DESC from POS_POS_MST where Property_ID=@prop order by ID", new SqlParameter("@prop", global.objmain.getPropertyID()));
            cboPOS.DisplayMember = "POS_DESC";
            cboPOS.ValueMember = "ID";
            // An empty stored outlet code is turned into 0 before it is matched against the ID
            // values.
            cboPOS.SelectedValue = Convert.ToInt32(global.objmain.Get_strPosCode() == "" ? "0" : global.objmain.Get_strPosCode());

            DataTable stw = Rows("select userid,Name from POS_EMP_MST where Status='A' order by Name");
            // The blank first row means no steward. SaveOrder checks the shown text when a steward
            // is mandatory, and the blank row's value reaches the procedures as "".
            stw.Rows.InsertAt(stw.NewRow(), 0);
            cboSteward.DataSource = stw;
            cboSteward.DisplayMember = "Name";
            cboSteward.ValueMember = "userid";
            // A steward preset from frmselectSteward takes priority; LoadBill then keeps it
            // instead of the bill's steward.
            if (strSteward != "") cboSteward.SelectedValue = strSteward;

            // Rate is aliased Item_Rate because both the rate box and btnAdd read that column
            // name.
            cboItem.DataSource = Rows("select ID,Item_Desc,Rate as Item_Rate,TaxID from POS_ITEM_MST where Status='A' order by Item_Desc");
            cboItem.DisplayMember = "Item_Desc";
            cboItem.ValueMember = "ID";

            // The bill number box and Load button appear only when modifying, and the Bill button
            // is hidden, because in that mode Save does the re-billing.
            lblBillNo.Visible = txtBillNo.Visible = btnLoad.Visible = modifyMode;
            btnBill.Visible = !modifyMode;
            if (modifyMode)
            {
                Text = "Bill Modification";
                btnSave.Text = "Save Bill";
            }
        }

        /// <summary>
        /// Puts the item's master rate into the rate box, where it can still be edited, and reloads
        /// the variant list for that item.
        /// </summary>
        private void cboItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRowView item = cboItem.SelectedItem as DataRowView;
            if (item == null) return;
            txtRate.Text = Convert.ToDouble(item["Item_Rate"]).ToString("0.00");
            DataTable var = Rows("select Variant_Code,Variant_Name from POS_Variant where ItemID=@id order by Variant_Code", new SqlParameter("@id", item["ID"]));
            // The blank first row stands for no variant.
            var.Rows.InsertAt(var.NewRow(), 0);
            cboVariant.DataSource = var;
            cboVariant.DisplayMember = "Variant_Name";
            cboVariant.ValueMember = "Variant_Code";
            // Enabled only when the item has at least one real variant, since the blank row alone
            // gives a count of 1.
            cboVariant.Enabled = var.Rows.Count > 1;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            DataRowView item = cboItem.SelectedItem as DataRowView;
            double qty, rate;
            if (item == null)
            {
                MessageBox.Show("Item Can't be Blank", "Item");
                return;
            }
            // The quantity must parse and be above zero; the rate below only has to parse.
            if (!double.TryParse(txtQty.Text, out qty) || qty <= 0)
            {
                MessageBox.Show("Quantity must be more than zero", "Quantity");
                return;
            }
            if (!double.TryParse(txtRate.Text, out rate))
            {
                MessageBox.Show("Rate Can't be Blank", "Rate");
                return;
            }
            DataGridViewRow row = grdItems.Rows[grdItems.Rows.Add()];
            row.Cells["colItemID"].Value = item["ID"].ToString();
            row.Cells["colItem"].Value = item["Item_Desc"].ToString();
            row.Cells["colQty"].Value = qty;
            row.Cells["colRate"].Value = rate;
            // Items added here start with no discount. Rows loaded by LoadBill keep their stored
            // discount.
            row.Cells["colDisc"].Value = 0.0;
            row.Cells["colRemark"].Value = txtRemark.Text;
            row.Cells["colTaxID"].Value = item["TaxID"].ToString();
            // Keeps the master rate even when a different rate was typed in.
            row.Cells["colActRate"].Value = Convert.ToDouble(item["Item_Rate"]);
            DataRowView var = cboVariant.SelectedItem as DataRowView;
            // The blank variant row has a DBNull code, so the variant cells stay empty and
            // ItemTable writes no variant row for this item.
            if (var != null && var["Variant_Code"] != DBNull.Value)
            {
                row.Cells["colVariantID"].Value = var["Variant_Code"].ToString();
                row.Cells["colVariant"].Value = var["Variant_Name"].ToString();
            }
            // When modifying, a new item joins the bill's last order with the next serial number.
            // In order mode both cells stay empty and ItemTable numbers the rows.
            if (modifyMode)
            {
                intLastSN++;
                row.Cells["colOrderNo"].Value = strLastOrder;
                row.Cells["colSNo"].Value = intLastSN;
            }
            // Resets the quantity and remark for the next item. The item and rate stay as they
            // are.
            txtQty.Text = "1";
            txtRemark.Text = "";
        }

        /// <summary>
        /// The grid as global.Item() rows, and the variants as global.Variant() rows. A new order's
        /// items are numbered 1, 2, ... in grid order.
        /// </summary>
        DataTable ItemTable(DataTable variants)
        {
            // One row is added per grid row, in grid order.
            DataTable items = global.Item();
            int sn = 0;
            foreach (DataGridViewRow row in grdItems.Rows)
            {
                sn++;
                DataRow dr = items.NewRow();
                dr["ITEMID"] = row.Cells["colItemID"].Value.ToString();
                dr["ITEM_QTY"] = Convert.ToDouble(row.Cells["colQty"].Value);
                dr["ITEM_RATE"] = Convert.ToDouble(row.Cells["colRate"].Value);
                dr["DISC"] = Convert.ToDouble(row.Cells["colDisc"].Value);
                // An empty tax id leaves TAXID as DBNull, which BillTaxes reads as "" and skips.
                if (Convert.ToString(row.Cells["colTaxID"].Value) != "") dr["TAXID"] = Convert.ToInt32(row.Cells["colTaxID"].Value);
                dr["Remark"] = Convert.ToString(row.Cells["colRemark"].Value);
                dr["ACT_RATE"] = Convert.ToDouble(row.Cells["colActRate"].Value);
                // In order mode this is "" because btnAdd leaves the cell empty.
                dr["ORD_NO"] = Convert.ToString(row.Cells["colOrderNo"].Value);
                // Example: three rows in order mode become SN 1, 2 and 3. In modify mode each row
                // keeps its loaded or btnAdd number, so serials already saved do not shift.
                dr["SN"] = modifyMode ? Convert.ToInt32(row.Cells["colSNo"].Value) : sn;
                items.Rows.Add(dr);
                // The SN and ORDER_NO values are copied from the item row, so each variant row
                // matches its item. The variant code must convert to an integer.
                if (Convert.ToString(row.Cells["colVariantID"].Value) != "")
                {
                    DataRow v = variants.NewRow();
                    v["VARIANTID"] = Convert.ToInt32(row.Cells["colVariantID"].Value);
                    v["ITEMID"] = Convert.ToInt32(dr["ITEMID"]);
                    v["SN"] = dr["SN"];
                    v["ORDER_NO"] = dr["ORD_NO"];
                    v["QTY"] = dr["ITEM_QTY"];
                    variants.Rows.Add(v);
                }
            }
            return items;
        }

        /// <summary>
        /// Works out a bill from its items: each item's taxes come from objmain.CalculateTax and go
        /// to the item's Tax1..Tax4 in the order of its tax structure (TaxSrNo) and, summed per tax,
        /// to the global.TaxTrn() rows returned. With Round_DBL the total is rounded to the rupee.
        /// </summary>
        DataTable BillTaxes(DataTable items, out double subTotal, out double disc, out double roundOff, out double total)
        {
            // Uses the first row of POS_Config and throws if that table is empty.
            DataRow cfg = Rows("select Round_DBL from POS_Config").Rows[0];
            // Adds Tax1..Tax4 columns to the caller's table, so a table can pass through here only
            // once; adding the columns a second time throws.
            for (int k = 1; k <= 4; k++) items.Columns.Add("Tax" + k, typeof(double));
            DataTable taxes = global.TaxTrn();
            double taxTotal = 0;
            subTotal = 0;
            disc = 0;
            foreach (DataRow dr in items.Rows)
            {
                // DISC is a percentage of qty × rate. Example: qty 2, rate 150, DISC 10 gives amt
                // 300 and discAmt 30.
                double amt = Convert.ToDouble(dr["ITEM_QTY"]) * Convert.ToDouble(dr["ITEM_RATE"]);
                double discAmt = amt * Convert.ToDouble(dr["DISC"]) / 100;
                subTotal += amt;
                disc += discAmt;
                for (int k = 1; k <= 4; k++) dr["Tax" + k] = 0.0;
                // CalculateTax gets the tax id, the gross amount and the discount amount as
                // strings. An empty result means no tax for this item.
                string tax = dr["TAXID"].ToString() == "" ? "" : global.objmain.CalculateTax(dr["TAXID"].ToString(), amt.ToString(), discAmt.ToString(), null);
                if (tax == "") continue;
                // Records are split on char 2 and fields on char 1. As used here, field 0 is the
                // tax name, field 1 the tax amount and field 2 the taxable amount.
                string[] recs = tax.Split(Convert.ToChar(2));
                for (int n = 0; n < recs.Length; n++)
                {
                    string[] f = recs[n].Split(Convert.ToChar(1));
                    double t = Convert.ToDouble(f[1]);
                    taxTotal += t;
                    // Only the first four taxes of an item get columns, but every tax counts in
                    // taxTotal and in the summary.
                    if (n < 4) dr["Tax" + (n + 1)] = t;
                    // Taxes are summed per name across all items. Quotes are doubled so that the
                    // name is valid inside the Select filter.
                    DataRow[] found = taxes.Select("TaxName='" + f[0].Replace("'", "''") + "'");
                    DataRow tr = found.Length > 0 ? found[0] : taxes.NewRow();
                    if (found.Length == 0)
                    {
                        tr["TaxName"] = f[0];
                        tr["Taxable"] = 0.0;
                        tr["Tax"] = 0.0;
                        taxes.Rows.Add(tr);
                    }
                    tr["Taxable"] = (double)tr["Taxable"] + Convert.ToDouble(f[2]);
                    tr["Tax"] = (double)tr["Tax"] + t;
                }
            }
            // The rate is tax × 100 / taxable, rounded to 2 places, and 0 when nothing is taxable.
            // Example: taxable 270 and tax 13.5 give 5.
            foreach (DataRow tr in taxes.Rows)
                tr["Tax_Per"] = (double)tr["Taxable"] == 0 ? 0 : Math.Round((double)tr["Tax"] * 100 / (double)tr["Taxable"], 2);
            // Example: 300 − 30 + 13.5 = 283.5.
            total = Math.Round(subTotal - disc + taxTotal, 2);
            roundOff = 0;
            // An empty or NULL Round_DBL counts as off; checking for "" first stops
            // Convert.ToBoolean from failing on "".
            if (cfg["Round_DBL"].ToString() != "" && Convert.ToBoolean(cfg["Round_DBL"]))
            {
                // Midpoint rounding goes away from zero. Example: 283.5 becomes 284 with roundOff
                // 0.5, and 283.49 becomes 283 with roundOff −0.49.
                roundOff = Math.Round(Math.Round(total, 0, MidpointRounding.AwayFromZero) - total, 2);
                total = Math.Round(total + roundOff, 2);
            }
            // The discount is rounded only at the end; subTotal is returned unrounded.
            disc = Math.Round(disc, 2);
            return taxes;
        }

        /// <summary>
        /// Saves the grid as a new order of the table and clears the grid; returns the order
        /// number, or "" when the order is refused.
        /// </summary>
        private string SaveOrder()
        {
            if (PosCode() == "")
            {
                MessageBox.Show("Outlet Can't be Blank", "POS");
                return "";
            }
            if (txtTable.Text.Trim() == "")
            {
                MessageBox.Show("Table Can't be Blank", "Table");
                return "";
            }
            if (global.g_strstwmandatory && cboSteward.Text == "")
            {
                MessageBox.Show("Steward Can't be Blank", "Steward");
                return "";
            }
            int pax;
            // Covers that do not parse become 0, which is refused only when covers are mandatory.
            int.TryParse(txtCovers.Text, out pax);
            if (global.g_strcovermandatory && pax <= 0)
            {
                MessageBox.Show("Covers Can't be Blank", "Covers");
                return "";
            }
            if (grdItems.Rows.Count == 0)
            {
                MessageBox.Show("No item in the order", "Order");
                return "";
            }
            // ItemTable fills this table as it builds the item rows.
            DataTable variants = global.Variant();
            DataTable items = ItemTable(variants);
            SqlCommand cmd = new SqlCommand("POS_SAVE_ORDER", global.conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Propertyid", global.objmain.getPropertyID());
            cmd.Parameters.AddWithValue("@pos", PosCode());
            // The business date is passed here as a date value, while the queries in this form
            // pass it as a "yyyy/MM/dd" string.
            cmd.Parameters.AddWithValue("@dt", global.objmain.Get_SYSDATE());
            cmd.Parameters.AddWithValue("@tbl", txtTable.Text.Trim());
            cmd.Parameters.AddWithValue("@stw", Convert.ToString(cboSteward.SelectedValue));
            cmd.Parameters.AddWithValue("@pax", pax);
            cmd.Parameters.AddWithValue("@uid", global.objmain.GetUID());
            cmd.Parameters.AddWithValue("@IPADD", global.objmain.Get_IPADD());
            // DataTable values are sent as table-valued parameters.
            cmd.Parameters.AddWithValue("@tmpitem", items);
            cmd.Parameters.AddWithValue("@tmpvariant", variants);
            cmd.Parameters.Add("@orderno", SqlDbType.NVarChar, 20).Direction = ParameterDirection.Output;
            cmd.ExecuteNonQuery();
            // The grid is cleared only after the procedure succeeds. If it throws, the items stay
            // in the grid and btnSave_Click shows the error.
            grdItems.Rows.Clear();
            return cmd.Parameters["@orderno"].Value.ToString();
        }

        /// <summary>
        /// Bills the table's open orders of the business date; returns the bill number, or ""
        /// when there is nothing to bill.
        /// </summary>
        private string MakeBill(out double total)
        {
            total = 0;
            // Reads the items of every open (STS 'O') order of the table on the business date,
            // across all its orders. The grid plays no part in this.
            DataTable rows = Rows("select b.Order_No,b.S_No,b.ItemID,b.Item_Qty,b.Item_Rate,b.Item_Disc,b.Taxid from POS_ORDER_TRN a,POS_ITEM_TRN b " +
                "where a.Order_No=b.Order_No and a.POSID=b.POSID and a.DT=b.DT and a.POSID=@pos and a.DT=@dt and a.Tbl=@tbl and a.STS='O' order by b.Order_No,b.S_No",
                new SqlParameter("@pos", PosCode()), new SqlParameter("@dt", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd")), new SqlParameter("@tbl", txtTable.Text.Trim()));
            if (rows.Rows.Count == 0)
            {
                MessageBox.Show("No open order for this table", "Bill");
                return "";
            }
            DataTable items = global.Item();
            foreach (DataRow r in rows.Rows)
            {
                DataRow dr = items.NewRow();
                dr["ITEMID"] = r["ItemID"].ToString();
                dr["ITEM_QTY"] = Convert.ToDouble(r["Item_Qty"]);
                dr["ITEM_RATE"] = Convert.ToDouble(r["Item_Rate"]);
                dr["DISC"] = Convert.ToDouble(r["Item_Disc"]);
                // Taxid is copied as it is; a NULL means no tax in BillTaxes.
                dr["TAXID"] = r["Taxid"];
                dr["ORD_NO"] = r["Order_No"].ToString();
                dr["SN"] = r["S_No"];
                items.Rows.Add(dr);
            }
            double subTotal, disc, roundOff;
            DataTable taxes = BillTaxes(items, out subTotal, out disc, out roundOff, out total);
            SqlCommand cmd = new SqlCommand("POS_SAVE_BILL", global.conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Propertyid", global.objmain.getPropertyID());
            cmd.Parameters.AddWithValue("@pos", PosCode());
            cmd.Parameters.AddWithValue("@dt", global.objmain.Get_SYSDATE());
            cmd.Parameters.AddWithValue("@uid", global.objmain.GetUID());
            cmd.Parameters.AddWithValue("@IPADD", global.objmain.Get_IPADD());
            cmd.Parameters.AddWithValue("@sub_total", subTotal);
            cmd.Parameters.AddWithValue("@disc", disc);
            cmd.Parameters.AddWithValue("@roundoff", roundOff);
            cmd.Parameters.AddWithValue("@total", total);
            cmd.Parameters.AddWithValue("@tmpitem", items);
            cmd.Parameters.AddWithValue("@tmptax", taxes);
            // The procedure returns the new bill number through this output parameter.
            cmd.Parameters.Add("@billno", SqlDbType.NVarChar, 20).Direction = ParameterDirection.Output;
            cmd.ExecuteNonQuery();
            string billNo = cmd.Parameters["@billno"].Value.ToString();
            lblBill.Text = "Bill " + billNo + "   Total " + total.ToString("0.00");
            return billNo;
        }

        /// <summary>
        /// Loads a billed, unsettled bill of the business date for modification.
        /// </summary>
        private void LoadBill()
        {
            // Only a bill of the current outlet and business date with STS 'B' can be loaded.
            SqlParameter[] prm = { new SqlParameter("@pos", PosCode()), new SqlParameter("@dt", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd")), new SqlParameter("@billno", txtBillNo.Text.Trim()) };
            DataTable bill = Rows("select * from POS_BILL_TRN where POSID=@pos and DT=@dt and Bill_No=@billno and STS='B'", prm);
            if (bill.Rows.Count == 0)
            {
                MessageBox.Show("No unsettled bill " + txtBillNo.Text.Trim() + " today", "Bill Modification");
                return;
            }
            // New parameter objects, because the ones above already belong to the first query's
            // command.
            prm = new SqlParameter[] { new SqlParameter("@pos", PosCode()), new SqlParameter("@dt", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd")), new SqlParameter("@billno", txtBillNo.Text.Trim()) };
            // Gathers the items of every order that carries this bill number, with the item name.
            // The left joins keep items that have no variant, and those come back with empty
            // variant fields.
            DataTable items = Rows("select b.*,c.Item_Desc as Name,d.Variant_Code,e.Variant_Name from POS_ORDER_TRN a join POS_ITEM_TRN b on a.Order_No=b.Order_No and a.POSID=b.POSID and a.DT=b.DT " +
                "join POS_ITEM_MST c on c.ID=b.ItemID left join POS_Variant_Trn d on d.Order_No=b.Order_No and d.POSID=b.POSID and d.DT=b.DT and d.S_No=b.S_No " +
                "left join POS_Variant e on e.Variant_Code=d.Variant_Code where a.POSID=@pos and a.DT=@dt and a.Bill_No=@billno order by b.Order_No,b.S_No", prm);
            strBillNo = bill.Rows[0]["Bill_No"].ToString();
            txtTable.Text = bill.Rows[0]["Tbl"].ToString();
            txtCovers.Text = bill.Rows[0]["Pax"].ToString();
            if (strSteward == "") cboSteward.SelectedValue = bill.Rows[0]["Stw"].ToString();
            // The grid is replaced by the bill's items, so unsaved rows are lost.
            grdItems.Rows.Clear();
            foreach (DataRow dr in items.Rows)
            {
                DataGridViewRow row = grdItems.Rows[grdItems.Rows.Add()];
                row.Cells["colItemID"].Value = dr["ItemID"].ToString();
                row.Cells["colItem"].Value = dr["Name"].ToString();
                row.Cells["colQty"].Value = Convert.ToDouble(dr["Item_Qty"]);
                row.Cells["colRate"].Value = Convert.ToDouble(dr["Item_Rate"]);
                row.Cells["colDisc"].Value = Convert.ToDouble(dr["Item_Disc"]);
                row.Cells["colRemark"].Value = dr["Item_Remark"].ToString();
                row.Cells["colTaxID"].Value = dr["Taxid"].ToString();
                // A NULL Order_Rate is shown as 0.
                row.Cells["colActRate"].Value = dr["Order_Rate"] == DBNull.Value ? 0 : Convert.ToDouble(dr["Order_Rate"]);
                row.Cells["colVariantID"].Value = dr["Variant_Code"].ToString();
                row.Cells["colVariant"].Value = dr["Variant_Name"].ToString();
                row.Cells["colOrderNo"].Value = dr["Order_No"].ToString();
                row.Cells["colSNo"].Value = Convert.ToInt32(dr["S_No"]);
                // After the loop these hold the order and serial of the last row in Order_No, S_No
                // order, which btnAdd continues from.
                strLastOrder = dr["Order_No"].ToString();
                intLastSN = Convert.ToInt32(dr["S_No"]);
            }
        }

        /// <summary>
        /// Re-bills the loaded bill with the grid's items; false when there is nothing to save.
        /// </summary>
        private bool ModifyBill(out double total)
        {
            total = 0;
            // strBillNo stays "" until LoadBill finds a bill, and btnSave_Click resets it after
            // each save.
            if (strBillNo == "")
            {
                MessageBox.Show("Bill No Can't be Blank", "Bill No");
                return false;
            }
            if (grdItems.Rows.Count == 0)
            {
                MessageBox.Show("No item in the order", "Order");
                return false;
            }
            DataTable variants = global.Variant();
            // In modify mode ItemTable keeps each row's order number and serial.
            DataTable items = ItemTable(variants);
            double subTotal, disc, roundOff;
            DataTable taxes = BillTaxes(items, out subTotal, out disc, out roundOff, out total);
            SqlCommand cmd = new SqlCommand("POS_MODIFY_BILL", global.conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Propertyid", global.objmain.getPropertyID());
            cmd.Parameters.AddWithValue("@pos", PosCode());
            cmd.Parameters.AddWithValue("@dt", global.objmain.Get_SYSDATE());
            cmd.Parameters.AddWithValue("@billno", strBillNo);
            cmd.Parameters.AddWithValue("@stw", Convert.ToString(cboSteward.SelectedValue));
            cmd.Parameters.AddWithValue("@uid", global.objmain.GetUID());
            // The same user id is sent as both @uid and @auid.
            cmd.Parameters.AddWithValue("@auid", global.objmain.GetUID());
            cmd.Parameters.AddWithValue("@IPADD", global.objmain.Get_IPADD());
            cmd.Parameters.AddWithValue("@sub_total", subTotal);
            cmd.Parameters.AddWithValue("@disc", disc);
            cmd.Parameters.AddWithValue("@roundoff", roundOff);
            cmd.Parameters.AddWithValue("@total", total);
            cmd.Parameters.AddWithValue("@tmpitem", items);
            cmd.Parameters.AddWithValue("@tmpvariant", variants);
            cmd.Parameters.AddWithValue("@tmptax", taxes);
            // There is no output parameter: the bill keeps its number.
            cmd.ExecuteNonQuery();
            lblBill.Text = "Bill " + strBillNo + "   Total " + total.ToString("0.00");
            return true;
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                LoadBill();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // After a modification, both the order slip and the bill are reprinted for the
                // same bill number.
                if (modifyMode)
                {
                    double total;
                    if (!ModifyBill(out total)) return;
                    new OrderPrint().PrintOrderBillModify(global.objmain.Get_SYSDATE(), PosCode(), strBillNo, false, "M");
                    new BillPrint().PrintBill(global.objmain.Get_SYSDATE(), PosCode(), strBillNo, false, total);
                    // Clearing the bill number means another save needs a new Load first.
                    strBillNo = "";
                    grdItems.Rows.Clear();
                }
                else
                {
                    string orderNo = SaveOrder();
                    // SaveOrder has already shown why it refused and cleared the grid when it
                    // succeeded.
                    if (orderNo == "") return;
                    new OrderPrint().PrintOrder(global.objmain.Get_SYSDATE(), PosCode(), orderNo, false, "N");
                    lblBill.Text = "Order " + orderNo + " saved";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Bills what is already saved as open orders; items still in the grid are not included.
        /// </summary>
        private void btnBill_Click(object sender, EventArgs e)
        {
            try
            {
                double total;
                string billNo = MakeBill(out total);
                // An empty number means MakeBill found no open order and has already said so.
                if (billNo == "") return;
                new BillPrint().PrintBill(global.objmain.Get_SYSDATE(), PosCode(), billNo, false, total);
            }
            catch (Exception ex)
            {
                // Any database or print error is only shown here; nothing is undone in this form.
                MessageBox.Show(ex.Message, "Error");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
