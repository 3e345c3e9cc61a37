using System;
using Main;

namespace Restaurant
{
    /// <summary>
    /// Sets the session up before the welcome form runs: the user signs in (the settings' UserID
    /// and Password, else the sign-in dialog), then objmain loads that user's session.
    /// </summary>
    public class MainClass
    {
        public MainClass()
        {
            string uid = objmain.Setting("UserID", "");
            if (uid == "" || !frmUserPermission.ValidUser(uid, objmain.Setting("Password", "")))
            {
                uid = "";
                frmUserPermission frm = new frmUserPermission();
                frm.Text = "Sign In";
                frm.getuserid = new getUserID((string pUserid) => { uid = pUserid; });
                frm.ShowDialog();
            }
            if (uid == "")
                throw new UnauthorizedAccessException("Not signed in");
            global.objmain.Login(uid);
        }
    }
}
