/*
 * Checks a user id and password against active POS_USER rows and, when op is set, the user's
 * right, then hands the id back. OK runs these checks in order and keeps the form open after any
 * failure; Close never calls back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Receives the trimmed user id once every check passes.
    /// </summary>
    public delegate void getUserID(string uid);

    /// <summary>
    /// Takes a user id and password. With op set it grants a supervisor override: the user must
    /// hold that right (Get_UserRight). Without op it is the sign-in. The accepted id goes back
    /// through getuserid.
    /// </summary>
    public partial class frmUserPermission : Form
    {
        /// <summary>
        /// Passed unchanged to Get_UserRight; a null op skips the right check.
        /// </summary>
        public string op, mod, opflag;
        public getUserID getuserid;

        public frmUserPermission()
        {
            InitializeComponent();
        }

        public static bool ValidUser(string uid, string password)
        {
            // Opens and disposes its own connection per call, so the static check does not use the
            // shared one.
            using (SqlConnection c = new SqlConnection(global.objmain.Get_ConnectionString()))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand("select count(*) from POS_USER where UID=@uid and Password=@pwd and Status='A'", c);
                cmd.Parameters.AddWithValue("@uid", uid);
                cmd.Parameters.AddWithValue("@pwd", password);
                // True when at least one active row matches; the caller trims the id but passes
                // the password as typed.
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtUserID.Text.Trim() == "")
            {
                MessageBox.Show("Enter User ID", "User");
                return;
            }
            if (!ValidUser(txtUserID.Text.Trim(), txtPassword.Text))
            {
                MessageBox.Show("Invalid User ID or Password", "User");
                return;
            }
            if (op != null && !global.objmain.Get_UserRight(txtUserID.Text.Trim(), op, mod, opflag))
            {
                MessageBox.Show("User has no right for this operation", "User");
                return;
            }
            // Without a callback the form only validates and closes.
            if (getuserid != null) getuserid(txtUserID.Text.Trim());
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
