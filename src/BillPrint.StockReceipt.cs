/*
 * Builds a day's stock report of receipts, issues or waste, with one section per vendor, and
 * either sends it as ESC/POS bytes to this machine's bill printers or shows it as text in a
 * dialog. PrintStockReceipt builds the whole report in one string from company, stock and vendor
 * rows, read through global.GetDataset and GetParameterizedDataset. It then writes that string and
 * the cut commands into a memory stream. ShowFlag picks the path: false adds printer control codes
 * and prints, while true hands the string to Set_ReturnValue and opens frmShowBill. The other
 * helpers each look up one description by ID, giving an empty string when nothing matches and the
 * last match when several do.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Net.Mail;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Restaurant
{
    partial class BillPrint
    {
        /// <summary>
        /// Returns true once the report is printed or shown, and false after any exception, which
        /// is reported in a message box. trntype picks the title and the Trn_Type rows. An empty
        /// Vendor lists rows with no vendor and then every VR vendor; any other Vendor lists only
        /// vendors whose Description equals it, and a null Vendor is matched as an empty
        /// description.
        /// </summary>
        public bool PrintStockReceipt(DateTime dt, string trntype,string Vendor, bool ShowFlag)
        {
            try
            {
                string pho = "";
                System.IO.MemoryStream m;
                BinaryWriter writer;
                char ESC = Convert.ToChar(27);
                // billAfter is a field shared with the rest of the class. The loops near the end
                // add billAfter + 1 blank lines, so 7 gives 8 lines of feed before the cut.
                billAfter = 7;
                m = new System.IO.MemoryStream();
                // Disposing the writer at the end of this block also closes m, but
                // MemoryStream.ToArray still returns the bytes of a closed stream, and the
                // printing step below relies on that.
                using (writer = new BinaryWriter(m))
                {
                    pho = "";
                    if (ShowFlag == false)
                    {
                        // ESC @ resets the printer. It is written straight to the stream, ahead of
                        // the text string, which is written only at the end.
                        writer.Write('\x1B');
                        writer.Write('\x40');
                        // ESC a 1 sets centred alignment for the lines that follow.
                        pho += ESC.ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1) + "\n";
                    }
                    if (ShowFlag == false)
                    {
                        if (trntype == "R")
                            pho = pho + ESC + "!" + Convert.ToChar(0x20) + "Receipt" +"\n";
                        else if (trntype == "I")
                            pho = pho + ESC + "!" + Convert.ToChar(0x20) + "Issue" + "\n";
                        else if (trntype == "W")
                            pho = pho + ESC + "!" + Convert.ToChar(0x20) + "Waste" + "\n";
                    }
                    else
                    {
                        // In show mode the Issue and Waste titles are plain text, while the
                        // Receipt title still carries the ESC ! bytes into the displayed string.
                        if (trntype == "R")
                            pho = pho  + ESC + "!" + Convert.ToChar(0x20) + "Receipt" + "\n";
                        else if (trntype == "I")
                            pho = pho + "Issue" + "\n";
                        else if (trntype == "W")
                            pho = pho + "Waste" + "\n";
                    }
                    // ESC ! 0x08 switches from double width to emphasised text for the rest of the
                    // printed report.
                    if (ShowFlag == false)
                        pho = pho + ESC + "!" + Convert.ToChar(0x08) + "***************************************" + "\n";
                    else
                        pho = pho + "***************************************" + "\n";
                    // Each row of POS_Comp adds its name and first address line, so several
                    // company rows give several headers.
                    DataSet comp = global.GetDataset("select * from POS_Comp", "tbl");

                    foreach (DataRow r1 in comp.Tables[0].Rows)
                    {
                        pho = pho + r1["Comp_Name"].ToString() + "\n";
                        pho = pho + r1["Add1"].ToString() + "\n";
                    }
                    // The date is shown as day/month/year here but is formatted as year/month/day
                    // in the SQL literals below.
                    pho = pho + "Date: " + dt.ToString("dd/MM/yyyy") + "\n";

                    DataSet ds;
                    // Only an exact empty string takes this branch; null goes to the named-vendor
                    // branch.
                    if (Vendor == "")
                    {
                        // The date goes into the SQL text as a literal, while type and vendor are
                        // passed as parameters. This section covers rows whose Vendor is empty or
                        // NULL and prints a blank vendor name.
                        ds = GetParameterizedDataset("Select * from POS_Stock_Operation where (Vendor='' or Vendor is null) and DT='" + dt.ToString("yyyy/MM/dd") + "' and Trn_Type=@TrnType", "tbl", new SqlParameter("@TrnType", trntype ?? ""));
                        // A vendor with no rows for the date and type gets no section at all, not
                        // an empty table.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            double rowTotal = 0;
                            pho += "***************************************" + "\n";
                            pho += "Vendor: " + "\n";
                            pho += "----------------------------------------" + "\n";
                            pho += "Item Name" + "                  " + "Qty" + "    " + "Amount" + "\n";
                            pho += "----------------------------------------" + "\n";

                            foreach (DataRow r2 in ds.Tables[0].Rows)
                            {
                                string name = "";
                                string qty = "";
                                string amt = "";
                                name = finditemName(Convert.ToInt32(r2["ItemID"].ToString()), "", "", "");
                                qty = (Convert.ToDouble(r2["Rec"]) + Convert.ToDouble(r2["Iss"])).ToString("0.00") + " " + findunit(r2["ItemID"].ToString());
                                amt = ((Convert.ToDouble(r2["Rec"]) + Convert.ToDouble(r2["Iss"])) * Convert.ToDouble(r2["Rate"])).ToString("0.00");
                                // The total adds each amount after it is rounded to two decimals,
                                // so it matches the sum of the printed amounts.
                                rowTotal += Convert.ToDouble(amt);
                                // A name longer than 22 characters is cut at 22 and the rest
                                // goes on the next line, so a 31-character name prints 22 and
                                // then 9.
                                if (name.Length <= 22)
                                {
                                    // Columns are 22 characters for the name, 8 for quantity and
                                    // 10 for amount, 40 in all. PadLeft never truncates, so a
                                    // quantity with its unit longer than 8 characters pushes the
                                    // amount to the right.
                                    pho = pho + name.PadRight(22) + qty.PadLeft(8) + amt.PadLeft(10) + "\n";
                                }
                                else
                                {
                                    pho = pho + name.Substring(0, 22) + qty.PadLeft(8) + amt.PadLeft(10) + "\n";
                                    pho = pho + name.Substring(22) + "\n";
                                }

                            }

                            pho += "----------------------------------------" + "\n";
                            // 25 plus 15 keeps the total line at the same 40-character width, with
                            // the figure flush right.
                            pho = pho + "Total".PadRight(25) + rowTotal.ToString("0.00").PadLeft(15) + "\n";
                            pho += "----------------------------------------" + "\n";
                        }
                        // Empties the no-vendor result before the variable is reused for each
                        // vendor.
                        ds.Clear();
                        // Vendors are the POS_Online_Mst rows flagged VR. Stock rows store the
                        // vendor's ID, and the section header prints its Description.
                        DataSet vend = global.GetDataset("Select * From POS_Online_Mst where Flag='VR'", "tbl");
                        foreach (DataRow rv in vend.Tables[0].Rows)
                        {
                            ds = GetParameterizedDataset("Select * from POS_Stock_Operation where Vendor=@Vendor and DT='" + dt.ToString("yyyy/MM/dd") + "' and Trn_Type=@TrnType", "tbl", new SqlParameter("@Vendor", rv["ID"].ToString()), new SqlParameter("@TrnType", trntype ?? ""));
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                double rowTotal = 0;
                                pho += "***************************************" + "\n";
                                pho = pho + "Vendor: " + rv["Description"].ToString() + "\n";
                                pho += "----------------------------------------" + "\n";
                                pho += "Item Name" + "                  " + "Qty" + "    " + "Amount"+ "\n";
                                pho += "----------------------------------------" + "\n";

                                foreach (DataRow r2 in ds.Tables[0].Rows)
                                {
                                    string name = "";
                                    string qty = "";
                                    string amt = "";
                                    name = finditemName(Convert.ToInt32(r2["ItemID"].ToString()), "", "", "");
                                    qty = (Convert.ToDouble(r2["Rec"]) + Convert.ToDouble(r2["Iss"])).ToString("0.00") + " " + findunit(r2["ItemID"].ToString());
                                    amt = ((Convert.ToDouble(r2["Rec"]) + Convert.ToDouble(r2["Iss"])) * Convert.ToDouble(r2["Rate"])).ToString("0.00");
                                    rowTotal += Convert.ToDouble(amt);
                                    if (name.Length <= 22)
                                    {
                                        pho = pho + name.PadRight(22) + qty.PadLeft(8) + amt.PadLeft(10) + "\n";
                                    }
                                    else
                                    {
                                        pho = pho + name.Substring(0, 22) + qty.PadLeft(8) + amt.PadLeft(10) + "\n";
                                        pho = pho + name.Substring(22) + "\n";
                                    }

                                }

                                pho += "----------------------------------------" + "\n";
                                pho = pho + "Total".PadRight(25) + rowTotal.ToString("0.00").PadLeft(15) + "\n";
                                pho += "----------------------------------------" + "\n";
                            }
                        }


                        // Runs from 0 to billAfter inclusive, feeding the paper past the cutter.
                        for (int i = 0; i <= billAfter; i++)
                        {
                            pho += "\n";
                        }
                        // ESC i is an ESC/POS cut command. It ends the text, ahead of the GS V
                        // bytes written after it.
                        pho = pho + ESC + "i";
                        // BinaryWriter encodes chars as UTF-8, so the control codes and ASCII text
                        // become one byte each, while any character above 127 in a name becomes
                        // several bytes.
                        writer.Write(pho.ToCharArray());
                        writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        writer.Write((byte)66);
                        writer.Write((byte)3);
                        writer.Flush();
                    }
                    else
                    {
                        // Doubling single quotes keeps a vendor name with an apostrophe inside the
                        // SQL string literal. Several vendors with the same description each get
                        // their own section.
                        DataSet vend = global.GetDataset("Select * From POS_Online_Mst where Flag='VR' and Description='" + (Vendor ?? "").Replace("'", "''") + "'", "tbl");
                        foreach (DataRow rv in vend.Tables[0].Rows)
                        {
                            ds = GetParameterizedDataset("Select * from POS_Stock_Operation where Vendor=@Vendor and DT='" + dt.ToString("yyyy/MM/dd") + "' and Trn_Type=@TrnType", "tbl", new SqlParameter("@Vendor", rv["ID"].ToString()), new SqlParameter("@TrnType", trntype ?? ""));
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                double rowTotal = 0;
                                pho += "***************************************" + "\n";
                                pho = pho + "Vendor: " + rv["Description"].ToString() + "\n";
                                pho += "----------------------------------------" + "\n";
                                pho += "Item Name" + "                  " + "Qty" + "    " + "Amount" + "\n";
                                pho += "----------------------------------------" + "\n";

                                foreach (DataRow r2 in ds.Tables[0].Rows)
                                {
                                    string name = "";
                                    string qty = "";
                                    string amt = "";
                                    name = finditemName(Convert.ToInt32(r2["ItemID"].ToString()), "", "", "");
                                    qty = (Convert.ToDouble(r2["Rec"]) + Convert.ToDouble(r2["Iss"])).ToString("0.00") + " " + findunit(r2["ItemID"].ToString());
                                    amt = ((Convert.ToDouble(r2["Rec"]) + Convert.ToDouble(r2["Iss"])) * Convert.ToDouble(r2["Rate"])).ToString("0.00");
                                    rowTotal += Convert.ToDouble(amt);
                                    if (name.Length <= 22)
                                    {
                                        pho = pho + name.PadRight(22) + qty.PadLeft(8) + amt.PadLeft(10) + "\n";
                                    }
                                    else
                                    {
                                        pho = pho + name.Substring(0, 22) + qty.PadLeft(8) + amt.PadLeft(10) + "\n";
                                        pho = pho + name.Substring(22) + "\n";
                                    }

                                }

                                pho += "----------------------------------------" + "\n";
                                pho = pho + "Total".PadRight(25) + rowTotal.ToString("0.00").PadLeft(15) + "\n";
                                pho += "----------------------------------------" + "\n";
                            }
                        }
                       


                        for (int i = 0; i <= billAfter; i++)
                        {
                            pho += "\n";
                        }
                        pho = pho + ESC + "i";
                        writer.Write(pho.ToCharArray());
                        writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        writer.Write((byte)66);
                        writer.Write((byte)3);
                        writer.Flush();
                    }
                  


                }
                
                // The printer bytes are built in both modes, but only this branch uses them.
                if (ShowFlag == false)
                {
                    SqlCommand cmd3 = new SqlCommand();
                    // Each printer flagged B for this machine gets a full copy. If none is listed,
                    // nothing prints and the method still returns true.
                    cmd3.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd3.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");
                    cmd3.Connection = global.conn;
                    SqlDataReader dr3;

                    using (dr3 = cmd3.ExecuteReader())
                    {
                        while (dr3.Read())
                        {
                            // m.ToArray copies the whole stream, including the ESC @ written
                            // before the text.
                            Print(dr3["Printer"].ToString(), m.ToArray());

                        }
                    }
                    cmd3.Dispose();
                }

                else
                 {
                    // The report string is stored through Set_ReturnValue before the dialog is
                    // created, and ShowDialog blocks until the dialog is closed.
                    global.objmain.Set_ReturnValue( pho);
                    frmShowBill  fs = new frmShowBill();
                    fs.ShowDialog();
                 }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }
        /// <summary>
        /// Looks up the item's unit code in POS_ITEM_MST and then its description in POS_UOM_MST.
        /// Returns an empty string when the item is missing or has no unit code, and the last
        /// description read when several rows match.
        /// </summary>
        private string finditemunit(int itemid)
        {
            string item ="";
            DataSet ds = global.GetDataset("Select ITEM_UOM from POS_ITEM_MST where ID='" + itemid.ToString() + "'", "tbl");
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                if (r["ITEM_UOM"].ToString() != "")
                {
                    DataSet ds1 = global.GetDataset("Select UOM_DESC from POS_UOM_MST where ID='" + r["ITEM_UOM"].ToString() + "'", "gst");
                    foreach (DataRow rd in ds1.Tables[0].Rows)
                    {
                        item = rd["UOM_DESC"].ToString();
                    }
                }


            }
            return item;
        }
        /// <summary>
        /// Returns the name for this ID from fo_company_master: the last one read if several match,
        /// or an empty string if none. A null ID is sent as an empty string.
        /// </summary>
        private string findcompanyName(string company)
        {
            string name = "";
            DataSet r = GetParameterizedDataset("select name from fo_company_master where ID=@ID", "tbl", new SqlParameter("@ID", company ?? ""));
            foreach (DataRow r1 in r.Tables[0].Rows)
            {
                name= r1[0].ToString();
            }
            return name;
        }
        /// <summary>
        /// Same pattern as findcompanyName, for a group description in POS_Group_Mst.
        /// </summary>
        private string findcatName(string catid)
        {
            string name = "";
            DataSet r = GetParameterizedDataset("select Grp_Desc from POS_Group_Mst where ID=@ID", "tbl", new SqlParameter("@ID", catid ?? ""));
            foreach (DataRow r1 in r.Tables[0].Rows)
            {
                name = r1[0].ToString();
            }
            return name;
        }
        /// <summary>
        /// Runs sql on the shared global.conn with the given parameters and fills one table with
        /// the name in table. SqlDataAdapter.Fill opens the connection if it is closed and closes
        /// it afterwards, and leaves an already open connection open. A SqlParameter can belong to
        /// only one command's collection, so callers build new ones for each call.
        /// </summary>
        private DataSet GetParameterizedDataset(string sql, string table, params SqlParameter[] parameters)
        {
            using (SqlCommand cmd = new SqlCommand(sql, global.conn))
            {
                cmd.Parameters.AddRange(parameters);
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    da.Fill(ds, table);
                    return ds;
                }
            }
        }

       
    }
}
