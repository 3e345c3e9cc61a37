using System;
using System.Data;
using System.Data.SqlClient;
using Main;

namespace Restaurant
{
    public partial class frmWelcome
    {
        /// <summary>
        /// Opens both shared connections, fills the configuration's defaults, runs the automatic
        /// date change when POS_Config asks for it, and shows the main window.
        /// </summary>
        private void frmWelcome_Load(object sender, EventArgs e)
        {
            try
            {
                global.ConnectionOpen();
                if (globalclass.conn.State == ConnectionState.Closed)
                {
                    globalclass.conn.ConnectionString = global.objmain.Get_ConnectionString();
                    globalclass.conn.Open();
                }
                UpdateNullConfiguratorPOS();
                global.LoadResataurantVariable();

                DataSet ds = global.GetDataset("select Auto_DateChange,ACT_SHIFT from POS_Config", "tbl");
                DataRow cfg = ds.Tables[0].Rows[0];
                // The day end wipes the live tables, so it runs only for a business date that is
                // behind the clock and has no order still open, one day at a time.
                if (Convert.ToBoolean(cfg["Auto_DateChange"]) && global.objmain.Get_SYSDATE() < DateTime.Today
                    && global.GetDataset("select * from POS_ORDER_TRN where sts='O'", "tbl").Tables[0].Rows.Count == 0)
                {
                    DateTime next = global.objmain.Get_SYSDATE().AddDays(1);
                    sendWhatsAppMessage();
                    NextDate();
                    SqlCommand cmd = new SqlCommand("Update POS_Config set SYS_DATE=@dt", global.conn);
                    cmd.Parameters.AddWithValue("@dt", next.ToString("yyyy/MM/dd"));
                    cmd.ExecuteNonQuery();
                    global.InsertTransactionLog("UPDATE", "DATE CHANGE", global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"), "", "S", "A");
                    global.objmain.Set_SYSDATE(next);
                }
                if (Convert.ToBoolean(cfg["ACT_SHIFT"]))
                    global.prcCheckShift(global.objmain.Get_strPosCode());

                global.MDIPOS = new mdipos();
                global.MDIPOS.Show();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error");
                System.Windows.Forms.Application.Exit();
            }
        }
    }
}
