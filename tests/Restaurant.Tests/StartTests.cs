/*
 * Covers start-up and sign-in: the welcome screen's load, the supervisor override dialog, and
 * opening and closing shifts. Each test rebuilds the database with TestDb.Reset, which signs in as
 * ADMIN. Dialogs.Run answers the modal windows and collects the text of their message boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
            // Nulling both settings lets the welcome load be seen filling them back in, with false
            // and "B".
            TestDb.Exec("update POS_Config set stw_man=null, Round_BY=null");
            Assert.Equal("ADMIN", global.objmain.GetUID());
            Assert.Equal("Restaurant", global.objmain.Get_strPosName());

            frmWelcome frm = new frmWelcome();
            // The private Load handler is invoked by reflection instead of showing the form.
            TestDb.Call(frm, "frmWelcome_Load", frm, EventArgs.Empty);

            Assert.NotNull(global.MDIPOS);
            Assert.True(global.MDIPOS.Visible);
            Assert.Equal(DateTime.Today, global.objmain.Get_SYSDATE());
            DataRow cfg = TestDb.Rows("select stw_man, Round_BY from POS_Config").Rows[0];
            Assert.Equal(false, cfg["stw_man"]);
            Assert.Equal("B", cfg["Round_BY"]);
            // The load leaves exactly six units of measure in the master table.
            Assert.Equal(6L, Convert.ToInt64(TestDb.Scalar("select count(*) from POS_UOM_MST")));
            global.MDIPOS.Hide(); // closing it would end the application for the tests after this one
        }

        [Fact]
        public void SupervisorOverrideNeedsPasswordAndRight()
        {
            TestDb.Reset();
            string uid = "x";
            // The handler tries three sign-ins in turn. CASHIER has no right, ADMIN with a wrong
            // password fails, then ADMIN succeeds. The two message boxes come back in that order.
            List<string> msgs = Dialogs.Run(() => uid = global.CheckUserPermission("S", "BR", "AD"), f =>
            {
                frmUserPermission p = (frmUserPermission)f;
                p.txtUserID.Text = "CASHIER"; p.txtPassword.Text = "cashier";
                p.btnOK.PerformClick();
                p.txtUserID.Text = "ADMIN"; p.txtPassword.Text = "wrong";
                p.btnOK.PerformClick();
                p.txtPassword.Text = "admin";
                p.btnOK.PerformClick();
                return true;
            });
            Assert.Equal("ADMIN", uid);
            Assert.Equal(new[] { "User: User has no right for this operation", "User: Invalid User ID or Password" }, msgs);
        }

        [Fact]
        public void ShiftsOpenAndCloseUpToTheDaysNumber()
        {
            TestDb.Reset();
            frmShiftOp frm = new frmShiftOp();
            frm.ShiftOp = "O";
            frm.Show();
            // Each pass opens a shift, checks that opening is then disabled, and closes it.
            for (int i = 0; i < 2; i++)
            {
                frm.btnOpenShift.PerformClick();
                Assert.False(frm.btnOpenShift.Enabled);
                frm.btnCloseShift.PerformClick();
            }
            // Opening stays disabled after the second close, so two shifts is this day's limit.
            Assert.False(frm.btnOpenShift.Enabled);
            // Ordering by Flag descending puts each shift's O row before its C row.
            Assert.Equal(new[] { "Shift 1 O", "Shift 1 C", "Shift 2 O", "Shift 2 C" },
                TestDb.Rows("select S_Name||' '||Flag from POS_SHIFT_OP order by S_Name, Flag desc").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            frm.Close();
        }
    }
}
