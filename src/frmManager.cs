/*
 * Builds the manager menu of the point-of-sale client: a panel of buttons that each open another
 * screen, most of them behind a permission check for that action. On load it paints shared
 * gradient backgrounds onto the buttons. It then reads the current terminal's row in POS_pos_mst
 * and the POS_Config rows to enable or disable buttons, and changes the layout for terminal type
 * 5. Nearly every click handler repeats the same gate: a user whose GetUserAdmin value is not the
 * ASAPPOS literal must hold the right for a two-letter action code, or get a user id back from
 * CheckUserPermission, and that id overwrites the shared global.g_strCurrentUID. The Paint
 * handlers only draw a raised border; all direct data access in this form is in the load handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Restaurant.Reports;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Linq;
namespace Restaurant
{
	/// <summary>
	/// Summary description for Manager.
	/// </summary>
	public class frmManager : System.Windows.Forms.Form
	{

		/// <summary>
		/// Holds every button. The load handler restyles buttons by walking this panel's Controls,
		/// so a button placed outside the panel keeps its designer colors.
		/// </summary>
		private System.Windows.Forms.Panel panelRestaurant;
		/// <summary>
		/// The load handler skips this button by its Name string "restclose". If the Name changes,
		/// it gets the shared blue gradient instead of its red one.
		/// </summary>
		private System.Windows.Forms.Button restclose;
		private System.Windows.Forms.Button cmdReportsRes;
		private System.Windows.Forms.Button cmdSalesViewRes;
		private System.Windows.Forms.Button cmdBillSettlementUpdateRes;
		private System.Windows.Forms.Button cmdBillCancellationRes;
		private System.Windows.Forms.Button cmdBillModificationRes;
		/// <summary>
		/// Labelled "Date Change". Right code DE guards both this button and btnshiftchange.
		/// </summary>
		private System.Windows.Forms.Button cmdDayendRes;
		/// <summary>
		/// Labelled "Settlement". The load handler disables it, with three other bill buttons, when
		/// the terminal's Company_Card flag is true.
		/// </summary>
		private System.Windows.Forms.Button cmdCashDrawerRes;
		/// <summary>
		/// Its Text also acts as a mode switch: the load handler renames it for terminal type 5,
		/// and the click handler branches on that exact text.
		/// </summary>
		private System.Windows.Forms.Button cmdOrderReprint;
		private System.Windows.Forms.Button cmdbillReprintRes;
		/// <summary>
		/// Disabled in the designer. It is only ever switched on, by a true Stock_Online value in
		/// POS_Config.
		/// </summary>
		private System.Windows.Forms.Button btnstockentry;
		/// <summary>
		/// Disabled in the designer. It is only ever switched on, by a true Expense_Entry value in
		/// POS_Config.
		/// </summary>
		private System.Windows.Forms.Button btnexpenseentry;
		private System.Windows.Forms.Button btnItemMaster;
		private System.Windows.Forms.Button btnGuestReceipt;
		private System.Windows.Forms.Button btnBillSplit;
		/// <summary>
		/// Enabled or disabled on every load from Get_g_strBOS, whatever the designer set.
		/// </summary>
		private System.Windows.Forms.Button btnshiftchange;
		/// <summary>
		/// For terminal type 5 this button is disabled and its caption blanked, together with
		/// btnNCBill.
		/// </summary>
		private System.Windows.Forms.Button btnNCKOT;
		private System.Windows.Forms.Button btnLiveSale;
		private System.Windows.Forms.Button btnSettCancel;
		private System.Windows.Forms.Button btnNCBill;
		private System.Windows.Forms.Button btnTableReservation;
		private System.Windows.Forms.Button btnResExplorer;
		private System.Windows.Forms.Button btnEditRes;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls. Database reads and enabling rules run later in the Load
		/// handler, once every control exists.
		/// </summary>
		public frmManager()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Each time the button repaints, draws a 4-pixel outset border in ControlDarkDark on all
		/// four sides of its client area, over the gradient background. The other Paint handlers
		/// below do the same for their own buttons.
		/// </summary>
		private void cmdbillReprintRes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics,cmdbillReprintRes.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset, 
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset, 
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset, 
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		/// <summary>
		/// Runs when the menu first loads, in this order: styling, terminal settings, config flags,
		/// terminal type. Later steps can override earlier ones; for example, a type-5 terminal
		/// always ends with its NC buttons disabled.
		/// </summary>
		private void frmManager_Load(object sender, System.EventArgs e)
		{
			// Gradient Painting Starts.
			Bitmap bmpTrans = new Bitmap(cmdbillReprintRes.Width, cmdbillReprintRes.Height);
			// The gradient is rendered once into a bitmap sized to the bill reprint button (125×86
			// in the designer). That single Bitmap object is then assigned to every styled button.
			using (Graphics g = Graphics.FromImage(bmpTrans))
			{
				Rectangle rect1 = new Rectangle(0, 0, bmpTrans.Width, bmpTrans.Height);
				// Both colors come from global.objmain and run top to bottom because of
				// LinearGradientMode.Vertical. The brush and Graphics are disposed here, but the
				// bitmap stays alive because the buttons keep drawing it.
				using (LinearGradientBrush brush = new LinearGradientBrush(rect1,
					global.objmain.Get_btnbackcolor1(), global.objmain.Get_btnbackcolor2(), LinearGradientMode.Vertical))
				{
					g.FillRectangle(brush, rect1);
				}
			}
			// OfType<Button> skips any child that is not a button. The 167×67 reservation buttons
			// also receive the 125×86 bitmap.
			foreach (Button ctl in panelRestaurant.Controls.OfType<Button>())
			{
				if (ctl.Name != "restclose")
				{
					ctl.BackgroundImage = bmpTrans;
					ctl.ForeColor = global.objmain.Get_btnForecolor();
				}
			}

			// The close button gets its own bitmap sized to itself, a fixed red-to-dark-red
			// gradient and white text, independent of the configured colors.
			Bitmap bmpTransClose = new Bitmap(restclose.Width, restclose.Height);
			using (Graphics g = Graphics.FromImage(bmpTransClose))
			{
				Rectangle rect1 = new Rectangle(0, 0, bmpTransClose.Width, bmpTransClose.Height);
				using (LinearGradientBrush brush = new LinearGradientBrush(rect1,
					Color.Red, Color.DarkRed, LinearGradientMode.Vertical))
				{
					g.FillRectangle(brush, rect1);
				}
			}
			restclose.BackgroundImage = bmpTransClose;
			restclose.ForeColor = Color.White;

			// Gradient Painting Ends
			SqlDataAdapter adapParam = new SqlDataAdapter("select * from POS_pos_mst where ID=@ID", global.conn);
			// The ?? operator replaces a null POS code with an empty string, so the @ID parameter
			// always carries a non-null value.
			adapParam.SelectCommand.Parameters.AddWithValue("@ID", global.objmain.Get_strPosCode() ?? "");
			DataSet dsParam = new DataSet();
			// Fill opens and closes global.conn itself when the connection is closed. With no
			// matching row, the loop below does nothing and the four bill buttons keep their
			// designer state.
			adapParam.Fill(dsParam);
			foreach (DataRow dr in dsParam.Tables[0].Rows)
			{
				// A DBNull or empty column becomes an empty string through ToString. This guard
				// therefore keeps those values away from Convert.ToBoolean.
				if (dr["Company_Card"].ToString() != "")
				{
					if (Convert.ToBoolean(dr["Company_Card"]) == true)
					{
						// A true Company_Card disables settlement, bill modification, bill void
						// and undo settlement. A false value changes nothing.
						cmdCashDrawerRes.Enabled = false;
						cmdBillModificationRes.Enabled = false;
						cmdBillCancellationRes.Enabled = false;
						cmdBillSettlementUpdateRes.Enabled = false;
					}
				}
			}

			// Every POS_Config row is scanned. Each flag can only switch its button on, so one
			// true row is enough, and a later false row does not switch it back off.
			DataSet dstmp = global.GetDataset("select * from POS_Config", "tbl");
			foreach (DataRow dr in dstmp.Tables[0].Rows)
			{
				if (dr["Expense_Entry"].ToString() != "")
				{
					if (Convert.ToBoolean(dr["Expense_Entry"]) == true)
						btnexpenseentry.Enabled = true;
				}
				if (dr["Stock_Online"].ToString() != "")
				{
					if (Convert.ToBoolean(dr["Stock_Online"]) == true)
						btnstockentry.Enabled = true;
				}
			}
			// Unlike the config flags, this sets the shift change button both ways on each load.
			if (global.objmain.Get_g_strBOS())
				btnshiftchange.Enabled = true;
			else
				btnshiftchange.Enabled = false;

			// On terminal type 5 the order reprint button turns into a bar code button, and both
			// NC buttons are disabled with empty captions.
			if (global.objmain.Get_StrPosType() == 5)
			{
				cmdOrderReprint.Text = "Bar Code Print";
				btnNCBill.Enabled = false;
				btnNCKOT.Enabled = false;
				btnNCKOT.Text = "";
				btnNCBill.Text = "";
				// Shrinks the window from its designed 527-pixel client height, which cuts off the
				// lower rows of the panel; those rows start at y=362 and y=450.
				this.Height = 400;
			}
		}
		private void frmManager_Activated(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Shared gate: when the admin value differs from the literal, Get_UserRight checks whether
		/// the logged-in UID holds right BR. If it does not, CheckUserPermission supplies a user id
		/// for the same code. For example, a user lacking BR whose CheckUserPermission result is ""
		/// returns here, and no reprint screen opens.
		/// </summary>
		private void cmdbillReprintRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{

				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "BR", "S", "AD") == false)
				{
					// The returned id stays in the shared global field after this screen closes,
					// until other code reassigns it.
					global.g_strCurrentUID = global.CheckUserPermission("S", "BR", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;

					}
				}

			}

			frmBillReprintW frmbillprint = new frmBillReprintW();
			// PrintFlag "B" opens the reprint form for bills. The KOT path in
			// cmdOrderReprint_Click opens the same form with "O".
			frmbillprint.PrintFlag = "B";
			frmbillprint.ShowDialog();
		}

		private void cmdLastPrintRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{

				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "BR", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "BR", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;

					}
				}

			}
		}

		/// <summary>
		/// Guarded by right code BU.
		/// </summary>
		private void cmdBillSettlementUpdateRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{

				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "BU", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "BU", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;

					}
				}

			}
			// Undo settlement is the settlement screen's last tab.
			frmBillSettlement frm = new frmBillSettlement();
			// Set before ShowDialog so the dialog opens on that tab. The index has to match the
			// tab order inside frmBillSettlement.
			frm.tabControl1.SelectedIndex = 3;
			frm.ShowDialog();
		}

		private void cmdCashDrawerRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{

				// Right code SB also guards btnSettCancel, which opens the same settlement form.
				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "SB", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "SB", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;

					}
				}

			}
			// Settling a bill is the settlement screen's first tab.
			frmBillSettlement frmbill = new frmBillSettlement();
			// Tab 0 is selected before the modal dialog is shown.
			frmbill.tabControl1.SelectedIndex = 0;
			frmbill.ShowDialog();

		}

		/// <summary>
		/// Guarded by right code SO, then opens frmShiftOp modally.
		/// </summary>
		private void cmdShiftOperationRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{

				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "SO", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "SO", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;

					}
				}

			}
			frmShiftOp frmShift = new frmShiftOp();
			frmShift.ShowDialog();
		}

		private void cmdBillCancellationRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{
				// Guarded by right code BC.
				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "BC", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "BC", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;
					}
				}
			}
			// Of the handlers that open the settlement form, only this one clears the shared
			// return value, setting it to an empty string first.
			global.objmain.Set_ReturnValue("");

			// Voiding a bill is the settlement screen's cancel tab.
			frmBillSettlement frmbill = new frmBillSettlement();
			// Tab 1 is selected before the modal dialog is shown.
			frmbill.tabControl1.SelectedIndex = 1;
			frmbill.ShowDialog();
		}

		/// <summary>
		/// Uses the SV right code, the same code as sale view.
		/// </summary>
		private void cmdReportsRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{

				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "SV", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "SV", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;

					}
				}

			}

			frmReceiptPrinterReport frmReport = new frmReceiptPrinterReport();
			frmReport.ShowDialog();
		}

		private void cmdBillModificationRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{
				// Right code BM; btnNCBill checks the same code.
				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "BM", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "BM", "AD");

					if (global.g_strCurrentUID == "")
					{
						return;
					}
				}
			}
			// The transaction type is set before the steward picker opens, so it is already in
			// place when that screen starts.
			global.objmain.Set_TrnType("BILLMODIFY");
			// Close is requested before the steward picker appears. The rest of this handler still
			// runs after the Close call.
			this.Close();
			frmselectSteward selSteward = new frmselectSteward();
			selSteward.ShowDialog();
		}

		/// <summary>
		/// Opens the sale view borderless, maximized, without a control box and non-modally, so
		/// this handler returns at once.
		/// </summary>
		private void cmdSalesViewRes_Click_1(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{
				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "SV", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "SV", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;
					}
				}
			}
			frmSaleView frmSale = new frmSaleView();
			frmSale.FormBorderStyle = FormBorderStyle.None;
			frmSale.WindowState = FormWindowState.Maximized;
			frmSale.ControlBox = false;
			frmSale.Show();
		}
		private void restclose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Guarded by right code DE, then opens the date change form modally.
		/// </summary>
		private void cmdDayendRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{
				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "DE", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "DE", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;
					}
				}
			}
			frmchangedate frm = new frmchangedate();
			frm.ShowDialog();
		}

		private void cmdOrderReprint_Click(object sender, System.EventArgs e)
		{
			// The branch depends on the caption that the load handler sets for terminal type 5.
			// Any other caption takes the KOT reprint path.
			if (cmdOrderReprint.Text == "Bar Code Print")
			{
				// The bar code path opens its form without any permission check.
				frmBarCodePrint frm = new frmBarCodePrint();
				frm.ShowDialog();
			}
			else
			{
				if (global.objmain.GetUserAdmin() != "ASAPPOS")
				{

					// Right code OR applies only to the KOT reprint path.
					if (global.objmain.Get_UserRight(global.objmain.GetUID(), "OR", "S", "AD") == false)
					{
						global.g_strCurrentUID = global.CheckUserPermission("S", "OR", "AD");
						if (global.g_strCurrentUID == "")
						{
							return;

						}
					}


				}

				frmBillReprintW frmbillprint = new frmBillReprintW();
				// PrintFlag "O" opens the reprint form for orders instead of bills.
				frmbillprint.PrintFlag = "O";
				frmbillprint.ShowDialog();
			}

		}

		/// <summary>
		/// Opens the sale view with its default window settings and non-modally. Each click creates
		/// a new instance.
		/// </summary>
		private void cmdSalesViewRes_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{

				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "SV", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "SV", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;

					}
				}


			}

			frmSaleView frmSale = new frmSaleView();
			frmSale.Show();

		}
		/// <summary>
		/// Has no permission check of its own; the button is clickable only after POS_Config
		/// enables it.
		/// </summary>
		private void btnexpenseentry_Click(object sender, System.EventArgs e)
		{
			//Expense Entry
			global.objmain.showExpenseEntry();


		}

		/// <summary>
		/// Opens stock entry non-modally and without a permission check. The button is enabled only
		/// by the Stock_Online flag.
		/// </summary>
		private void btnstockentry_Click(object sender, System.EventArgs e)
		{
			frmbasicstockoperation frmstock = new frmbasicstockoperation();
			frmstock.Show();

		}

		/// <summary>
		/// Item master, transfer item and guest receipt below open modally and are not gated by a
		/// right code.
		/// </summary>
		private void btnItemMaster_Click(object sender, System.EventArgs e)
		{
			frmItemMasterDetail frmitemmaster = new frmItemMasterDetail();
			frmitemmaster.ShowDialog();
		}

		private void btnBillSplit_Click(object sender, System.EventArgs e)
		{
			frmTransferItemBill frm = new frmTransferItemBill();
			frm.ShowDialog();
		}

		private void btnGuestReceipt_Click(object sender, System.EventArgs e)
		{
			frmGuestReceipt frm = new frmGuestReceipt();
			frm.ShowDialog();
		}

		/// <summary>
		/// Uses right code DE, the same code as the date change button, rather than SO.
		/// </summary>
		private void btnshiftchange_Click(object sender, System.EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{
				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "DE", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "DE", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;
					}
				}
			}
			// Opens the same shift form that cmdShiftOperationRes_Click opens.
			frmShiftOp frm = new frmShiftOp();
			frm.ShowDialog();
		}

		private void cmdSalesViewRes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, cmdSalesViewRes.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		/// <summary>
		/// Draws the same border whether the caption reads KOT reprint or bar code print.
		/// </summary>
		private void cmdOrderReprint_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, cmdOrderReprint.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void cmdCashDrawerRes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, cmdCashDrawerRes.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void cmdBillModificationRes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, cmdBillModificationRes.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void btnBillSplit_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnBillSplit.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void btnexpenseentry_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnexpenseentry.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void cmdBillSettlementUpdateRes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, cmdBillSettlementUpdateRes.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void cmdBillCancellationRes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, cmdBillCancellationRes.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void btnGuestReceipt_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnGuestReceipt.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void btnstockentry_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnstockentry.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);

		}

		private void cmdReportsRes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, cmdReportsRes.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);

		}

		private void btnItemMaster_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnItemMaster.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void btnshiftchange_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnshiftchange.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void cmdDayendRes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, cmdDayendRes.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		/// <summary>
		/// Draws the same dark outset border on top of the red close gradient.
		/// </summary>
		private void restclose_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, restclose.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void btnNCKOT_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnNCKOT.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void btnNCBill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnNCBill.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void btnSettCancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnSettCancel.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		private void btnLiveSale_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, btnLiveSale.ClientRectangle,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset,
				System.Drawing.SystemColors.ControlDarkDark, 4, System.Windows.Forms.ButtonBorderStyle.Outset);
		}

		/// <summary>
		/// Opens the guest order screen modally, with no permission check.
		/// </summary>
		private void btnLiveSale_Click(object sender, EventArgs e)
		{
			FrmQrOrder frmQrOrder = new FrmQrOrder();
			frmQrOrder.ShowDialog();
		}

		/// <summary>
		/// Guarded by right code OM. The NC KOT form opens non-modally, so the menu stays usable
		/// behind it.
		/// </summary>
		private void btnNCKOT_Click(object sender, EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{
				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "OM", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "OM", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;
					}
				}
			}
			frmNCKotModify frm = new frmNCKotModify();
			frm.Show();
		}

		/// <summary>
		/// Reuses the BM right of bill modification, but opens its own form non-modally.
		/// </summary>
		private void btnNCBill_Click(object sender, EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{
				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "BM", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "BM", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;
					}
				}
			}
			frmNCbillmodification frm = new frmNCbillmodification();
			frm.Show();
		}

		/// <summary>
		/// Guarded by SB like the Settlement button. Unlike that button, it shows the settlement
		/// form non-modally.
		/// </summary>
		private void btnSettCancel_Click(object sender, EventArgs e)
		{
			if (global.objmain.GetUserAdmin() != "ASAPPOS")
			{
				if (global.objmain.Get_UserRight(global.objmain.GetUID(), "SB", "S", "AD") == false)
				{
					global.g_strCurrentUID = global.CheckUserPermission("S", "SB", "AD");
					if (global.g_strCurrentUID == "")
					{
						return;
					}
				}
			}
			frmBillSettlement frmbill = new frmBillSettlement();
			// All four date pickers of the settlement form are unlocked before it is shown. The
			// other settlement entries leave them as the form sets them.
			frmbill.dtpSettDate.Enabled = true;
			frmbill.dtpCancelDate.Enabled = true;
			frmbill.dtpundo.Enabled = true;
			frmbill.dtpundosettlement.Enabled = true;
			frmbill.Show();
		}

		/// <summary>
		/// The three reservation buttons open their booking forms modally, with no permission
		/// check.
		/// </summary>
		private void btnTableReservation_Click(object sender, EventArgs e)
		{
			frmcreatebooking frm = new frmcreatebooking();
			frm.ShowDialog();
		}

		private void btnResExplorer_Click(object sender, EventArgs e)
		{
			frmBookingExplorer frm = new frmBookingExplorer();
			frm.ShowDialog();
		}

		private void btnEditRes_Click(object sender, EventArgs e)
		{
			frmEditBooking frm = new frmEditBooking();
			frm.ShowDialog();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only when Dispose(true) is called. The finalizer
			// path skips them.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base Form always gets to dispose its own resources, whichever path was taken.
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManager));
			this.panelRestaurant = new System.Windows.Forms.Panel();
			this.btnTableReservation = new System.Windows.Forms.Button();
			this.btnLiveSale = new System.Windows.Forms.Button();
			this.btnSettCancel = new System.Windows.Forms.Button();
			this.btnNCBill = new System.Windows.Forms.Button();
			this.btnNCKOT = new System.Windows.Forms.Button();
			this.btnshiftchange = new System.Windows.Forms.Button();
			this.btnItemMaster = new System.Windows.Forms.Button();
			this.btnGuestReceipt = new System.Windows.Forms.Button();
			this.btnBillSplit = new System.Windows.Forms.Button();
			this.btnstockentry = new System.Windows.Forms.Button();
			this.btnexpenseentry = new System.Windows.Forms.Button();
			this.restclose = new System.Windows.Forms.Button();
			this.cmdReportsRes = new System.Windows.Forms.Button();
			this.cmdSalesViewRes = new System.Windows.Forms.Button();
			this.cmdBillSettlementUpdateRes = new System.Windows.Forms.Button();
			this.cmdBillCancellationRes = new System.Windows.Forms.Button();
			this.cmdBillModificationRes = new System.Windows.Forms.Button();
			this.cmdDayendRes = new System.Windows.Forms.Button();
			this.cmdCashDrawerRes = new System.Windows.Forms.Button();
			this.cmdOrderReprint = new System.Windows.Forms.Button();
			this.cmdbillReprintRes = new System.Windows.Forms.Button();
			this.btnEditRes = new System.Windows.Forms.Button();
			this.btnResExplorer = new System.Windows.Forms.Button();
			this.panelRestaurant.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelRestaurant
			// 
			this.panelRestaurant.BackColor = System.Drawing.Color.Gray;
			this.panelRestaurant.Controls.Add(this.btnResExplorer);
			this.panelRestaurant.Controls.Add(this.btnEditRes);
			this.panelRestaurant.Controls.Add(this.btnTableReservation);
			this.panelRestaurant.Controls.Add(this.btnLiveSale);
			this.panelRestaurant.Controls.Add(this.btnSettCancel);
			this.panelRestaurant.Controls.Add(this.btnNCBill);
			this.panelRestaurant.Controls.Add(this.btnNCKOT);
			this.panelRestaurant.Controls.Add(this.btnshiftchange);
			this.panelRestaurant.Controls.Add(this.btnItemMaster);
			this.panelRestaurant.Controls.Add(this.btnGuestReceipt);
			this.panelRestaurant.Controls.Add(this.btnBillSplit);
			this.panelRestaurant.Controls.Add(this.btnstockentry);
			this.panelRestaurant.Controls.Add(this.btnexpenseentry);
			this.panelRestaurant.Controls.Add(this.restclose);
			this.panelRestaurant.Controls.Add(this.cmdReportsRes);
			this.panelRestaurant.Controls.Add(this.cmdSalesViewRes);
			this.panelRestaurant.Controls.Add(this.cmdBillSettlementUpdateRes);
			this.panelRestaurant.Controls.Add(this.cmdBillCancellationRes);
			this.panelRestaurant.Controls.Add(this.cmdBillModificationRes);
			this.panelRestaurant.Controls.Add(this.cmdDayendRes);
			this.panelRestaurant.Controls.Add(this.cmdCashDrawerRes);
			this.panelRestaurant.Controls.Add(this.cmdOrderReprint);
			this.panelRestaurant.Controls.Add(this.cmdbillReprintRes);
			this.panelRestaurant.Location = new System.Drawing.Point(4, 3);
			this.panelRestaurant.Name = "panelRestaurant";
			this.panelRestaurant.Size = new System.Drawing.Size(511, 520);
			this.panelRestaurant.TabIndex = 1;
			// 
			// btnTableReservation
			// 
			this.btnTableReservation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnTableReservation.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTableReservation.Image = ((System.Drawing.Image)(resources.GetObject("btnTableReservation.Image")));
			this.btnTableReservation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnTableReservation.Location = new System.Drawing.Point(3, 450);
			this.btnTableReservation.Name = "btnTableReservation";
			this.btnTableReservation.Size = new System.Drawing.Size(167, 67);
			this.btnTableReservation.TabIndex = 47;
			this.btnTableReservation.Text = "Table Reservation";
			this.btnTableReservation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnTableReservation.UseVisualStyleBackColor = false;
			this.btnTableReservation.Click += new System.EventHandler(this.btnTableReservation_Click);
			// 
			// btnLiveSale
			// 
			this.btnLiveSale.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnLiveSale.Enabled = false;
			this.btnLiveSale.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnLiveSale.Image = ((System.Drawing.Image)(resources.GetObject("btnLiveSale.Image")));
			this.btnLiveSale.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnLiveSale.Location = new System.Drawing.Point(382, 362);
			this.btnLiveSale.Name = "btnLiveSale";
			this.btnLiveSale.Size = new System.Drawing.Size(125, 86);
			this.btnLiveSale.TabIndex = 46;
			this.btnLiveSale.Text = "Guest Order";
			this.btnLiveSale.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnLiveSale.UseVisualStyleBackColor = false;
			this.btnLiveSale.Click += new System.EventHandler(this.btnLiveSale_Click);
			this.btnLiveSale.Paint += new System.Windows.Forms.PaintEventHandler(this.btnLiveSale_Paint);
			// 
			// btnSettCancel
			// 
			this.btnSettCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnSettCancel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSettCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnSettCancel.Image")));
			this.btnSettCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnSettCancel.Location = new System.Drawing.Point(255, 362);
			this.btnSettCancel.Name = "btnSettCancel";
			this.btnSettCancel.Size = new System.Drawing.Size(125, 86);
			this.btnSettCancel.TabIndex = 45;
			this.btnSettCancel.Text = "Sett./Cancel";
			this.btnSettCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnSettCancel.UseVisualStyleBackColor = false;
			this.btnSettCancel.Click += new System.EventHandler(this.btnSettCancel_Click);
			this.btnSettCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.btnSettCancel_Paint);
			// 
			// btnNCBill
			// 
			this.btnNCBill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnNCBill.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnNCBill.Image = ((System.Drawing.Image)(resources.GetObject("btnNCBill.Image")));
			this.btnNCBill.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnNCBill.Location = new System.Drawing.Point(129, 362);
			this.btnNCBill.Name = "btnNCBill";
			this.btnNCBill.Size = new System.Drawing.Size(125, 86);
			this.btnNCBill.TabIndex = 44;
			this.btnNCBill.Text = "NC Bill Modify";
			this.btnNCBill.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnNCBill.UseVisualStyleBackColor = false;
			this.btnNCBill.Click += new System.EventHandler(this.btnNCBill_Click);
			this.btnNCBill.Paint += new System.Windows.Forms.PaintEventHandler(this.btnNCBill_Paint);
			// 
			// btnNCKOT
			// 
			this.btnNCKOT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnNCKOT.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnNCKOT.Image = ((System.Drawing.Image)(resources.GetObject("btnNCKOT.Image")));
			this.btnNCKOT.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnNCKOT.Location = new System.Drawing.Point(3, 362);
			this.btnNCKOT.Name = "btnNCKOT";
			this.btnNCKOT.Size = new System.Drawing.Size(125, 86);
			this.btnNCKOT.TabIndex = 43;
			this.btnNCKOT.Text = "NC KOT Modify";
			this.btnNCKOT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnNCKOT.UseVisualStyleBackColor = false;
			this.btnNCKOT.Click += new System.EventHandler(this.btnNCKOT_Click);
			this.btnNCKOT.Paint += new System.Windows.Forms.PaintEventHandler(this.btnNCKOT_Paint);
			// 
			// btnshiftchange
			// 
			this.btnshiftchange.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnshiftchange.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnshiftchange.Image = ((System.Drawing.Image)(resources.GetObject("btnshiftchange.Image")));
			this.btnshiftchange.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnshiftchange.Location = new System.Drawing.Point(129, 272);
			this.btnshiftchange.Name = "btnshiftchange";
			this.btnshiftchange.Size = new System.Drawing.Size(125, 86);
			this.btnshiftchange.TabIndex = 42;
			this.btnshiftchange.Text = "Shift Change";
			this.btnshiftchange.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnshiftchange.UseVisualStyleBackColor = false;
			this.btnshiftchange.Click += new System.EventHandler(this.btnshiftchange_Click);
			this.btnshiftchange.Paint += new System.Windows.Forms.PaintEventHandler(this.btnshiftchange_Paint);
			// 
			// btnItemMaster
			// 
			this.btnItemMaster.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnItemMaster.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnItemMaster.Image = ((System.Drawing.Image)(resources.GetObject("btnItemMaster.Image")));
			this.btnItemMaster.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnItemMaster.Location = new System.Drawing.Point(3, 272);
			this.btnItemMaster.Name = "btnItemMaster";
			this.btnItemMaster.Size = new System.Drawing.Size(125, 86);
			this.btnItemMaster.TabIndex = 41;
			this.btnItemMaster.Text = "Item Master";
			this.btnItemMaster.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnItemMaster.UseVisualStyleBackColor = false;
			this.btnItemMaster.Click += new System.EventHandler(this.btnItemMaster_Click);
			this.btnItemMaster.Paint += new System.Windows.Forms.PaintEventHandler(this.btnItemMaster_Paint);
			// 
			// btnGuestReceipt
			// 
			this.btnGuestReceipt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnGuestReceipt.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnGuestReceipt.Image = ((System.Drawing.Image)(resources.GetObject("btnGuestReceipt.Image")));
			this.btnGuestReceipt.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnGuestReceipt.Location = new System.Drawing.Point(129, 181);
			this.btnGuestReceipt.Name = "btnGuestReceipt";
			this.btnGuestReceipt.Size = new System.Drawing.Size(125, 86);
			this.btnGuestReceipt.TabIndex = 40;
			this.btnGuestReceipt.Text = "Guest Receipt";
			this.btnGuestReceipt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnGuestReceipt.UseVisualStyleBackColor = false;
			this.btnGuestReceipt.Click += new System.EventHandler(this.btnGuestReceipt_Click);
			this.btnGuestReceipt.Paint += new System.Windows.Forms.PaintEventHandler(this.btnGuestReceipt_Paint);
			// 
			// btnBillSplit
			// 
			this.btnBillSplit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnBillSplit.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBillSplit.Image = ((System.Drawing.Image)(resources.GetObject("btnBillSplit.Image")));
			this.btnBillSplit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnBillSplit.Location = new System.Drawing.Point(129, 92);
			this.btnBillSplit.Name = "btnBillSplit";
			this.btnBillSplit.Size = new System.Drawing.Size(125, 86);
			this.btnBillSplit.TabIndex = 39;
			this.btnBillSplit.Text = "Transfer Item";
			this.btnBillSplit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBillSplit.UseVisualStyleBackColor = false;
			this.btnBillSplit.Click += new System.EventHandler(this.btnBillSplit_Click);
			this.btnBillSplit.Paint += new System.Windows.Forms.PaintEventHandler(this.btnBillSplit_Paint);
			// 
			// btnstockentry
			// 
			this.btnstockentry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnstockentry.Enabled = false;
			this.btnstockentry.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnstockentry.Image = ((System.Drawing.Image)(resources.GetObject("btnstockentry.Image")));
			this.btnstockentry.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnstockentry.Location = new System.Drawing.Point(255, 180);
			this.btnstockentry.Name = "btnstockentry";
			this.btnstockentry.Size = new System.Drawing.Size(125, 86);
			this.btnstockentry.TabIndex = 38;
			this.btnstockentry.Text = "Stock Entry";
			this.btnstockentry.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnstockentry.UseVisualStyleBackColor = false;
			this.btnstockentry.Click += new System.EventHandler(this.btnstockentry_Click);
			this.btnstockentry.Paint += new System.Windows.Forms.PaintEventHandler(this.btnstockentry_Paint);
			// 
			// btnexpenseentry
			// 
			this.btnexpenseentry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnexpenseentry.Enabled = false;
			this.btnexpenseentry.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnexpenseentry.Image = ((System.Drawing.Image)(resources.GetObject("btnexpenseentry.Image")));
			this.btnexpenseentry.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnexpenseentry.Location = new System.Drawing.Point(255, 92);
			this.btnexpenseentry.Name = "btnexpenseentry";
			this.btnexpenseentry.Size = new System.Drawing.Size(125, 86);
			this.btnexpenseentry.TabIndex = 37;
			this.btnexpenseentry.Text = "Receipt/Payout Entry";
			this.btnexpenseentry.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnexpenseentry.UseVisualStyleBackColor = false;
			this.btnexpenseentry.Click += new System.EventHandler(this.btnexpenseentry_Click);
			this.btnexpenseentry.Paint += new System.Windows.Forms.PaintEventHandler(this.btnexpenseentry_Paint);
			// 
			// restclose
			// 
			this.restclose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.restclose.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.restclose.Image = ((System.Drawing.Image)(resources.GetObject("restclose.Image")));
			this.restclose.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.restclose.Location = new System.Drawing.Point(381, 272);
			this.restclose.Name = "restclose";
			this.restclose.Size = new System.Drawing.Size(125, 86);
			this.restclose.TabIndex = 35;
			this.restclose.Text = "Close";
			this.restclose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.restclose.UseVisualStyleBackColor = false;
			this.restclose.Click += new System.EventHandler(this.restclose_Click);
			this.restclose.Paint += new System.Windows.Forms.PaintEventHandler(this.restclose_Paint);
			// 
			// cmdReportsRes
			// 
			this.cmdReportsRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.cmdReportsRes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdReportsRes.Image = ((System.Drawing.Image)(resources.GetObject("cmdReportsRes.Image")));
			this.cmdReportsRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdReportsRes.Location = new System.Drawing.Point(381, 181);
			this.cmdReportsRes.Name = "cmdReportsRes";
			this.cmdReportsRes.Size = new System.Drawing.Size(125, 86);
			this.cmdReportsRes.TabIndex = 34;
			this.cmdReportsRes.Text = "Reports";
			this.cmdReportsRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdReportsRes.UseVisualStyleBackColor = false;
			this.cmdReportsRes.Click += new System.EventHandler(this.cmdReportsRes_Click);
			this.cmdReportsRes.Paint += new System.Windows.Forms.PaintEventHandler(this.cmdReportsRes_Paint);
			// 
			// cmdSalesViewRes
			// 
			this.cmdSalesViewRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.cmdSalesViewRes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdSalesViewRes.Image = ((System.Drawing.Image)(resources.GetObject("cmdSalesViewRes.Image")));
			this.cmdSalesViewRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdSalesViewRes.Location = new System.Drawing.Point(129, 2);
			this.cmdSalesViewRes.Name = "cmdSalesViewRes";
			this.cmdSalesViewRes.Size = new System.Drawing.Size(125, 86);
			this.cmdSalesViewRes.TabIndex = 33;
			this.cmdSalesViewRes.Text = "Sale View";
			this.cmdSalesViewRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdSalesViewRes.UseVisualStyleBackColor = false;
			this.cmdSalesViewRes.Click += new System.EventHandler(this.cmdSalesViewRes_Click);
			this.cmdSalesViewRes.Paint += new System.Windows.Forms.PaintEventHandler(this.cmdSalesViewRes_Paint);
			// 
			// cmdBillSettlementUpdateRes
			// 
			this.cmdBillSettlementUpdateRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.cmdBillSettlementUpdateRes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdBillSettlementUpdateRes.Image = ((System.Drawing.Image)(resources.GetObject("cmdBillSettlementUpdateRes.Image")));
			this.cmdBillSettlementUpdateRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdBillSettlementUpdateRes.Location = new System.Drawing.Point(381, 92);
			this.cmdBillSettlementUpdateRes.Name = "cmdBillSettlementUpdateRes";
			this.cmdBillSettlementUpdateRes.Size = new System.Drawing.Size(125, 86);
			this.cmdBillSettlementUpdateRes.TabIndex = 32;
			this.cmdBillSettlementUpdateRes.Text = "Undo Settlement";
			this.cmdBillSettlementUpdateRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdBillSettlementUpdateRes.UseVisualStyleBackColor = false;
			this.cmdBillSettlementUpdateRes.Click += new System.EventHandler(this.cmdBillSettlementUpdateRes_Click);
			this.cmdBillSettlementUpdateRes.Paint += new System.Windows.Forms.PaintEventHandler(this.cmdBillSettlementUpdateRes_Paint);
			// 
			// cmdBillCancellationRes
			// 
			this.cmdBillCancellationRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.cmdBillCancellationRes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdBillCancellationRes.Image = ((System.Drawing.Image)(resources.GetObject("cmdBillCancellationRes.Image")));
			this.cmdBillCancellationRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdBillCancellationRes.Location = new System.Drawing.Point(3, 181);
			this.cmdBillCancellationRes.Name = "cmdBillCancellationRes";
			this.cmdBillCancellationRes.Size = new System.Drawing.Size(125, 86);
			this.cmdBillCancellationRes.TabIndex = 31;
			this.cmdBillCancellationRes.Text = "Bill Void";
			this.cmdBillCancellationRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdBillCancellationRes.UseVisualStyleBackColor = false;
			this.cmdBillCancellationRes.Click += new System.EventHandler(this.cmdBillCancellationRes_Click);
			this.cmdBillCancellationRes.Paint += new System.Windows.Forms.PaintEventHandler(this.cmdBillCancellationRes_Paint);
			// 
			// cmdBillModificationRes
			// 
			this.cmdBillModificationRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.cmdBillModificationRes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdBillModificationRes.Image = ((System.Drawing.Image)(resources.GetObject("cmdBillModificationRes.Image")));
			this.cmdBillModificationRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdBillModificationRes.Location = new System.Drawing.Point(3, 92);
			this.cmdBillModificationRes.Name = "cmdBillModificationRes";
			this.cmdBillModificationRes.Size = new System.Drawing.Size(125, 86);
			this.cmdBillModificationRes.TabIndex = 30;
			this.cmdBillModificationRes.Text = "Bill Modification";
			this.cmdBillModificationRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdBillModificationRes.UseVisualStyleBackColor = false;
			this.cmdBillModificationRes.Click += new System.EventHandler(this.cmdBillModificationRes_Click);
			this.cmdBillModificationRes.Paint += new System.Windows.Forms.PaintEventHandler(this.cmdBillModificationRes_Paint);
			// 
			// cmdDayendRes
			// 
			this.cmdDayendRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.cmdDayendRes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDayendRes.Image = ((System.Drawing.Image)(resources.GetObject("cmdDayendRes.Image")));
			this.cmdDayendRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdDayendRes.Location = new System.Drawing.Point(255, 272);
			this.cmdDayendRes.Name = "cmdDayendRes";
			this.cmdDayendRes.Size = new System.Drawing.Size(125, 86);
			this.cmdDayendRes.TabIndex = 28;
			this.cmdDayendRes.Text = "Date Change";
			this.cmdDayendRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdDayendRes.UseVisualStyleBackColor = false;
			this.cmdDayendRes.Click += new System.EventHandler(this.cmdDayendRes_Click);
			this.cmdDayendRes.Paint += new System.Windows.Forms.PaintEventHandler(this.cmdDayendRes_Paint);
			// 
			// cmdCashDrawerRes
			// 
			this.cmdCashDrawerRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.cmdCashDrawerRes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdCashDrawerRes.Image = ((System.Drawing.Image)(resources.GetObject("cmdCashDrawerRes.Image")));
			this.cmdCashDrawerRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdCashDrawerRes.Location = new System.Drawing.Point(381, 3);
			this.cmdCashDrawerRes.Name = "cmdCashDrawerRes";
			this.cmdCashDrawerRes.Size = new System.Drawing.Size(125, 86);
			this.cmdCashDrawerRes.TabIndex = 27;
			this.cmdCashDrawerRes.Text = "Settlement";
			this.cmdCashDrawerRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdCashDrawerRes.UseVisualStyleBackColor = false;
			this.cmdCashDrawerRes.Click += new System.EventHandler(this.cmdCashDrawerRes_Click);
			this.cmdCashDrawerRes.Paint += new System.Windows.Forms.PaintEventHandler(this.cmdCashDrawerRes_Paint);
			// 
			// cmdOrderReprint
			// 
			this.cmdOrderReprint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.cmdOrderReprint.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdOrderReprint.Image = ((System.Drawing.Image)(resources.GetObject("cmdOrderReprint.Image")));
			this.cmdOrderReprint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdOrderReprint.Location = new System.Drawing.Point(255, 2);
			this.cmdOrderReprint.Name = "cmdOrderReprint";
			this.cmdOrderReprint.Size = new System.Drawing.Size(125, 86);
			this.cmdOrderReprint.TabIndex = 26;
			this.cmdOrderReprint.Text = "KOT Reprint";
			this.cmdOrderReprint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdOrderReprint.UseVisualStyleBackColor = false;
			this.cmdOrderReprint.Click += new System.EventHandler(this.cmdOrderReprint_Click);
			this.cmdOrderReprint.Paint += new System.Windows.Forms.PaintEventHandler(this.cmdOrderReprint_Paint);
			// 
			// cmdbillReprintRes
			// 
			this.cmdbillReprintRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.cmdbillReprintRes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdbillReprintRes.Image = ((System.Drawing.Image)(resources.GetObject("cmdbillReprintRes.Image")));
			this.cmdbillReprintRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdbillReprintRes.Location = new System.Drawing.Point(3, 2);
			this.cmdbillReprintRes.Name = "cmdbillReprintRes";
			this.cmdbillReprintRes.Size = new System.Drawing.Size(125, 86);
			this.cmdbillReprintRes.TabIndex = 24;
			this.cmdbillReprintRes.Text = "Bill Reprint";
			this.cmdbillReprintRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdbillReprintRes.UseVisualStyleBackColor = false;
			this.cmdbillReprintRes.Click += new System.EventHandler(this.cmdbillReprintRes_Click);
			this.cmdbillReprintRes.Paint += new System.Windows.Forms.PaintEventHandler(this.cmdbillReprintRes_Paint);
			// 
			// btnEditRes
			// 
			this.btnEditRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnEditRes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnEditRes.Image = ((System.Drawing.Image)(resources.GetObject("btnEditRes.Image")));
			this.btnEditRes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnEditRes.Location = new System.Drawing.Point(170, 450);
			this.btnEditRes.Name = "btnEditRes";
			this.btnEditRes.Size = new System.Drawing.Size(167, 67);
			this.btnEditRes.TabIndex = 48;
			this.btnEditRes.Text = "Table Res. Edit";
			this.btnEditRes.UseVisualStyleBackColor = false;
			this.btnEditRes.Click += new System.EventHandler(this.btnEditRes_Click);
			// 
			// btnResExplorer
			// 
			this.btnResExplorer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(156)))), ((int)(((byte)(209)))));
			this.btnResExplorer.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnResExplorer.Image = ((System.Drawing.Image)(resources.GetObject("btnResExplorer.Image")));
			this.btnResExplorer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnResExplorer.Location = new System.Drawing.Point(340, 450);
			this.btnResExplorer.Name = "btnResExplorer";
			this.btnResExplorer.Size = new System.Drawing.Size(167, 67);
			this.btnResExplorer.TabIndex = 49;
			this.btnResExplorer.Text = "Res. Explorer";
			this.btnResExplorer.UseVisualStyleBackColor = false;
			this.btnResExplorer.Click += new System.EventHandler(this.btnResExplorer_Click);
			// 
			// frmManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.MidnightBlue;
			this.ClientSize = new System.Drawing.Size(519, 527);
			this.ControlBox = false;
			this.Controls.Add(this.panelRestaurant);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Manager";
			this.Activated += new System.EventHandler(this.frmManager_Activated);
			this.Load += new System.EventHandler(this.frmManager_Load);
			this.panelRestaurant.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


	}
}
