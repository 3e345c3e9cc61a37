/*
 * Prints POS bills in two ways: Crystal Reports layouts filled from in-memory tables (formats 27
 * and 6), and direct PrintDocument receipts (BillPrintDocument and BillPrint_Format29). The report
 * methods turn parallel ArrayLists of items, taxes and discounts into DataTables and read company
 * rows from POS_COMP over the shared global connection. They bind these tables to the main report
 * and three subreports in a fixed index order, then write header, footer and guest text into
 * formula fields, escaped through EscapeFormulaText or ToCrystalFormulaString. The PrintDocument
 * methods copy every argument into instance fields, because BillPrintDocument_PrintPage reads
 * those fields while Print runs, so the fields must be assigned before Print is called. Each
 * printing method catches exceptions and returns false instead of throwing.
 */
#region using directives

using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

#endregion

namespace Restaurant
{
    internal partial class BillPrint
    {
        /// <summary>
        /// Prints a bill with the compiled Format27 report. It adds PO, transport, vehicle and
        /// reference details from pos_bill_extra, per-item discount and tax columns, and a
        /// multi-line shipping address. It returns true once the report has been shown or sent to
        /// the printer, and false on any exception.
        /// </summary>
        private bool BillPrintFormat27(double BillAmt, string Header, string Footer, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, ArrayList UOM, ArrayList Batch, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, ArrayList itemhsn, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, ArrayList strdiscount, ArrayList dbldiscount, ArrayList itemRemark, ArrayList mrp, string RoomNo, ArrayList itemdiscount, ArrayList itemtaxes, string poscode, string shippingAddress, string billremark)
        {
            try
            {
                // These start empty so that the formula fields below get an empty literal when the
                // bill has no row in pos_bill_extra.
                string poNo = "";
                string transportMode = "";
                string vehicleNo = "";
                string d = "";
                string refNo = "";
                ReportDocument objrpt = new ReportDocument();
                DataRow dr;

                // Tax summary, bound below to Subreports[2]. The report reads its fields by these
                // column names and types.
                DataTable dttax = new DataTable("Tax");
                dttax.Columns.Add("taxdesc", typeof(string));
                dttax.Columns.Add("dbltaxable", typeof(double));
                dttax.Columns.Add("dbltax", typeof(double));

                DataSet dtdetails = new DataSet();
                using (var cmdextra = new SqlCommand("select * from pos_bill_extra where posid=@posid and DT=@DT and Bill_No=@BillNo", @global.conn))
                {
                    // Null keys are replaced with "" because AddWithValue with a null value leaves
                    // the parameter unsupplied, and the command would then fail.
                    cmdextra.Parameters.AddWithValue("@posid", poscode ?? "");
                    // The date is sent as a yyyy/MM/dd string with the time of day dropped, so the
                    // match depends on how the DT column stores and compares dates.
                    cmdextra.Parameters.AddWithValue("@DT", dt.ToString("yyyy/MM/dd"));
                    cmdextra.Parameters.AddWithValue("@BillNo", BillNo ?? "");
                    using (var daextra = new SqlDataAdapter(cmdextra))
                    {
                        daextra.Fill(dtdetails, "tbl");
                    }
                }
                // With several matching rows, the last row read overwrites the earlier ones. With
                // none, the defaults stay empty. The extra columns map as extra1 transport mode,
                // extra2 vehicle, extra3 PO number, extra4 d and extra5 reference.
                foreach (DataRow drdetails in dtdetails.Tables[0].Rows)
                {
                    poNo = drdetails["extra3"].ToString();
                    transportMode = drdetails["extra1"].ToString();
                    vehicleNo = drdetails["extra2"].ToString();
                    d = drdetails["extra4"].ToString();
                    refNo = drdetails["extra5"].ToString();
                }
                // strtaxdesc, dbltaxable and dbltax are parallel lists indexed together. If either
                // amount list is shorter, the index throws and the method returns false.
                for (var taxdesc1 = 0; taxdesc1 <= strtaxdesc.Count - 1; taxdesc1++)
                {
                    DataRow dr1;
                    {
                        var withBlock = dttax;
                        dr1 = withBlock.NewRow();
                        dr1["taxdesc"] = strtaxdesc[taxdesc1].ToString();
                        dr1["dbltaxable"] = Convert.ToDouble(dbltaxable[taxdesc1].ToString());
                        dr1["dbltax"] = Convert.ToDouble(dbltax[taxdesc1].ToString());
                        withBlock.Rows.Add(dr1);
                    }
                }

                DataTable dtdis = new DataTable("Disc");
                dtdis.Columns.Add("strdis", typeof(string));
                dtdis.Columns.Add("dbldis", typeof(double));

                // Only non-zero discounts become rows. For example, strdiscount "5" with
                // dbldiscount 12.5 gives the label "Discount 5%" and the value 12.5, while a 0
                // amount is skipped entirely.
                for (var i = 0; i <= strdiscount.Count - 1; i++)
                {
                    if (Convert.ToDouble(dbldiscount[i].ToString()) != 0.00)
                    {
                        DataRow dr1;
                        {
                            var withBlock = dtdis;
                            dr1 = withBlock.NewRow();
                            dr1["strdis"] = "Discount " + strdiscount[i].ToString() + "%";
                            dr1["dbldis"] = Convert.ToDouble(dbldiscount[i].ToString());
                            withBlock.Rows.Add(dr1);
                        }
                    }
                }

                // Line-item table used as the main report's data source. The column names must
                // match the fields the report layout reads.
                DataTable dtprint = new DataTable("BillPrint");
                dtprint.Clear();
                dtprint.Columns.Add("POS", typeof(string));
                dtprint.Columns.Add("BillNo", typeof(string));
                dtprint.Columns.Add("ItemCode", typeof(string));
                dtprint.Columns.Add("ItemName", typeof(string));
                dtprint.Columns.Add("ItemQty", typeof(double));
                dtprint.Columns.Add("ItemRate", typeof(double));
                dtprint.Columns.Add("disc", typeof(double));
                dtprint.Columns.Add("taxes", typeof(double));
                dtprint.Columns.Add("UOM", typeof(string));
                dtprint.Columns.Add("Batch", typeof(string));
                dtprint.Columns.Add("hsn", typeof(string));
                dtprint.Columns.Add("ItemRemark", typeof(string));
                dtprint.Columns.Add("MRP", typeof(string));
                // itemname.Count drives the loop, so every other item list must hold at least as
                // many entries, or an index exception makes the method return false.
                for (var i2 = 0; i2 <= itemname.Count - 1; i2++)
                {
                    {
                        dr = dtprint.NewRow();
                        dr["POS"] = posName;
                        dr["BillNo"] = BillNo;
                        dr["ItemCode"] = itemcode[i2].ToString();
                        dr["ItemName"] = itemname[i2].ToString();
                        dr["ItemRate"] = Convert.ToDouble(itemRate[i2]);
                        dr["ItemQty"] = Convert.ToDouble(itemqty[i2]);
                        dr["UOM"] = UOM[i2].ToString();
                        // The string values are assigned into double columns, and DataRow converts
                        // them on set. Text that cannot be converted throws, and the method
                        // returns false.
                        dr["disc"] = itemdiscount[i2].ToString();
                        dr["taxes"] = itemtaxes[i2].ToString();
                        dr["hsn"] = itemhsn[i2].ToString();
                        dr["ItemRemark"] = itemRemark[i2].ToString();
                        dtprint.Rows.Add(dr);
                    }
                }

                {
                    // A strongly typed report class compiled into the project, unlike format 6,
                    // which loads its .rpt file from disk at run time.
                    var withBlock = new Restaurant.Reports.POS_Bill_Print_Format27();
                    withBlock.SetDataSource(dtprint);
                    // Reads every POS_COMP row for the company block. A new adapter is filled each
                    // call using the shared connection.
                    SqlDataAdapter dacomp = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", @global.conn);
                    DataSet dscomp = new DataSet();
                    dacomp.Fill(dscomp);

                    // Subreport indexes are positional: 0 takes discounts, 1 takes company rows
                    // and 2 takes taxes. Reordering subreports in the layout would bind the wrong
                    // tables.
                    withBlock.Subreports[0].SetDataSource(dtdis);
                    withBlock.Subreports[1].SetDataSource(dscomp.Tables[0]);
                    withBlock.Subreports[2].SetDataSource(dttax);
                    // Blank lines are dropped. Each remaining line is escaped and followed by '+
                    // chr(010) +', which closes the literal, adds a line feed and reopens it. For
                    // example, "Thanks\nVisit again" becomes Thanks'+ chr(010) +'Visit again'+
                    // chr(010) +'. A null Footer or Header throws here, and the method returns
                    // false.
                    string[] Lines = Footer.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    Footer = "";
                    foreach (string LoopLine in Lines)
                        Footer = Footer + EscapeFormulaText(LoopLine) + @"'+ chr(010) +'";
                    Lines = Header.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    Header = "";
                    foreach (string LoopLine in Lines)
                        Header = Header + EscapeFormulaText(LoopLine) + @"'+ chr(010) +'";

                    // Wrapping in single quotes completes the chain. The footer example above
                    // becomes 'Thanks'+ chr(010) +'Visit again'+ chr(010) +'' and ends with a
                    // harmless empty literal.
                    withBlock.DataDefinition.FormulaFields["header"].Text = "'" + Header + "'";
                    withBlock.DataDefinition.FormulaFields["footer"].Text = "'" + Footer + "'";
                    withBlock.DataDefinition.FormulaFields["billno"].Text = "'" + EscapeFormulaText(BillNo) + "'";
                    // The amount is fixed to two decimals, so 1234.5 becomes '1234.50'. It holds
                    // only digits and a separator, so no escaping is applied.
                    withBlock.DataDefinition.FormulaFields["billamount"].Text = "'" + BillAmt.ToString("0.00") + "'";
                    withBlock.DataDefinition.FormulaFields["billdate"].Text = "'" + dt.ToString("dd/MM/yyyy") + "' ";
                    withBlock.DataDefinition.FormulaFields["buyersname"].Text = "'" + EscapeFormulaText(GuestName) + "' ";
                    // The two address lines are joined with one space. When both are empty, the
                    // field holds a single space.
                    string add = GuestAddress1 + " " + GuestAddress2;
                    withBlock.DataDefinition.FormulaFields["address"].Text = "'" + EscapeFormulaText(add) + "'";
                    withBlock.DataDefinition.FormulaFields["gstin"].Text = "'" + EscapeFormulaText(gstin) + "' ";
                    withBlock.DataDefinition.FormulaFields["state"].Text = "'" + EscapeFormulaText(statename) + "' ";
                    withBlock.DataDefinition.FormulaFields["statecode"].Text = "'" + EscapeFormulaText(state) + "' ";
                    withBlock.DataDefinition.FormulaFields["pono"].Text = "'" + EscapeFormulaText(poNo) + "' ";
                    withBlock.DataDefinition.FormulaFields["transportmode"].Text = "'" + EscapeFormulaText(transportMode) + "' ";
                    withBlock.DataDefinition.FormulaFields["vehicleno"].Text = "'" + EscapeFormulaText(vehicleNo) + "' ";
                    withBlock.DataDefinition.FormulaFields["refno"].Text = "'" + EscapeFormulaText(refNo) + "' ";
                    withBlock.DataDefinition.FormulaFields["remark"].Text = "'" + EscapeFormulaText(billremark) + "' ";

                    // Unlike the single-quoted fields, this one uses a double-quoted literal in
                    // which line breaks become Chr(13) + Chr(10).
                    withBlock.DataDefinition.FormulaFields["shippingaddress"].Text = ToCrystalFormulaString(shippingAddress);

                    // When shown, the report object is handed to the viewer and not closed here.
                    // Otherwise one collated copy is printed; start and end pages of 0 mean all
                    // pages. The report is then closed and disposed.
                    if (ShowFlag == true)
                    {
                        @global.objmain.showReportViewer(withBlock);
                    }
                    else
                    {
                        withBlock.PrintToPrinter(1, true, 0, 0);
                        withBlock.Close();
                        withBlock.Dispose();
                    }
                }
                return true;
            }
            catch
            {
                // Every failure, whether from the database, a list index, number parsing or the
                // report engine, ends here as false, with no message to the user.
                return false;
            }
        }
        /// <summary>
        /// Converts a string from a database-friendly format to a valid Crystal Reports Formula string.
        /// </summary>
        /// <param name="dbText">The string from the database.</param>
        /// <returns>A Crystal Formula string, wrapped in quotes, or "" if input is null/empty.</returns>
        public static string ToCrystalFormulaString(string dbText)
        {
            // A null or empty input gives a formula made of an empty double-quoted literal.
            if (string.IsNullOrEmpty(dbText))
                return "\"\"";
            // Normalize both forms of newline (\r\n and \n) to Chr(13)+Chr(10)
            string result = dbText.Replace("\r\n", "\" + Chr(13) + Chr(10) + \"")
                                  .Replace("\n", "\" + Chr(13) + Chr(10) + \"");

            // The \r\n replacement above has to run before the \n one, so that a Windows line
            // break yields a single CR LF pair and no stray CR. The ~n~ token is treated as one
            // more line break. For example, A\r\nB~n~C becomes "A" + Chr(13) + Chr(10) + "B" +
            // Chr(13) + Chr(10) + "C".
            result = result.Replace("~n~", "\" + Chr(13) + Chr(10) + \"");
            
            // The outer quotes open the first segment and close the last one that the replacements
            // left open.
            return "\"" + result + "\"";
        }

