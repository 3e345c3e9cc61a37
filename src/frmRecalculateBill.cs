/*
 * Recalculates the chosen outlet's bills on the chosen date, or one bill when Flag is "B". Any
 * date other than the business date switches every table to its _HIS counterpart. One SqlCommand
 * is reused throughout: all its parameters are added up front and its text is swapped for each
 * step, so every query and write shares @pos, @dt and @bill. All bills are written in one
 * transaction, and the first failure rolls back every bill and shows the error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Works a bill's figures out again from its items: sub-total, discount, the POS_TAX_TRN
    /// rows (objmain.CalculateTax), the bill's Tax1-4 (in the tax structure's order, as billing
    /// places them) and the total (the round off is kept). Flag "B": one bill; "D": every bill of the outlet on the date.
    /// </summary>
    public partial class frmRecalculateBill : Form
    {
        /// <summary>
        /// Set by the caller before the form is shown. "B" enables the bill box and limits the work
        /// to that bill; any other value covers every bill of the outlet on the date.
        /// </summary>
        public string Flag = "";

        public frmRecalculateBill()
        {
            InitializeComponent();
        }

        private void frmRecalculateBill_Load(object sender, EventArgs e)
        {
            cboPOS.DataSource = global.GetDataset("select ID,POS_DESC from POS_POS_MST order by ID", "tbl").Tables[0];
            cboPOS.DisplayMember = "POS_DESC";
            cboPOS.ValueMember = "ID";
            dtpDate.Value = global.objmain.Get_SYSDATE();
            txtBillNo.Enabled = Flag == "B";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the business date uses the live tables; any other date reads and writes the
            // tables ending in _HIS.
            string sfx = dtpDate.Value.Date == global.objmain.Get_SYSDATE() ? "" : "_HIS";
            // Bills with STS 'C' are left out.
            SqlCommand cmd = new SqlCommand("select BILL_NO from POS_BILL_TRN" + sfx + " where POSID=@pos and DT=@dt and STS<>'C'" + (Flag == "B" ? " and BILL_NO=@bill" : ""), global.conn);
            cmd.Parameters.AddWithValue("@pos", Convert.ToInt32(cboPOS.SelectedValue));
            cmd.Parameters.AddWithValue("@dt", dtpDate.Value.ToString("yyyy/MM/dd"));
            // Added in every case, because the loop below sets @bill by name for each bill.
            cmd.Parameters.AddWithValue("@bill", txtBillNo.Text.Trim());
            DataTable bills = new DataTable();
            new SqlDataAdapter(cmd).Fill(bills);
            if (bills.Rows.Count == 0)
            {
                MessageBox.Show("No Bill found", "Recalculate Bill");
                return;
            }
            Dictionary<string, string> taxIds = new Dictionary<string, string>();
            // Maps each tax name to its ID once for all bills. A name that is missing here makes
            // the insert below throw, which rolls back every bill.
            foreach (DataRow dr in global.GetDataset("select ID,TAXNAME from POS_TAXCODE", "tbl").Tables[0].Rows) taxIds[dr["TAXNAME"].ToString()] = dr["ID"].ToString();
            char rs = Convert.ToChar(2), fs = Convert.ToChar(1);
            // The placeholders for all later statements are added once here; each value is set
            // before the statement that uses it.
            cmd.Parameters.AddWithValue("@prop", global.objmain.Get_PropertyId());
            cmd.Parameters.AddWithValue("@tax", 0);
            foreach (string p in new[] { "@on", "@amt", "@per", "@sub", "@disc", "@net", "@t1", "@t2", "@t3", "@t4" }) cmd.Parameters.AddWithValue(p, 0.0);
            // The transaction is held on the command itself, so every statement in the loop runs
            // in it, and the commit or rollback goes through cmd.Transaction.
            cmd.Transaction = global.conn.BeginTransaction();
            try
            {
                foreach (DataRow bill in bills.Rows)
                {
                    cmd.Parameters["@bill"].Value = bill["BILL_NO"].ToString();
                    // Items of the bill's orders, leaving out orders with STS 'C'.
                    cmd.CommandText = "select ITEM_QTY,ITEM_RATE,ITEM_DISC,TAXID from POS_ITEM_TRN" + sfx + " where POSID=@pos and DT=@dt and ORDER_NO in (select ORDER_NO from POS_ORDER_TRN" + sfx + " where BILL_NO=@bill and POSID=@pos and DT=@dt and STS<>'C')";
                    DataTable items = new DataTable();
                    new SqlDataAdapter(cmd).Fill(items);
                    double sub = 0, disc = 0, taxTotal = 0;
                    double[] billTax = new double[4];
                    Dictionary<string, double[]> taxes = new Dictionary<string, double[]>();
                    foreach (DataRow it in items.Rows)
                    {
                        double amt = Convert.ToDouble(it["ITEM_QTY"]) * Convert.ToDouble(it["ITEM_RATE"]);
                        double itemDisc = amt * Convert.ToDouble(it["ITEM_DISC"]) / 100;
                        sub += amt;
                        disc += itemDisc;
                        string[] lines = global.objmain.CalculateTax(it["TAXID"].ToString(), amt.ToString(), itemDisc.ToString(), null).Split(rs);
                        // Indexed in step with lines, so record i of both results belongs to the
                        // same tax.
                        string[] rates = global.objmain.CalculateTaxRate(it["TAXID"].ToString(), amt.ToString(), itemDisc.ToString()).Split(rs);
                        for (int i = 0; i < lines.Length; i++)
                        {
                            if (lines[i] == "") continue;
                            string[] f = lines[i].Split(fs);
                            // Per tax name: [0] is the amount taxed, [1] the tax, and [2] the rate
                            // taken from the first item that brings that name.
                            if (!taxes.ContainsKey(f[0])) taxes[f[0]] = new double[] { 0, 0, Convert.ToDouble(rates[i].Split(fs)[1]) };
                            taxes[f[0]][0] += Convert.ToDouble(f[2]);
                            taxes[f[0]][1] += Convert.ToDouble(f[1]);
                            taxTotal += Convert.ToDouble(f[1]);
                            // Only the first four record positions feed Tax1-4; later taxes still
                            // count in taxTotal.
                            if (i < 4) billTax[i] += Convert.ToDouble(f[1]);
                        }
                    }
                    // The bill's old tax rows are deleted before the inserts, so each name ends
                    // with a single row.
                    cmd.CommandText = "delete from POS_TAX_TRN" + sfx + " where BILL_NO=@bill and POSID=@pos and DT=@dt";
                    cmd.ExecuteNonQuery();
                    foreach (KeyValuePair<string, double[]> t in taxes)
                    {
                        cmd.CommandText = "insert into POS_TAX_TRN" + sfx + "(DT,PROPERTY_ID,POSID,BILL_NO,TAXID,TAXONAMT,TAXAMT,TAX_PER) values(@dt,@prop,@pos,@bill,@tax,@on,@amt,@per)";
                        cmd.Parameters["@tax"].Value = Convert.ToInt32(taxIds[t.Key]);
                        cmd.Parameters["@on"].Value = t.Value[0];
                        cmd.Parameters["@amt"].Value = t.Value[1];
                        cmd.Parameters["@per"].Value = t.Value[2];
                        cmd.ExecuteNonQuery();
                    }
                    // Total adds the stored ROUNDOFF to the new net; Sub_Total, Disc and the taxes
                    // are replaced. For example, a net of 284.6 with ROUNDOFF 0.4 gives 285.
                    cmd.CommandText = "update POS_BILL_TRN" + sfx + " set SUB_TOTAL=@sub,DISC=@disc,TAX1=@t1,TAX2=@t2,TAX3=@t3,TAX4=@t4,TOTAL=@net+ROUNDOFF where BILL_NO=@bill and POSID=@pos and DT=@dt";
                    cmd.Parameters["@sub"].Value = sub;
                    cmd.Parameters["@disc"].Value = disc;
                    cmd.Parameters["@net"].Value = sub - disc + taxTotal;
                    for (int c = 0; c < 4; c++) cmd.Parameters["@t" + (c + 1)].Value = billTax[c];
                    cmd.ExecuteNonQuery();
                }
                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                cmd.Transaction.Rollback();
                MessageBox.Show(ex.Message, "Recalculate Bill");
                return;
            }
            // The count is the number of bills selected, all of which the commit wrote.
            MessageBox.Show(bills.Rows.Count + " Bills Recalculated", "Recalculate Bill");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
