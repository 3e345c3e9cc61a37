using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// What the three stock document forms (purchase, transfer, wastage) share: the store list and
    /// the reads of one document of a store by its ref no.
    /// </summary>
    static class StockDocument
    {
        public static void FillStores(ComboBox cbo)
        {
            cbo.DataSource = global.GetDataset("Select S_Code,S_Name from POS_STORE_MST order by S_Name", "tbl").Tables[0];
            cbo.DisplayMember = "S_Name";
            cbo.ValueMember = "S_Code";
        }

        /// <summary>
        /// Runs sql with @PropertyId, @Store, @RefNo (and @TrnType when given) bound.
        /// </summary>
        public static DataTable Read(string sql, string store, string refNo, string trnType = null)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, global.conn);
            da.SelectCommand.Parameters.AddWithValue("@PropertyId", global.objmain.Get_PropertyId().ToString());
            da.SelectCommand.Parameters.AddWithValue("@Store", store);
            da.SelectCommand.Parameters.AddWithValue("@RefNo", refNo);
            if (trnType != null) da.SelectCommand.Parameters.AddWithValue("@TrnType", trnType);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// The document's item lines from POS_INV_ITEM_TRN.
        /// </summary>
        public static DataTable Items(string store, string refNo, string trnType)
        {
            return Read("select a.Code,b.Name,a.Qty,a.Rate,a.Qty*a.Rate as Amount,a.Remark from POS_INV_ITEM_TRN a left join POS_INV_ITEM_MST b on b.ID=a.Code " +
                "where a.Property_ID=@PropertyId and a.S_CODE=@Store and a.REF_NO=@RefNo and a.Trn_Type=@TrnType order by a.Auto_ID", store, refNo, trnType);
        }
    }
}