        /// <summary>
        /// Makes text fit inside a single-quoted Crystal literal. Null becomes empty, and each
        /// quote is doubled, so Joe's becomes Joe''s.
        /// </summary>
        private static string EscapeFormulaText(string text)
        {
            return (text ?? "").Replace("'", "''");
        }


        /// <summary>
        /// Prints a bill with the Format6 layout loaded from disk. It follows the same
        /// table-building and formula flow as format 27, but without the pos_bill_extra lookup, the
        /// per-item discount and tax columns, or the shipping address. It returns false on any
        /// exception.
        /// </summary>
        private bool BillPrintFormat6(double BillAmt, string Header, string Footer, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, ArrayList UOM, ArrayList Batch, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, ArrayList itemhsn, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, ArrayList strdiscount, ArrayList dbldiscount, ArrayList itemRemark, string RoomNo)
        {
            try
            {
                ReportDocument objrpt = new ReportDocument();
                DataRow dr;

                DataTable dttax = new DataTable("Tax");
                dttax.Columns.Add("taxdesc", typeof(string));
                dttax.Columns.Add("dbltaxable", typeof(double));
                dttax.Columns.Add("dbltax", typeof(double));

                // Same parallel-list rule as format 27: an index past the end of dbltaxable or
                // dbltax throws, and the method returns false.
                for (var taxdesc1 = 0; taxdesc1 <= strtaxdesc.Count - 1; taxdesc1++)
                {
                    DataRow dr1;
                    {
                        var withBlock = dttax;
                        dr1 = withBlock.NewRow();
                        dr1["taxdesc"] = strtaxdesc[taxdesc1].ToString();
                        dr1["dbltaxable"] = Convert.ToDouble(dbltaxable[taxdesc1].ToString());
                        dr1["dbltax"] = Convert.ToDouble(dbltax[taxdesc1].ToString());
                        withBlock.Rows.Add(dr1);
                    }
                }

                DataTable dtdis = new DataTable("Disc");
                dtdis.Columns.Add("strdis", typeof(string));
                dtdis.Columns.Add("dbldis", typeof(double));

                for (var i = 0; i <= strdiscount.Count - 1; i++)
                {
                    if (Convert.ToDouble(dbldiscount[i].ToString()) != 0.00)
                    {
                        DataRow dr1;
                        {
                            var withBlock = dtdis;
                            dr1 = withBlock.NewRow();
                            // Here the discount label is the raw strdiscount text, with no
                            // "Discount" prefix and no percent sign added.
                            dr1["strdis"] = strdiscount[i].ToString();
                            dr1["dbldis"] = Convert.ToDouble(dbldiscount[i].ToString());
                            withBlock.Rows.Add(dr1);
                        }
                    }
                }

                DataTable dtprint = new DataTable("BillPrint");
                dtprint.Clear();
                dtprint.Columns.Add("POS", typeof(string));
                dtprint.Columns.Add("BillNo", typeof(string));
                dtprint.Columns.Add("ItemCode", typeof(string));
                dtprint.Columns.Add("ItemName", typeof(string));
                dtprint.Columns.Add("ItemQty", typeof(double));
                dtprint.Columns.Add("ItemRate", typeof(double));
                dtprint.Columns.Add("UOM", typeof(string));
                dtprint.Columns.Add("Batch", typeof(string));
                dtprint.Columns.Add("hsn", typeof(string));
                dtprint.Columns.Add("ItemRemark", typeof(string));
                // Only the POS, bill, code, name, rate, quantity, HSN and remark columns are set
                // for each row. The loop still requires every list used here to be at least as
                // long as itemname.
                for (var i2 = 0; i2 <= itemname.Count - 1; i2++)
                {
                    {
                        dr = dtprint.NewRow();
                        dr["POS"] = posName;
                        dr["BillNo"] = BillNo;
                        dr["ItemCode"] = itemcode[i2].ToString();
                        dr["ItemName"] = itemname[i2].ToString();
                        dr["ItemRate"] = Convert.ToDouble(itemRate[i2]);
                        dr["ItemQty"] = Convert.ToDouble(itemqty[i2]);
                        dr["hsn"] = itemhsn[i2].ToString();
                        dr["ItemRemark"] = itemRemark[i2].ToString();
                        
                        dtprint.Rows.Add(dr);
                    }
                }

                {
                    // The path is relative to the executable's folder. A missing or unreadable
                    // file throws, and the method returns false.
                    objrpt.Load(Application.StartupPath + "/Report/RERP_Bill_Print_Format6.rpt");
                    objrpt.SetDataSource(dtprint);

                    SqlDataAdapter dacomp = new SqlDataAdapter("Select comp_Name,Add1,Add2,Add3 from POS_COMP ", @global.conn);
                    DataSet dscomp = new DataSet();
                    dacomp.Fill(dscomp);

                    // Same positional binding as format 27: subreport 0 takes discounts, 1 takes
                    // the company and 2 takes taxes.
                    objrpt.Subreports[0].SetDataSource(dtdis);
                    objrpt.Subreports[1].SetDataSource(dscomp.Tables[0]);
                    objrpt.Subreports[2].SetDataSource(dttax);
                    // Header and footer are built exactly as in format 27: each line is escaped
                    // and joined with chr(010) concatenations.
                    string[] Lines = Footer.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    Footer = "";
                    foreach (string LoopLine in Lines)
                        Footer = Footer + EscapeFormulaText(LoopLine) + @"'+ chr(010) +'";
                    Lines = Header.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    Header = "";
                    foreach (string LoopLine in Lines)
                        Header = Header + EscapeFormulaText(LoopLine) + @"'+ chr(010) +'";

                    objrpt.DataDefinition.FormulaFields["header"].Text = "'" + Header + "'";
                    objrpt.DataDefinition.FormulaFields["footer"].Text = "'" + Footer + "'";
                    objrpt.DataDefinition.FormulaFields["billno"].Text = "'" + EscapeFormulaText(BillNo) + "'";
                    objrpt.DataDefinition.FormulaFields["billamount"].Text = "'" + BillAmt.ToString("0.00") + "'";
                    objrpt.DataDefinition.FormulaFields["billdate"].Text = "'" + dt.ToString("dd/MM/yyyy") + "' ";
                    objrpt.DataDefinition.FormulaFields["buyersname"].Text = "'" + EscapeFormulaText(GuestName) + "' ";
                    // Only the first guest address line is printed in this format.
                    objrpt.DataDefinition.FormulaFields["address"].Text = "'" + EscapeFormulaText(GuestAddress1) + "' ";
                    objrpt.DataDefinition.FormulaFields["gstin"].Text = "'" + EscapeFormulaText(gstin) + "' ";
                    objrpt.DataDefinition.FormulaFields["state"].Text = "'" + EscapeFormulaText(statename) + "' ";
                    objrpt.DataDefinition.FormulaFields["statecode"].Text = "'" + EscapeFormulaText(state) + "' ";

                    // When shown, the report stays open for the viewer. When printed, it goes out
                    // as one collated copy of all pages and is then released.
                    if (ShowFlag == true)
                    {
                        @global.objmain.showReportViewer(objrpt);
                    }
                    else
                    {
                        objrpt.PrintToPrinter(1, true, 0, 0);
                        objrpt.Close();
                        objrpt.Dispose();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Prints a receipt directly through a PrintDocument. Since the page handler receives only
        /// the event arguments, all bill data is copied into instance fields first. It returns
        /// false after showing the error message when anything fails.
        /// </summary>
        private bool BillPrintDocument(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable,string pax,ArrayList paymode,ArrayList payamt,string RoomNo,string companyname,Double totalbillamount)
        {
            try
            {
                // These fields are shared with BillPrint_Format29 and read by
                // BillPrintDocument_PrintPage, so they must be set before Print is called below.
                _Header = Header;
                _Footer = Footer;
                _billBefore = billBefore;
                _billAfter = billAfter;
                _posName = posName;
                _BillNo = BillNo;
                _dt = dt;
                _time = time;
                _uid = uid;
                _itemcode = itemcode;
                _itemname = itemname;
                _itemRate = itemRate;
                _itemqty = itemqty;
                _ShowFlag = ShowFlag;
                _strtaxdesc = strtaxdesc;
                _dbltaxable = dbltaxable;
                _dbltax = dbltax;
                _billamt = billamt;
                _postype = postype;
                _tbl = tbl;
                _stw = stw;
                _tender = tender;
                _strdiscount = strdiscount;
                _dbldiscount = dbldiscount;
                _GuestName = GuestName;
                _GuestAddress1 = GuestAddress1;
                _GuestAddress2 = GuestAddress2;
                _guestPhone = guestPhone;
                _gstin = gstin;
                _state = state;
                _statename = statename;
                _billstatus = billstatus;
                _billremark = billremark;
                _billreason = billreason;
                _cardbalance = cardbalance;
                _cardno = cardno;
                _session = session;
                _variants = variants;
                _compguest = compguest;
                _depositrefundable = depositrefundable;
                _pax = pax;
                _paymode = paymode;
                _payamt = payamt;
                _RoomNo = RoomNo;
                _companyname = companyname;
                _totalbillamount = totalbillamount;

                // Reset before each print so that a value left by an earlier print does not carry
                // into this one.
                printItemIndex = 0;
                billPrintDocument = new PrintDocument();
                
                string printerName = "";
                // Looks up the bill printer (Flag 'B') configured for this machine. Only the first
                // row read is used.
                using (var cmd = new SqlCommand("select Printer from POS_Printer where Flag='B' and MachineName=@MachineName", @global.conn))
                {
                    cmd.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName());
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                            printerName = reader["Printer"].ToString();
                    }
                }
                // With no configured printer, the document keeps the system default printer.
                if (!string.IsNullOrEmpty(printerName))
                {
                    billPrintDocument.PrinterSettings.PrinterName = printerName;
                }
                // The handler has to be attached before Print, because Print raises the page
                // events before it returns.
                billPrintDocument.PrintPage += new PrintPageEventHandler(BillPrintDocument_PrintPage);

                // Define paper size
                billPrintDocument.DefaultPageSettings.PaperSize = new PaperSize("Receipt", 315, 1000);
                // PaperSize and Margins use hundredths of an inch, so the receipt is 3.15 in wide
                // by 10 in tall, with 0.05 in margins on each side.
                billPrintDocument.DefaultPageSettings.Margins = new Margins(5, 5, 5, 5); // Minimal margins

                // Print the bill
                billPrintDocument.Print();
                // Detaches the handler once printing has finished.
                billPrintDocument.PrintPage -= new PrintPageEventHandler(BillPrintDocument_PrintPage);
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the report formats, this path tells the user why printing failed before
                // returning false.
                MessageBox.Show(ex.Message, "Print Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Same flow as BillPrintDocument, using the same fields, printer lookup and page handler.
        /// The only difference is zero page margins.
        /// </summary>
        private bool BillPrint_Format29(string Header, string Footer, int billBefore, int billAfter, string posName, string BillNo, DateTime dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, ArrayList strtaxdesc, ArrayList dbltaxable, ArrayList dbltax, double billamt, string postype, string tbl, string stw, double tender, ArrayList strdiscount, ArrayList dbldiscount, string GuestName, string GuestAddress1, string GuestAddress2, string guestPhone, string gstin, string state, string statename, string billstatus, string billremark, string billreason, string cardbalance, string cardno, string session, ArrayList variants, string compguest, double depositrefundable, string pax, ArrayList paymode, ArrayList payamt, string RoomNo, string companyname, Double totalbillamount)
        {
            try
            {
                _Header = Header;
                _Footer = Footer;
                _billBefore = billBefore;
                _billAfter = billAfter;
                _posName = posName;
                _BillNo = BillNo;
                _dt = dt;
                _time = time;
                _uid = uid;
                _itemcode = itemcode;
                _itemname = itemname;
                _itemRate = itemRate;
                _itemqty = itemqty;
                _ShowFlag = ShowFlag;
                _strtaxdesc = strtaxdesc;
                _dbltaxable = dbltaxable;
                _dbltax = dbltax;
                _billamt = billamt;
                _postype = postype;
                _tbl = tbl;
                _stw = stw;
                _tender = tender;
                _strdiscount = strdiscount;
                _dbldiscount = dbldiscount;
                _GuestName = GuestName;
                _GuestAddress1 = GuestAddress1;
                _GuestAddress2 = GuestAddress2;
                _guestPhone = guestPhone;
                _gstin = gstin;
                _state = state;
                _statename = statename;
                _billstatus = billstatus;
                _billremark = billremark;
                _billreason = billreason;
                _cardbalance = cardbalance;
                _cardno = cardno;
                _session = session;
                _variants = variants;
                _compguest = compguest;
                _depositrefundable = depositrefundable;
                _pax = pax;
                _paymode = paymode;
                _payamt = payamt;
                _RoomNo = RoomNo;
                _companyname = companyname;
                _totalbillamount = totalbillamount;

                // Reset before each print, as in BillPrintDocument, so that no earlier value
                // carries over.
                printItemIndex = 0;
                billPrintDocument = new PrintDocument();

                string printerName = "";
                // Same per-machine bill printer lookup as BillPrintDocument. When no row is found,
                // the default printer is used.
                using (var cmd = new SqlCommand("select Printer from POS_Printer where Flag='B' and MachineName=@MachineName", @global.conn))
                {
                    cmd.Parameters.AddWithValue("@MachineName", @global.objmain.Get_MachineName());
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                            printerName = reader["Printer"].ToString();
                    }
                }
                if (!string.IsNullOrEmpty(printerName))
                {
                    billPrintDocument.PrinterSettings.PrinterName = printerName;
                }

                // Add print page event handler
                billPrintDocument.PrintPage += new PrintPageEventHandler(BillPrintDocument_PrintPage);

                // Define paper size
                billPrintDocument.DefaultPageSettings.PaperSize = new PaperSize("Receipt", 315, 1000);
                // With zero margins, the full 315-hundredths width is available to the page
                // handler.
                billPrintDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0); // No margins

                // Print the bill
                billPrintDocument.Print();
                // Detaches the handler once Print has returned.
                billPrintDocument.PrintPage -= new PrintPageEventHandler(BillPrintDocument_PrintPage);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a failed printer lookup, is shown to the user and
                // reported as false.
                MessageBox.Show(ex.Message, "Print Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
