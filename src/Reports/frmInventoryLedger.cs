/*
 * Builds an inventory ledger for one store and a date range on a Windows Forms screen, and can
 * print it. Load fills the store list and selects the default store from POS_Config. The Show
 * button reads transaction rows joined to their bill headers, grouped by item. For each item the
 * grid gets an opening-balance row, one row per receipt or issue with a running closing quantity
 * and value, then a totals row and a balance row. The grid is the only hand-off to Print, which
 * reads cells by index and so needs Show to have run first. Double-clicking a purchase, transfer
 * or wastage row opens that transaction's own form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using System.Data.SqlClient;

namespace Restaurant.Reports
{
    public class frmInventoryLedger : Form
    {
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Bound to the store table: SelectedValue is the S_Code sent to every query, while Text is
        /// the store name checked for blank and printed in the report header.
        /// </summary>
        private System.Windows.Forms.ComboBox cbostore;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Holds an item ID or a category ID, depending on which radio button is checked; left
        /// empty, the ledger covers every item in the store.
        /// </summary>
        private System.Windows.Forms.TextBox txtItemCode;
        private System.Windows.Forms.Button btnItemHelp;
        private System.Windows.Forms.TextBox txtItemName;
        private System.Windows.Forms.DataGridView grd;
        private System.Windows.Forms.Button btnShow;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// These 17 columns are added to the grid in this order, so they are cells 0 to 16; every
        /// method here addresses cells by that index rather than by name.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn RefNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Code;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nam;
        private System.Windows.Forms.DataGridViewTextBoxColumn TrnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn UOM;
        private System.Windows.Forms.DataGridViewTextBoxColumn Remark;
        private System.Windows.Forms.DataGridViewTextBoxColumn RecQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn RecRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn RecAmt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ISSQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn ISSRATE;
        private System.Windows.Forms.DataGridViewTextBoxColumn ISSAMT;
        private System.Windows.Forms.DataGridViewTextBoxColumn CloQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn CloAmt;
        private System.Windows.Forms.DataGridViewTextBoxColumn VendorRefNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemRem;
        private Panel panel1;
        /// <summary>
        /// Decides whether txtItemCode is read against the item master or the category master, both
        /// in lookups and in the Show query.
        /// </summary>
        private RadioButton optcategory;
        private RadioButton optItem;
        private System.ComponentModel.IContainer components = null;

        public frmInventoryLedger()
        {
            InitializeComponent();
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The 90-degree angle runs the gradient from top to bottom. Any exception while building
        /// or using the brush is swallowed, so the border below is still drawn.
        /// </summary>
        private void frmInventoryLedger_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush gBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, global.objmain.Get_FormBackColor1(), global.objmain.Get_FormBackColor2(), 90))
                {
                    e.Graphics.FillRectangle(gBrush, this.ClientRectangle);
                }
            }
            catch { };
            // Draws a 10-pixel outset border in the same dark system colour on all four sides.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
            SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset);
        }

        /// <summary>
        /// Paints one gradient bitmap sized to btnShow and uses it as the background of both
        /// btnShow and btnPrint, which the designer gives the same 97x40 size. btnClose gets its
        /// own red gradient with white text.
        /// </summary>
        private void ColorButton()
        {
            Bitmap oBitmap = new Bitmap(btnShow.Width, btnShow.Height);
            using (Graphics oGraphic = Graphics.FromImage(oBitmap))
            {
                Rectangle oRectangle = new Rectangle(0, 0, oBitmap.Width, oBitmap.Height);
                using (System.Drawing.Drawing2D.LinearGradientBrush oBrush = new System.Drawing.Drawing2D.LinearGradientBrush(oRectangle, global.objmain.Get_btnbackcolor1(), global.objmain.Get_btnbackcolor2(), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    oGraphic.FillRectangle(oBrush, oRectangle);
                }
            }
            btnShow.BackgroundImage = oBitmap;
            btnShow.ForeColor = global.objmain.Get_btnForecolor();
            btnPrint.BackgroundImage = oBitmap;
            btnPrint.ForeColor = global.objmain.Get_btnForecolor();

            Bitmap obtnClose = new Bitmap(btnClose.Width, btnClose.Height);
            using (Graphics oGraphics = Graphics.FromImage(obtnClose))
            {
                Rectangle oRectangle1 = new Rectangle(0, 0, obtnClose.Width, obtnClose.Height);
                using (System.Drawing.Drawing2D.LinearGradientBrush oBrush = new System.Drawing.Drawing2D.LinearGradientBrush(oRectangle1, Color.Red, Color.DarkRed, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    oGraphics.FillRectangle(oBrush, oRectangle1);
                }
            }
            btnClose.BackgroundImage = obtnClose;
            btnClose.ForeColor = Color.White;
        }

        /// <summary>
        /// Both date pickers start at today, so by default the ledger covers the current day only.
        /// </summary>
        private void frmInventoryLedger_Load(object sender, EventArgs e)
        {
            dateTimePicker1.Value = System.DateTime.Now;
            dateTimePicker2.Value = System.DateTime.Now;
            DataTable dt = new DataTable();
            global.setFormLabel(this);
            // The store list is ordered by name, and its value member is the code that
            // btnShow_Click sends as @Store.
            SqlDataAdapter da = new SqlDataAdapter("Select  S_Code,S_Name from POS_STORE_MST order by S_Name", global.conn);
            da.Fill(dt);
            cbostore.DataSource = dt;
            cbostore.DisplayMember = "S_Name";
            cbostore.ValueMember = "S_Code";
            SqlCommand objCmd5 = new SqlCommand();
            objCmd5.CommandText = "Select * from POS_Config";
            objCmd5.Connection = global.conn;
            SqlDataReader odr5 = objCmd5.ExecuteReader();
            // Only the first POS_Config row is read; its def_Store code picks the starting store.
            if (odr5.Read())
            {
                cbostore.SelectedValue = odr5["def_Store"].ToString();

                // Copies the selected item's display text into Text, because btnShow_Click rejects
                // a blank cbostore.Text.
                cbostore.Text = cbostore.GetItemText(cbostore.SelectedItem);
            }
            // The reader is disposed before the next command runs on the shared global.conn
            // connection. A SqlConnection allows only one open reader at a time (without MARS),
            // and every lookup in this form follows the same open-read-dispose pattern.
            odr5.Dispose();
            objCmd5.Dispose();
            // Resizing runs before ColorButton, so the gradient bitmaps are drawn at the buttons'
            // final sizes.
            global.ResizeAll(this);
            ColorButton();
        }

        /// <summary>
        /// Opens a two-column pick list over either the item or the category master and writes the
        /// chosen ID into txtItemCode. That fires txtItemCode_TextChanged, which fills in the name.
        /// F1 in the code box also lands here.
        /// </summary>
        private void btnItemHelp_Click(object sender, EventArgs e)
        {
            if (optItem.Checked)
                txtItemCode.Text = global.objmain.Help_TwoColumn("POS_INV_ITEM_MST", "ID", "Name", "ID", "Name", "Item Help", 100, 400, "");
            else
                txtItemCode.Text = global.objmain.Help_TwoColumn("POS_INV_CAT_MST", "CAT_ID", "CAT_DESC", "ID", "Name", "Category Help", 100, 400, "");
        }

        /// <summary>
        /// Runs on every change to the code, including each keystroke. It queries the master that
        /// the radio buttons select and shows the matching name, and it ignores any error.
        /// </summary>
        private void txtItemCode_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // A lookup that finds no row leaves txtItemName as it was, so this is the only
                // place the name is cleared when the code is emptied.
                if (txtItemCode.Text == "")
                    txtItemName.Text = "";
                if (optItem.Checked)
                {
                    SqlCommand objCmd5 = new SqlCommand();
                    objCmd5.CommandText = "Select * from POS_INV_ITEM_MST where ID=@ID";
                    objCmd5.Parameters.AddWithValue("@ID", txtItemCode.Text);
                    objCmd5.Connection = global.conn;
                    SqlDataReader odr5 = objCmd5.ExecuteReader();
                    if (odr5.Read())
                    {
                        txtItemName.Text = odr5["Name"].ToString();
                    }
                    odr5.Dispose();
                    objCmd5.Dispose();
                }
                else
                {
                    SqlCommand objCmd5 = new SqlCommand();
                    objCmd5.CommandText = "Select * from POS_INV_CAT_MST where CAT_ID=@CatId";
                    objCmd5.Parameters.AddWithValue("@CatId", txtItemCode.Text);
                    objCmd5.Connection = global.conn;
                    SqlDataReader odr5 = objCmd5.ExecuteReader();
                    if (odr5.Read())
                    {
                        txtItemName.Text = odr5["CAT_DESC"].ToString();
                    }
                    odr5.Dispose();
                    objCmd5.Dispose();
                }
            }
            catch { };
        }

        /// <summary>
        /// Returns the item master Name for an ID, or an empty string when no row matches.
        /// btnShow_Click calls it once for every opening row and every detail row, so each grid row
        /// costs one query.
        /// </summary>
        private string findiTemName(string code, string subItem)
        {
            string strRetVal = "";
            SqlCommand objCmd = new SqlCommand();
            objCmd.CommandText = "Select Name from POS_INV_ITEM_MST where ID=@ID";
            objCmd.Parameters.AddWithValue("@ID", code);
            objCmd.Connection = global.conn;
            SqlDataReader objOdr = objCmd.ExecuteReader();
            if (objOdr.Read())
            {
                strRetVal = objOdr["name"].ToString();
            }
            objOdr.Dispose();
            objCmd.Dispose();
            return strRetVal;
        }

        /// <summary>
        /// Turns a two-letter transaction code into the label shown in grid cell 4; for example
        /// "ST" gives "Stock Transfer". Codes not listed, such as TR and PR, which the balance
        /// queries use, give an empty string. grd_CellDoubleClick matches these exact label texts.
        /// </summary>
        private string findtrnType(string str)
        {
            string strRetval = "";
            if (str == "MI") strRetval = "Manual Increase";
            else if (str == "RE") strRetval = "Receipt Entry";
            else if (str == "IE") strRetval = "Issue Entry";
            else if (str == "SW") strRetval = "Stock Wastage";
            else if (str == "MD") strRetval = "Manual Decrease";
            else if (str == "SA") strRetval = "Sales";
            else if (str == "SR") strRetval = "Sales Return";
            else if (str == "GR") strRetval = "GRN";
            else if (str == "SP") strRetval = "Stock Purchase";
            else if (str == "ST") strRetval = "Stock Transfer";
            else if (str == "CO") strRetval = "Consumption";
            else if (str == "HR") strRetval = "HO Receipt";
            else if (str == "HI") strRetval = "HO Issue";
            else if (str == "HT") strRetval = "HO Return";
            return strRetval;
        }

        /// <summary>
        /// Returns the opening quantity at the From date and passes the matching value out through
        /// dblval. It starts from OP_BAL and OP_BAL times OP_Rate in POS_INV_ITEM_QOH for the item
        /// and store, with the last matching row winning. It then adds receipts dated before the
        /// From date and subtracts issues dated before it. Example: OP_BAL 10 at rate 5 gives 10
        /// and 50. Earlier receipts of 4 worth 24 make it 14 and 74. Earlier issues of 6 worth 33
        /// leave 8 and 41.
        /// </summary>
        private double findopeningBal(string itemCode, string storecode, out double dblval)
        {
            SqlCommand objCmd = new SqlCommand();
            dblval = 0;
            double dblRetVal = 0, dblintQty = 0, dblintValue = 0;
            DataSet dsQoh = global.GetDataset("Select * from POS_INV_ITEM_QOH where ID='" + itemCode.Replace("'", "''") + "' and S_Code='" + storecode.Replace("'", "''") + "'", "tbl");
            foreach (System.Data.DataRow dr1 in dsQoh.Tables[0].Rows)
            {
                // A NULL OP_BAL converts to an empty string, so such a row is skipped and the
                // balance starts at zero.
                if (dr1["OP_BAL"].ToString() != "")
                {
                    dblintQty = Convert.ToDouble(dr1["OP_BAL"]);
                    dblintValue = Convert.ToDouble(dr1["Op_Bal"]) * Convert.ToDouble(dr1["OP_Rate"]);
                }
            }
            dblRetVal = dblintQty;
            dblval = dblintValue;
            objCmd.CommandText = "select sum(Qty),sum(Qty*Rate) from POS_INV_ITEM_TRN where Code=@Code and S_CODE=@Store and DT<@FromDate and Property_ID=@PropertyId and trn_type in('SP','MI','RE','TR','HR','GR')";
            objCmd.Parameters.AddWithValue("@Code", itemCode);
            objCmd.Parameters.AddWithValue("@Store", storecode);
            // The strict DT < @FromDate keeps transactions on the From date itself out of the
            // opening balance; they appear as detail rows instead, because the Show query uses >=.
            objCmd.Parameters.AddWithValue("@FromDate", dateTimePicker1.Value.ToString("yyyy/MM/dd"));
            objCmd.Parameters.AddWithValue("@PropertyId", global.objmain.Get_PropertyId().ToString());
            objCmd.Connection = global.conn;
            SqlDataReader objOdr = objCmd.ExecuteReader();
            if (objOdr.Read())
            {
                // SUM over no rows returns NULL, which prints as an empty string. In that case the
                // QOH figures are left as they are.
                if (objOdr[0].ToString() != "")
                {
                    dblRetVal = dblRetVal + Convert.ToDouble(objOdr[0]);
                    dblval = dblval + Convert.ToDouble(objOdr[1]);
                }
            }
            objOdr.Dispose();
            objCmd.Dispose();

            // The same command object and its four parameters are reused; only the code list
            // changes to the outflow codes. btnShow_Click treats the same six inflow codes as
            // receipts and every other code as an issue.
            objCmd.CommandText = "select sum(Qty),sum(Qty*Rate) from POS_INV_ITEM_TRN where Code=@Code and S_CODE=@Store and DT<@FromDate and Property_ID=@PropertyId and trn_type in('IE','MD','CO','SW','ST','SA','SR','PR','HI','HT')";
            objCmd.Connection = global.conn;
            objOdr = objCmd.ExecuteReader();
            if (objOdr.Read())
            {
                if (objOdr[0].ToString() != "")
                {
                    dblRetVal = dblRetVal - Convert.ToDouble(objOdr[0].ToString());
                    dblval = dblval - Convert.ToDouble(objOdr[1]);
                }
            }
            objOdr.Dispose();
            objCmd.Dispose();
            return dblRetVal;
        }

        /// <summary>
        /// Returns the vendor Name for an ID, or an empty string if there is none; with duplicate
        /// IDs the last row wins. Single quotes are doubled so the ID fits inside the SQL string
        /// literal.
        /// </summary>
        private string findvendorname(string vendor)
        {
            string str = "";
            DataSet ds = global.GetDataset("Select * from POS_Vendor_MST where ID='" + vendor.Replace("'", "''") + "'", "tbl");
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                str = dr["Name"].ToString();
            }
            return str;
        }

        /// <summary>
        /// Used for stock-transfer rows, where btnShow_Click passes the bill header's VendorID
        /// column as a store code. Returns an empty string when no store matches.
        /// </summary>
        private string findStorename(string store)
        {
            string str = "";
            DataSet ds = global.GetDataset("Select S_Name from POS_Store_MST where S_CODE='" + store.Replace("'", "''") + "'", "tbl");
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                str = dr["S_Name"].ToString();
            }
            return str;
        }

        /// <summary>
        /// Rebuilds the grid from scratch. It picks one of three queries: all items, one item, or
        /// every item in one category through the item master's CAT_CODE. It then walks the rows in
        /// code order to emit opening, detail, total and balance rows for each item.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                SqlDataAdapter da;
                string strItemCode = "";
                // For the current item, dblClosingQty and dblOpenValue hold the opening balance.
                // intQty and intValue sum receipts in the period, and intOutQty and intOutValue
                // sum issues. dblopeningQty and dblopeningValue, declared below, carry the running
                // balance shown in the Clo. columns.
                double intQty = 0, intOutQty = 0, intValue = 0, intOutValue = 0, dblClosingQty = 0, dblOpenValue = 0;

                if (cbostore.Text == "")
                {
                    MessageBox.Show("Store Can't be Blank", "Store");
                    return;
                }
                // Clearing first means each Show replaces the ledger instead of appending to it.
                grd.Rows.Clear();
                if (txtItemCode.Text == "")
                {
                    // The inner join to POS_INV_BILL_TRN on property, date, store and ref no means
                    // a transaction row appears only when it has a matching bill header. Both date
                    // ends are inclusive.
                    da = new SqlDataAdapter("select a.dt,a.Ref_no,a.Code,a.Trn_Type,a.Remark,a.Qty,a.Rate,a.UOM,a.Batch_No,b.VendorID,b.Supp_RefNo,a.Remark as ItemRemark from POS_INV_ITEM_TRN a, POS_INV_BILL_TRN b "
                    + " where a.Property_ID=b.Property_ID and a.dt=b.dt and a.S_CODE=b.S_CODE and a.REF_NO=b.REF_NO and "
                    + " a.dt>=@FromDate and a.dt<=@ToDate and"
                    + " a.S_CODE=@Store and a.Property_ID=@PropertyId"
                    + " order by code,a.DT,a.TRN_TYPE,a.Auto_ID,b.dt,b.time", global.conn);
                }
                else
                {
                    if (optItem.Checked)
                        da = new SqlDataAdapter("select a.dt,a.Ref_no,a.Code,a.Trn_Type,a.Remark,a.Qty,a.Rate,a.UOM,a.Batch_No,b.VendorID,b.Supp_RefNo,a.Remark as ItemRemark from POS_INV_ITEM_TRN a, POS_INV_BILL_TRN b "
                 + " where a.Property_ID=b.Property_ID and a.dt=b.dt and a.code=@ItemCode and a.S_CODE=b.S_CODE and a.REF_NO=b.REF_NO and "
                 + " a.dt>=@FromDate and a.dt<=@ToDate and"
                 + " a.S_CODE=@Store and a.Property_ID=@PropertyId"
                 + " order by code,a.DT,a.TRN_TYPE,a.Auto_ID,b.dt,b.time", global.conn);
                    else
                        da = new SqlDataAdapter("select a.dt,a.Ref_no,a.Code,a.Trn_Type,a.Remark,a.Qty,a.Rate,a.UOM,a.Batch_No,b.VendorID,b.Supp_RefNo,a.Remark as ItemRemark from POS_INV_ITEM_TRN a, POS_INV_BILL_TRN b,POS_INV_ITEM_MST c "
                   + " where a.Code=c.ID and a.Property_ID=b.Property_ID and a.dt=b.dt and c.CAT_CODE=@ItemCode and a.S_CODE=b.S_CODE and a.REF_NO=b.REF_NO and "
                   + " a.dt>=@FromDate and a.dt<=@ToDate and"
                   + " a.S_CODE=@Store and a.Property_ID=@PropertyId"
                   + " order by code,a.DT,a.TRN_TYPE,a.Auto_ID,b.dt,b.time", global.conn);
                }
                // Dates are sent as yyyy/MM/dd strings. @ItemCode is added for all three queries,
                // although the all-items query has no such placeholder.
                da.SelectCommand.Parameters.AddWithValue("@FromDate", dateTimePicker1.Value.ToString("yyyy/MM/dd"));
                da.SelectCommand.Parameters.AddWithValue("@ToDate", dateTimePicker2.Value.ToString("yyyy/MM/dd"));
                da.SelectCommand.Parameters.AddWithValue("@Store", cbostore.SelectedValue.ToString());
                da.SelectCommand.Parameters.AddWithValue("@PropertyId", global.objmain.Get_PropertyId().ToString());
                da.SelectCommand.Parameters.AddWithValue("@ItemCode", txtItemCode.Text);
                Cursor.Current = Cursors.WaitCursor;
                double dblopeningQty = 0;
                double dblopeningValue = 0;
                DataSet ds = new DataSet();
                da.Fill(ds);
                // Stays false only when the query returns no rows, which selects the single
                // opening-balance layout after the loop.
                bool blnFlag = false;
                // Blocks follow consecutive rows, and a new block starts whenever the code differs
                // from the row before. The query sorts by code first, so each item has one block.
                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                {
                    blnFlag = true;
                    // Before the first row strItemCode is empty, so this branch writes the first
                    // item's opening row. Later changes of code are handled by the else-if.
                    if (strItemCode == "")
                    {
                        strItemCode = dr["Code"].ToString();
                        // Cloning the new-row placeholder gives a blank row with all 17 cells. It
                        // exists even right after Clear, while AllowUserToAddRows stays at its
                        // default. (A clone of a filled row keeps its values under Mono.)
                        DataGridViewRow row15 = (DataGridViewRow)grd.Rows[grd.NewRowIndex].Clone();
                        row15.Cells[2].Value = strItemCode;
                        row15.Cells[3].Value = findiTemName(strItemCode, "");
                        row15.Cells[4].Value = "Op. Bal. : ";
                        // Sets both the opening figures used in the totals and the starting point
                        // of the running balance.
                        dblClosingQty = findopeningBal(strItemCode, cbostore.SelectedValue.ToString(), out dblOpenValue);
                        dblopeningQty = dblClosingQty;
                        dblopeningValue = dblOpenValue;
                        row15.Cells[7].Value = dblClosingQty.ToString("0.000");
                        row15.Cells[9].Value = dblOpenValue.ToString("0.00");
                        // Blank strings in the issue cells make btnPrint_Click fill only the
                        // receipt side for opening rows.
                        row15.Cells[10].Value = "";
                        row15.Cells[12].Value = "";
                        row15.DefaultCellStyle.Font = new Font("Arial", 8, FontStyle.Bold);
                        grd.Rows.Add(row15);
                    }
                    else if (strItemCode != dr["code"].ToString())
                    {
                        DataGridViewRow row25 = (DataGridViewRow)grd.Rows[grd.NewRowIndex].Clone();
                        row25.Cells[6].Value = "Total:";
                        // The receipt totals include the opening balance, so the Rec columns of
                        // this row read as opening plus receipts.
                        row25.Cells[7].Value = (intQty + dblClosingQty).ToString("0.000");
                        row25.Cells[9].Value = (intValue + dblOpenValue).ToString("0.00");
                        row25.Cells[10].Value = intOutQty.ToString("0.000");
                        row25.Cells[12].Value = intOutValue;
                        row25.DefaultCellStyle.Font = new Font("Arial", 8, FontStyle.Bold);
                        grd.Rows.Add(row25);
                        DataGridViewRow row35 = (DataGridViewRow)grd.Rows[grd.NewRowIndex].Clone();
                        row35.Cells[3].Value = "Balance Qty :  " + (dblClosingQty + intQty - intOutQty).ToString("0.000");
                        row35.Cells[4].Value = "Value : ";
                        row35.Cells[6].Value = (dblOpenValue + intValue - intOutValue);
                        row35.DefaultCellStyle.Font = new Font("Arial", 8, FontStyle.Bold);
                        grd.Rows.Add(row35);
                        dblopeningQty = 0;
                        dblopeningValue = 0;
                        intOutQty = 0;
                        intOutValue = 0;
                        intQty = 0;
                        intValue = 0;
                        dblClosingQty = 0;
                        dblOpenValue = 0;
                        strItemCode = dr["Code"].ToString();
                        DataGridViewRow row115 = (DataGridViewRow)grd.Rows[grd.NewRowIndex].Clone();
                        row115.Cells[2].Value = strItemCode;
                        // Like the first opening row: name in cell 3 and the label btnPrint_Click
                        // looks for in cell 4.
                        row115.Cells[3].Value = findiTemName(strItemCode, "");
                        row115.Cells[4].Value = "Op. Bal. : ";
                        dblClosingQty = findopeningBal(strItemCode, cbostore.SelectedValue.ToString(), out dblOpenValue);
                        dblopeningQty = dblClosingQty;
                        dblopeningValue = dblOpenValue;
                        row115.Cells[7].Value = dblClosingQty.ToString("0.000");
                        row115.Cells[9].Value = dblOpenValue.ToString("0.00");
                        row115.Cells[10].Value = "";
                        row115.Cells[12].Value = "";
                        row115.DefaultCellStyle.Font = new Font("Arial", 8, FontStyle.Bold);
                        grd.Rows.Add(row115);
                    }
                    // Each transaction row is added after any block rows above, so it always sits
                    // under its own item's opening row.
                    DataGridViewRow row = (DataGridViewRow)grd.Rows[grd.NewRowIndex].Clone();
                    // Written as dd/MM/yyyy; btnPrint_Click parses exactly that format back. A
                    // non-empty cell 0 is also how Print recognises a detail row.
                    row.Cells[0].Value = Convert.ToDateTime(dr["dt"]).ToString("dd/MM/yyyy");
                    row.Cells[1].Value = dr["Ref_no"].ToString();
                    row.Cells[2].Value = dr["code"].ToString();
                    row.Cells[3].Value = findiTemName(dr["code"].ToString(), "");
                    row.Cells[4].Value = findtrnType(dr["Trn_Type"].ToString());
                    row.Cells[5].Value = global.GetUOMDesc(dr["uom"].ToString());
                    // The Remark cell (6) gets the vendor name for purchases and GRNs and the
                    // source store name for transfers; other types leave it blank.
                    if (dr["Trn_Type"].ToString() == "SP" || dr["Trn_Type"].ToString() == "GR")
                        row.Cells[6].Value = findvendorname(dr["VendorID"].ToString());
                    else if (dr["Trn_Type"].ToString() == "ST")
                        row.Cells[6].Value = findStorename(dr["VendorID"].ToString());

                    // These six inflow codes match the receipt list in findopeningBal. They go to
                    // the Rec columns and raise the running balance; every other code is treated
                    // as an issue.
                    if (dr["Trn_Type"].ToString() == "MI" || dr["Trn_Type"].ToString() == "GR" || dr["Trn_Type"].ToString() == "SP" || dr["Trn_Type"].ToString() == "RE" || dr["Trn_Type"].ToString() == "TR" || dr["Trn_Type"].ToString() == "HR")
                    {
                        dblopeningQty = dblopeningQty + Convert.ToDouble(dr["Qty"]);
                        dblopeningValue = dblopeningValue + Convert.ToDouble(dr["Qty"]) * Convert.ToDouble(dr["Rate"]);

                        row.Cells[7].Value = Convert.ToDouble(dr["Qty"]).ToString("0.000");
                        row.Cells[8].Value = Convert.ToDouble(dr["Rate"]).ToString("0.00");
                        row.Cells[9].Value = (Convert.ToDouble(dr["Qty"]) * Convert.ToDouble(dr["Rate"])).ToString("0.00");
                        intQty += Convert.ToDouble(dr["Qty"]);
                        intValue += Convert.ToDouble(dr["Qty"]) * Convert.ToDouble(dr["Rate"]);
                    }
                    else
                    {
                        // Issues lower the running balance and fill the ISS columns. Example: a
                        // running 13 worth 71 less 3 at 5.5 leaves 10 worth 54.5.
                        dblopeningQty = dblopeningQty - Convert.ToDouble(dr["Qty"]);
                        dblopeningValue = dblopeningValue - Convert.ToDouble(dr["Qty"]) * Convert.ToDouble(dr["Rate"]);
                        row.Cells[10].Value = Convert.ToDouble(dr["Qty"]).ToString("0.000");
                        row.Cells[11].Value = Convert.ToDouble(dr["Rate"]).ToString("0.00");
                        row.Cells[12].Value = (Convert.ToDouble(dr["Qty"]) * Convert.ToDouble(dr["Rate"])).ToString("0.00");
                        intOutQty += Convert.ToDouble(dr["Qty"]);
                        intOutValue += Convert.ToDouble(dr["Qty"]) * Convert.ToDouble(dr["Rate"]);
                    }
                    row.Cells[15].Value = dr["Supp_RefNo"].ToString();
                    row.Cells[16].Value = dr["ItemRemark"].ToString();
                    // The running quantity and value after this transaction, formatted the same
                    // way as the opening row.
                    row.Cells[13].Value = dblopeningQty.ToString("0.000");
                    row.Cells[14].Value = dblopeningValue.ToString("0.00");
                    row.DefaultCellStyle.Font = new Font("Arial", 8, FontStyle.Regular);
                    grd.Rows.Add(row);
                }
                // With no rows, only one opening row is written, for the code typed in
                // txtItemCode. Its label "Opening Balance : " sits in cell 3 and cell 0 stays
                // blank, so btnPrint_Click does not copy it.
                if (blnFlag == false)
                {
                    DataGridViewRow row15 = (DataGridViewRow)grd.Rows[grd.NewRowIndex].Clone();
                    row15.Cells[2].Value = strItemCode;
                    row15.Cells[3].Value = "Opening Balance : ";
                    dblClosingQty = findopeningBal(txtItemCode.Text, cbostore.SelectedValue.ToString(), out dblOpenValue);
                    row15.Cells[7].Value = dblClosingQty.ToString("0.000");
                    row15.Cells[9].Value = dblOpenValue.ToString("0.00");
                    row15.Cells[10].Value = "";
                    row15.Cells[12].Value = "";
                    row15.DefaultCellStyle.Font = new Font("Arial", 8, FontStyle.Bold);
                    grd.Rows.Add(row15);
                }
                // Closes the last item block, or the opening-only case, where all in-period sums
                // are zero and the totals equal the opening balance.
                DataGridViewRow row2 = (DataGridViewRow)grd.Rows[grd.NewRowIndex].Clone();
                row2.Cells[6].Value = "Total:";
                row2.Cells[7].Value = (intQty + dblClosingQty).ToString("0.000");
                row2.Cells[9].Value = (intValue + dblOpenValue).ToString("0.00");
                row2.Cells[10].Value = intOutQty.ToString("0.000");
                row2.Cells[12].Value = intOutValue.ToString("0.00");
                row2.DefaultCellStyle.Font = new Font("Arial", 8, FontStyle.Bold);
                grd.Rows.Add(row2);
                DataGridViewRow row3 = (DataGridViewRow)grd.Rows[grd.NewRowIndex].Clone();
                row3.Cells[3].Value = "Balance Qty :  " + (dblClosingQty + intQty - intOutQty).ToString("0.000");
                row3.Cells[4].Value = "Value : ";
                row3.Cells[6].Value = (dblOpenValue + intValue - intOutValue).ToString("0.00");
                row3.DefaultCellStyle.Font = new Font("Arial", 8, FontStyle.Bold);
                grd.Rows.Add(row3);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any error from the queries or conversions stops the build, shows the message,
                // and leaves whatever rows were already added.
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// Copies the grid into a DataTable and binds it to the ledger report. Rows with a date in
        /// cell 0 become detail rows, and rows labelled "Op. Bal. : " in cell 4 become opening
        /// rows. The totals rows, the balance rows and the empty new-row placeholder are skipped,
        /// so the report works out its own sums from these rows.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DataTable dt = new DataTable("TaxCollectionReport");
                dt.Clear();
                dt.Columns.Add("Dt", typeof(DateTime));
                dt.Columns.Add("RefNo", typeof(string));
                dt.Columns.Add("Code", typeof(string));
                dt.Columns.Add("Name", typeof(string));
                dt.Columns.Add("Remark", typeof(string));
                dt.Columns.Add("trnType", typeof(string));
                dt.Columns.Add("UOM", typeof(string));
                dt.Columns.Add("recQty", typeof(double));
                dt.Columns.Add("recRate", typeof(double));
                dt.Columns.Add("recamt", typeof(double));
                dt.Columns.Add("issQty", typeof(double));
                dt.Columns.Add("issRate", typeof(double));
                dt.Columns.Add("issAmt", typeof(double));
                dt.Columns.Add("VendorRef", typeof(string));
                // The loop also visits the grid's new-row placeholder; its cells are empty, so
                // neither branch picks it up.
                for (int i = 0; i <= grd.Rows.Count - 1; i++)
                {
                    DataRow row;
                    if (grd.Rows[i].Cells[0].FormattedValue.ToString() != "")
                    {
                        row = dt.NewRow();
                        // The grid text is dd/MM/yyyy whatever the current culture.
                        row["dt"] = DateTime.ParseExact(grd.Rows[i].Cells[0].FormattedValue.ToString(), "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy/MM/dd");
                        row["RefNo"] = grd.Rows[i].Cells[1].FormattedValue.ToString();
                        // The report's Code field gets the code and the name joined by a space.
                        // Both Name and trnType get the transaction label from cell 4.
                        row["Code"] = grd.Rows[i].Cells[2].FormattedValue.ToString() + " " + grd.Rows[i].Cells[3].FormattedValue.ToString();
                        row["Name"] = grd.Rows[i].Cells[4].FormattedValue.ToString();
                        row["Remark"] = grd.Rows[i].Cells[6].FormattedValue.ToString();
                        row["trnType"] = grd.Rows[i].Cells[4].FormattedValue.ToString();
                        row["UOM"] = grd.Rows[i].Cells[5].FormattedValue.ToString();
                        // Each filled side zeroes the opposite side, so the report sees 0 rather
                        // than null for the side not used. Rates stay null when their cell is
                        // blank. For a receipt row, recQty and recamt are set, and issQty and
                        // issAmt become 0.
                        if (grd.Rows[i].Cells[7].FormattedValue.ToString() != "")
                        {
                            row["recQty"] = Convert.ToDouble(grd.Rows[i].Cells[7].FormattedValue.ToString());
                            row["issQty"] = 0;
                        }
                        if (grd.Rows[i].Cells[8].FormattedValue.ToString() != "")
                            row["recRate"] = Convert.ToDouble(grd.Rows[i].Cells[8].FormattedValue.ToString());
                        if (grd.Rows[i].Cells[9].FormattedValue.ToString() != "")
                        {
                            row["recamt"] = Convert.ToDouble(grd.Rows[i].Cells[9].FormattedValue.ToString());
                            row["issAmt"] = 0;
                        }
                        if (grd.Rows[i].Cells[10].FormattedValue.ToString() != "")
                        {
                            row["issQty"] = Convert.ToDouble(grd.Rows[i].Cells[10].FormattedValue.ToString());
                            row["recQty"] = 0;
                        }
                        if (grd.Rows[i].Cells[11].FormattedValue.ToString() != "")
                            row["issRate"] = Convert.ToDouble(grd.Rows[i].Cells[11].FormattedValue.ToString());
                        if (grd.Rows[i].Cells[12].FormattedValue.ToString() != "")
                        {
                            row["recamt"] = 0;
                            row["issAmt"] = Convert.ToDouble(grd.Rows[i].Cells[12].FormattedValue.ToString());
                        }
                        row["VendorRef"] = grd.Rows[i].Cells[15].FormattedValue.ToString();
                        dt.Rows.Add(row);
                    }
                    else
                    {
                        // Opening rows are recognised only by this exact label text, so the text
                        // written in btnShow_Click must stay the same.
                        if (grd.Rows[i].Cells[4].FormattedValue.ToString() == "Op. Bal. : ")
                        {
                            row = dt.NewRow();
                            row["RefNo"] = "";
                            row["Code"] = grd.Rows[i].Cells[2].FormattedValue.ToString() + " " + grd.Rows[i].Cells[3].FormattedValue.ToString();

                            row["Remark"] = grd.Rows[i].Cells[6].FormattedValue.ToString();
                            row["trnType"] = grd.Rows[i].Cells[4].FormattedValue.ToString();
                            row["UOM"] = grd.Rows[i].Cells[5].FormattedValue.ToString();
                            if (grd.Rows[i].Cells[7].FormattedValue.ToString() != "")
                            {
                                row["recQty"] = Convert.ToDouble(grd.Rows[i].Cells[7].FormattedValue.ToString());
                                row["issQty"] = 0;
                            }
                            if (grd.Rows[i].Cells[8].FormattedValue.ToString() != "")
                                row["recRate"] = Convert.ToDouble(grd.Rows[i].Cells[8].FormattedValue.ToString());
                            if (grd.Rows[i].Cells[9].FormattedValue.ToString() != "")
                            {
                                row["recamt"] = Convert.ToDouble(grd.Rows[i].Cells[9].FormattedValue.ToString());
                                row["issAmt"] = 0;
                            }
                            if (grd.Rows[i].Cells[10].FormattedValue.ToString() != "")
                            {
                                row["issQty"] = Convert.ToDouble(grd.Rows[i].Cells[10].FormattedValue.ToString());
                                row["recQty"] = 0;
                            }
                            if (grd.Rows[i].Cells[11].FormattedValue.ToString() != "")
                                row["issRate"] = Convert.ToDouble(grd.Rows[i].Cells[11].FormattedValue.ToString());
                            if (grd.Rows[i].Cells[12].FormattedValue.ToString() != "")
                            {
                                row["issAmt"] = Convert.ToDouble(grd.Rows[i].Cells[12].FormattedValue.ToString());
                                row["recamt"] = 0;
                            }
                            row["VendorRef"] = grd.Rows[i].Cells[13].FormattedValue.ToString();
                            dt.Rows.Add(row);
                        }
                    }
                }
                ReportDocument rptstk = new ReportDocument();
                // The typed report object replaces the plain ReportDocument, and its main data
                // source is the table built above.
                rptstk = new RERP_INV_LEDGER();
                DataSet dscompstk;
                rptstk.SetDataSource(dt);
                SqlDataAdapter dacompstk = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                dscompstk = new DataSet();
                dacompstk.Fill(dscompstk);
                // The first subreport takes the company name and address lines from POS_COMP.
                rptstk.Subreports[0].SetDataSource(dscompstk.Tables[0]);
                // The formula text is wrapped in single quotes so the report engine reads it as a
                // string literal.
                rptstk.DataDefinition.FormulaFields["header"].Text = "'Inventory Ledger Rerort from " + dateTimePicker1.Value.ToString("dd/MM/yyyy") + " to " + dateTimePicker2.Value.ToString("dd/MM/yyyy") + "'";
                rptstk.DataDefinition.FormulaFields["store"].Text = "'Store:" + cbostore.Text + "'";
                global.objmain.showReportViewer(rptstk);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message.ToString(), "Error");
            };
        }

        private void cboPropertyId_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// KeyPreview is set in the designer, so Escape reaches the form from any focused control
        /// and asks before closing.
        /// </summary>
        private void frmInventoryLedger_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(int)Keys.Escape)
            {
                DialogResult result;
                result = MessageBox.Show("Sure to Exit", "Exit", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                    Close();
            }
        }

        /// <summary>
        /// Fills each data cell with a diagonal gradient, then lets the grid draw only the border
        /// and the content. Because Handled is set, the default background and the selection
        /// background are not drawn. Header cells, with index -1, keep the default painting.
        /// </summary>
        private void grd_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                Brush gridbrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, global.objmain.Get_grdbackcolor(), global.objmain.Get_grdforecolor(), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(gridbrush, e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter moves focus to the next control in tab order. Through KeyPreview this works from
        /// any field on the form.
        /// </summary>
        private void frmInventoryLedger_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Control nextControl = this.GetNextControl(this.ActiveControl, true);
                if (nextControl != null)
                    nextControl.Focus();
            }
        }

        private void grd_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Only rows with both a name (cell 3) and a ref no (cell 1) qualify, which in practice
        /// means detail rows. The label in cell 4 picks which transaction form opens; other types
        /// do nothing.
        /// </summary>
        private void grd_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (grd.Rows[e.RowIndex].Cells[3].FormattedValue.ToString() != "")
            {
                if (grd.Rows[e.RowIndex].Cells[1].FormattedValue.ToString() != "")
                {
                    if (grd.Rows[e.RowIndex].Cells[4].FormattedValue.ToString() == "Stock Purchase")
                    {
                        frmStockPurchase f = new frmStockPurchase();
                        // Opens as a sibling MDI child. The store and ref no are set after Show,
                        // so they are in place once the new form's Load has run; fillMRN then
                        // loads that transaction.
                        f.MdiParent = this.MdiParent;
                        f.Show();
                        f.cboStore.Text = cbostore.Text;
                        f.txtRefNo.Text = grd.Rows[e.RowIndex].Cells[1].FormattedValue.ToString();
                        f.fillMRN();
                    }
                    if (grd.Rows[e.RowIndex].Cells[4].FormattedValue.ToString() == "Stock Transfer")
                    {
                        frmStockTransfer f = new frmStockTransfer();
                        f.MdiParent = this.MdiParent;
                        f.Show();
                        f.cbofromstore.Text = cbostore.Text;
                        f.txtRefno.Text = grd.Rows[e.RowIndex].Cells[1].FormattedValue.ToString();
                        f.fillMRN();
                    }
                    if (grd.Rows[e.RowIndex].Cells[4].FormattedValue.ToString() == "Stock Wastage")
                    {
                        frmStockWastage f = new frmStockWastage();
                        f.MdiParent = this.MdiParent;
                        f.Show();
                        f.cboStore.Text = cbostore.Text;
                        f.txtRefNo.Text = grd.Rows[e.RowIndex].Cells[1].FormattedValue.ToString();
                        f.fillMRN();
                    }
                }
            }
        }

        private void txtItemCode_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// F1 in the code box opens the same pick list as the "..." button.
        /// </summary>
        private void txtItemCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                btnItemHelp_Click(this, new EventArgs());
        }

        private void optItem_CheckedChanged(object sender, EventArgs e)
        {
            // The label now reflects that the code box holds an item ID.
            label4.Text = "Item";
        }

        private void optcategory_CheckedChanged(object sender, EventArgs e)
        {
            // The label now reflects that the code box holds a category ID.
            label4.Text = "Category";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The order of columns in the AddRange call fixes the cell indices used throughout. The
        /// Code column is hidden but still holds the item code. Row templates are read-only, and
        /// KeyPreview lets the form's key handlers see keystrokes first.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle23 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle24 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle25 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle26 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInventoryLedger));
            this.label1 = new System.Windows.Forms.Label();
            this.cbostore = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.txtItemCode = new System.Windows.Forms.TextBox();
            this.btnItemHelp = new System.Windows.Forms.Button();
            this.txtItemName = new System.Windows.Forms.TextBox();
            this.grd = new System.Windows.Forms.DataGridView();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RefNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TrnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UOM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Remark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RecQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RecRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RecAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ISSQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ISSRATE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ISSAMT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CloQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CloAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VendorRefNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemRem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnShow = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.optcategory = new System.Windows.Forms.RadioButton();
            this.optItem = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI Historic", 9F);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(6, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 15);
            this.label1.TabIndex = 10;
            this.label1.Text = "Store";
            // 
            // cbostore
            // 
            this.cbostore.Font = new System.Drawing.Font("Segoe UI Historic", 9F);
            this.cbostore.FormattingEnabled = true;
            this.cbostore.Location = new System.Drawing.Point(45, 17);
            this.cbostore.Name = "cbostore";
            this.cbostore.Size = new System.Drawing.Size(134, 23);
            this.cbostore.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI Historic", 9F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(185, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 15);
            this.label2.TabIndex = 11;
            this.label2.Text = "From Date";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Font = new System.Drawing.Font("Segoe UI Historic", 9F);
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(249, 17);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(105, 23);
            this.dateTimePicker1.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Segoe UI Historic", 9F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(360, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 15);
            this.label3.TabIndex = 12;
            this.label3.Text = "To Date";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Font = new System.Drawing.Font("Segoe UI Historic", 9F);
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new System.Drawing.Point(410, 17);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(106, 23);
            this.dateTimePicker2.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Segoe UI Historic", 9F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(187, 51);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 15);
            this.label4.TabIndex = 13;
            this.label4.Text = "Item";
            // 
            // txtItemCode
            // 
            this.txtItemCode.Font = new System.Drawing.Font("Segoe UI Historic", 9F);
            this.txtItemCode.Location = new System.Drawing.Point(253, 51);
            this.txtItemCode.MaxLength = 20;
            this.txtItemCode.Name = "txtItemCode";
            this.txtItemCode.Size = new System.Drawing.Size(93, 23);
            this.txtItemCode.TabIndex = 4;
            this.txtItemCode.TextChanged += new System.EventHandler(this.txtItemCode_TextChanged);
            this.txtItemCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtItemCode_KeyDown);
            this.txtItemCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItemCode_KeyPress);
            // 
            // btnItemHelp
            // 
            this.btnItemHelp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnItemHelp.Location = new System.Drawing.Point(348, 50);
            this.btnItemHelp.Name = "btnItemHelp";
            this.btnItemHelp.Size = new System.Drawing.Size(32, 25);
            this.btnItemHelp.TabIndex = 14;
            this.btnItemHelp.Text = "...";
            this.btnItemHelp.UseVisualStyleBackColor = true;
            this.btnItemHelp.Click += new System.EventHandler(this.btnItemHelp_Click);
            // 
            // txtItemName
            // 
            this.txtItemName.Enabled = false;
            this.txtItemName.Font = new System.Drawing.Font("Segoe UI Historic", 9F);
            this.txtItemName.Location = new System.Drawing.Point(381, 52);
            this.txtItemName.Name = "txtItemName";
            this.txtItemName.Size = new System.Drawing.Size(316, 23);
            this.txtItemName.TabIndex = 15;
            // 
            // grd
            // 
            dataGridViewCellStyle17.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.grd.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle17;
            this.grd.BackgroundColor = System.Drawing.Color.Cornsilk;
            this.grd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grd.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Date,
            this.RefNo,
            this.Code,
            this.Nam,
            this.TrnType,
            this.UOM,
            this.Remark,
            this.RecQty,
            this.RecRate,
            this.RecAmt,
            this.ISSQty,
            this.ISSRATE,
            this.ISSAMT,
            this.CloQty,
            this.CloAmt,
            this.VendorRefNo,
            this.ItemRem});
            this.grd.Location = new System.Drawing.Point(7, 87);
            this.grd.Name = "grd";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Arial", 8.25F);
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.Color.Blue;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grd.RowHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.grd.RowHeadersVisible = false;
            this.grd.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grd.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Blue;
            this.grd.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.grd.RowTemplate.ReadOnly = true;
            this.grd.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grd.Size = new System.Drawing.Size(1015, 567);
            this.grd.TabIndex = 16;
            this.grd.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_CellContentClick);
            this.grd.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_CellDoubleClick);
            this.grd.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grd_CellPainting);
            // 
            // Date
            // 
            this.Date.HeaderText = "Date";
            this.Date.Name = "Date";
            this.Date.Width = 70;
            // 
            // RefNo
            // 
            this.RefNo.HeaderText = "Ref. No.";
            this.RefNo.Name = "RefNo";
            this.RefNo.Width = 80;
            // 
            // Code
            // 
            this.Code.HeaderText = "Code";
            this.Code.Name = "Code";
            this.Code.Visible = false;
            this.Code.Width = 80;
            // 
            // Nam
            // 
            this.Nam.HeaderText = "Name";
            this.Nam.Name = "Nam";
            this.Nam.Width = 150;
            // 
            // TrnType
            // 
            this.TrnType.HeaderText = "TrnType";
            this.TrnType.Name = "TrnType";
            // 
            // UOM
            // 
            this.UOM.HeaderText = "Unit";
            this.UOM.Name = "UOM";
            this.UOM.Width = 50;
            // 
            // Remark
            // 
            this.Remark.HeaderText = "Remark";
            this.Remark.Name = "Remark";
            // 
            // RecQty
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.RecQty.DefaultCellStyle = dataGridViewCellStyle19;
            this.RecQty.HeaderText = "Rec Qty";
            this.RecQty.Name = "RecQty";
            this.RecQty.Width = 70;
            // 
            // RecRate
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.RecRate.DefaultCellStyle = dataGridViewCellStyle20;
            this.RecRate.HeaderText = "Rec Rate";
            this.RecRate.Name = "RecRate";
            this.RecRate.Width = 75;
            // 
            // RecAmt
            // 
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.RecAmt.DefaultCellStyle = dataGridViewCellStyle21;
            this.RecAmt.HeaderText = "Rec Amt";
            this.RecAmt.Name = "RecAmt";
            this.RecAmt.Width = 80;
            // 
            // ISSQty
            // 
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ISSQty.DefaultCellStyle = dataGridViewCellStyle22;
            this.ISSQty.HeaderText = "ISS Qty";
            this.ISSQty.Name = "ISSQty";
            this.ISSQty.Width = 70;
            // 
            // ISSRATE
            // 
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ISSRATE.DefaultCellStyle = dataGridViewCellStyle23;
            this.ISSRATE.HeaderText = "ISS Rate";
            this.ISSRATE.Name = "ISSRATE";
            this.ISSRATE.Width = 75;
            // 
            // ISSAMT
            // 
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ISSAMT.DefaultCellStyle = dataGridViewCellStyle24;
            this.ISSAMT.HeaderText = "ISS Amt";
            this.ISSAMT.Name = "ISSAMT";
            this.ISSAMT.Width = 80;
            // 
            // CloQty
            // 
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CloQty.DefaultCellStyle = dataGridViewCellStyle25;
            this.CloQty.HeaderText = "Clo. Qty.";
            this.CloQty.Name = "CloQty";
            this.CloQty.Width = 80;
            // 
            // CloAmt
            // 
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CloAmt.DefaultCellStyle = dataGridViewCellStyle26;
            this.CloAmt.HeaderText = "Clo. Amt.";
            this.CloAmt.Name = "CloAmt";
            this.CloAmt.Width = 80;
            // 
            // VendorRefNo
            // 
            this.VendorRefNo.HeaderText = "Ven. Ref. No.";
            this.VendorRefNo.Name = "VendorRefNo";
            // 
            // ItemRem
            // 
            this.ItemRem.HeaderText = "Item Remark";
            this.ItemRem.Name = "ItemRem";
            // 
            // btnShow
            // 
            this.btnShow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnShow.Image = ((System.Drawing.Image)(resources.GetObject("btnShow.Image")));
            this.btnShow.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnShow.Location = new System.Drawing.Point(726, 12);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(97, 40);
            this.btnShow.TabIndex = 5;
            this.btnShow.Text = "&Show";
            this.btnShow.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnPrint.Location = new System.Drawing.Point(824, 12);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(97, 40);
            this.btnPrint.TabIndex = 6;
            this.btnPrint.Text = "&Print";
            this.btnPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnClose.Location = new System.Drawing.Point(922, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(97, 40);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "&Close";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Segoe UI Historic", 8.25F);
            this.label6.ForeColor = System.Drawing.Color.MediumBlue;
            this.label6.Location = new System.Drawing.Point(734, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(287, 15);
            this.label6.TabIndex = 29;
            this.label6.Text = "Double Click on Entry to view in Transaction Window";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.optcategory);
            this.panel1.Controls.Add(this.optItem);
            this.panel1.Location = new System.Drawing.Point(9, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(177, 36);
            this.panel1.TabIndex = 30;
            // 
            // optcategory
            // 
            this.optcategory.AutoSize = true;
            this.optcategory.Location = new System.Drawing.Point(83, 7);
            this.optcategory.Name = "optcategory";
            this.optcategory.Size = new System.Drawing.Size(69, 18);
            this.optcategory.TabIndex = 1;
            this.optcategory.Text = "Category";
            this.optcategory.UseVisualStyleBackColor = true;
            this.optcategory.CheckedChanged += new System.EventHandler(this.optcategory_CheckedChanged);
            // 
            // optItem
            // 
            this.optItem.AutoSize = true;
            this.optItem.Checked = true;
            this.optItem.Location = new System.Drawing.Point(6, 8);
            this.optItem.Name = "optItem";
            this.optItem.Size = new System.Drawing.Size(44, 18);
            this.optItem.TabIndex = 0;
            this.optItem.TabStop = true;
            this.optItem.Text = "Item";
            this.optItem.UseVisualStyleBackColor = true;
            this.optItem.CheckedChanged += new System.EventHandler(this.optItem_CheckedChanged);
            // 
            // frmInventoryLedger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1028, 658);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnShow);
            this.Controls.Add(this.grd);
            this.Controls.Add(this.txtItemName);
            this.Controls.Add(this.btnItemHelp);
            this.Controls.Add(this.txtItemCode);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbostore);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial", 8.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmInventoryLedger";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Inventory Ledger";
            this.Load += new System.EventHandler(this.frmInventoryLedger_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmInventoryLedger_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmInventoryLedger_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmInventoryLedger_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.grd)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
