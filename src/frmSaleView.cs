/*
 * Shows the business date's sale for the whole property from the live tables, with no outlet
 * filter. Load runs five queries through GetTable. Three of them bind the bills, settlement and
 * open-order grids, and the last gives one summary row for the totals boxes. The date comes from
 * Get_SYSDATE and the property from getPropertyID, not from any control on the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// The business date's sale as it stands in the live tables: the bills and their totals, the
    /// amounts settled by mode, the open orders, and the sums of the day-end message (net sale,
    /// taxes, discount, total and covers of the bills not cancelled or complimentary).
    /// </summary>
    public partial class frmSaleView : Form
    {
        public frmSaleView()
        {
            InitializeComponent();
        }

        private DataTable GetTable(string sql)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, global.conn);
            da.SelectCommand.Parameters.AddWithValue("@dt", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"));
            da.SelectCommand.Parameters.AddWithValue("@pid", global.objmain.getPropertyID());
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        private string Amount(object value)
        {
            // SUM over no matching rows gives NULL, which arrives as DBNull and is shown as
            // "0.00".
            return value == DBNull.Value ? "0.00" : Convert.ToDouble(value).ToString("0.00");
        }

        private void frmSaleView_Load(object sender, EventArgs e)
        {
            lblDate.Text = "Sale View : " + global.objmain.Get_SYSDATE().ToString("dd/MM/yyyy");
            grdBills.DataSource = GetTable("select b.POS_DESC as Outlet,a.Bill_No as [Bill No],a.Tbl as [Table],a.Pax as Covers,a.Total,a.STS as Status from POS_BILL_TRN a,POS_POS_MST b where a.POSID=b.ID and a.DT=@dt and a.Property_ID=@pid order by a.POSID,a.Bill_No");
            grdSettlement.DataSource = GetTable("select b.SETT_DESC as Mode,sum(a.Amount) as Amount from POS_REC_TRN a,POS_SETTLEMENT_MST b where a.SETTID=b.ID and a.DT=@dt and a.Property_ID=@pid group by b.SETT_DESC order by b.SETT_DESC");
            // The open-order amount is qty × rate with no item discount taken off, unlike the
            // Items report.
            grdOrders.DataSource = GetTable("select c.POS_DESC as Outlet,b.ORDER_NO as [Order No],b.Tbl as [Table],b.Pax as Covers,sum(a.Item_Qty*a.Item_Rate) as Amount from POS_ITEM_TRN a,POS_ORDER_TRN b,POS_POS_MST c where a.POSID=b.POSID and a.ORDER_NO=b.ORDER_NO and a.DT=b.DT and b.POSID=c.ID and b.STS='O' and b.DT=@dt and b.Property_ID=@pid group by c.POS_DESC,b.ORDER_NO,b.Tbl,b.Pax order by b.ORDER_NO");
            // An aggregate with no GROUP BY returns exactly one row, so Rows[0] exists even when
            // there are no bills. Net sale is Sub_Total less Disc, so 500 − 50 gives 450.
            DataRow dr = GetTable("select sum(Sub_Total-Disc) as netsale,sum(Tax1+Tax2+Tax3+Tax4) as taxes,sum(Disc) as discount,sum(Total) as total,sum(Pax) as cover from POS_BILL_TRN where STS not in('C','Q') and DT=@dt and Property_ID=@pid").Rows[0];
            txtNetSale.Text = Amount(dr["netsale"]);
            txtTaxes.Text = Amount(dr["taxes"]);
            txtDiscount.Text = Amount(dr["discount"]);
            txtTotal.Text = Amount(dr["total"]);
            // A NULL sum of covers turns into an empty string, which is shown as "0".
            txtCovers.Text = dr["cover"].ToString() == "" ? "0" : dr["cover"].ToString();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
