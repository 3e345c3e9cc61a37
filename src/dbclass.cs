using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace Restaurant
{
    /// <summary>
    /// Every call shares one static connection.
    /// </summary>
    public class dbclass
    {
        static SqlConnection conn = new SqlConnection();
        public static DataSet getDataset(string strquery)
        {
            // ConnectionString can only be set while the connection is closed: an earlier call
            // that threw between Open and Close left it open.
            conn.Close();
            conn.ConnectionString = global.objmain.Get_ConnectionString();
            conn.Open();
            SqlDataAdapter Adapter = new SqlDataAdapter(strquery, conn);
            DataSet Dataset = new DataSet();
            Adapter.Fill(Dataset);
            conn.Close();
            return Dataset;
        }

        /// <summary>
        /// Returns the rows affected by INSERT, UPDATE or DELETE, and -1 for other statements.
        /// </summary>
        public static int ExecuteNonQuery(string strsqlquery)
        {
            conn.Close();
            conn.ConnectionString = global.objmain.Get_ConnectionString();
            conn.Open();
            SqlCommand cmd = new SqlCommand(strsqlquery, conn);
            int effectedrows = cmd.ExecuteNonQuery();
            conn.Close();
            return effectedrows;
        }
    }
}
