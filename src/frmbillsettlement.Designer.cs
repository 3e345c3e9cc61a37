namespace Restaurant
{
    public partial class frmBillSettlement : System.Windows.Forms.Form
    {

        private void txtupdateremark_Enter(object sender, System.EventArgs e)
        {
        }

        private void txtupdateremark_Leave(object sender, System.EventArgs e)
        {
        }

        private void txtupdtcc_Enter(object sender, System.EventArgs e)
        {
        }

        private void txttipupdate_Enter(object sender, System.EventArgs e)
        {
        }

        private void txttipupdate_Leave(object sender, System.EventArgs e)
        {
        }

        private void cbosettUpdate_Enter(object sender, System.EventArgs e)
        {
        }

        private void txtupdateremarktip_Enter(object sender, System.EventArgs e)
        {
        }

        private void txtupdateremarktip_Leave(object sender, System.EventArgs e)
        {
        }

        private void txtccupdate_Enter(object sender, System.EventArgs e)
        {
        }

        private void txtccupdate_Leave(object sender, System.EventArgs e)
        {
        }

        private void txtcodeupdate_Enter(object sender, System.EventArgs e)
        {
        }

        private void txtcodeupdate_Leave(object sender, System.EventArgs e)
        {
        }

        private void cboCancelPos_Enter(object sender, System.EventArgs e)
        {
            cboCancelPos.BackColor = System.Drawing.Color.FromArgb(238, 248, 194);
        }

        private void txtReason_Enter(object sender, System.EventArgs e)
        {
            txtReason.BackColor = System.Drawing.Color.FromArgb(238, 248, 194);
        }

        private void txtReason_Leave(object sender, System.EventArgs e)
        {
            txtReason.BackColor = System.Drawing.Color.White;
        }

        private void cboposundo_Enter(object sender, System.EventArgs e)
        {
            cboposundo.BackColor = System.Drawing.Color.FromArgb(238, 248, 194);
        }

        private void cboundosettlementpos_Enter(object sender, System.EventArgs e)
        {
            cboundosettlementpos.BackColor = System.Drawing.Color.FromArgb(238, 248, 194);
        }

        private void cboSettPOS_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txtSettAmt_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void cboSettMode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txtSettRemark_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txtTipAmt_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void cboSettModeTip_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txtRemarkTip_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void cboupdatepos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txtsettupdate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void cboupdatesett_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txtupdateremark_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txtupdtcc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txttipupdate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void cbosettUpdate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txtupdateremarktip_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void txtccupdate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void cboCancelPos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void cboposundo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void cboundosettlementpos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void dtpundosettlement_ValueChanged(object sender, System.EventArgs e)
        {
            undosettpos();
        }

        private void dtpundo_ValueChanged(object sender, System.EventArgs e)
        {
            fillUndoPos();
        }

        private void dtpupdatedat_ValueChanged(object sender, System.EventArgs e)
        {
            fillUpdatePos();
        }

        private void dtpCancelDate_ValueChanged(object sender, System.EventArgs e)
        {
            fillCancelPos();
        }

        private void cboCancelPos_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void txtroomNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                btnOK.Focus();
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.F1)
            {
                btnroomhelp_Click(this, new System.EventArgs());
            }
        }

        private void btnroomhelp_Click(object sender, System.EventArgs e)
        {
            System.Collections.ArrayList fields = new System.Collections.ArrayList();
            fields.Add("b.Room_No");
            fields.Add("c.GuestName");
            System.Collections.ArrayList headers = new System.Collections.ArrayList();
            headers.Add("Room No");
            headers.Add("Guest Name");
            System.Collections.ArrayList colWidths = new System.Collections.ArrayList();
            colWidths.Add(120);
            colWidths.Add(350);
            string column = "select " + System.Convert.ToChar(1) + "  from FO_Checkin_Detail b,POS_Guest c  where   b.Status='I' and b.GuestID=c.ID and c.Flag='F'";
            txtroomNo.Text = global.objmain.Help_MultiColumn(column, fields, headers, "Bill Number Help", 100, 300, colWidths);
        }

        private void txtroomNo_TextChanged(object sender, System.EventArgs e)
        {
            lblRoomGuest.Text = "";
            System.Data.DataSet ds = global.GetDataset("Select GuestName from FO_Checkin_Detail b,POS_Guest c  where   b.Status='I' and b.GuestID=c.ID and c.Flag='F' and Room_No='" + txtroomNo.Text.Replace("'", "''") + "'", "tvl");
            foreach (System.Data.DataRow row in ds.Tables[0].Rows)
            {
                lblRoomGuest.Text = row["GuestName"].ToString();
            }
        }

        private void grdsettdetail_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1 && grdsettdetail.Columns[e.ColumnIndex].HeaderText != "Delete" && grdsettdetail.Columns[e.ColumnIndex].HeaderText != "Quantity")
            {
                System.Drawing.Brush gridBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, System.Drawing.Color.AliceBlue, System.Drawing.Color.Aqua, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
                e.Graphics.FillRectangle(gridBrush, e.CellBounds);
                e.Paint(e.CellBounds, System.Windows.Forms.DataGridViewPaintParts.Border | System.Windows.Forms.DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
        }

        private void btnOK_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnOK.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnClearSettlement_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnClearSettlement.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnclose_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnclose.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnokCancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnokCancel.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnclearcancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnclearcancel.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btncloseCancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btncloseCancel.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnokundocancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnokundocancel.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnclearunocancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnclearunocancel.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btncloseundocancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btncloseundocancel.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnokundosettlement_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnokundosettlement.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnclearundosettlement_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnclearundosettlement.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void btnundosettclose_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnundosettclose.ClientRectangle, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset, System.Drawing.SystemColors.ControlDarkDark, 3, System.Windows.Forms.ButtonBorderStyle.Outset);
        }

        private void dtpSettDate_Leave(object sender, System.EventArgs e)
        {
            dtpSettDate_ValueChanged(this, new System.EventArgs());
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpSettDate = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.cboSettPOS = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboSettBillNo = new System.Windows.Forms.ComboBox();
            this.btnbillhepsett = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSettBillAmount = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtSettBalAmt = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtSettTime = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtSettTable = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtCovers = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtSettUid = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cboSettMode = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtSettAmt = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSettRemark = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtccNo = new System.Windows.Forms.TextBox();
            this.lblBal = new System.Windows.Forms.Label();
            this.lblBalance = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtTipAmt = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cboSettModeTip = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtRemarkTip = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtCCNoTip = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblcode = new System.Windows.Forms.Label();
            this.txtcode = new System.Windows.Forms.TextBox();
            this.btncodehelp = new System.Windows.Forms.Button();
            this.lblname = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.Label();
            this.panelroom = new System.Windows.Forms.Panel();
            this.label71 = new System.Windows.Forms.Label();
            this.txtroomNo = new System.Windows.Forms.TextBox();
            this.btnroomhelp = new System.Windows.Forms.Button();
            this.label72 = new System.Windows.Forms.Label();
            this.lblRoomGuest = new System.Windows.Forms.Label();
            this.grdsettlement = new System.Windows.Forms.DataGridView();
            this.BillDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BillNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SettAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClearSettlement = new System.Windows.Forms.Button();
            this.btnclose = new System.Windows.Forms.Button();
            this.label28 = new System.Windows.Forms.Label();
            this.dtpCancelDate = new System.Windows.Forms.DateTimePicker();
            this.label27 = new System.Windows.Forms.Label();
            this.cboCancelPos = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cboCancelBillNo = new System.Windows.Forms.ComboBox();
            this.btnbillhelpcancel = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.txtBillAmountCancel = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtTimeCancel = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtUidcancel = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtTableCancel = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtCoversCancel = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtReason = new System.Windows.Forms.TextBox();
            this.chkChangeBilltoComplimentary = new System.Windows.Forms.CheckBox();
            this.grdcancel = new System.Windows.Forms.DataGridView();
            this.SNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UOM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Qty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Remark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label68 = new System.Windows.Forms.Label();
            this.grdcanbills = new System.Windows.Forms.DataGridView();
            this.btnokCancel = new System.Windows.Forms.Button();
            this.btnclearcancel = new System.Windows.Forms.Button();
            this.btncloseCancel = new System.Windows.Forms.Button();
            this.label38 = new System.Windows.Forms.Label();
            this.dtpundo = new System.Windows.Forms.DateTimePicker();
            this.label37 = new System.Windows.Forms.Label();
            this.cboposundo = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.cbobillnoundo = new System.Windows.Forms.ComboBox();
            this.btnundobillhelp = new System.Windows.Forms.Button();
            this.label35 = new System.Windows.Forms.Label();
            this.txtbillamtundo = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.txttimeundo = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.txtuidundo = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.txttableundo = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.txtcoversundo = new System.Windows.Forms.TextBox();
            this.grdundo = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn15 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn16 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label69 = new System.Windows.Forms.Label();
            this.grdundocanbills = new System.Windows.Forms.DataGridView();
            this.btnokundocancel = new System.Windows.Forms.Button();
            this.btnclearunocancel = new System.Windows.Forms.Button();
            this.btncloseundocancel = new System.Windows.Forms.Button();
            this.label67 = new System.Windows.Forms.Label();
            this.dtpundosettlement = new System.Windows.Forms.DateTimePicker();
            this.label66 = new System.Windows.Forms.Label();
            this.cboundosettlementpos = new System.Windows.Forms.ComboBox();
            this.label65 = new System.Windows.Forms.Label();
            this.cboundosettleBill = new System.Windows.Forms.ComboBox();
            this.btnbillhelpundosettlement = new System.Windows.Forms.Button();
            this.label64 = new System.Windows.Forms.Label();
            this.txtundosettbillamt = new System.Windows.Forms.TextBox();
            this.label61 = new System.Windows.Forms.Label();
            this.txtundosetttime = new System.Windows.Forms.TextBox();
            this.label60 = new System.Windows.Forms.Label();
            this.txtundosettuid = new System.Windows.Forms.TextBox();
            this.label63 = new System.Windows.Forms.Label();
            this.txttableundosettle = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.txtundosettlecover = new System.Windows.Forms.TextBox();
            this.grdsettdetail = new System.Windows.Forms.DataGridView();
            this.BillNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaymentMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SettAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdundosettlement = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn17 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn19 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn20 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn22 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn23 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn24 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label29 = new System.Windows.Forms.Label();
            this.grdsettbills = new System.Windows.Forms.DataGridView();
            this.btnokundosettlement = new System.Windows.Forms.Button();
            this.btnclearundosettlement = new System.Windows.Forms.Button();
            this.btnundosettclose = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelroom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdsettlement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdcancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdcanbills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdundo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdundocanbills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdsettdetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdundosettlement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdsettbills)).BeginInit();
            this.SuspendLayout();
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1008, 690);
            this.tabControl1.Enter += new System.EventHandler(this.tabControl1_Enter);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.dtpSettDate);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cboSettPOS);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cboSettBillNo);
            this.tabPage1.Controls.Add(this.btnbillhepsett);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.txtSettBillAmount);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtSettBalAmt);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.txtSettTime);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.txtSettTable);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.txtCovers);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.txtSettUid);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Controls.Add(this.panelroom);
            this.tabPage1.Controls.Add(this.grdsettlement);
            this.tabPage1.Controls.Add(this.btnOK);
            this.tabPage1.Controls.Add(this.btnClearSettlement);
            this.tabPage1.Controls.Add(this.btnclose);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Settlement";
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            this.tabPage1.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage1_Paint);
            this.tabPage3.Controls.Add(this.label28);
            this.tabPage3.Controls.Add(this.dtpCancelDate);
            this.tabPage3.Controls.Add(this.label27);
            this.tabPage3.Controls.Add(this.cboCancelPos);
            this.tabPage3.Controls.Add(this.label26);
            this.tabPage3.Controls.Add(this.cboCancelBillNo);
            this.tabPage3.Controls.Add(this.btnbillhelpcancel);
            this.tabPage3.Controls.Add(this.label24);
            this.tabPage3.Controls.Add(this.txtBillAmountCancel);
            this.tabPage3.Controls.Add(this.label21);
            this.tabPage3.Controls.Add(this.txtTimeCancel);
            this.tabPage3.Controls.Add(this.label20);
            this.tabPage3.Controls.Add(this.txtUidcancel);
            this.tabPage3.Controls.Add(this.label23);
            this.tabPage3.Controls.Add(this.txtTableCancel);
            this.tabPage3.Controls.Add(this.label22);
            this.tabPage3.Controls.Add(this.txtCoversCancel);
            this.tabPage3.Controls.Add(this.label25);
            this.tabPage3.Controls.Add(this.txtReason);
            this.tabPage3.Controls.Add(this.chkChangeBilltoComplimentary);
            this.tabPage3.Controls.Add(this.grdcancel);
            this.tabPage3.Controls.Add(this.label68);
            this.tabPage3.Controls.Add(this.grdcanbills);
            this.tabPage3.Controls.Add(this.btnokCancel);
            this.tabPage3.Controls.Add(this.btnclearcancel);
            this.tabPage3.Controls.Add(this.btncloseCancel);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Cancel / Complimentary";
            this.tabPage3.Click += new System.EventHandler(this.tabPage3_Click);
            this.tabPage3.Enter += new System.EventHandler(this.tabPage3_Enter);
            this.tabPage3.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage3_Paint);
            this.tabPage4.Controls.Add(this.label38);
            this.tabPage4.Controls.Add(this.dtpundo);
            this.tabPage4.Controls.Add(this.label37);
            this.tabPage4.Controls.Add(this.cboposundo);
            this.tabPage4.Controls.Add(this.label36);
            this.tabPage4.Controls.Add(this.cbobillnoundo);
            this.tabPage4.Controls.Add(this.btnundobillhelp);
            this.tabPage4.Controls.Add(this.label35);
            this.tabPage4.Controls.Add(this.txtbillamtundo);
            this.tabPage4.Controls.Add(this.label32);
            this.tabPage4.Controls.Add(this.txttimeundo);
            this.tabPage4.Controls.Add(this.label31);
            this.tabPage4.Controls.Add(this.txtuidundo);
            this.tabPage4.Controls.Add(this.label34);
            this.tabPage4.Controls.Add(this.txttableundo);
            this.tabPage4.Controls.Add(this.label33);
            this.tabPage4.Controls.Add(this.txtcoversundo);
            this.tabPage4.Controls.Add(this.grdundo);
            this.tabPage4.Controls.Add(this.label69);
            this.tabPage4.Controls.Add(this.grdundocanbills);
            this.tabPage4.Controls.Add(this.btnokundocancel);
            this.tabPage4.Controls.Add(this.btnclearunocancel);
            this.tabPage4.Controls.Add(this.btncloseundocancel);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Undo Cancellation";
            this.tabPage4.Click += new System.EventHandler(this.tabPage4_Click);
            this.tabPage4.Enter += new System.EventHandler(this.tabPage4_Enter);
            this.tabPage4.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage4_Paint);
            this.tabPage5.Controls.Add(this.label67);
            this.tabPage5.Controls.Add(this.dtpundosettlement);
            this.tabPage5.Controls.Add(this.label66);
            this.tabPage5.Controls.Add(this.cboundosettlementpos);
            this.tabPage5.Controls.Add(this.label65);
            this.tabPage5.Controls.Add(this.cboundosettleBill);
            this.tabPage5.Controls.Add(this.btnbillhelpundosettlement);
            this.tabPage5.Controls.Add(this.label64);
            this.tabPage5.Controls.Add(this.txtundosettbillamt);
            this.tabPage5.Controls.Add(this.label61);
            this.tabPage5.Controls.Add(this.txtundosetttime);
            this.tabPage5.Controls.Add(this.label60);
            this.tabPage5.Controls.Add(this.txtundosettuid);
            this.tabPage5.Controls.Add(this.label63);
            this.tabPage5.Controls.Add(this.txttableundosettle);
            this.tabPage5.Controls.Add(this.label62);
            this.tabPage5.Controls.Add(this.txtundosettlecover);
            this.tabPage5.Controls.Add(this.grdsettdetail);
            this.tabPage5.Controls.Add(this.grdundosettlement);
            this.tabPage5.Controls.Add(this.label29);
            this.tabPage5.Controls.Add(this.grdsettbills);
            this.tabPage5.Controls.Add(this.btnokundosettlement);
            this.tabPage5.Controls.Add(this.btnclearundosettlement);
            this.tabPage5.Controls.Add(this.btnundosettclose);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Undo Settlement";
            this.tabPage5.Click += new System.EventHandler(this.tabPage5_Click);
            this.tabPage5.Enter += new System.EventHandler(this.tabPage5_Enter);
            this.tabPage5.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage5_Paint);
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.Text = "Date";
            this.dtpSettDate.Location = new System.Drawing.Point(110, 12);
            this.dtpSettDate.Name = "dtpSettDate";
            this.dtpSettDate.Size = new System.Drawing.Size(130, 23);
            this.dtpSettDate.Enabled = false;
            this.dtpSettDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSettDate.CustomFormat = "dd/MM/yyyy";
            this.dtpSettDate.Leave += new System.EventHandler(this.dtpSettDate_Leave);
            this.dtpSettDate.ValueChanged += new System.EventHandler(this.dtpSettDate_ValueChanged);
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.Text = "Outlet";
            this.cboSettPOS.Location = new System.Drawing.Point(110, 42);
            this.cboSettPOS.Name = "cboSettPOS";
            this.cboSettPOS.Size = new System.Drawing.Size(200, 23);
            this.cboSettPOS.Enter += new System.EventHandler(this.cboSettPOS_Enter);
            this.cboSettPOS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboSettPOS_KeyDown);
            this.cboSettPOS.Leave += new System.EventHandler(this.cboSettPOS_Leave);
            this.cboSettPOS.SelectedIndexChanged += new System.EventHandler(this.cboSettPOS_SelectedIndexChanged);
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 20);
            this.label3.Text = "Bill No";
            this.cboSettBillNo.Location = new System.Drawing.Point(110, 72);
            this.cboSettBillNo.Name = "cboSettBillNo";
            this.cboSettBillNo.Size = new System.Drawing.Size(160, 23);
            this.cboSettBillNo.Enter += new System.EventHandler(this.cboSettBillNo_Enter);
            this.cboSettBillNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboSettBillNo_KeyDown);
            this.cboSettBillNo.Leave += new System.EventHandler(this.cboSettBillNo_Leave);
            this.cboSettBillNo.SelectedIndexChanged += new System.EventHandler(this.cboSettBillNo_SelectedIndexChanged);
            this.btnbillhepsett.Location = new System.Drawing.Point(275, 71);
            this.btnbillhepsett.Name = "btnbillhepsett";
            this.btnbillhepsett.Size = new System.Drawing.Size(35, 25);
            this.btnbillhepsett.Text = "...";
            this.btnbillhepsett.Click += new System.EventHandler(this.btnbillhepsett_Click);
            this.label4.Location = new System.Drawing.Point(340, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 20);
            this.label4.Text = "Bill Amount";
            this.txtSettBillAmount.Location = new System.Drawing.Point(435, 12);
            this.txtSettBillAmount.Name = "txtSettBillAmount";
            this.txtSettBillAmount.Size = new System.Drawing.Size(150, 23);
            this.txtSettBillAmount.ReadOnly = true;
            this.label5.Location = new System.Drawing.Point(340, 45);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 20);
            this.label5.Text = "Balance";
            this.txtSettBalAmt.Location = new System.Drawing.Point(435, 42);
            this.txtSettBalAmt.Name = "txtSettBalAmt";
            this.txtSettBalAmt.Size = new System.Drawing.Size(150, 23);
            this.txtSettBalAmt.ReadOnly = true;
            this.label8.Location = new System.Drawing.Point(340, 75);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 20);
            this.label8.Text = "Time";
            this.txtSettTime.Location = new System.Drawing.Point(435, 72);
            this.txtSettTime.Name = "txtSettTime";
            this.txtSettTime.Size = new System.Drawing.Size(150, 23);
            this.txtSettTime.ReadOnly = true;
            this.label6.Location = new System.Drawing.Point(640, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 20);
            this.label6.Text = "Table";
            this.txtSettTable.Location = new System.Drawing.Point(735, 12);
            this.txtSettTable.Name = "txtSettTable";
            this.txtSettTable.Size = new System.Drawing.Size(150, 23);
            this.txtSettTable.ReadOnly = true;
            this.label7.Location = new System.Drawing.Point(640, 45);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(90, 20);
            this.label7.Text = "Covers";
            this.txtCovers.Location = new System.Drawing.Point(735, 42);
            this.txtCovers.Name = "txtCovers";
            this.txtCovers.Size = new System.Drawing.Size(150, 23);
            this.txtCovers.ReadOnly = true;
            this.label9.Location = new System.Drawing.Point(640, 75);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 20);
            this.label9.Text = "User";
            this.txtSettUid.Location = new System.Drawing.Point(735, 72);
            this.txtSettUid.Name = "txtSettUid";
            this.txtSettUid.Size = new System.Drawing.Size(150, 23);
            this.txtSettUid.ReadOnly = true;
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.cboSettMode);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.txtSettAmt);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.txtSettRemark);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.txtccNo);
            this.groupBox1.Controls.Add(this.lblBal);
            this.groupBox1.Controls.Add(this.lblBalance);
            this.groupBox1.Location = new System.Drawing.Point(12, 110);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 150);
            this.groupBox1.Text = "Settlement";
            this.label11.Location = new System.Drawing.Point(10, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 20);
            this.label11.Text = "Mode";
            this.cboSettMode.Location = new System.Drawing.Point(115, 22);
            this.cboSettMode.Name = "cboSettMode";
            this.cboSettMode.Size = new System.Drawing.Size(180, 23);
            this.cboSettMode.Enter += new System.EventHandler(this.cboSettMode_Enter);
            this.cboSettMode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboSettMode_KeyDown);
            this.cboSettMode.Leave += new System.EventHandler(this.cboSettMode_Leave);
            this.cboSettMode.SelectedIndexChanged += new System.EventHandler(this.cboSettMode_SelectedIndexChanged);
            this.label12.Location = new System.Drawing.Point(10, 55);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 20);
            this.label12.Text = "Amount";
            this.txtSettAmt.Location = new System.Drawing.Point(115, 52);
            this.txtSettAmt.Name = "txtSettAmt";
            this.txtSettAmt.Size = new System.Drawing.Size(180, 23);
            this.txtSettAmt.Enter += new System.EventHandler(this.txtSettAmt_Enter);
            this.txtSettAmt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSettAmt_KeyDown);
            this.txtSettAmt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSettAmt_KeyPress);
            this.txtSettAmt.Leave += new System.EventHandler(this.txtSettAmt_Leave);
            this.label13.Location = new System.Drawing.Point(10, 85);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 20);
            this.label13.Text = "Remark";
            this.txtSettRemark.Location = new System.Drawing.Point(115, 82);
            this.txtSettRemark.Name = "txtSettRemark";
            this.txtSettRemark.Size = new System.Drawing.Size(180, 23);
            this.txtSettRemark.Enter += new System.EventHandler(this.txtSettRemark_Enter);
            this.txtSettRemark.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSettRemark_KeyDown);
            this.txtSettRemark.Leave += new System.EventHandler(this.txtSettRemark_Leave);
            this.label14.Location = new System.Drawing.Point(10, 115);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(100, 20);
            this.label14.Text = "CC/Cheque No";
            this.txtccNo.Location = new System.Drawing.Point(115, 112);
            this.txtccNo.Name = "txtccNo";
            this.txtccNo.Size = new System.Drawing.Size(180, 23);
            this.txtccNo.Enter += new System.EventHandler(this.txtccNo_Enter);
            this.txtccNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtccNo_KeyDown);
            this.txtccNo.Leave += new System.EventHandler(this.txtccNo_Leave);
            this.txtccNo.TextChanged += new System.EventHandler(this.txtccNo_TextChanged);
            this.lblBal.Location = new System.Drawing.Point(305, 115);
            this.lblBal.Name = "lblBal";
            this.lblBal.Size = new System.Drawing.Size(80, 20);
            this.lblBal.Text = "Balance";
            this.lblBal.Visible = false;
            this.lblBalance.Location = new System.Drawing.Point(390, 115);
            this.lblBalance.Name = "lblBalance";
            this.lblBalance.Size = new System.Drawing.Size(80, 20);
            this.lblBalance.Text = "";
            this.lblBalance.Visible = false;
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.txtTipAmt);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.cboSettModeTip);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.txtRemarkTip);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.txtCCNoTip);
            this.groupBox2.Location = new System.Drawing.Point(505, 110);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 150);
            this.groupBox2.Text = "Tip";
            this.label15.Location = new System.Drawing.Point(10, 25);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 20);
            this.label15.Text = "Tip Amount";
            this.txtTipAmt.Location = new System.Drawing.Point(115, 22);
            this.txtTipAmt.Name = "txtTipAmt";
            this.txtTipAmt.Size = new System.Drawing.Size(180, 23);
            this.txtTipAmt.Enter += new System.EventHandler(this.txtTipAmt_Enter);
            this.txtTipAmt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTipAmt_KeyDown);
            this.txtTipAmt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTipAmt_KeyPress);
            this.txtTipAmt.Leave += new System.EventHandler(this.txtTipAmt_Leave);
            this.label16.Location = new System.Drawing.Point(10, 55);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(100, 20);
            this.label16.Text = "Mode";
            this.cboSettModeTip.Location = new System.Drawing.Point(115, 52);
            this.cboSettModeTip.Name = "cboSettModeTip";
            this.cboSettModeTip.Size = new System.Drawing.Size(180, 23);
            this.cboSettModeTip.Enter += new System.EventHandler(this.cboSettModeTip_Enter);
            this.cboSettModeTip.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboSettModeTip_KeyDown);
            this.cboSettModeTip.Leave += new System.EventHandler(this.cboSettModeTip_Leave);
            this.label17.Location = new System.Drawing.Point(10, 85);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(100, 20);
            this.label17.Text = "Remark";
            this.txtRemarkTip.Location = new System.Drawing.Point(115, 82);
            this.txtRemarkTip.Name = "txtRemarkTip";
            this.txtRemarkTip.Size = new System.Drawing.Size(180, 23);
            this.txtRemarkTip.Enter += new System.EventHandler(this.txtRemarkTip_Enter);
            this.txtRemarkTip.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRemarkTip_KeyDown);
            this.txtRemarkTip.Leave += new System.EventHandler(this.txtRemarkTip_Leave);
            this.label18.Location = new System.Drawing.Point(10, 115);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(100, 20);
            this.label18.Text = "CC No";
            this.txtCCNoTip.Location = new System.Drawing.Point(115, 112);
            this.txtCCNoTip.Name = "txtCCNoTip";
            this.txtCCNoTip.Size = new System.Drawing.Size(180, 23);
            this.txtCCNoTip.Enter += new System.EventHandler(this.txtCCNoTip_Enter);
            this.txtCCNoTip.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCCNoTip_KeyDown);
            this.txtCCNoTip.Leave += new System.EventHandler(this.txtCCNoTip_Leave);
            this.panel1.Controls.Add(this.lblcode);
            this.panel1.Controls.Add(this.txtcode);
            this.panel1.Controls.Add(this.btncodehelp);
            this.panel1.Controls.Add(this.lblname);
            this.panel1.Controls.Add(this.txtDescription);
            this.panel1.Location = new System.Drawing.Point(12, 265);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 60);
            this.panel1.Visible = false;
            this.lblcode.Location = new System.Drawing.Point(5, 8);
            this.lblcode.Name = "lblcode";
            this.lblcode.Size = new System.Drawing.Size(105, 20);
            this.lblcode.Text = "Guest Code";
            this.txtcode.Location = new System.Drawing.Point(115, 5);
            this.txtcode.Name = "txtcode";
            this.txtcode.Size = new System.Drawing.Size(140, 23);
            this.btncodehelp.Location = new System.Drawing.Point(260, 4);
            this.btncodehelp.Name = "btncodehelp";
            this.btncodehelp.Size = new System.Drawing.Size(35, 25);
            this.btncodehelp.Text = "...";
            this.btncodehelp.Click += new System.EventHandler(this.btncodehelp_Click);
            this.lblname.Location = new System.Drawing.Point(5, 35);
            this.lblname.Name = "lblname";
            this.lblname.Size = new System.Drawing.Size(105, 20);
            this.lblname.Text = "Guest Name";
            this.txtDescription.Location = new System.Drawing.Point(115, 35);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(350, 20);
            this.txtDescription.Text = "";
            this.panelroom.Controls.Add(this.label71);
            this.panelroom.Controls.Add(this.txtroomNo);
            this.panelroom.Controls.Add(this.btnroomhelp);
            this.panelroom.Controls.Add(this.label72);
            this.panelroom.Controls.Add(this.lblRoomGuest);
            this.panelroom.Location = new System.Drawing.Point(505, 265);
            this.panelroom.Name = "panelroom";
            this.panelroom.Size = new System.Drawing.Size(480, 60);
            this.panelroom.Visible = false;
            this.label71.Location = new System.Drawing.Point(5, 8);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(105, 20);
            this.label71.Text = "Room No";
            this.txtroomNo.Location = new System.Drawing.Point(115, 5);
            this.txtroomNo.Name = "txtroomNo";
            this.txtroomNo.Size = new System.Drawing.Size(140, 23);
            this.txtroomNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtroomNo_KeyDown);
            this.txtroomNo.TextChanged += new System.EventHandler(this.txtroomNo_TextChanged);
            this.btnroomhelp.Location = new System.Drawing.Point(260, 4);
            this.btnroomhelp.Name = "btnroomhelp";
            this.btnroomhelp.Size = new System.Drawing.Size(35, 25);
            this.btnroomhelp.Text = "...";
            this.btnroomhelp.Click += new System.EventHandler(this.btnroomhelp_Click);
            this.label72.Location = new System.Drawing.Point(5, 35);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(105, 20);
            this.label72.Text = "Guest Name";
            this.lblRoomGuest.Location = new System.Drawing.Point(115, 35);
            this.lblRoomGuest.Name = "lblRoomGuest";
            this.lblRoomGuest.Size = new System.Drawing.Size(350, 20);
            this.lblRoomGuest.Text = "";
            this.grdsettlement.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BillDate,
            this.BillNumber,
            this.SettAmt,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5});
            this.grdsettlement.Location = new System.Drawing.Point(12, 335);
            this.grdsettlement.Name = "grdsettlement";
            this.grdsettlement.Size = new System.Drawing.Size(973, 260);
            this.grdsettlement.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdsettlement.RowHeadersVisible = false;
            this.grdsettlement.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdsettlement_CellPainting);
            this.BillDate.HeaderText = "Bill Date";
            this.BillDate.Name = "BillDate";
            this.BillDate.Width = 100;
            this.BillNumber.HeaderText = "Bill No";
            this.BillNumber.Name = "BillNumber";
            this.BillNumber.Width = 110;
            this.SettAmt.HeaderText = "Amount";
            this.SettAmt.Name = "SettAmt";
            this.SettAmt.Width = 110;
            this.dataGridViewTextBoxColumn1.HeaderText = "Mode";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 160;
            this.dataGridViewTextBoxColumn2.HeaderText = "Tip";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 100;
            this.dataGridViewTextBoxColumn3.HeaderText = "Sett. Date";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 110;
            this.dataGridViewTextBoxColumn4.HeaderText = "Time";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 100;
            this.dataGridViewTextBoxColumn5.HeaderText = "User";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.Width = 110;
            this.btnOK.Location = new System.Drawing.Point(600, 610);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 40);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.Enter += new System.EventHandler(this.btnOK_Enter);
            this.btnOK.Leave += new System.EventHandler(this.btnOK_Leave);
            this.btnOK.Paint += new System.Windows.Forms.PaintEventHandler(this.btnOK_Paint);
            this.btnClearSettlement.Location = new System.Drawing.Point(730, 610);
            this.btnClearSettlement.Name = "btnClearSettlement";
            this.btnClearSettlement.Size = new System.Drawing.Size(120, 40);
            this.btnClearSettlement.Text = "Clear";
            this.btnClearSettlement.Click += new System.EventHandler(this.btnClearSettlement_Click);
            this.btnClearSettlement.Enter += new System.EventHandler(this.btnClearSettlement_Enter);
            this.btnClearSettlement.Leave += new System.EventHandler(this.btnClearSettlement_Leave);
            this.btnClearSettlement.Paint += new System.Windows.Forms.PaintEventHandler(this.btnClearSettlement_Paint);
            this.btnclose.Location = new System.Drawing.Point(860, 610);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new System.Drawing.Size(120, 40);
            this.btnclose.Text = "Close";
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            this.btnclose.Enter += new System.EventHandler(this.btnclose_Enter);
            this.btnclose.Leave += new System.EventHandler(this.btnclose_Leave);
            this.btnclose.Paint += new System.Windows.Forms.PaintEventHandler(this.btnclose_Paint);
            this.label28.Location = new System.Drawing.Point(12, 15);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(90, 20);
            this.label28.Text = "Date";
            this.dtpCancelDate.Location = new System.Drawing.Point(110, 12);
            this.dtpCancelDate.Name = "dtpCancelDate";
            this.dtpCancelDate.Size = new System.Drawing.Size(130, 23);
            this.dtpCancelDate.Enabled = false;
            this.dtpCancelDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCancelDate.CustomFormat = "dd/MM/yyyy";
            this.dtpCancelDate.ValueChanged += new System.EventHandler(this.dtpCancelDate_ValueChanged);
            this.label27.Location = new System.Drawing.Point(12, 45);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(90, 20);
            this.label27.Text = "Outlet";
            this.cboCancelPos.Location = new System.Drawing.Point(110, 42);
            this.cboCancelPos.Name = "cboCancelPos";
            this.cboCancelPos.Size = new System.Drawing.Size(200, 23);
            this.cboCancelPos.Enter += new System.EventHandler(this.cboCancelPos_Enter);
            this.cboCancelPos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboCancelPos_KeyDown);
            this.cboCancelPos.Leave += new System.EventHandler(this.cboCancelPos_Leave);
            this.cboCancelPos.SelectedIndexChanged += new System.EventHandler(this.cboCancelPos_SelectedIndexChanged);
            this.label26.Location = new System.Drawing.Point(12, 75);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(90, 20);
            this.label26.Text = "Bill No";
            this.cboCancelBillNo.Location = new System.Drawing.Point(110, 72);
            this.cboCancelBillNo.Name = "cboCancelBillNo";
            this.cboCancelBillNo.Size = new System.Drawing.Size(160, 23);
            this.cboCancelBillNo.Enter += new System.EventHandler(this.cboCancelBillNo_Enter);
            this.cboCancelBillNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboCancelBillNo_KeyDown);
            this.cboCancelBillNo.Leave += new System.EventHandler(this.cboCancelBillNo_Leave);
            this.cboCancelBillNo.SelectedIndexChanged += new System.EventHandler(this.cboCancelBillNo_SelectedIndexChanged);
            this.btnbillhelpcancel.Location = new System.Drawing.Point(275, 71);
            this.btnbillhelpcancel.Name = "btnbillhelpcancel";
            this.btnbillhelpcancel.Size = new System.Drawing.Size(35, 25);
            this.btnbillhelpcancel.Text = "...";
            this.btnbillhelpcancel.Click += new System.EventHandler(this.btnbillhelpcancel_Click);
            this.label24.Location = new System.Drawing.Point(340, 15);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(90, 20);
            this.label24.Text = "Bill Amount";
            this.txtBillAmountCancel.Location = new System.Drawing.Point(435, 12);
            this.txtBillAmountCancel.Name = "txtBillAmountCancel";
            this.txtBillAmountCancel.Size = new System.Drawing.Size(150, 23);
            this.txtBillAmountCancel.ReadOnly = true;
            this.label21.Location = new System.Drawing.Point(340, 45);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(90, 20);
            this.label21.Text = "Time";
            this.txtTimeCancel.Location = new System.Drawing.Point(435, 42);
            this.txtTimeCancel.Name = "txtTimeCancel";
            this.txtTimeCancel.Size = new System.Drawing.Size(150, 23);
            this.txtTimeCancel.ReadOnly = true;
            this.label20.Location = new System.Drawing.Point(340, 75);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(90, 20);
            this.label20.Text = "User";
            this.txtUidcancel.Location = new System.Drawing.Point(435, 72);
            this.txtUidcancel.Name = "txtUidcancel";
            this.txtUidcancel.Size = new System.Drawing.Size(150, 23);
            this.txtUidcancel.ReadOnly = true;
            this.label23.Location = new System.Drawing.Point(640, 15);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(90, 20);
            this.label23.Text = "Table";
            this.txtTableCancel.Location = new System.Drawing.Point(735, 12);
            this.txtTableCancel.Name = "txtTableCancel";
            this.txtTableCancel.Size = new System.Drawing.Size(150, 23);
            this.txtTableCancel.ReadOnly = true;
            this.label22.Location = new System.Drawing.Point(640, 45);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(90, 20);
            this.label22.Text = "Covers";
            this.txtCoversCancel.Location = new System.Drawing.Point(735, 42);
            this.txtCoversCancel.Name = "txtCoversCancel";
            this.txtCoversCancel.Size = new System.Drawing.Size(150, 23);
            this.txtCoversCancel.ReadOnly = true;
            this.label25.Location = new System.Drawing.Point(12, 110);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(90, 20);
            this.label25.Text = "Reason";
            this.txtReason.Location = new System.Drawing.Point(110, 107);
            this.txtReason.Name = "txtReason";
            this.txtReason.Size = new System.Drawing.Size(500, 23);
            this.txtReason.Enter += new System.EventHandler(this.txtReason_Enter);
            this.txtReason.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtReason_KeyDown);
            this.txtReason.Leave += new System.EventHandler(this.txtReason_Leave);
            this.chkChangeBilltoComplimentary.Location = new System.Drawing.Point(640, 107);
            this.chkChangeBilltoComplimentary.Name = "chkChangeBilltoComplimentary";
            this.chkChangeBilltoComplimentary.Size = new System.Drawing.Size(300, 24);
            this.chkChangeBilltoComplimentary.Text = "Change Bill to Complimentary";
            this.grdcancel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SNo,
            this.Code,
            this.Description,
            this.UOM,
            this.Qty,
            this.Rate,
            this.Amount,
            this.Remark});
            this.grdcancel.Location = new System.Drawing.Point(12, 140);
            this.grdcancel.Name = "grdcancel";
            this.grdcancel.Size = new System.Drawing.Size(973, 250);
            this.grdcancel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdcancel.RowHeadersVisible = false;
            this.grdcancel.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdcancel_CellPainting);
            this.SNo.HeaderText = "S.No";
            this.SNo.Name = "SNo";
            this.SNo.Width = 50;
            this.Code.HeaderText = "Code";
            this.Code.Name = "Code";
            this.Code.Width = 70;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.Width = 220;
            this.UOM.HeaderText = "UOM";
            this.UOM.Name = "UOM";
            this.UOM.Width = 60;
            this.Qty.HeaderText = "Qty";
            this.Qty.Name = "Qty";
            this.Qty.Width = 70;
            this.Rate.HeaderText = "Rate";
            this.Rate.Name = "Rate";
            this.Rate.Width = 80;
            this.Amount.HeaderText = "Amount";
            this.Amount.Name = "Amount";
            this.Amount.Width = 90;
            this.Remark.HeaderText = "Remark";
            this.Remark.Name = "Remark";
            this.Remark.Width = 160;
            this.label68.Location = new System.Drawing.Point(12, 395);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(200, 20);
            this.label68.Text = "Cancelled Bills";
            this.grdcanbills.Location = new System.Drawing.Point(12, 415);
            this.grdcanbills.Name = "grdcanbills";
            this.grdcanbills.Size = new System.Drawing.Size(560, 180);
            this.grdcanbills.AllowUserToAddRows = false;
            this.grdcanbills.ReadOnly = true;
            this.grdcanbills.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdcanbills.RowHeadersVisible = false;
            this.btnokCancel.Location = new System.Drawing.Point(600, 610);
            this.btnokCancel.Name = "btnokCancel";
            this.btnokCancel.Size = new System.Drawing.Size(120, 40);
            this.btnokCancel.Text = "OK";
            this.btnokCancel.Click += new System.EventHandler(this.btnokCancel_Click);
            this.btnokCancel.Enter += new System.EventHandler(this.btnokCancel_Enter);
            this.btnokCancel.Leave += new System.EventHandler(this.btnokCancel_Leave);
            this.btnokCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.btnokCancel_Paint);
            this.btnclearcancel.Location = new System.Drawing.Point(730, 610);
            this.btnclearcancel.Name = "btnclearcancel";
            this.btnclearcancel.Size = new System.Drawing.Size(120, 40);
            this.btnclearcancel.Text = "Clear";
            this.btnclearcancel.Click += new System.EventHandler(this.btnclearcancel_Click);
            this.btnclearcancel.Enter += new System.EventHandler(this.btnclearcancel_Enter);
            this.btnclearcancel.Leave += new System.EventHandler(this.btnclearcancel_Leave);
            this.btnclearcancel.Paint += new System.Windows.Forms.PaintEventHandler(this.btnclearcancel_Paint);
            this.btncloseCancel.Location = new System.Drawing.Point(860, 610);
            this.btncloseCancel.Name = "btncloseCancel";
            this.btncloseCancel.Size = new System.Drawing.Size(120, 40);
            this.btncloseCancel.Text = "Close";
            this.btncloseCancel.Click += new System.EventHandler(this.btncloseCancel_Click);
            this.btncloseCancel.Enter += new System.EventHandler(this.btncloseCancel_Enter);
            this.btncloseCancel.Leave += new System.EventHandler(this.btncloseCancel_Leave);
            this.btncloseCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.btncloseCancel_Paint);
            this.label38.Location = new System.Drawing.Point(12, 15);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(90, 20);
            this.label38.Text = "Date";
            this.dtpundo.Location = new System.Drawing.Point(110, 12);
            this.dtpundo.Name = "dtpundo";
            this.dtpundo.Size = new System.Drawing.Size(130, 23);
            this.dtpundo.Enabled = false;
            this.dtpundo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpundo.CustomFormat = "dd/MM/yyyy";
            this.dtpundo.ValueChanged += new System.EventHandler(this.dtpundo_ValueChanged);
            this.label37.Location = new System.Drawing.Point(12, 45);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(90, 20);
            this.label37.Text = "Outlet";
            this.cboposundo.Location = new System.Drawing.Point(110, 42);
            this.cboposundo.Name = "cboposundo";
            this.cboposundo.Size = new System.Drawing.Size(200, 23);
            this.cboposundo.Enter += new System.EventHandler(this.cboposundo_Enter);
            this.cboposundo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboposundo_KeyDown);
            this.cboposundo.Leave += new System.EventHandler(this.cboposundo_Leave);
            this.label36.Location = new System.Drawing.Point(12, 75);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(90, 20);
            this.label36.Text = "Bill No";
            this.cbobillnoundo.Location = new System.Drawing.Point(110, 72);
            this.cbobillnoundo.Name = "cbobillnoundo";
            this.cbobillnoundo.Size = new System.Drawing.Size(160, 23);
            this.cbobillnoundo.Enter += new System.EventHandler(this.cbobillnoundo_Enter);
            this.cbobillnoundo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbobillnoundo_KeyDown);
            this.cbobillnoundo.Leave += new System.EventHandler(this.cbobillnoundo_Leave);
            this.cbobillnoundo.SelectedIndexChanged += new System.EventHandler(this.cbobillnoundo_SelectedIndexChanged);
            this.btnundobillhelp.Location = new System.Drawing.Point(275, 71);
            this.btnundobillhelp.Name = "btnundobillhelp";
            this.btnundobillhelp.Size = new System.Drawing.Size(35, 25);
            this.btnundobillhelp.Text = "...";
            this.btnundobillhelp.Click += new System.EventHandler(this.btnundobillhelp_Click);
            this.label35.Location = new System.Drawing.Point(340, 15);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(90, 20);
            this.label35.Text = "Bill Amount";
            this.txtbillamtundo.Location = new System.Drawing.Point(435, 12);
            this.txtbillamtundo.Name = "txtbillamtundo";
            this.txtbillamtundo.Size = new System.Drawing.Size(150, 23);
            this.txtbillamtundo.ReadOnly = true;
            this.label32.Location = new System.Drawing.Point(340, 45);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(90, 20);
            this.label32.Text = "Time";
            this.txttimeundo.Location = new System.Drawing.Point(435, 42);
            this.txttimeundo.Name = "txttimeundo";
            this.txttimeundo.Size = new System.Drawing.Size(150, 23);
            this.txttimeundo.ReadOnly = true;
            this.label31.Location = new System.Drawing.Point(340, 75);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(90, 20);
            this.label31.Text = "User";
            this.txtuidundo.Location = new System.Drawing.Point(435, 72);
            this.txtuidundo.Name = "txtuidundo";
            this.txtuidundo.Size = new System.Drawing.Size(150, 23);
            this.txtuidundo.ReadOnly = true;
            this.label34.Location = new System.Drawing.Point(640, 15);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(90, 20);
            this.label34.Text = "Table";
            this.txttableundo.Location = new System.Drawing.Point(735, 12);
            this.txttableundo.Name = "txttableundo";
            this.txttableundo.Size = new System.Drawing.Size(150, 23);
            this.txttableundo.ReadOnly = true;
            this.label33.Location = new System.Drawing.Point(640, 45);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(90, 20);
            this.label33.Text = "Covers";
            this.txtcoversundo.Location = new System.Drawing.Point(735, 42);
            this.txtcoversundo.Name = "txtcoversundo";
            this.txtcoversundo.Size = new System.Drawing.Size(150, 23);
            this.txtcoversundo.ReadOnly = true;
            this.grdundo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewTextBoxColumn10,
            this.dataGridViewTextBoxColumn11,
            this.dataGridViewTextBoxColumn12,
            this.dataGridViewTextBoxColumn13,
            this.dataGridViewTextBoxColumn14,
            this.dataGridViewTextBoxColumn15,
            this.dataGridViewTextBoxColumn16});
            this.grdundo.Location = new System.Drawing.Point(12, 110);
            this.grdundo.Name = "grdundo";
            this.grdundo.Size = new System.Drawing.Size(973, 280);
            this.grdundo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdundo.RowHeadersVisible = false;
            this.grdundo.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdundo_CellPainting);
            this.dataGridViewTextBoxColumn9.HeaderText = "S.No";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.Width = 50;
            this.dataGridViewTextBoxColumn10.HeaderText = "Code";
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.Width = 70;
            this.dataGridViewTextBoxColumn11.HeaderText = "Description";
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.Width = 220;
            this.dataGridViewTextBoxColumn12.HeaderText = "UOM";
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.Width = 60;
            this.dataGridViewTextBoxColumn13.HeaderText = "Qty";
            this.dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
            this.dataGridViewTextBoxColumn13.Width = 70;
            this.dataGridViewTextBoxColumn14.HeaderText = "Rate";
            this.dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
            this.dataGridViewTextBoxColumn14.Width = 80;
            this.dataGridViewTextBoxColumn15.HeaderText = "Amount";
            this.dataGridViewTextBoxColumn15.Name = "dataGridViewTextBoxColumn15";
            this.dataGridViewTextBoxColumn15.Width = 90;
            this.dataGridViewTextBoxColumn16.HeaderText = "Remark";
            this.dataGridViewTextBoxColumn16.Name = "dataGridViewTextBoxColumn16";
            this.dataGridViewTextBoxColumn16.Width = 160;
            this.label69.Location = new System.Drawing.Point(12, 395);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(200, 20);
            this.label69.Text = "Cancelled Bills";
            this.grdundocanbills.Location = new System.Drawing.Point(12, 415);
            this.grdundocanbills.Name = "grdundocanbills";
            this.grdundocanbills.Size = new System.Drawing.Size(560, 180);
            this.grdundocanbills.AllowUserToAddRows = false;
            this.grdundocanbills.ReadOnly = true;
            this.grdundocanbills.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdundocanbills.RowHeadersVisible = false;
            this.grdundocanbills.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdundocanbills_CellPainting);
            this.btnokundocancel.Location = new System.Drawing.Point(600, 610);
            this.btnokundocancel.Name = "btnokundocancel";
            this.btnokundocancel.Size = new System.Drawing.Size(120, 40);
            this.btnokundocancel.Text = "OK";
            this.btnokundocancel.Click += new System.EventHandler(this.btnokundocancel_Click);
            this.btnokundocancel.Enter += new System.EventHandler(this.btnokundocancel_Enter);
            this.btnokundocancel.Leave += new System.EventHandler(this.btnokundocancel_Leave);
            this.btnokundocancel.Paint += new System.Windows.Forms.PaintEventHandler(this.btnokundocancel_Paint);
            this.btnclearunocancel.Location = new System.Drawing.Point(730, 610);
            this.btnclearunocancel.Name = "btnclearunocancel";
            this.btnclearunocancel.Size = new System.Drawing.Size(120, 40);
            this.btnclearunocancel.Text = "Clear";
            this.btnclearunocancel.Click += new System.EventHandler(this.btnclearunocancel_Click);
            this.btnclearunocancel.Enter += new System.EventHandler(this.btnclearunocancel_Enter);
            this.btnclearunocancel.Leave += new System.EventHandler(this.btnclearunocancel_Leave);
            this.btnclearunocancel.Paint += new System.Windows.Forms.PaintEventHandler(this.btnclearunocancel_Paint);
            this.btncloseundocancel.Location = new System.Drawing.Point(860, 610);
            this.btncloseundocancel.Name = "btncloseundocancel";
            this.btncloseundocancel.Size = new System.Drawing.Size(120, 40);
            this.btncloseundocancel.Text = "Close";
            this.btncloseundocancel.Click += new System.EventHandler(this.btncloseundocancel_Click);
            this.btncloseundocancel.Enter += new System.EventHandler(this.btncloseundocancel_Enter);
            this.btncloseundocancel.Leave += new System.EventHandler(this.btncloseundocancel_Leave);
            this.btncloseundocancel.Paint += new System.Windows.Forms.PaintEventHandler(this.btncloseundocancel_Paint);
            this.label67.Location = new System.Drawing.Point(12, 15);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(90, 20);
            this.label67.Text = "Date";
            this.dtpundosettlement.Location = new System.Drawing.Point(110, 12);
            this.dtpundosettlement.Name = "dtpundosettlement";
            this.dtpundosettlement.Size = new System.Drawing.Size(130, 23);
            this.dtpundosettlement.Enabled = false;
            this.dtpundosettlement.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpundosettlement.CustomFormat = "dd/MM/yyyy";
            this.dtpundosettlement.ValueChanged += new System.EventHandler(this.dtpundosettlement_ValueChanged);
            this.label66.Location = new System.Drawing.Point(12, 45);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(90, 20);
            this.label66.Text = "Outlet";
            this.cboundosettlementpos.Location = new System.Drawing.Point(110, 42);
            this.cboundosettlementpos.Name = "cboundosettlementpos";
            this.cboundosettlementpos.Size = new System.Drawing.Size(200, 23);
            this.cboundosettlementpos.Enter += new System.EventHandler(this.cboundosettlementpos_Enter);
            this.cboundosettlementpos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboundosettlementpos_KeyDown);
            this.cboundosettlementpos.Leave += new System.EventHandler(this.cboundosettlementpos_Leave);
            this.label65.Location = new System.Drawing.Point(12, 75);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(90, 20);
            this.label65.Text = "Bill No";
            this.cboundosettleBill.Location = new System.Drawing.Point(110, 72);
            this.cboundosettleBill.Name = "cboundosettleBill";
            this.cboundosettleBill.Size = new System.Drawing.Size(160, 23);
            this.cboundosettleBill.Enter += new System.EventHandler(this.cboundosettleBill_Enter);
            this.cboundosettleBill.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboundosettleBill_KeyDown);
            this.cboundosettleBill.Leave += new System.EventHandler(this.cboundosettleBill_Leave);
            this.cboundosettleBill.SelectedIndexChanged += new System.EventHandler(this.cboundosettleBill_SelectedIndexChanged);
            this.btnbillhelpundosettlement.Location = new System.Drawing.Point(275, 71);
            this.btnbillhelpundosettlement.Name = "btnbillhelpundosettlement";
            this.btnbillhelpundosettlement.Size = new System.Drawing.Size(35, 25);
            this.btnbillhelpundosettlement.Text = "...";
            this.btnbillhelpundosettlement.Click += new System.EventHandler(this.btnbillhelpundosettlement_Click);
            this.label64.Location = new System.Drawing.Point(340, 15);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(90, 20);
            this.label64.Text = "Bill Amount";
            this.txtundosettbillamt.Location = new System.Drawing.Point(435, 12);
            this.txtundosettbillamt.Name = "txtundosettbillamt";
            this.txtundosettbillamt.Size = new System.Drawing.Size(150, 23);
            this.txtundosettbillamt.ReadOnly = true;
            this.label61.Location = new System.Drawing.Point(340, 45);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(90, 20);
            this.label61.Text = "Time";
            this.txtundosetttime.Location = new System.Drawing.Point(435, 42);
            this.txtundosetttime.Name = "txtundosetttime";
            this.txtundosetttime.Size = new System.Drawing.Size(150, 23);
            this.txtundosetttime.ReadOnly = true;
            this.label60.Location = new System.Drawing.Point(340, 75);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(90, 20);
            this.label60.Text = "User";
            this.txtundosettuid.Location = new System.Drawing.Point(435, 72);
            this.txtundosettuid.Name = "txtundosettuid";
            this.txtundosettuid.Size = new System.Drawing.Size(150, 23);
            this.txtundosettuid.ReadOnly = true;
            this.label63.Location = new System.Drawing.Point(640, 15);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(90, 20);
            this.label63.Text = "Table";
            this.txttableundosettle.Location = new System.Drawing.Point(735, 12);
            this.txttableundosettle.Name = "txttableundosettle";
            this.txttableundosettle.Size = new System.Drawing.Size(150, 23);
            this.txttableundosettle.ReadOnly = true;
            this.label62.Location = new System.Drawing.Point(640, 45);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(90, 20);
            this.label62.Text = "Covers";
            this.txtundosettlecover.Location = new System.Drawing.Point(735, 42);
            this.txtundosettlecover.Name = "txtundosettlecover";
            this.txtundosettlecover.Size = new System.Drawing.Size(150, 23);
            this.txtundosettlecover.ReadOnly = true;
            this.grdsettdetail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BillNo,
            this.PaymentMode,
            this.SettAmount});
            this.grdsettdetail.Location = new System.Drawing.Point(12, 110);
            this.grdsettdetail.Name = "grdsettdetail";
            this.grdsettdetail.Size = new System.Drawing.Size(400, 120);
            this.grdsettdetail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdsettdetail.RowHeadersVisible = false;
            this.grdsettdetail.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdsettdetail_CellPainting);
            this.BillNo.HeaderText = "Bill No";
            this.BillNo.Name = "BillNo";
            this.BillNo.Width = 110;
            this.PaymentMode.HeaderText = "Payment Mode";
            this.PaymentMode.Name = "PaymentMode";
            this.PaymentMode.Width = 160;
            this.SettAmount.HeaderText = "Amount";
            this.SettAmount.Name = "SettAmount";
            this.SettAmount.Width = 110;
            this.grdundosettlement.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn17,
            this.dataGridViewTextBoxColumn18,
            this.dataGridViewTextBoxColumn19,
            this.dataGridViewTextBoxColumn20,
            this.dataGridViewTextBoxColumn21,
            this.dataGridViewTextBoxColumn22,
            this.dataGridViewTextBoxColumn23,
            this.dataGridViewTextBoxColumn24});
            this.grdundosettlement.Location = new System.Drawing.Point(12, 235);
            this.grdundosettlement.Name = "grdundosettlement";
            this.grdundosettlement.Size = new System.Drawing.Size(973, 180);
            this.grdundosettlement.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdundosettlement.RowHeadersVisible = false;
            this.grdundosettlement.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdundosettlement_CellPainting);
            this.dataGridViewTextBoxColumn17.HeaderText = "S.No";
            this.dataGridViewTextBoxColumn17.Name = "dataGridViewTextBoxColumn17";
            this.dataGridViewTextBoxColumn17.Width = 50;
            this.dataGridViewTextBoxColumn18.HeaderText = "Code";
            this.dataGridViewTextBoxColumn18.Name = "dataGridViewTextBoxColumn18";
            this.dataGridViewTextBoxColumn18.Width = 70;
            this.dataGridViewTextBoxColumn19.HeaderText = "Description";
            this.dataGridViewTextBoxColumn19.Name = "dataGridViewTextBoxColumn19";
            this.dataGridViewTextBoxColumn19.Width = 220;
            this.dataGridViewTextBoxColumn20.HeaderText = "UOM";
            this.dataGridViewTextBoxColumn20.Name = "dataGridViewTextBoxColumn20";
            this.dataGridViewTextBoxColumn20.Width = 60;
            this.dataGridViewTextBoxColumn21.HeaderText = "Qty";
            this.dataGridViewTextBoxColumn21.Name = "dataGridViewTextBoxColumn21";
            this.dataGridViewTextBoxColumn21.Width = 70;
            this.dataGridViewTextBoxColumn22.HeaderText = "Rate";
            this.dataGridViewTextBoxColumn22.Name = "dataGridViewTextBoxColumn22";
            this.dataGridViewTextBoxColumn22.Width = 80;
            this.dataGridViewTextBoxColumn23.HeaderText = "Amount";
            this.dataGridViewTextBoxColumn23.Name = "dataGridViewTextBoxColumn23";
            this.dataGridViewTextBoxColumn23.Width = 90;
            this.dataGridViewTextBoxColumn24.HeaderText = "Remark";
            this.dataGridViewTextBoxColumn24.Name = "dataGridViewTextBoxColumn24";
            this.dataGridViewTextBoxColumn24.Width = 160;
            this.label29.Location = new System.Drawing.Point(12, 420);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(200, 20);
            this.label29.Text = "Settled Bills";
            this.grdsettbills.Location = new System.Drawing.Point(12, 440);
            this.grdsettbills.Name = "grdsettbills";
            this.grdsettbills.Size = new System.Drawing.Size(560, 155);
            this.grdsettbills.AllowUserToAddRows = false;
            this.grdsettbills.ReadOnly = true;
            this.grdsettbills.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdsettbills.RowHeadersVisible = false;
            this.grdsettbills.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdsettbills_CellPainting);
            this.btnokundosettlement.Location = new System.Drawing.Point(600, 610);
            this.btnokundosettlement.Name = "btnokundosettlement";
            this.btnokundosettlement.Size = new System.Drawing.Size(120, 40);
            this.btnokundosettlement.Text = "OK";
            this.btnokundosettlement.Click += new System.EventHandler(this.btnokundosettlement_Click);
            this.btnokundosettlement.Enter += new System.EventHandler(this.btnokundosettlement_Enter);
            this.btnokundosettlement.Leave += new System.EventHandler(this.btnokundosettlement_Leave);
            this.btnokundosettlement.Paint += new System.Windows.Forms.PaintEventHandler(this.btnokundosettlement_Paint);
            this.btnclearundosettlement.Location = new System.Drawing.Point(730, 610);
            this.btnclearundosettlement.Name = "btnclearundosettlement";
            this.btnclearundosettlement.Size = new System.Drawing.Size(120, 40);
            this.btnclearundosettlement.Text = "Clear";
            this.btnclearundosettlement.Click += new System.EventHandler(this.btnclearundosettlement_Click);
            this.btnclearundosettlement.Enter += new System.EventHandler(this.btnclearundosettlement_Enter);
            this.btnclearundosettlement.Leave += new System.EventHandler(this.btnclearundosettlement_Leave);
            this.btnclearundosettlement.Paint += new System.Windows.Forms.PaintEventHandler(this.btnclearundosettlement_Paint);
            this.btnundosettclose.Location = new System.Drawing.Point(860, 610);
            this.btnundosettclose.Name = "btnundosettclose";
            this.btnundosettclose.Size = new System.Drawing.Size(120, 40);
            this.btnundosettclose.Text = "Close";
            this.btnundosettclose.Click += new System.EventHandler(this.btnundosettclose_Click);
            this.btnundosettclose.Enter += new System.EventHandler(this.btnundosettclose_Enter);
            this.btnundosettclose.Leave += new System.EventHandler(this.btnundosettclose_Leave);
            this.btnundosettclose.Paint += new System.Windows.Forms.PaintEventHandler(this.btnundosettclose_Paint);
            this.ClientSize = new System.Drawing.Size(1008, 690);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmBillSettlement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bill Settlement";
            this.Activated += new System.EventHandler(this.frmBillSettlement_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmBillSettlement_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmBillSettlement_KeyPress);
            this.Load += new System.EventHandler(this.frmBillSettlement_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdsettlement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdcancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdcanbills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdundo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdundocanbills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdsettdetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdundosettlement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdsettbills)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelroom.ResumeLayout(false);
            this.panelroom.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
