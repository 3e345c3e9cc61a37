/*
 * Holds one user's session and gives the screens their shared services. Login must run first: it
 * reads the App.config settings, the user's admin flag, the company, the outlet and the shift
 * settings. It also clears the cached business date, so Get_SYSDATE reloads it on first use. Every
 * database read goes through Query, which opens and disposes its own connection on each call. The
 * tax helpers build their lines with TaxLines and join them with Pack, and the lookup helpers all
 * lead to Help_MultiColumn, which shows frmHelp as a modal dialog.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace Main
{
    /// <summary>
    /// The session: settings from App.config, the signed-in user and outlet, the business date,
    /// and the shared helpers (rights, tax, help lookups, report viewer) the screens call.
    /// Lookups run on a connection of their own, so they never meet a reader left open on
    /// global.conn.
    /// </summary>
    public class objmain
    {
        /// <summary>
        /// These are static, so every objmain instance shares them; Login overwrites both from the
        /// PropertyID and OperationType settings.
        /// </summary>
        public static int propertyID = 1;
        public static string OperationType = "R";

        /// <summary>
        /// These stay empty, and the numbers below stay zero, until Login or the matching Set_ call
        /// fills them; noOfShift starts at 1 and shiftActive at false.
        /// </summary>
        string uid = "", userAdmin = "", posCode = "", posName = "", shift = "", returnValue = "", trnType = "", numkey = "", numkeyVal = "";
        int posType = 0, posCount = 0, clientID = 0, noOfShift = 1;
        bool shiftActive = false;
        /// <summary>
        /// MinValue marks the business date as not yet loaded; Get_SYSDATE loads it on first use
        /// and caches it.
        /// </summary>
        DateTime sysDate = DateTime.MinValue;
        string compName = "", compCode = "";

        // Read once: under Mono, System.Web (HttpUtility, global.SMSWHATSAPPEMAIL) puts its web
        // configuration in place of App.config's for the rest of the run.
        static readonly System.Collections.Specialized.NameValueCollection appSettings = new System.Collections.Specialized.NameValueCollection(ConfigurationManager.AppSettings);
        /// <summary>
        /// Looked up once when the type loads; if the POS entry is missing this is null and
        /// Get_ConnectionString returns an empty string.
        /// </summary>
        static readonly ConnectionStringSettings connection = ConfigurationManager.ConnectionStrings["POS"];
        /// <summary>
        /// Same as above for POSLocal: if the entry is missing, Get_ConnectionStringLocal returns
        /// an empty string.
        /// </summary>
        static readonly ConnectionStringSettings connectionLocal = ConfigurationManager.ConnectionStrings["POSLocal"];

        /// <summary>
        /// A key that is missing or set to an empty value returns defaultValue, so an empty entry
        /// cannot override the default.
        /// </summary>
        public static string Setting(string key, string defaultValue)
        {
            string v = appSettings[key];
            return string.IsNullOrEmpty(v) ? defaultValue : v;
        }

        public string Get_ConnectionString()
        {
            ConnectionStringSettings cs = connection;
            return cs == null ? "" : cs.ConnectionString;
        }

        /// <summary>
        /// The second database (global.connlocal) that Tools > Import Trn Data reads.
        /// </summary>
        public string Get_ConnectionStringLocal()
        {
            return connectionLocal == null ? "" : connectionLocal.ConnectionString;
        }

        /// <summary>
        /// Opens a new connection from the POS connection string on each call and disposes it on
        /// return. The filled DataTable is disconnected, so callers can keep using it after the
        /// connection closes. The values in prms are bound as parameters, but the sql text runs
        /// exactly as given.
        /// </summary>
        DataTable Query(string sql, params SqlParameter[] prms)
        {
            using (SqlConnection c = new SqlConnection(Get_ConnectionString()))
            {
                c.Open();
                SqlDataAdapter da = new SqlDataAdapter(sql, c);
                da.SelectCommand.Parameters.AddRange(prms);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// Starts the session for a signed-in user: company, outlet, business date and shift
        /// settings come from the database.
        /// </summary>
        public void Login(string userId)
        {
            // Convert.ToInt32 throws on a setting that is not a number, which stops Login before
            // the user and outlet fields change.
            propertyID = Convert.ToInt32(Setting("PropertyID", "1"));
            OperationType = Setting("OperationType", "R");
            clientID = Convert.ToInt32(Setting("ClientID", "0"));
            uid = userId;
            DataTable u = Query("select * from POS_USER where UID=@uid", new SqlParameter("@uid", userId));
            // The admin value is the user ID in upper case only when the user row exists and its
            // Admin column is non-empty and converts to true; otherwise it is empty.
            userAdmin = u.Rows.Count > 0 && u.Rows[0]["Admin"].ToString() != "" && Convert.ToBoolean(u.Rows[0]["Admin"]) ? userId.ToUpper() : "";
            DataTable comp = Query("select * from POS_COMP");
            if (comp.Rows.Count > 0)
            {
                compName = comp.Rows[0]["comp_Name"].ToString();
                compCode = comp.Rows[0]["comp_Code"].ToString();
            }
            // Outlets come back in ID order, so the fallback choice in the loop below is the
            // lowest ID.
            DataTable pos = Query("select * from POS_POS_MST where Property_ID=@p order by ID", new SqlParameter("@p", propertyID));
            posCount = pos.Rows.Count;
            string wanted = Setting("POSCode", "");
            // The first row is taken while posCode is still empty, and after that only a row whose
            // ID equals the POSCode setting replaces it. Example on a first Login: with IDs 1, 2
            // and 3, POSCode "2" ends on 2, and POSCode "" or "9" stays on 1.
            foreach (DataRow dr in pos.Rows)
            {
                if (posCode == "" || dr["ID"].ToString() == wanted)
                {
                    posCode = dr["ID"].ToString();
                    posName = dr["POS_DESC"].ToString();
                    // An empty POS_TYP sets the outlet type to 0.
                    posType = dr["POS_TYP"].ToString() == "" ? 0 : Convert.ToInt32(dr["POS_TYP"]);
                }
            }
            // Clearing the cache makes the next Get_SYSDATE call read SYS_DATE for the new
            // session.
            sysDate = DateTime.MinValue;
            DataTable cfg = Query("select * from POS_Config");
            if (cfg.Rows.Count > 0)
            {
                DataRow dr = cfg.Rows[0];
                // An empty column keeps the current value, so No_Shift stays 1 and ACT_SHIFT stays
                // false unless POS_Config supplies them.
                if (dr["No_Shift"].ToString() != "") noOfShift = Convert.ToInt32(dr["No_Shift"]);
                if (dr["ACT_SHIFT"].ToString() != "") shiftActive = Convert.ToBoolean(dr["ACT_SHIFT"]);
            }
        }

        public string GetUID() { return uid; }
        public string GetUserAdmin() { return userAdmin; }

        /// <summary>
        /// True when the user holds the right (operation) for the module with that flag.
        /// </summary>
        public bool Get_UserRight(string userId, string right, string module, string flag)
        {
            // Only a row matching all four values grants the right; a mismatch on any one of them
            // returns false.
            return Query("select 1 from POS_USER_RIGHTS where UID=@uid and RIGHT_CODE=@r and MODULE=@m and FLAG=@f",
                new SqlParameter("@uid", userId), new SqlParameter("@r", right), new SqlParameter("@m", module), new SqlParameter("@f", flag)).Rows.Count > 0;
        }

        public DateTime Get_SYSDATE()
        {
            // The database is read only on the first call after Login, or after
            // Set_SYSDATE(DateTime.MinValue). A missing row or a NULL SYS_DATE falls back to
            // today, and the time part is dropped in both cases.
            if (sysDate == DateTime.MinValue)
            {
                DataTable dt = Query("select SYS_DATE from POS_Config");
                sysDate = dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value ? Convert.ToDateTime(dt.Rows[0][0]).Date : DateTime.Today;
            }
            return sysDate;
        }
        /// <summary>
        /// Keeps only the date part, so the value compares equal to dates that Get_SYSDATE loads.
        /// </summary>
        public void Set_SYSDATE(DateTime dt) { sysDate = dt.Date; }

        public string Get_IPADD()
        {
            // Returns the first IPv4 address the host name resolves to, skipping IPv6 addresses;
            // if there is none, it returns the loopback address.
            foreach (System.Net.IPAddress ip in System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()))
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) return ip.ToString();
            return "127.0.0.1";
        }
        /// <summary>
        /// A MachineName setting takes the place of the real machine name.
        /// </summary>
        public string Get_MachineName() { return Setting("MachineName", Environment.MachineName); }
        public int Get_PropertyId() { return propertyID; }
        public int getPropertyID() { return propertyID; }
        public string Get_OperationType() { return OperationType; }
        public string getCompName() { return compName; }
        public string getCompCode() { return compCode; }
        public int getClientID() { return clientID; }
        /// <summary>
        /// Falls back to the application's startup folder when ServerPath is not set.
        /// </summary>
        public string ServerPath() { return Setting("ServerPath", Application.StartupPath); }
        public int Get_Mdi_width() { return global_MdiSize().Width; }
        public int Get_Mdi_Height() { return global_MdiSize().Height; }
        /// <summary>
        /// Until the MDI form exists, callers get a fixed size of 1024 by 746 instead of an error.
        /// </summary>
        Size global_MdiSize()
        {
            Form mdi = Restaurant.global.MDIPOS;
            return mdi != null ? mdi.ClientSize : new Size(1024, 746);
        }
        public int Get_POSCOUNT() { return posCount; }
        public string Get_strPosCode() { return posCode; }
        public string Get_strPosName() { return posName; }
        public int Get_StrPosType() { return posType; }
        public bool Get_g_strBOS() { return shiftActive; }
        public int Get_intNoFShift() { return noOfShift; }
        public void Set_Shift(string name) { shift = name; }
        /// <summary>
        /// The Set_/Get_ pairs below only store a value for a later screen to read; nothing in this
        /// class reads or clears them.
        /// </summary>
        public void Set_ReturnValue(string v) { returnValue = v; }
        public string Get_ReturnValue() { return returnValue; }
        public void Set_TrnType(string v) { trnType = v; }
        public string Get_TrnType() { return trnType; }
        public void Set_Numkey(string v) { numkey = v; }
        public string Get_Numkey() { return numkey; }
        public void Set_NumkeyVal(string v) { numkeyVal = v; }
        public string Get_NumkeyVal() { return numkeyVal; }

        /// <summary>
        /// Stored settings such as the OTP phone numbers are kept Base64-encoded.
        /// </summary>
        public string Decrypt_Password(string s)
        {
            // Input that is not valid Base64 returns an empty string instead of throwing; decoded
            // bytes that are not valid UTF-8 come back with replacement characters.
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }
            catch (FormatException) { return ""; }
        }

        /// <summary>
        /// Indexes 0 to 19 give the words for those numbers; index 0 is empty, so a zero remainder
        /// adds nothing.
        /// </summary>
        static readonly string[] ones = { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        /// <summary>
        /// Indexed by the tens digit; slots 0 and 1 are never read, because numbers under 20 use
        /// ones.
        /// </summary>
        static readonly string[] tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };
        /// <summary>
        /// Uses Indian grouping, recursively. Below 20 it looks the word up directly, then handles
        /// tens, hundreds, thousands (up to 99,999), lakhs (up to 99,99,999) and crores. Each step
        /// names the high part and recurses on the remainder, and Trim removes the space a zero
        /// remainder leaves. Example: 125000 becomes Words(1) + Lakh + Words(25000) = "One Lakh
        /// Twenty Five Thousand".
        /// </summary>
        static string Words(long n)
        {
            if (n < 20) return ones[n];
            if (n < 100) return (tens[n / 10] + " " + ones[n % 10]).Trim();
            if (n < 1000) return (ones[n / 100] + " Hundred " + Words(n % 100)).Trim();
            if (n < 100000) return (Words(n / 1000) + " Thousand " + Words(n % 1000)).Trim();
            if (n < 10000000) return (Words(n / 100000) + " Lakh " + Words(n % 100000)).Trim();
            return (Words(n / 10000000) + " Crore " + Words(n % 10000000)).Trim();
        }
        /// <summary>
        /// Amount in words, Indian numbering: "Rupees One Hundred Twenty and Fifty Paise Only".
        /// </summary>
        public string GenerateWordsinRs(double amount)
        {
            // Rounding to two places before splitting stops a value like 10.999 from giving 100
            // paise; it becomes 11 rupees and 0 paise.
            long rupees = (long)Math.Floor(Math.Round(amount, 2));
            // The result is rounded again because floating-point subtraction can land just above
            // or below the intended paise.
            long paise = (long)Math.Round((Math.Round(amount, 2) - rupees) * 100);
            // Zero rupees is named directly because Words(0) is empty, and zero paise drops the
            // paise part. So 125000.05 reads "Rupees One Lakh Twenty Five Thousand and Five Paise
            // Only".
            string s = "Rupees " + (rupees == 0 ? "Zero" : Words(rupees));
            if (paise > 0) s += " and " + Words(paise) + " Paise";
            return s + " Only";
        }

        /// <summary>
        /// Works out each tax line of a tax structure, in TaxSrNo order. "Val" taxes the amount,
        /// "Disc" the amount less discount, any other TaxOn taxes the tax of line taxNo.
        /// Returns the lines as [name or type, taxable, tax, rate].
        /// </summary>
        ArrayList TaxLines(string taxId, string amt, string discAmt)
        {
            ArrayList lines = new ArrayList();
            double dblAmt = Convert.ToDouble(amt), dblDisc = Convert.ToDouble(discAmt == "" ? "0" : discAmt);
            DataTable dt = Query("select a.TaxSrNo,a.TaxOn,a.taxNo,a.factor,b.TaxName,b.TaxType from POS_TaxstruTrn a,POS_TAXCODE b where a.TaxCode=b.ID and a.taxstruID=@id order by a.TaxSrNo",
                new SqlParameter("@id", taxId));
            // Maps each line's TaxSrNo, as a string, to its computed tax, so a later line can be
            // taxed on an earlier line's tax.
            Hashtable taxBySrNo = new Hashtable();
            foreach (DataRow dr in dt.Rows)
            {
                double factor = Convert.ToDouble(dr["factor"]);
                double taxable;
                // A line that is neither Val nor Disc looks up its base by taxNo among the lines
                // already done. Because rows arrive in TaxSrNo order, a reference to a later or
                // missing line gives a taxable amount of 0.
                if (dr["TaxOn"].ToString() == "Val") taxable = dblAmt;
                else if (dr["TaxOn"].ToString() == "Disc") taxable = dblAmt - dblDisc;
                else taxable = taxBySrNo.ContainsKey(dr["taxNo"].ToString()) ? (double)taxBySrNo[dr["taxNo"].ToString()] : 0;
                double tax = taxable * factor / 100;
                // Stored unrounded, so a line taxed on this tax uses the full value, while the
                // text below shows two decimals.
                taxBySrNo[dr["TaxSrNo"].ToString()] = tax;
                // Each entry holds five strings: name, type, taxable and tax to two decimals, then
                // the factor as given. CalculateTax and CalculateTaxRate pick fields from it by
                // index.
                lines.Add(new string[] { dr["TaxName"].ToString(), dr["TaxType"].ToString(), taxable.ToString("0.00"), tax.ToString("0.00"), factor.ToString() });
            }
            return lines;
        }

        static string Pack(ArrayList records)
        {
            StringBuilder sb = new StringBuilder();
            // The char(2) separator goes only between records, so a single record has none and an
            // empty list gives an empty string.
            foreach (string r in records)
            {
                if (sb.Length > 0) sb.Append(Convert.ToChar(2));
                sb.Append(r);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Records split by char(2), fields by char(1): tax name, tax amount, taxable amount.
        /// </summary>
        public string CalculateTax(string taxId, string amt, string discAmt, object extra)
        {
            // Takes indexes 0, 3 and 2 of each entry; for example, the 2.5% Val line above packs
            // as its name, 25.00 and 1000.00.
            ArrayList recs = new ArrayList();
            foreach (string[] l in TaxLines(taxId, amt, discAmt))
                recs.Add(l[0] + Convert.ToChar(1) + l[3] + Convert.ToChar(1) + l[2]);
            return Pack(recs);
        }

        /// <summary>
        /// Records split by char(2), fields by char(1): tax type ("0" CGST, "1" SGST, "2" IGST),
        /// rate, tax amount.
        /// </summary>
        public string CalculateTaxRate(string taxId, string amt, string discAmt)
        {
            ArrayList recs = new ArrayList();
            // Takes indexes 1, 4 and 3; the factor keeps its own format, so 2.5 stays 2.5 while
            // the tax reads 25.00.
            foreach (string[] l in TaxLines(taxId, amt, discAmt))
                recs.Add(l[1] + Convert.ToChar(1) + l[4] + Convert.ToChar(1) + l[3]);
            return Pack(recs);
        }

        public string Help_OneColum(string table, string col, string header, string title, int left, int width, string where)
        {
            ArrayList cols = new ArrayList(); cols.Add(col);
            ArrayList hdrs = new ArrayList(); hdrs.Add(header);
            ArrayList widths = new ArrayList(); widths.Add(width);
            // char(1) marks where Help_MultiColumn puts the column list; a non-empty where is
            // appended as given.
            return Help_MultiColumn("select " + Convert.ToChar(1) + " from " + table + (where == "" ? "" : " where " + where), cols, hdrs, title, left, width, widths);
        }

        public string Help_TwoColumn(string table, string col1, string col2, string header1, string header2, string title, int width1, int width2, string where)
        {
            ArrayList cols = new ArrayList(); cols.Add(col1); cols.Add(col2);
            ArrayList hdrs = new ArrayList(); hdrs.Add(header1); hdrs.Add(header2);
            ArrayList widths = new ArrayList(); widths.Add(width1); widths.Add(width2);
            return Help_MultiColumn("select " + Convert.ToChar(1) + " from " + table + (where == "" ? "" : " where " + where), cols, hdrs, title, width1, width2, widths);
        }

        /// <summary>
        /// Lookup dialog: char(1) in the SQL becomes the column list; returns the first column
        /// of the picked row, or "" when none is picked.
        /// </summary>
        public string Help_MultiColumn(string sql, ArrayList cols, ArrayList headers, string title, int left, int width, ArrayList widths)
        {
            string[] names = new string[cols.Count];
            for (int i = 0; i < cols.Count; i++) names[i] = cols[i].ToString();
            // Example: the columns ID and Name turn select char(1) from T into select ID,Name from
            // T.
            DataTable dt = Query(sql.Replace(Convert.ToChar(1).ToString(), string.Join(",", names)));
            using (frmHelp frm = new frmHelp())
            {
                frm.Text = title;
                frm.grdHelp.DataSource = dt;
                // Headers and widths are applied by position, only to grid columns that exist;
                // widths needs at least as many entries as headers.
                for (int i = 0; i < headers.Count && i < frm.grdHelp.Columns.Count; i++)
                {
                    frm.grdHelp.Columns[i].HeaderText = headers[i].ToString();
                    frm.grdHelp.Columns[i].Width = Convert.ToInt32(widths[i]);
                }
                // The using block disposes the dialog after SelectedValue is read; closing with
                // Close or Escape returns an empty string.
                return frm.ShowDialog() == DialogResult.OK ? frm.SelectedValue : "";
            }
        }

        public bool sendEmail(string subject, string mailtext, string tomail, string ccmail, string attpath)
        {
            return Restaurant.global.sendEmail(subject, mailtext, tomail, ccmail, attpath);
        }

        public void showReportViewer(ReportDocument rpt)
        {
            frmReportViewer frm = new frmReportViewer();
            frm.crystalReportViewer1.ReportSource = rpt;
            // Shown without blocking, so this call returns at once and the viewer stays open after
            // the method ends.
            frm.Show();
        }

        public void showExpenseEntry()
        {
            frmExpenseEntry frm = new frmExpenseEntry();
            // Modal: the caller resumes only after the expense form closes.
            frm.ShowDialog();
        }

        Color ConfigColor(string column, Color defaultColor)
        {
            // POS_Config is read on every call, so a changed colour shows up on the next lookup.
            DataTable dt = Query("select * from POS_Config");
            // A missing column, an empty value or 0 keeps the default. Any other integer is taken
            // as a full 32-bit ARGB value, so its top byte sets the alpha.
            if (dt.Rows.Count > 0 && dt.Columns.Contains(column) && dt.Rows[0][column].ToString() != "" && Convert.ToInt32(dt.Rows[0][column]) != 0)
                return Color.FromArgb(Convert.ToInt32(dt.Rows[0][column]));
            return defaultColor;
        }
        public Color Get_FormBackColor1() { return Color.FromArgb(64, 64, 64); }
        public Color Get_FormBackColor2() { return Color.Black; }
        public Color Get_bakcolor() { return SystemColors.Control; }
        public Color Get_forcolor() { return Color.Black; }
        public Color Get_btnbackcolor1() { return Color.SteelBlue; }
        public Color Get_btnbackcolor2() { return Color.MidnightBlue; }
        public Color Get_btnForecolor() { return Color.White; }
        /// <summary>
        /// Only the grid background comes from the database; every other colour here is fixed.
        /// </summary>
        public Color Get_grdbackcolor() { return ConfigColor("GRD_BACKCOLOR", Color.White); }
        public Color Get_grdforecolor() { return Color.Black; }
        public Color Get_labelforecolor() { return Color.Black; }
        public Color Get_mandatorycolor() { return Color.MistyRose; }
        public Color Get_txtbackcolor() { return Color.White; }
        public Color Get_txtforecolor() { return Color.Black; }
    }
}
