using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Restaurant.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartSignsInAndShowsTheMainWindow()
        {
            TestDb.Reset();
            TestDb.Exec("update POS_Config set stw_man=null, Round_BY=null");
            Assert.Equal("ADMIN", global.objmain.GetUID());
            Assert.Equal("Restaurant", global.objmain.Get_strPosName());

            frmWelcome frm = new frmWelcome();
            TestDb.Call(frm, "frmWelcome_Load", frm, EventArgs.Empty);

            Assert.NotNull(global.MDIPOS);
            Assert.True(global.MDIPOS.Visible);
            Assert.Equal(DateTime.Today, global.objmain.Get_SYSDATE());
            DataRow cfg = TestDb.Rows("select stw_man, Round_BY from POS_Config").Rows[0];
            Assert.Equal(false, cfg["stw_man"]);
            Assert.Equal("B", cfg["Round_BY"]);
            Assert.Equal(6L, Convert.ToInt64(TestDb.Scalar("select count(*) from POS_UOM_MST")));
            global.MDIPOS.Close();
        }
    }
}
