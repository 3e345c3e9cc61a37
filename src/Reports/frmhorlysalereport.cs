/*
 * Builds sales reports for a date range, for one outlet or for all, grouped either by clock hour
 * or by time slots configured in the database. On load the form fills the outlet list, sets the
 * date range and paints its buttons. btnok_Click then reads the radio buttons and takes one of
 * four paths. Each path selects bills in range through QueryDataset, assigns each bill to an hour
 * or a slot, and gathers per-bill figures into a DataTable shaped for a Crystal report. It then
 * binds the company header subreport, sets the heading formula and passes the report to the main
 * window's viewer. Any failure along the way ends in a single error message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using System.Data.SqlClient;
using CrystalDecisions.CrystalReports.Engine;
using System.Globalization;

namespace Restaurant.Reports
{
    public partial class frmhorlysalereport : Form
    {
        #region frmLoad
        /// <summary>
        /// Only builds the controls. The outlet list and the dates are filled later, in the Load
        /// handler.
        /// </summary>
        public frmhorlysalereport()
        {
            InitializeComponent();
        }
        #endregion

        #region Paint
        /// <summary>
        /// Repaints the whole client area with a gradient between the two form colours from
        /// global.objmain, then draws a 10-pixel outset border on every side.
        /// </summary>
        private void frmhorlysalereport_Paint(object sender, PaintEventArgs e)
        {
            // Any exception from the brush or the colour getters is swallowed, so a failed fill
            // only leaves the default background and the border below is still drawn.
            try
            {
                // An angle of 90 degrees blends from the first colour at the top edge to the
                // second colour at the bottom.
                using (LinearGradientBrush br = new LinearGradientBrush(this.ClientRectangle, global.objmain.Get_FormBackColor1(), global.objmain.Get_FormBackColor2(), 90f))
                {
                    e.Graphics.FillRectangle(br, this.ClientRectangle);
                }
            }
            catch
            {
            }
            // The border is drawn outside the try block, so it appears even when the gradient fill
            // fails.
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 10, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 10, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 10, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 10, System.Windows.Forms.ButtonBorderStyle.Outset);
        }
        #endregion

        #region ButtonColour
        /// <summary>
        /// Gives both buttons gradient background images. OK gets the configured button colours and
        /// text colour; Close gets a fixed red to dark red blend with white text.
        /// </summary>
        private void ColorButton()
        {
            // Both bitmaps take their size from btnclose. They also fit btnok because the designer
            // gives both buttons 100 by 44, so a resize of either button must keep them equal.
            System.Drawing.Bitmap B1 = new System.Drawing.Bitmap(btnclose.Width, btnclose.Height);
            using (Graphics g = Graphics.FromImage(B1))
            {
                // Now draw our gradient box!
                Rectangle rect = new Rectangle(0, 0, B1.Width, B1.Height);
                // Vertical mode blends from top to bottom across the bitmap's full height.
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, global.objmain.Get_btnbackcolor1(), global.objmain.Get_btnbackcolor2(), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            // The bitmap stays alive as the button's BackgroundImage, so only the Graphics used to
            // draw it is disposed.
            btnok.BackgroundImage = B1;
            btnok.ForeColor = global.objmain.Get_btnForecolor();

            System.Drawing.Bitmap B2 = new System.Drawing.Bitmap(btnclose.Width, btnclose.Height);
            using (Graphics g = Graphics.FromImage(B2))
            {
                // Now draw our gradient box!
                Rectangle rect = new Rectangle(0, 0, B2.Width, B2.Height);
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Red, Color.DarkRed, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            // Close gets a fixed red gradient that does not depend on the configured button
            // colours.
            btnclose.BackgroundImage = B2;
            btnclose.ForeColor = Color.White;
        }
        #endregion

        /// <summary>
        /// Runs once when the form opens. The outlet query and the colour setup both need
        /// global.conn and global.objmain to be ready before this form is shown.
        /// </summary>
        private void frmhorlysalereport_Load(object sender, EventArgs e)
        {
            #region POS Load
            // Outlets are loaded in ID order, so the list follows their IDs rather than their
            // names.
            SqlDataAdapter da = new SqlDataAdapter("select ID,POS_DESC from POS_POS_MST order by ID", global.conn);
            DataTable dt = new DataTable();
            da.Fill(dt);
            // DisplayMember shows POS_DESC while SelectedValue yields ID. The outlet-filtered
            // queries in btnok_Click pass that ID as @POSID.
            cbopos.DataSource = dt;
            cbopos.DisplayMember = "POS_DESC";
            cbopos.ValueMember = "ID";
            // Binding the DataSource selects the first outlet. Clearing it afterwards makes the
            // dialog start on all outlets, which the cbopos.Text checks in btnok_Click rely on.
            global.ClearCombo(cbopos);
            #endregion

            #region Date
            // The first of the system date's month.
            dateTimePicker1.Value = new DateTime(global.objmain.Get_SYSDATE().Year, global.objmain.Get_SYSDATE().Month, 1);
            // The queries include both ends of the range, so a system date of the 17th gives a
            // default span of the 1st through the 17th, 17 days in all.
            dateTimePicker2.Value = global.objmain.Get_SYSDATE();
            #endregion

            // Called last, so the buttons already have their designer sizes when the bitmaps are
            // measured.
            ColorButton();
        }
        #region Close

        /// <summary>
        /// Closes the dialog without building any report.
        /// </summary>
        private void btnclose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        private DataSet QueryDataset(string sql, params SqlParameter[] parameters)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, global.conn);
            // Passing no parameters leaves the command unparameterised; the SQL text is then sent
            // as it stands.
            da.SelectCommand.Parameters.AddRange(parameters);
            DataSet ds = new DataSet();
            da.Fill(ds, "tbl");
            return ds;
        }

        #region FindCateName
        /// <summary>
        /// Looks up a group's description by its ID. Returns an empty string when no row matches;
        /// when several match, the last one read wins. Each call is a separate database round trip,
        /// and the category path makes one call per group per bill.
        /// </summary>
        private string findcatname(string id)
        {
            string st = "";
            DataSet ds = QueryDataset("select Grp_Desc from POS_Group_Mst where ID=@ID", new SqlParameter("@ID", id));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                st = dr[0].ToString();
            }
            return st;
        }
        #endregion

        #region OK
        /// <summary>
        /// Picks one of four reports from the two radio groups. Hourly with optcategory gives item
        /// totals per hour; Hourly otherwise gives bills per hour. Time Slot with optcategory gives
        /// group totals per configured slot; Time Slot otherwise gives bills per slot. In the bill
        /// paths, optdetail picks the detail layout and Summary the consolidated one.
        /// </summary>
        private void btnok_Click(object sender, EventArgs e)
        {
            // Database errors, unreadable time values and missing report fields all fall through
            // to the single catch at the end. That catch shows the message and builds no report.
            try
            {
                #region Hourly
                // opthourly starts checked in the designer, so the hourly paths are the default.
                if (opthourly.Checked == true)
                {
                    #region Item Wise
                    // In hourly mode optcategory reads "Item", so this path gives item-wise totals
                    // per hour.
                    if (optcategory.Checked == true)
                    {
                        DataTable dt;
                        // The table name and the column names and types form the schema the item
                        // report reads. Renaming a column here means changing the report as well.
                        dt = new DataTable("HorlySale");
                        dt.Columns.Add("ItemName", typeof(string));
                        dt.Columns.Add("Qty", typeof(double));
                        dt.Columns.Add("Amount", typeof(double));
                        dt.Columns.Add("int1", typeof(int));
                        dt.Columns.Add("str", typeof(string));
                        DataSet ds = new DataSet();

                        // An empty outlet box means all outlets, so this query drops the POSID
                        // filter. Both dates go in as year, month, day text, the range includes
                        // both ends, and bills whose STS is C or Q are left out.
                        if (cbopos.Text == "")
                        {
                            ds = QueryDataset("select * from POS_BILL_TRN_DATA where DT>=@FromDT and DT<=@ToDT and STS not in('C','Q')", new SqlParameter("@FromDT", dateTimePicker1.Value.ToString("yyyy/MM/dd")), new SqlParameter("@ToDT", dateTimePicker2.Value.ToString("yyyy/MM/dd")));
                        }
                        else
                        {
                            ds = QueryDataset("select * from POS_BILL_TRN_DATA where POSID=@POSID and DT>=@FromDT and DT<=@ToDT and STS not in('C','Q')", new SqlParameter("@POSID", cbopos.SelectedValue.ToString()), new SqlParameter("@FromDT", dateTimePicker1.Value.ToString("yyyy/MM/dd")), new SqlParameter("@ToDT", dateTimePicker2.Value.ToString("yyyy/MM/dd")));
                        }
                        // These hold the slot found for the current bill. After the minute cut,
                        // every time from 00:00 to 23:59 meets exactly one branch of the chain
                        // below, so both are always set before use.
                        int Time_Slot = 0;
                        string str = "";
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each time is cut to hour and minute before comparing, which drops
                            // seconds and sets the date to today, so only the clock reading
                            // counts. Every slot includes its start and excludes its end, so a
                            // bill at exactly 02:00 lands in "02:00 - 03:00" and one at 01:59 in
                            // "01:00 - 02:00".
                            // dr["Time"] must be a datetime or text Convert.ToDateTime can read,
                            // or the whole report stops in the catch below.
                            if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("00:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("01:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 0;
                                str = "00:00 - 01:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("01:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("02:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 1;
                                str = "01:00 - 02:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("02:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("03:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 2;
                                str = "02:00 - 03:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("03:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("04:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 3;
                                str = "03:00 - 04:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("04:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("05:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 4;
                                str = "04:00 - 05:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("05:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("06:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 5;
                                str = "05:00 - 06:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("06:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("07:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 6;
                                str = "06:00 - 07:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("07:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("08:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 7;
                                str = "07:00 - 08:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("08:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("09:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 8;
                                str = "08:00 - 09:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("09:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("10:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 9;
                                str = "09:00 - 10:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("10:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("11:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 10;
                                str = "10:00 - 11:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("11:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("12:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 11;
                                str = "11:00 - 12:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("12:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("13:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 12;
                                str = "12:00 - 13:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("13:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("14:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 13;
                                str = "13:00 - 14:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("14:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("15:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 14;
                                str = "14:00 - 15:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("15:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("16:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 15;
                                str = "15:00 - 16:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("16:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("17:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 16;
                                str = "16:00 - 17:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("17:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("18:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 17;
                                str = "17:00 - 18:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("18:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("19:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 18;
                                str = "18:00 - 19:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("19:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("20:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 19;
                                str = "19:00 - 20:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("20:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("21:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 20;
                                str = "20:00 - 21:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("21:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("22:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 21;
                                str = "21:00 - 22:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("22:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) < DateTime.ParseExact(Convert.ToDateTime("23:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                Time_Slot = 22;
                                str = "22:00 - 23:00";
                            }
                            else if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime("23:00").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) <= DateTime.ParseExact(Convert.ToDateTime("23:59").ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                            {
                                // The last slot runs to 23:59 inclusive, so any minute from 23:00
                                // on lands here. Its label shows 24:00 as the end.
                                Time_Slot = 23;
                                str = "23:00 - 24:00";
                            }
                            // For the bill just placed in a slot, sums each item's quantity and
                            // net value. Net value is quantity times rate less the ITEM_DISC
                            // percentage: 2 at 50 with 10 percent gives 100 - 10 = 90. Items are
                            // linked to the bill through orders with the same Bill_No, date and
                            // outlet, and grouped by ITEM_DESC.
                            DataSet ds1 = QueryDataset("select sum(ITEM_QTY*ITEM_RATE-ITEM_QTY*ITEM_RATE*a.ITEM_DISC/100) as Amt,sum(ITEM_QTY) as Qty,b.ITEM_DESC  from POS_ITEM_TRN_DATA a,POS_ITEM_MST b where a.ITEMID=b.ID and Order_No in(Select Order_No from POS_ORDER_TRN_DATA where DT=@DT and Bill_No=@BillNo and posid=@POSID) and DT=@DT and POSID=@POSID group by ITEM_DESC", new SqlParameter("@DT", Convert.ToDateTime(dr["DT"]).ToString("yyyy/MM/dd")), new SqlParameter("@BillNo", dr["Bill_No"].ToString()), new SqlParameter("@POSID", dr["POSID"].ToString()));
                            // Each item row carries the bill's slot number and label, so the
                            // report can group items by hour. An item sold on several bills
                            // appears once per bill in this table.
                            foreach (DataRow dr1 in ds1.Tables[0].Rows)
                            {
                                DataRow dr2 = dt.NewRow();
                                dr2["ItemName"] = dr1["ITEM_DESC"].ToString();
                                dr2["Qty"] = dr1["Qty"].ToString();
                                // Amt is converted to fit the double column. Qty is handed over as
                                // text and converted by the column itself.
                                dr2["Amount"] = Convert.ToDouble(dr1["Amt"]);
                                dr2["int1"] = Time_Slot;
                                dr2["str"] = str;
                                dt.Rows.Add(dr2);
                            }
                        }

                        // The new ReportDocument is replaced at once by the item report class;
                        // only that instance is used.
                        ReportDocument rpt1 = new ReportDocument();
                        rpt1 = new POS_Hourly_Sale_Item();
                        rpt1.SetDataSource(dt);
                        SqlDataAdapter dc1 = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                        DataSet cmp1 = new DataSet();
                        dc1.Fill(cmp1);
                        // Subreport 0 receives the company name and address lines from POS_COMP
                        // for the heading. The report must list that subreport first.
                        rpt1.Subreports[0].SetDataSource(cmp1.Tables[0]);
                        FormulaFieldDefinition Fml2 = rpt1.DataDefinition.FormulaFields["hd"];
                        // The single quotes make the heading a string literal inside the report
                        // formula. The two dates appear as day, month, year text.
                        Fml2.Text = "'Hourly Sale Report(Item Wise) from " + dateTimePicker1.Value.ToString("dd/MM/yyyy") + " to " + dateTimePicker2.Value.ToString("dd/MM/yyyy") + "'";
                        // Hands the finished report to the main form's viewer. This dialog is not
                        // closed here.
                        global.objmain.showReportViewer(rpt1);
                    }
                    #endregion

                    #region Bill Wise
                    else
                    {
                        // The bill-wise hourly path makes one row per bill with its date, number,
                        // Total and hour. Both the detail report and the summary report read this
                        // same table.
                        DataTable dt;
                        dt = new DataTable("HorlySale");
                        dt.Columns.Add("DT", typeof(DateTime));
                        dt.Columns.Add("BillNo", typeof(string));
                        dt.Columns.Add("Amount", typeof(double));
                        dt.Columns.Add("int1", typeof(int));
                        dt.Columns.Add("str", typeof(string));
                        DataSet ds = new DataSet();
                        // Uses the same bill filter as the item path: no outlet means all outlets,
                        // both dates are included, and STS C and Q are left out.
                        if (cbopos.Text == "")
                        {
                            ds = QueryDataset("select * from POS_BILL_TRN_DATA where DT>=@FromDT and DT<=@ToDT and STS not in('C','Q')", new SqlParameter("@FromDT", dateTimePicker1.Value.ToString("yyyy/MM/dd")), new SqlParameter("@ToDT", dateTimePicker2.Value.ToString("yyyy/MM/dd")));
                        }
                        else
                        {
                            ds = QueryDataset("select * from POS_BILL_TRN_DATA where POSID=@POSID and DT>=@FromDT and DT<=@ToDT and STS not in('C','Q')", new SqlParameter("@POSID", cbopos.SelectedValue.ToString()), new SqlParameter("@FromDT", dateTimePicker1.Value.ToString("yyyy/MM/dd")), new SqlParameter("@ToDT", dateTimePicker2.Value.ToString("yyyy/MM/dd")));
                        }
                        int Time_Slot = 0;
                        string str = "";
                        // Unlike the item path, this loop makes no second query; the amount comes
                        // straight from the bill's Total column.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // This uses the same minute cut as the item chain. Seconds are
                            // dropped, so 13:00:45 counts as 13:00 and falls in slot 13.
                            TimeSpan billTime = DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture).TimeOfDay;
                            // Scans the 24 hours in order and stops at the first match. Because h
                            // == 23 accepts any time at or after 23:00, every bill finds a slot.
                            for (int h = 0; h < 24; h++)
                            {
                                TimeSpan slotFrom = TimeSpan.FromHours(h);
                                TimeSpan slotTo = h == 23 ? new TimeSpan(23, 59, 0) : TimeSpan.FromHours(h + 1);
                                // These are the same boundaries as the item-wise chain: every slot
                                // takes its start and not its end, the last one up to 23:59. For
                                // example, 00:59 gives h = 0 and 01:00 gives h = 1.
                                if (billTime >= slotFrom && (billTime < slotTo || h == 23))
                                {
                                    // The index h also serves as the sort key int1, so hours order
                                    // 0 through 23 in the report.
                                    Time_Slot = h;
                                    // Builds the same labels as the item-wise chain: h = 9 gives
                                    // "09:00 - 10:00" and h = 23 gives "23:00 - 24:00".
                                    str = h.ToString("00") + ":00 - " + (h + 1).ToString("00") + ":00";
                                    break;
                                }
                            }
                            DataRow dr2 = dt.NewRow();
                            // Only the bill's date goes into DT; the time of day is carried by
                            // int1 and str.
                            dr2["DT"] = Convert.ToDateTime(dr["DT"]).ToString("yyyy/MM/dd");
                            dr2["BillNo"] = dr["Bill_No"].ToString();
                            dr2["Amount"] = Convert.ToDouble(dr["Total"]);
                            dr2["int1"] = Time_Slot;
                            dr2["str"] = str;
                            dt.Rows.Add(dr2);
                        }

                        ReportDocument rpt1 = new ReportDocument();
                        // optdetail picks the per-bill layout. With Summary checked, the
                        // consolidated layout is used instead. Both read the same table.
                        if (optdetail.Checked == true) { rpt1 = new POS_Hourly_Sale_Bill_Old(); }
                        else
                        {
                            rpt1 = new POS_Hourly_Sale_Consol_old();
                        }
                        rpt1.SetDataSource(dt);
                        SqlDataAdapter dc1 = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                        DataSet cmp1 = new DataSet();
                        dc1.Fill(cmp1);
                        rpt1.Subreports[0].SetDataSource(cmp1.Tables[0]);
                        FormulaFieldDefinition Fml2 = rpt1.DataDefinition.FormulaFields["hd"];
                        Fml2.Text = "'Hourly Sale Report from " + dateTimePicker1.Value.ToString("dd/MM/yyyy") + " to " + dateTimePicker2.Value.ToString("dd/MM/yyyy") + "'";
                        global.objmain.showReportViewer(rpt1);
                    }
                    #endregion
                }
                #endregion

                #region TimeSlot Wise
                else
                {
                    // ST holds one row per configured slot in From_Time order: index text, S_Name,
                    // From_Time and To_Time. With no slots defined, ST stays empty and Row stays
                    // 0, so the slot loops below never run.
                    string[,] ST=new string[0,0];
                    int Row=0;
                    // This query reads every column of the slot table and goes through
                    // global.GetDataset rather than QueryDataset.
                    DataSet dsn = global.GetDataset("select * from POS_Time_Slot order by From_Time", "tbl");
                    if (dsn.Tables[0].Rows.Count > 0)
                    {
                        // Four columns per slot, with Row recording the slot count for the
                        // matching loops below.
                        ST = new string[dsn.Tables[0].Rows.Count, 4];
                        Row = dsn.Tables[0].Rows.Count;
                    }
                    int p = 0;
                    foreach (DataRow dr in dsn.Tables[0].Rows)
                    {
                        // ST[p, 0] is filled, but the matching below uses only the name and the
                        // two times. The loop index serves as the slot number.
                        ST[p, 0] = p.ToString();
                        ST[p, 1] = dr["S_Name"].ToString();
                        // From_Time and To_Time are kept as text and parsed again with
                        // Convert.ToDateTime for every bill. They must be readable as times, or
                        // the report stops in the catch.
                        ST[p, 2] = dr["From_Time"].ToString();
                        ST[p, 3] = dr["To_Time"].ToString();
                        p++;
                    }
                    #region Category Wise
                    // In time-slot mode optcategory reads "Category", so this path totals sales
                    // per item group within each slot.
                    if (optcategory.Checked == true)
                    {
                        DataTable dt;
                        dt = new DataTable("CategorySale");
                        dt.Columns.Add("Category", typeof(string));
                        dt.Columns.Add("Amount", typeof(double));
                        dt.Columns.Add("int1", typeof(int));
                        dt.Columns.Add("str", typeof(string));
                        DataSet ds = new DataSet();

                        if (cbopos.Text == "")
                        {
                            ds = QueryDataset("select * from POS_BILL_TRN_DATA where DT>=@FromDT and DT<=@ToDT and STS not in('C','Q')", new SqlParameter("@FromDT", dateTimePicker1.Value.ToString("yyyy/MM/dd")), new SqlParameter("@ToDT", dateTimePicker2.Value.ToString("yyyy/MM/dd")));
                        }
                        else
                        {
                            ds = QueryDataset("select * from POS_BILL_TRN_DATA where POSID=@POSID and DT>=@FromDT and DT<=@ToDT and STS not in('C','Q')", new SqlParameter("@POSID", cbopos.SelectedValue.ToString()), new SqlParameter("@FromDT", dateTimePicker1.Value.ToString("yyyy/MM/dd")), new SqlParameter("@ToDT", dateTimePicker2.Value.ToString("yyyy/MM/dd")));
                        }
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Reset for each bill, so a bill's slot never carries over from the
                            // bill before it.
                            string Time_Slot = "";
                            int TimeSlot1 = 0;
                            // The loop checks every slot without stopping, and both ends are
                            // inclusive, so a later slot overrides an earlier match. With slots
                            // 11:00-15:00 and 15:00-19:00, a bill at 15:00 matches both and ends
                            // in the second. A slot whose To_Time is earlier than its From_Time
                            // matches no time.
                            for (int i = 0; (i <= (Row - 1)); i++)
                            {
                                if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime(ST[i, 2]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) <= DateTime.ParseExact(Convert.ToDateTime(ST[i, 3]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                                {
                                    TimeSlot1 = i;
                                    Time_Slot = ST[i, 1];
                                }
                                else if (i == (Row - 1) && Time_Slot == "")
                                {
                                    // If nothing has matched by the last index, the bill goes to
                                    // the last slot by From_Time, so times outside every slot
                                    // still appear in the report. With slots 11:00-15:00 and
                                    // 18:00-22:00, a bill at 16:30 lands in the second slot.
                                    TimeSlot1 = i;
                                    Time_Slot = ST[i, 1];
                                }
                            }

                            // Computes the same net amount as the item query, but grouped by GRPID
                            // and without joining the item master. Each bill yields one row per
                            // group.
                            string str = "select sum(ITEM_QTY*ITEM_RATE-ITEM_QTY*ITEM_RATE*ITEM_DISC/100) as Amt,GRPID from POS_ITEM_TRN_DATA where Order_No in(Select Order_No from POS_ORDER_TRN_DATA where DT=@DT and Bill_No=@BillNo and posid=@POSID) and DT=@DT and POSID=@POSID group by GRPID";
                            // The bill number and outlet come from the bill row itself, so orders
                            // from other bills or outlets with the same number stay out of the
                            // sum.
                            DataSet ds1 = QueryDataset(str, new SqlParameter("@DT", Convert.ToDateTime(dr["DT"]).ToString("yyyy/MM/dd")), new SqlParameter("@BillNo", dr["Bill_No"].ToString()), new SqlParameter("@POSID", dr["POSID"].ToString()));
                            foreach (DataRow dr1 in ds1.Tables[0].Rows)
                            {
                                DataRow dr2 = dt.NewRow();
                                // Group names are looked up one row at a time; an unknown GRPID
                                // gives an empty category name.
                                dr2["Category"] = findcatname(dr1["GRPID"].ToString());
                                dr2["Amount"] = Convert.ToDouble(dr1["Amt"]);
                                // int1 is the slot's position in From_Time order, so the report
                                // can sort slots by start time while str shows the slot's name.
                                dr2["int1"] = TimeSlot1;
                                dr2["str"] = Time_Slot;

                                dt.Rows.Add(dr2);
                            }
                        }

                        ReportDocument rpt1 = new ReportDocument();
                        rpt1 = new POS_Time_Slot_Wise_Category();
                        rpt1.SetDataSource(dt);
                        SqlDataAdapter dc1 = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                        DataSet cmp1 = new DataSet();
                        dc1.Fill(cmp1);
                        rpt1.Subreports[0].SetDataSource(cmp1.Tables[0]);
                        FormulaFieldDefinition Fml2 = rpt1.DataDefinition.FormulaFields["hd"];
                        Fml2.Text = "'Time Slot Wise Sale Report from " + dateTimePicker1.Value.ToString("dd/MM/yyyy") + " to " + dateTimePicker2.Value.ToString("dd/MM/yyyy") + "'";
                        global.objmain.showReportViewer(rpt1);
                    }
                    #endregion

                    #region Bill Wise
                    else
                    {
                        // The bill-wise time-slot path is like the hourly bill path but adds a Pax
                        // column. Its amount is Sub_Total less Disc instead of Total.
                        DataTable dt;
                        dt = new DataTable("HorlySale");
                        dt.Columns.Add("DT", typeof(DateTime));
                        dt.Columns.Add("BillNo", typeof(string));
                        dt.Columns.Add("Amount", typeof(double));
                        dt.Columns.Add("Pax", typeof(int));
                        dt.Columns.Add("int1", typeof(int));
                        dt.Columns.Add("str", typeof(string));
                        DataSet ds = new DataSet();
                        // Uses the same bill selection as the other three paths.
                        if (cbopos.Text == "")
                        {
                            ds = QueryDataset("select * from POS_BILL_TRN_DATA where DT>=@FromDT and DT<=@ToDT and STS not in('C','Q')", new SqlParameter("@FromDT", dateTimePicker1.Value.ToString("yyyy/MM/dd")), new SqlParameter("@ToDT", dateTimePicker2.Value.ToString("yyyy/MM/dd")));
                        }
                        else
                        {
                            ds = QueryDataset("select * from POS_BILL_TRN_DATA where POSID=@POSID and DT>=@FromDT and DT<=@ToDT and STS not in('C','Q')", new SqlParameter("@POSID", cbopos.SelectedValue.ToString()), new SqlParameter("@FromDT", dateTimePicker1.Value.ToString("yyyy/MM/dd")), new SqlParameter("@ToDT", dateTimePicker2.Value.ToString("yyyy/MM/dd")));
                        }
                        // Only str is reset for each bill, not Time_Slot. With no slots defined,
                        // int1 stays 0 and str stays empty for every bill.
                        int Time_Slot = 0;
                        string str = "";
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // str is cleared for each bill because the fallback below checks it
                            // for emptiness.
                            str = "";
                            // Follows the same matching rules as the category path: both ends
                            // inclusive, a later match wins, and the last slot takes any unmatched
                            // time.
                            for (int i = 0; i <= Row - 1; i++)
                            {
                                if (DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) >= DateTime.ParseExact(Convert.ToDateTime(ST[i, 2]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) && DateTime.ParseExact(Convert.ToDateTime(dr["Time"]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture) <= DateTime.ParseExact(Convert.ToDateTime(ST[i, 3]).ToString("HH:mm"), "HH:mm", CultureInfo.InvariantCulture))
                                {
                                    Time_Slot = i;
                                    str = ST[i, 1];
                                }
                                else if (i == (Row - 1) && str == "")
                                {
                                    Time_Slot = i;
                                    str = ST[i, 1];
                                }
                            }
                            DataRow dr2 = dt.NewRow();
                            dr2["DT"] = Convert.ToDateTime(dr["DT"]).ToString("yyyy/MM/dd");
                            dr2["BillNo"] = dr["Bill_No"].ToString();
                            // Amount is the subtotal less the bill discount, so 500 and 50 give
                            // 450.
                            dr2["Amount"] = Convert.ToDouble(dr["Sub_Total"]) - Convert.ToDouble(dr["Disc"]);
                            // Pax must hold a number; a null value stops the report in the catch.
                            dr2["Pax"] = Convert.ToInt32(dr["Pax"]);
                            dr2["int1"] = Time_Slot;
                            dr2["str"] = str;
                            dt.Rows.Add(dr2);
                        }

                        ReportDocument rpt1 = new ReportDocument();
                        // These layouts read the six-column table with Pax; the hourly bill path
                        // uses its own pair of layouts.
                        if (optdetail.Checked == true) { rpt1 = new POS_Hourly_Sale_Bill(); }
                        else
                        {
                            rpt1 = new POS_Hourly_Sale_Consol();
                        }
                        // The subreport and heading are then set the same way as in the other
                        // paths.
                        rpt1.SetDataSource(dt);
                        SqlDataAdapter dc1 = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", global.conn);
                        DataSet cmp1 = new DataSet();
                        dc1.Fill(cmp1);
                        rpt1.Subreports[0].SetDataSource(cmp1.Tables[0]);
                        FormulaFieldDefinition Fml2 = rpt1.DataDefinition.FormulaFields["hd"];
                        Fml2.Text = "'Time Slot Wise Sale Report from " + dateTimePicker1.Value.ToString("dd/MM/yyyy") + " to " + dateTimePicker2.Value.ToString("dd/MM/yyyy") + "'";
                        global.objmain.showReportViewer(rpt1);
                    }
                    #endregion
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Shows only the exception message. No report is produced for this click, and the
                // form stays open for another try.
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
        #endregion

        #region RadioButtonCheckChange
        /// <summary>
        /// Runs when Time Slot is checked or unchecked. optcategory's text is only a label;
        /// btnok_Click reads its Checked state, which these handlers leave unchanged.
        /// </summary>
        private void opttimeslot_CheckedChanged(object sender, EventArgs e)
        {
            optcategory.Visible = true;
            // In time-slot mode the third option totals by item group, so its label changes to
            // match.
            optcategory.Text = "Category";
        }

        /// <summary>
        /// Hourly is checked in the designer, and "Item" is the designer's label. This handler
        /// restores that label when the user returns to hourly mode.
        /// </summary>
        private void opthourly_CheckedChanged(object sender, EventArgs e)
        {
            optcategory.Visible = true;
            optcategory.Text = "Item";
        }
        #endregion
    }
}
