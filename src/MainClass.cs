using System;
using Main;

namespace Restaurant
{
    /// <summary>
    /// Sets the session up before the welcome form runs: the user signs in through the sign-in
    /// dialog, then objmain loads that user's session.
    /// </summary>
    public class MainClass
    {
        public MainClass()
        {
            string uid = "";
            frmUserPermission frm = new frmUserPermission();
            frm.Text = "Sign In";
            frm.getuserid = new getUserID((string pUserid) => { uid = pUserid; });
            frm.ShowDialog();
            if (uid == "")
                throw new UnauthorizedAccessException("Not signed in");
            global.objmain.Login(uid);
        }
    }
}
