/*
 * Shows a borderless strip of maintenance buttons centred over the main window; each button opens
 * another form or runs one database command. On load the form places itself, enables the tally
 * posting button from the Tally_Link column of POS_Config, paints the buttons with gradient
 * bitmaps built from the theme colours in @global.objmain, and then calls @global.ResizeAll. Most
 * click handlers show a form modally and dispose of it once ShowDialog returns. Bill Modify
 * instead closes this form and opens billing modelessly. Paint handlers draw the background
 * gradient and outset borders over each control.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
 
namespace Restaurant
{
    public partial class frmmiscTools : Form
    {
         
        public frmmiscTools()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the client area with a vertical gradient between the two form back colours, then
        /// frames it with a 10 pixel outset border on all four sides.
        /// </summary>
        private void frmmiscTools_Paint(object sender, PaintEventArgs e)
        {
            // An exception while building or using the brush only skips the gradient; the border
            // below is still drawn.
            try
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle,
                 @global.objmain.Get_FormBackColor1(), @global.objmain.Get_FormBackColor2(),
                    90f))
                    e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
            catch
            {

            }
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
              SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 10, ButtonBorderStyle. Outset,
             SystemColors.ControlDarkDark, 10, ButtonBorderStyle.Outset
                 );
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Builds two gradient bitmaps and sets them as button background images, so the buttons
        /// show the theme without custom painting of their faces.
        /// </summary>
        private void ColorButton()
        {
            // One bitmap sized from btnChangeBillDate is shared by every button in panel1; all of
            // them are 120 by 42 in the designer, so it fits each one.
            Bitmap panelBack = new Bitmap(btnChangeBillDate.Width, btnChangeBillDate.Height);
            using (Graphics g = Graphics.FromImage(panelBack))
            {
                Rectangle gradientRectangle = new Rectangle(0, 0, panelBack.Width, panelBack.Height);

                // Theme colours are read only here, and ColorButton runs only from the load
                // handler, so the buttons keep these colours until the form is loaded again.
                using (LinearGradientBrush b = new LinearGradientBrush(gradientRectangle, @global.objmain.Get_btnbackcolor1(), @global.objmain.Get_btnbackcolor2(), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(b, gradientRectangle);
                }
            }
            // This loop also reaches btnClose, which is why that button's image and fore colour
            // are overwritten afterwards.
            foreach (var ctrl in panel1.Controls.OfType<Button>())
            {
                ctrl.BackgroundImage = panelBack;
                ctrl.ForeColor = @global.objmain.Get_btnForecolor();
            }
            Bitmap panelBack2 = new Bitmap(btnClose.Width, btnClose.Height);
            using (Graphics g = Graphics.FromImage(panelBack2))
            {
                Rectangle gradientRectangle = new Rectangle(0, 0, panelBack2.Width, panelBack2.Height);

                // The close button gets a fixed red to dark red gradient and white text, whatever
                // the theme colours are.
                using (LinearGradientBrush b = new LinearGradientBrush(gradientRectangle, Color.Red, Color.DarkRed, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(b, gradientRectangle);
                }
            }
            btnClose.BackgroundImage = panelBack2;
            btnClose.ForeColor = Color.White;
        }

        private void frmmiscTools_Load(object sender, EventArgs e)
        {

            // Centres the form horizontally within the width reported by Get_Mdi_width, using the
            // form width before ResizeAll runs. For example, a reported width of 1366 and the
            // designer width of 886 give Left = (1366 - 886) / 2 = 240; Top is fixed at 80.
            this.Left = (@global.objmain.Get_Mdi_width() - this.Width) / 2;
            this.Top = 80;
            DataSet ds = @global.GetDataset("select Tally_Link from POS_Config","tbl");

            // Each row of POS_Config is visited, and each non-empty Tally_Link overrides the one
            // before it, so the last such row decides the button state. A null value turns into an
            // empty string and leaves the button at its designer default, which is enabled.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (dr["Tally_Link"].ToString() != "")
                {
                    // Convert.ToBoolean throws for a value it cannot read, such as text other than
                    // true or false, and that exception leaves the load handler before the buttons
                    // are coloured.
                    if (Convert.ToBoolean(dr["Tally_Link"]))
                        btntallydata.Enabled = true;
                    else
                        btntallydata.Enabled = false;
                }
            }
            ColorButton();
            @global.ResizeAll(this);
        }
        
        private void btnRepostBill_Click(object sender, EventArgs e)
        {
            frmRecalculateBill frm = new frmRecalculateBill();
            frm.Flag = "B";
            frm.ShowDialog();
            frm.Dispose();
        }
        private void btnRepostBillDateWise_Click(object sender, EventArgs e)
        {
            frmRecalculateBill frm = new frmRecalculateBill();
            frm.Flag = "D";
            frm.ShowDialog();
            frm.Dispose();
        }
        /// <summary>
        /// Opens the date change form modally, so control returns here only after it closes.
        /// Dispose is needed because a form shown with ShowDialog is not disposed when it closes.
        /// </summary>
        private void btnChangeBillDate_Click(object sender, EventArgs e)
        {
            frmChangeBillDate frm = new frmChangeBillDate();
            frm.ShowDialog();
            frm.Dispose();
        }
        private void btnCopyRate_Click(object sender, EventArgs e)
        {
            frmCopyRatetoAnotherPOS frm = new frmCopyRatetoAnotherPOS();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnChangeTaxStructure_Click(object sender, EventArgs e)
        {
            frmChangeTaxStructure frm = new frmChangeTaxStructure();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnCompOrderModify_Click(object sender, EventArgs e)
        { 
        }

        private void btnBillModify_Click(object sender, EventArgs e)
        {
            // The rest of this handler does not use this form's controls, so it can close before
            // frmposBilling opens.
            Close();
            frmposBilling ObjCall = new frmposBilling();
            // The return value is set before Show so frmposBilling can read it as it loads.
            @global.objmain.Set_ReturnValue("BMA");
            // Show is modeless, so the handler ends at once and the billing form stays open after
            // this one has gone.
            ObjCall.Show();
        }

        private void btnbillsett_Click(object sender, EventArgs e)
        {
            frmBillSettlement ObjCall = new frmBillSettlement();
            ObjCall.dtpSettDate.Enabled = true;
            ObjCall.dtpCancelDate.Enabled = true;
            ObjCall.dtpundo.Enabled = true;
            ObjCall.dtpundosettlement.Enabled = true;
            ObjCall.Show();
        }

        /// <summary>
        /// Reachable only when the load handler left this button enabled.
        /// </summary>
        private void btntallydata_Click(object sender, EventArgs e)
        {
            frmTallyDataPosting ObjCall = new frmTallyDataPosting();
            ObjCall.ShowDialog();
            ObjCall.Dispose();
        }

        private void btnratechange_Click(object sender, EventArgs e)
        {
           
            frmitemRatePos  ObjCall = new frmitemRatePos();
            ObjCall.ShowDialog();
            ObjCall.Dispose();
        }

        private void btnImportData_Click(object sender, EventArgs e)
        {
            frmImportTrnData ObjCall = new frmImportTrnData();
            ObjCall.ShowDialog();
            ObjCall.Dispose();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void btnRepostBill_Paint(object sender, PaintEventArgs e)
        {
        }

        private void btnCopyRate_Paint(object sender, PaintEventArgs e)
        {
        }

        private void btnChangeTaxStructure_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Raised after the button paints itself, so the 5 pixel outset border in ControlDarkDark
        /// is drawn over the gradient background image on every edge. The other button border
        /// handlers below do the same for their own buttons.
        /// </summary>
        private void btnChangeBillDate_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.btnChangeBillDate.ClientRectangle,
              SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset
                 );
        }

        private void btnBillModify_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.btnBillModify.ClientRectangle,
              SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset
                 );
        }

        private void btnbillsett_Paint(object sender, PaintEventArgs e)
        {
        }

        private void btntallydata_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.btntallydata.ClientRectangle,
              SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset
                 );
        }

        private void btnratechange_Paint(object sender, PaintEventArgs e)
        {
        }

        private void btnImportData_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.btnImportData.ClientRectangle,
              SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset
                 );
        }

        private void btnClose_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.btnClose.ClientRectangle,
              SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset
                 );
        }

        private void btnNCKotModify_Click(object sender, EventArgs e)
        {
            frmNCKotModify o = new frmNCKotModify();
            o.Show();
        }

        private void btnNcBillModify_Click(object sender, EventArgs e)
        {
            frmNCbillmodification o = new frmNCbillmodification();
            o.Show();
        }

        private void btnResetBill_Click(object sender, EventArgs e)
        {
            FrmResetBill f = new FrmResetBill();
            f.ShowDialog();
            f.Dispose();
        }

        private void btnResetBill_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.btnImportData.ClientRectangle,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
           SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset
                );
        }

        /// <summary>
        /// Truncate removes every row of POS_Transaction_log in a single statement. The message is
        /// shown only after ExecuteNonQuery returns, so if that call throws, no message appears.
        /// </summary>
        private void btnClearOperation_Click(object sender, EventArgs e)
        {
            @global.ExecuteNonQuery("truncate table POS_Transaction_log");
            MessageBox.Show("Process Completed");
        }

        private void btnClearOperation_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.btnClearOperation.ClientRectangle,
             SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
           SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset,
            SystemColors.ControlDarkDark, 5, ButtonBorderStyle.Outset
                );
        }
    }
}
