using System.Data;
using System.Data.SqlClient;

namespace Main
{
    /// <summary>
    /// The second shared connection, opened by frmWelcome's load, that the day-end and
    /// configuration code runs on.
    /// </summary>
    public class globalclass
    {
        public static SqlConnection conn = new SqlConnection();

        public static DataSet GetDataset(string sql, string tbl)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, conn);
            DataSet ds = new DataSet();
            da.Fill(ds, tbl);
            return ds;
        }

        public static int ExecuteNon(string sql)
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            return cmd.ExecuteNonQuery();
        }
    }
}
