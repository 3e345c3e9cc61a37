/*
 * Settles, cancels, undoes cancellation of and undoes settlement of point-of-sale bills, one tab
 * page per action, all querying through the shared connection @global.conn. The Load handler first
 * sets every date picker to the system date, then fills the settlement-mode combos and the
 * settlement outlet list, reads the Update_Bill flag into billupdate and colours the buttons. Each
 * outlet filler and the bill-selection handler compare a tab's date with the system date to pick a
 * table: the live tables (POS_BILL_TRN, POS_REC_TRN, POS_ORDER_TRN) when they are equal, and the
 * _HIS tables for any other day. Choosing a bill number on the settlement tab loads that bill's
 * total, time and user, subtracts what has already been received to get the balance, and then
 * refreshes the settlement grid. No query here opens the connection, so @global.conn must already
 * be open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Restaurant
{
    public partial class frmBillSettlement : Form
    {
        /// <summary>
        /// Controls for all the tab pages; the names show which tab each belongs to (Cancel, undo,
        /// undosett), and the plain settlement tab uses unsuffixed names such as txtSettAmt.
        /// </summary>
        private TabPage tabPage1;
        private TabPage tabPage3;
        private Button btnclose;
        private Button btnClearSettlement;
        private Button btnOK;
        private GroupBox groupBox2;
        private TextBox txtCCNoTip;
        private TextBox txtRemarkTip;
        private ComboBox cboSettModeTip;
        private TextBox txtTipAmt;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label18;
        private GroupBox groupBox1;
        private TextBox txtccNo;
        private TextBox txtSettRemark;
        private ComboBox cboSettMode;
        private TextBox txtSettAmt;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private TextBox txtSettUid;
        private TextBox txtSettTime;
        private TextBox txtCovers;
        private TextBox txtSettTable;
        private Label label9;
        private Label label8;
        private Label label7;
        private Label label6;
        private TextBox txtSettBalAmt;
        private Label label5;
        private TextBox txtSettBillAmount;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private DataGridView grdcanbills;
        private Button btncloseCancel;
        private Button btnclearcancel;
        private Button btnokCancel;
        private TextBox txtUidcancel;
        private TextBox txtTimeCancel;
        private TextBox txtCoversCancel;
        private TextBox txtTableCancel;
        private Label label20;
        private Label label21;
        private Label label22;
        private Label label23;
        private TextBox txtBillAmountCancel;
        private Label label24;
        private ComboBox cboCancelPos;
        private Label label25;
        private ComboBox cboCancelBillNo;
        private Label label26;
        private Label label27;
        private TextBox txtReason;
        private Label label28;
        public TabControl tabControl1;
        private TabPage tabPage4;
        private DataGridView grdundo;
        private Button btncloseundocancel;
        private Button btnclearunocancel;
        private Button btnokundocancel;
        private TextBox txtuidundo;
        private TextBox txttimeundo;
        private TextBox txtcoversundo;
        private TextBox txttableundo;
        private Label label31;
        private Label label32;
        private Label label33;
        private Label label34;
        private TextBox txtbillamtundo;
        private Label label35;
        private ComboBox cboposundo;
        private Label label36;
        private ComboBox cbobillnoundo;
        private Label label37;
        private Label label38;
        private DataGridView grdcancel;
        private DataGridView grdsettlement;
        private Panel panel1;
        private Label txtDescription;
        private TextBox txtcode;
        private Label lblname;
        private Label lblcode;
        private Button btncodehelp;
        private Button btnbillhepsett;
        private Button btnbillhelpcancel;
        private Button btnundobillhelp;
        private TabPage tabPage5;
        private Button btnbillhelpundosettlement;
        private DataGridView grdundosettlement;
        private Button btnundosettclose;
        private Button btnclearundosettlement;
        private Button btnokundosettlement;
        private TextBox txtundosettuid;
        private TextBox txtundosetttime;
        private TextBox txtundosettlecover;
        private TextBox txttableundosettle;
        private Label label60;
        private Label label61;
        private Label label62;
        private Label label63;
        private TextBox txtundosettbillamt;
        private Label label64;
        private ComboBox cboundosettlementpos;
        private Label label65;
        private ComboBox cboundosettleBill;
        private Label label66;
        private Label label67;
        private CheckBox chkChangeBilltoComplimentary;
        public DateTimePicker dtpSettDate;
        public DateTimePicker dtpCancelDate;
        public DateTimePicker dtpundo;
        public DateTimePicker dtpundosettlement;
        private Label label29;
        private Label label68;
        private DataGridView grdundocanbills;
        private Label label69;
        private DataGridView grdsettbills;
        private Label lblBalance;
        private Label lblBal;
        private DataGridViewTextBoxColumn BillDate;
        private DataGridViewTextBoxColumn BillNumber;
        private DataGridViewTextBoxColumn SettAmt;
        private Panel panelroom;
        private Button btnroomhelp;
        private Label lblRoomGuest;
        private TextBox txtroomNo;
        private Label label71;
        private Label label72;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn SNo;
        private DataGridViewTextBoxColumn Code;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn UOM;
        private DataGridViewTextBoxColumn Qty;
        private DataGridViewTextBoxColumn Rate;
        private DataGridViewTextBoxColumn Amount;
        private DataGridViewTextBoxColumn Remark;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn18;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn20;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn23;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn24;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
        private DataGridView grdsettdetail;
        private DataGridViewTextBoxColumn BillNo;
        private DataGridViewTextBoxColumn PaymentMode;
        private DataGridViewTextBoxColumn SettAmount;
        public ComboBox cboSettPOS;
        public ComboBox cboSettBillNo;
        string settmode = "";
        string session = "";
        /// <summary>
        /// Read once in the Load handler from POS_Config.Update_Bill; when true, fillCancelPos also
        /// offers outlets whose bills have status 'P' as well as 'B'. It stays false when
        /// POS_Config has no row.
        /// </summary>
        bool billupdate = false;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only builds the controls; all data loading waits for the Load event.
        /// </summary>
        public frmBillSettlement()
        {
            InitializeComponent();
        }
        private void btnclose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btncloseCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Paints the tab with a gradient at 90 degrees, so top to bottom, from the theme back
        /// colour to the theme fore colour, then draws a 2-pixel outset ControlDarkDark border on
        /// all four sides. The gradient rectangle is the form's ClientRectangle, not the page's, so
        /// the colour change spans the whole form's height. Any exception from the theme getters or
        /// the brush is swallowed so the border is still drawn.
        /// </summary>
        private void tabPage1_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle,
                @global.objmain.Get_bakcolor(), @global.objmain.Get_forcolor(), 90f))
                {
                    e.Graphics.FillRectangle(brush, this.ClientRectangle);
                }
            }
            catch
            {
            }
            ControlPaint.DrawBorder(e.Graphics, tabPage1.ClientRectangle,
            System.Drawing.SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset,
            System.Drawing.SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset,
            System.Drawing.SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset,
            System.Drawing.SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset);
        }

        /// <summary>
        /// Same gradient fill as tabPage1_Paint, but with no border drawn afterwards.
        /// </summary>
        private void tabPage2_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle,
                @global.objmain.Get_bakcolor(), @global.objmain.Get_forcolor(), 90f))
                {
                    e.Graphics.FillRectangle(brush, this.ClientRectangle);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same gradient fill and 2-pixel outset border as tabPage1_Paint, with the border sized to
        /// tabPage3.
        /// </summary>
        private void tabPage3_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle,
                @global.objmain.Get_bakcolor(), @global.objmain.Get_forcolor(), 90f))
                {
                    e.Graphics.FillRectangle(brush, this.ClientRectangle);
                }
            }
            catch
            {
            }
            ControlPaint.DrawBorder(e.Graphics, tabPage3.ClientRectangle,
            System.Drawing.SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset,
            System.Drawing.SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset,
            System.Drawing.SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset,
            System.Drawing.SystemColors.ControlDarkDark, 2, ButtonBorderStyle.Outset);
        }
        /// <summary>
        /// Renders two images once and hands the same Bitmap instances to many buttons: a theme
        /// gradient the size of btnOK and a red-to-dark-red gradient the size of btnclose. OK and
        /// Clear buttons get the theme image and theme text colour. The settlement, cancel and
        /// undo-settlement Close buttons get the red image with white text, while the undo-cancel
        /// tab's close button gets the theme image and theme text colour.
        /// </summary>
        private void ColorButton()
        {

            // The theme bitmap is sized from btnOK, so every button that shares it gets an image
            // of btnOK's dimensions.
            Bitmap variable = new Bitmap(this.btnOK.Width, this.btnOK.Height);
            using (Graphics gr = Graphics.FromImage(variable))
            {
                var gradientbrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                                  new Rectangle(0, 0, variable.Width, variable.Height),
                                  @global.objmain.Get_btnbackcolor1(), @global.objmain.Get_btnbackcolor2(),
                                  System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                gr.FillRectangle(gradientbrush, new Rectangle(0, 0,
                variable.Width, variable.Height));
            }
            Bitmap variable2 = new Bitmap(this.btnclose.Width, this.btnclose.Height);
            using (Graphics gr = Graphics.FromImage(variable2))
            {
                var gradientbrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                                  new Rectangle(0, 0, variable2.Width, variable2.Height), Color.Red, Color.DarkRed,
                                  System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                gr.FillRectangle(gradientbrush, new Rectangle(0, 0,
                variable2.Width, variable2.Height));
            }
            // Assignment comes after both using blocks so the Graphics objects have finished
            // drawing into the bitmaps before they appear on the buttons.
            btnOK.BackgroundImage = variable;
            btnOK.ForeColor = @global.objmain.Get_btnForecolor();
            btnClearSettlement.BackgroundImage = variable;
            btnClearSettlement.ForeColor = @global.objmain.Get_btnForecolor();
            btnclose.BackgroundImage = variable2;
            btnclose.ForeColor = Color.White;
            //cancel
            btnokCancel.BackgroundImage = variable;
            btnokCancel.ForeColor = @global.objmain.Get_btnForecolor();
            btnclearcancel.BackgroundImage = variable;
            btnclearcancel.ForeColor = @global.objmain.Get_btnForecolor();
            btncloseCancel.BackgroundImage = variable2;
            btncloseCancel.ForeColor = Color.White;
            //Undo cancel
            btnokundocancel.BackgroundImage = variable;
            btnokundocancel.ForeColor = @global.objmain.Get_btnForecolor();
            btnclearunocancel.BackgroundImage = variable;
            btnclearunocancel.ForeColor = @global.objmain.Get_btnForecolor();
            btncloseundocancel.BackgroundImage = variable;
            btncloseundocancel.ForeColor = @global.objmain.Get_btnForecolor();
            //Undo settlement
            btnokundosettlement.BackgroundImage = variable;
            btnokundosettlement.ForeColor = @global.objmain.Get_btnForecolor();
            btnclearundosettlement.BackgroundImage = variable;
            btnclearundosettlement.ForeColor = @global.objmain.Get_btnForecolor();
            btnundosettclose.BackgroundImage = variable2;
            btnundosettclose.ForeColor = Color.White;
        }
        /// <summary>
        /// Gives one button a red-to-yellow vertical gradient with dark green text. A new bitmap
        /// the size of btnOK is created on every call, whatever the size of the button passed in.
        /// </summary>
        private void ColorButtonfocus(Button btn)
        {

            Bitmap variable = new Bitmap(this.btnOK.Width, this.btnOK.Height);
            using (Graphics gr = Graphics.FromImage(variable))
            {
                var gradientbrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                                  new Rectangle(0, 0, variable.Width, variable.Height), Color.Red, Color.Yellow,
                                  System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                gr.FillRectangle(gradientbrush, new Rectangle(0, 0,
                variable.Width, variable.Height));
            }
            btn.BackgroundImage = variable;
            btn.ForeColor = Color.DarkGreen;

        }
        /// <summary>
        /// Order matters here: the four date pickers are set to the system date before fillsettPos
        /// runs, because fillsettPos compares dtpSettDate with that date to choose between the live
        /// and history bill tables. Any exception is shown in an "Error" box and stops the rest of
        /// the load, so later steps such as button colouring are skipped.
        /// </summary>
        private void frmBillSettlement_Load(object sender, EventArgs e)
        {
            try
            {
                @global.setFormLabel(this);
                dtpSettDate.Value = @global.objmain.Get_SYSDATE();
                dtpCancelDate.Value = @global.objmain.Get_SYSDATE();
                dtpundo.Value = @global.objmain.Get_SYSDATE();
                dtpundosettlement.Value = @global.objmain.Get_SYSDATE();
                // Active settlement modes (status 'A') become the items of the settlement-mode
                // combo, with SETT_DESC shown and ID as the value.
                DataTable dasettmode = new DataTable();
                System.Data.SqlClient.SqlDataAdapter Mastartercmd = new System.Data.SqlClient.SqlDataAdapter("select ID,SETT_DESC from POS_SETTLEMENT_MST where status='A'", @global.conn);
                Mastartercmd.Fill(dasettmode);
                cboSettMode.DisplayMember = "SETT_DESC"; cboSettMode.ValueMember = "ID"; cboSettMode.DataSource = dasettmode;
                // The tip combo is bound to a copy of the modes, so each combo keeps its own
                // selection.
                cboSettModeTip.DataSource = dasettmode.Copy(); cboSettModeTip.DisplayMember = "SETT_DESC";cboSettModeTip.ValueMember = "ID";
                // Binding selects the first row; clearing it leaves both combos showing no mode
                // until the user picks one.
                global.ClearCombo(cboSettMode, cboSettModeTip);
                // Outlet list for the settlement tab, built for the date just set on dtpSettDate.
                fillsettPos();
                // For operation types O, G and T, the table and covers fields on the settlement,
                // cancel and undo-cancel tabs are hidden, along with the tip group and the
                // complimentary checkbox; every other type shows the checkbox.
                if ((@global.objmain.Get_OperationType() == "O" || @global.objmain.Get_OperationType() == "G") || @global.objmain.Get_OperationType()=="T")
                {
                    label6.Visible = false;
                    label7.Visible = false;
                    txtSettTable.Visible = false;
                    txtCovers.Visible = false;
                    label23.Visible = false;
                    label22.Visible = false;
                    txtTableCancel.Visible = false;
                    txtCoversCancel.Visible = false;
                    label34.Visible = false;
                    label33.Visible = false;
                    txttableundo.Visible = false;
                    txtcoversundo.Visible = false;
                    groupBox2.Visible = false;
                    chkChangeBilltoComplimentary.Visible = false;
                }
                else
                {
                    chkChangeBilltoComplimentary.Visible = true;
                }
                // Only the first POS_Config row is read. A NULL Update_Bill makes
                // Convert.ToBoolean throw, which lands in the catch below and ends the load.
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.CommandText = "select Update_Bill from POS_Config";
                cmd.Connection = @global.conn;
                System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    billupdate = Convert.ToBoolean(dr["Update_Bill"]);
                }
                // The reader is disposed before any later query, since the shared connection can
                // run only one open reader at a time unless multiple active result sets are
                // enabled.
                dr.Dispose();
                cmd.Dispose();
                @global.ResizeAll(this);
                grdcancel.BackgroundColor = @global.objmain.Get_grdbackcolor();
                grdsettlement.BackgroundColor = @global.objmain.Get_grdbackcolor();
                grdundo.BackgroundColor = @global.objmain.Get_grdbackcolor();
                grdundosettlement.BackgroundColor = @global.objmain.Get_grdbackcolor();
                // With exactly one outlet, each tab's outlet combo is set by Text to that outlet's
                // name, so the user does not have to pick it.
                if (@global.objmain.Get_POSCOUNT()==1)
                {
                    cboSettPOS.Text = @global.objmain.Get_strPosName();
                    cboCancelPos.Text = @global.objmain.Get_strPosName();
                    cboundosettlementpos.Text = @global.objmain.Get_strPosName();
                    cboposundo.Text = @global.objmain.Get_strPosName();
                }
                ColorButton();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
        /// <summary>
        /// Lists the outlets that have bills on dtpCancelDate which can be cancelled: status 'B',
        /// plus 'P' when billupdate is true. It reads POS_BILL_TRN when the date equals the system
        /// date and POS_BILL_TRN_HIS otherwise. The date goes in as a "yyyy/MM/dd" string
        /// parameter, and SelectedIndex -1 after binding leaves no outlet chosen. It then fills
        /// grdcanbills with every bill of status 'C' from the live table joined to its outlet name,
        /// whatever date is picked.
        /// </summary>
        private void fillCancelPos()
        {
            DataTable daCancelPOS = new DataTable();
            System.Data.SqlClient.SqlDataAdapter Mastartercmd;
            if (@global.objmain.Get_SYSDATE()==dtpCancelDate.Value)
            {
                if (billupdate == true)
                    Mastartercmd = new System.Data.SqlClient.SqlDataAdapter("Select ID,POS_DESC from POS_POS_MST where ID in (Select POSID from POS_BILL_TRN where STS in('B','P') and dt=@dt)", @global.conn);
                else
                    Mastartercmd = new System.Data.SqlClient.SqlDataAdapter("Select ID,POS_DESC from POS_POS_MST where ID in (Select POSID from POS_BILL_TRN where STS='B' and dt=@dt)", @global.conn);
                Mastartercmd.SelectCommand.Parameters.AddWithValue("@dt", dtpCancelDate.Value.ToString("yyyy/MM/dd"));
                Mastartercmd.Fill(daCancelPOS);
                cboCancelPos.DataSource = daCancelPOS;
                cboCancelPos.DisplayMember = "POS_DESC";
                cboCancelPos.ValueMember = "ID";
                cboCancelPos.SelectedIndex = -1;
            }
            else
            {
                if (billupdate == true)
                    Mastartercmd = new System.Data.SqlClient.SqlDataAdapter("Select ID,POS_DESC from POS_POS_MST where ID in (Select POSID from POS_BILL_TRN_HIS where STS in('B','P') and dt=@dt)", @global.conn);
                else
                    Mastartercmd = new System.Data.SqlClient.SqlDataAdapter("Select ID,POS_DESC from POS_POS_MST where ID in (Select POSID from POS_BILL_TRN_HIS where STS='B' and dt=@dt)", @global.conn);
                Mastartercmd.SelectCommand.Parameters.AddWithValue("@dt", dtpCancelDate.Value.ToString("yyyy/MM/dd"));
                Mastartercmd.Fill(daCancelPOS);
                cboCancelPos.DataSource = daCancelPOS;
                cboCancelPos.DisplayMember = "POS_DESC";
                cboCancelPos.ValueMember = "ID";
                cboCancelPos.SelectedIndex = -1;
            }
            // Column aliases Outlet, Bill Number, User ID and Amount become the grid's headers.
            System.Data.SqlClient.SqlDataAdapter aa = new System.Data.SqlClient.SqlDataAdapter("select b.pos_desc as [Outlet],a.Bill_no as [Bill Number],a.Uid as [User ID],a.total as [Amount] from POS_bill_trn a,POS_pos_mst b where a.POSID=b.ID and a.sts='C'", @global.conn);
            DataTable dt = new DataTable();
            aa.Fill(dt);
            grdcanbills.DataSource = dt;
        }
        private void fillUpdatePos()
        {
            DataTable daCancelPOS = new DataTable();
            System.Data.SqlClient.SqlDataAdapter Mastartercmd;
        }
        /// <summary>
        /// Lists the outlets that have cancelled bills (status 'C') on dtpundo, from POS_BILL_TRN
        /// when that date equals the system date and from POS_BILL_TRN_HIS otherwise, leaving no
        /// outlet selected. It then fills grdundocanbills with the same list of cancelled bills
        /// from the live table that fillCancelPos shows, for any date.
        /// </summary>
        private void fillUndoPos()
        {
            DataTable daundoposname = new DataTable();
            System.Data.SqlClient.SqlDataAdapter Mastartercmd;
            if (@global.objmain.Get_SYSDATE() == dtpundo.Value)
            {
                Mastartercmd = new System.Data.SqlClient.SqlDataAdapter("Select ID,POS_DESC from POS_POS_MST where ID in (Select POSID from POS_BILL_TRN where STS='C' and dt=@dt)", @global.conn);
                Mastartercmd.SelectCommand.Parameters.AddWithValue("@dt", dtpundo.Value.ToString("yyyy/MM/dd"));
                Mastartercmd.Fill(daundoposname); cboposundo.DataSource = daundoposname; cboposundo.DisplayMember = "POS_DESC";
                cboposundo.ValueMember = "ID"; cboposundo.SelectedIndex = -1;
            }
            else
            {
                Mastartercmd = new System.Data.SqlClient.SqlDataAdapter("Select ID,POS_DESC from POS_POS_MST where ID in (Select POSID from POS_BILL_TRN_HIS where STS='C' and dt=@dt)", @global.conn);
                Mastartercmd.SelectCommand.Parameters.AddWithValue("@dt", dtpundo.Value.ToString("yyyy/MM/dd"));
                Mastartercmd.Fill(daundoposname); cboposundo.DataSource = daundoposname; cboposundo.DisplayMember = "POS_DESC";
                cboposundo.ValueMember = "ID"; cboposundo.SelectedIndex = -1;
            }
            System.Data.SqlClient.SqlDataAdapter aa = new System.Data.SqlClient.SqlDataAdapter("select b.pos_desc as [Outlet],a.Bill_no as [Bill Number],a.Uid as [User ID],a.total as [Amount] from POS_bill_trn a,POS_pos_mst b where a.POSID=b.ID and a.sts='C'", @global.conn);
            DataTable dt = new DataTable();
            aa.Fill(dt);
            grdundocanbills.DataSource = dt;
        }
        /// <summary>
        /// Checks first whether POS_POS_Config has any row and records that in posconfig. It then
        /// lists the outlets with status 'B' bills on dtpSettDate, from the live table for the
        /// system date and the history table otherwise.
        /// </summary>
        private void fillsettPos()
        {
            DataTable dt = new DataTable();
            System.Data.SqlClient.SqlDataAdapter da;
            bool posconfig = false;
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.CommandText = "select * from POS_POS_Config";
            cmd.Connection = @global.conn;
            System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                posconfig = true;
            }
            dr.Dispose();
            cmd.Dispose();

            // The system-date branch keeps the selection that binding a DataTable makes, which is
            // the first outlet, while the history branch clears it with SelectedIndex -1.
            if (@global.objmain.Get_SYSDATE() == dtpSettDate.Value)
            {
                da = new System.Data.SqlClient.SqlDataAdapter("Select POS_POS_MST.ID,POS_DESC from POS_POS_MST where  POS_POS_MST.ID in (Select POSID from POS_BILL_TRN where STS='B' and dt=@dt)", @global.conn);
                da.SelectCommand.Parameters.AddWithValue("@dt", dtpSettDate.Value.ToString("yyyy/MM/dd"));
                da.Fill(dt);
                cboSettPOS.DataSource = dt; cboSettPOS.DisplayMember = "POS_DESC"; cboSettPOS.ValueMember = "ID";
            }
            else
            {
                da = new System.Data.SqlClient.SqlDataAdapter("Select POS_POS_MST.ID,POS_DESC from POS_POS_MST  where POS_POS_MST.ID in (Select POSID from POS_BILL_TRN_HIS where STS='B' and dt=@dt)", @global.conn);
                da.SelectCommand.Parameters.AddWithValue("@dt", dtpSettDate.Value.ToString("yyyy/MM/dd"));
                da.Fill(dt); cboSettPOS.DataSource = dt; cboSettPOS.DisplayMember = "POS_DESC"; cboSettPOS.ValueMember = "ID";
                cboSettPOS.SelectedIndex = -1;
            }
        }
        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills the settlement fields for the chosen bill in three queries that share one
        /// parameter set: the bill row from POS_BILL_TRN (or _HIS), the sum of receipts from
        /// POS_REC_TRN (or _HIS), and the table and covers from POS_ORDER_TRN (or _HIS). The live
        /// or history choice is made again for each query with the same date test. The text fields
        /// are written only when the bill row is found. Any exception, for example a Total that
        /// cannot be parsed, is shown in an "Error" box.
        /// </summary>
        private void cboSettBillNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                // The parameters are added once and reused by every command text set below. A null
                // SelectedValue becomes an empty string through Convert.ToString.
                cmd.Parameters.AddWithValue("@posid", Convert.ToString(cboSettPOS.SelectedValue) ?? "");
                cmd.Parameters.AddWithValue("@billno", cboSettBillNo.Text ?? "");
                // The date is passed as a "yyyy/MM/dd" string, the same format the outlet queries
                // use, so dt must match that text form.
                cmd.Parameters.AddWithValue("@dt", dtpSettDate.Value.ToString("yyyy/MM/dd"));
                double settamt = 0;
                if (@global.objmain.Get_SYSDATE() == dtpSettDate.Value)
                {
                    cmd.CommandText = "select * from POS_BILL_TRN where POSID=@posid and Bill_No=@billno and dt=@dt";
                    cmd.Connection = @global.conn;
                }
                else
                {
                    cmd.CommandText = "select * from POS_BILL_TRN_HIS where POSID=@posid and Bill_No=@billno and dt=@dt";
                    cmd.Connection = @global.conn;
                }
                System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // Total is shown with two decimals and Time as HH:mm:ss; UID is copied as
                    // text.
                    txtSettBillAmount.Text = Convert.ToDouble(dr["Total"].ToString()).ToString("0.00");
                    txtSettTime.Text = Convert.ToDateTime(dr["Time"].ToString()).ToString("HH:mm:ss");
                    txtSettUid.Text = dr["UID"].ToString();
                    // The first reader is closed before the command is reused for the receipt sum,
                    // since the shared connection takes only one open reader at a time.
                    dr.Dispose();
                    cmd.Dispose();
                    if (@global.objmain.Get_SYSDATE() == dtpSettDate.Value)
                    {
                        // SUM returns one row holding NULL when the bill has no receipts; the
                        // empty-string check below leaves settamt at 0 in that case.
                        cmd.CommandText = "select sum(Amount) from POS_REC_TRN where POSID=@posid and Bill_No=@billno and dt=@dt";
                    }
                    else
                    {
                        cmd.CommandText = "select sum(Amount) from POS_REC_TRN_HIS where POSID=@posid and Bill_No=@billno and dt=@dt";
                    }
                    cmd.Connection = @global.conn;
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        if (dr[0].ToString() != "")
                            settamt = Convert.ToDouble(dr[0].ToString());
                    }
                    dr.Dispose();
                    cmd.Dispose();

                    if (@global.objmain.Get_SYSDATE() == dtpSettDate.Value)
                    {
                        // Table number and covers come from the first matching order row; if there
                        // is none, the two boxes keep their earlier values.
                        cmd.CommandText = "Select * from POS_ORDER_TRN where Bill_No=@billno and dt=@dt and POSID=@posid";
                        cmd.Connection = @global.conn;
                        dr = cmd.ExecuteReader();
                        if (dr.Read())
                        {
                            txtSettTable.Text = dr["Tbl"].ToString();
                            txtCovers.Text = dr["Pax"].ToString();
                        }
                        dr.Dispose();
                        cmd.Dispose();
                    }
                    else
                    {
                        cmd.CommandText = "Select * from POS_ORDER_TRN_HIS where Bill_No=@billno and dt=@dt and POSID=@posid";
                        cmd.Connection = @global.conn;
                        dr = cmd.ExecuteReader();
                        if (dr.Read())
                        {
                            txtSettTable.Text = dr["Tbl"].ToString();
                            txtCovers.Text = dr["Pax"].ToString();
                        }
                        dr.Dispose();
                        cmd.Dispose();
                    }
                }
                dr.Dispose();
                cmd.Dispose();
                // Balance is the bill total minus what has been received. Example: a total of
                // 1250.00 with receipts of 1000 gives 250.00, and the same 250.00 fills the
                // settlement amount as the default to pay now.
                if (txtSettBillAmount.Text != "")
                {
                    txtSettBalAmt.Text = (Convert.ToDouble(txtSettBillAmount.Text) - settamt).ToString("0.00");
                    txtSettAmt.Text= (Convert.ToDouble(txtSettBillAmount.Text) - settamt).ToString("0.00");
                }
                // The settlement grid is refreshed only after the amounts are filled, and it also
                // runs when no bill row was found.
                bindgridsettlement();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }
        }
    }
}
