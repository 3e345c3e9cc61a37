/*
 * Builds kitchen order tickets as ESC/POS text, encodes them in code page 437, appends a
 * feed-and-cut command and sends the bytes to each kitchen printer registered for the department
 * and this machine. Each KitchenFormat method groups the order's parallel item lists by
 * department, in first-seen order, and produces one ticket per department. The variants differ in
 * header fields, column layout and whether amounts, discount and taxes appear. When ShowFlag is
 * true the text goes to global.objmain.Set_ReturnValue instead of a printer, and KitchenMessage
 * prints a single free-text ticket for one department.
 */
using System;
using System.Collections;

using System.Data;
using System.Data.SqlClient;

using System.IO;

namespace Restaurant
{
    partial class OrderPrint
    {
        /// <summary>
        /// Prints one ticket per department with quantity and item name only, no prices, and a UID
        /// and Pax line for postype 0 or 3. itemname, itemKit, itemqty, itemremark and itemvariants
        /// are read at the same index, so each must hold at least itemname.Count entries; a shorter
        /// list throws and the method returns false.
        /// </summary>
        bool KitchenFormat14(string posName, string OrderNo, String dt, String time, String uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty
                                      , bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore, ArrayList itemvariants, string pax, string BillNo)
        {
            // Any exception ends the whole call with false, whether it comes from a bad cast, a
            // short list, an unparsable dt, a null field or the database. Tickets already sent for
            // earlier departments stay printed.
            try
            {

                // Collects the distinct department names from itemKit in first-seen order, so
                // {"Bar","Grill","Bar"} gives two tickets, Bar then Grill. Contains compares
                // strings exactly, so names differing only in case or trailing spaces become
                // separate departments.
                ArrayList Departments = new ArrayList();
                // The foreach casts each element to string, so a non-string entry throws
                // InvalidCastException and the method returns false.
                foreach (string c in itemKit)
                {
                    if (Departments.Contains(c))
                    {
                    }
                    else
                    {
                        Departments.Add(c);
                    }
                }
                // Declared outside the department loop so that, in show mode, the text of every
                // department is appended to one string rather than restarted.
                string sb_print;
                sb_print = "";
                foreach (string s in Departments)
                {
                    // In print mode the buffer is cleared for each department so each printer
                    // receives only its own ticket. In show mode it keeps growing, and the
                    // Set_ReturnValue call below passes the accumulated text after each
                    // department.
                    if (ShowFlag == false)
                        sb_print = "";
                    // A fresh stream per department. Disposing the writer at the end of the using
                    // block closes it, but MemoryStream.ToArray still returns the written bytes
                    // after closing, and the printing step relies on that.
                    MemoryStream stream = new System.IO.MemoryStream();
                    using (BinaryWriter writer = new System.IO.BinaryWriter(stream))
                    {
                        // ESC @ resets the printer to its defaults, so modes left from a previous
                        // job do not carry into this ticket.
                        sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                        // ESC a 1 centres the lines that follow; nothing later changes alignment,
                        // so the whole ticket is centred.
                        sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1);



                        // The loop runs linebefore + 1 times, so linebefore 2 feeds three blank
                        // lines and a negative value feeds none.
                        for (int l = 0; l <= linebefore; l++)
                        {
                            sb_print = sb_print + "\n";
                        }
                        // Only these four exact, case-sensitive codes add a banner; any other
                        // OrderFlag, including empty, prints none. Each banner sets its own ESC !
                        // print mode, which stays in force until the next ESC ! command.
                        if (OrderFlag == "C")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "******************VOID*******************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "***************MODIFIED****************\n";
                        }
                        if (OrderFlag == "R")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "*************RUNNING TABLE************\n";
                        }
                        if (OrderFlag == "O")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "****************REPRINT***************\n";
                        }


                        // The outlet name sets one print mode and the department line sets
                        // another; lines with no ESC ! prefix inherit whichever mode was set last.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(32) + posName + "\n";
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Department : " + s + "\n";
                        sb_print = sb_print + "------------------------------------------\n";
                        // Table for postype 0 or 8 and Room for postype 3; other postypes print
                        // neither. The dash rule after it inherits the mode of that line, or the
                        // department line's mode when none printed.
                        if (postype == "0" || postype == "8")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Table : " + tbl + "\n";
                        if (postype == "3")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Room : " + tbl + "\n";
                        sb_print = sb_print + "------------------------------------------\n";

                        // Resets the print mode before the column heading so the number row and
                        // user line below print in the same mode.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No             Date          Time     \n";

                        // 19 + 14 + 9 gives 42 columns, matching the 42-character rules. PadRight
                        // never truncates, so a longer OrderNo or date pushes the later columns
                        // right.
                        sb_print = sb_print + (OrderNo).PadRight(19) + (dt).PadRight(14) + (time).PadRight(9) + "\n";
                        // uid, and pax for postype 0 or 3, must be non-null, because PadRight on
                        // null throws and the ticket fails. Other postypes show only the user id.
                        if (postype == "0" || postype == "3")
                            sb_print = sb_print + "UID: " + (uid).PadRight(12) + "Pax: " + pax.PadRight(3) + "\n";
                        else
                            sb_print = sb_print + "User ID  : " + (uid).PadRight(12) + "\n";

                        // A remark switches the print mode, and the NC Guest line after it
                        // inherits that mode until the rule line resets it. An empty value skips
                        // its line, while a null one is not equal to "" and prints as the bare
                        // label.
                        if (orderRemark != "")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Remark  : " + orderRemark + "\n";
                        if (comptype != "")
                            sb_print = sb_print + "NC Guest: " + comptype + "\n";
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------\n";

                        sb_print = sb_print + "Qty  Item Name                          \n";
                        sb_print = sb_print + "------------------------------------------\n";

                        // Walks every item but prints only those whose itemKit entry equals this
                        // department, keeping the order in which they were supplied.
                        for (int x = 0; x <= (itemname.Count - 1); x++)
                        {
                            if (s == itemKit[x].ToString())
                            {
                                // Names up to 36 characters fit on one 41-column line after the
                                // 5-column quantity. A 50-character name prints its first 36
                                // characters beside the quantity and its last 14 on a continuation
                                // line indented five spaces.
                                if (itemname[x].ToString().Length <= 36)

                                    sb_print = sb_print + itemqty[x].ToString().PadRight(5) + (itemname[x].ToString().PadRight(36)) + "\n";
                                else
                                {
                                    sb_print = sb_print + itemqty[x].ToString().PadRight(5) + ((itemname[x].ToString()).Substring(0, 36)) + "\n";
                                    // The continuation is padded to 35 but never cut, so a name
                                    // longer than 71 characters gives a line wider than the 40
                                    // columns used elsewhere.
                                    sb_print = sb_print + "     " + ((itemname[x].ToString()).Substring(36)).PadRight(35) + "\n";
                                }
                                // A non-empty remark prints on its own line under the item, marked
                                // with "   **" and padded to 42 columns in total.
                                if (itemremark[x].ToString() != "")
                                    sb_print = sb_print + "   **" + itemremark[x].ToString().PadRight(37) + "\n";
                                if (itemvariants[x].ToString() != "")
                                {
                                    // Variants arrive as one '/'-separated string, such as "Extra
                                    // cheese/No onion", and each part gets its own line. An empty
                                    // part, as in "a//b", prints as a blank padded line.
                                    string[] vari = itemvariants[x].ToString().Split('/');
                                    foreach (string S in vari)
                                    {
                                        sb_print = sb_print + S.ToString().PadRight(40) + "\n";
                                    }
                                }
                            }
                        }
                        // Resets the print mode before the closing rule, so the order-number lines
                        // that follow print in that mode.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------\n";

                        // This query runs once per department, so every department's ticket
                        // repeats the delivery-platform order numbers for this bill. A null BillNo
                        // is treated as empty, and single quotes are doubled for the SQL literal.
                        // dt is read back from dd/MM/yyyy. Rows flagged Z or S are printed and all
                        // other flags are skipped.
                        DataSet ds99 = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + (BillNo ?? "").Replace("'", "''") + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow dr in ds99.Tables[0].Rows)
                        {
                            if (dr["Flag"].ToString() == "Z")
                            {
                                sb_print = sb_print + "Zomato Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                            else if (dr["Flag"].ToString() == "S")
                            {
                                sb_print = sb_print + "Swiggy Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                        }

                        // Feeds lineafter + 1 lines, so lineafter 0 still feeds one line before
                        // the cut.
                        for (int l = 0; l <= lineafter; l++)
                        {
                            sb_print = sb_print + "\n";
                        }

                        // ESC i is appended as text and encoded with the rest of the ticket. Code
                        // page 437 gives one byte per character, and characters outside that page
                        // are replaced by the encoder's fallback character.
                        sb_print = sb_print + Convert.ToChar(27).ToString() + "i";
                        writer.Write(System.Text.Encoding.GetEncoding(437).GetBytes(sb_print));

                        writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        writer.Write((byte)66);
                        writer.Write((byte)3);
                        // Flush pushes every byte into the MemoryStream before the writer is
                        // disposed and the stream is read.
                        writer.Flush();
                    }
                    // Print mode looks up each printer row flagged K for this department's kitchen
                    // code and this machine's name, and each row gets the same bytes. With no
                    // matching row nothing is printed for the department, yet the method still
                    // returns true.
                    if (ShowFlag == false)
                    {
                        SqlDataAdapter da2 = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", global.conn);
                        // findkitcode maps the department name to the code stored in POS_Printer.
                        // Prefixing "" turns a null result into an empty string, which matches
                        // only rows with an empty KIT_CODE.
                        da2.SelectCommand.Parameters.AddWithValue("@KitCode", "" + findkitcode(s));
                        da2.SelectCommand.Parameters.AddWithValue("@MachineName", "" + global.objmain.Get_MachineName());
                        DataSet ds2 = new DataSet();
                        // Fill opens global.conn if it is closed and returns it to that state
                        // afterwards, so no explicit Open is needed.
                        da2.Fill(ds2);
                        foreach (DataRow dr in ds2.Tables[0].Rows)
                        {
                            Print(dr["Printer"].ToString(), stream.ToArray());
                        }
                    }
                    else
                    {
                        // Show mode sends nothing to a printer. The text passed still holds the
                        // raw ESC control characters, and because the buffer is never cleared it
                        // holds every department processed so far.
                        global.objmain.Set_ReturnValue(sb_print);
                    }
                }

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Same flow as KitchenFormat14, with an Amount column, a per-department subtotal, the
        /// order's discount and tax rows, and a gross amount. The header shows a Server column from
        /// Steward in place of Pax. m_strtax rows run from index 0 to taxcount - 1, with the tax
        /// name in column 0 and the amount in column 1.
        /// </summary>
        bool KitchenFormat11(string posName, string OrderNo, String dt, String time, String uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty
                                       , bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore, ArrayList itemvariants, string[,] m_strtax, double discount, string BillNo)
        {
            try
            {
                // Same distinct, first-seen, case-sensitive grouping of departments as
                // KitchenFormat14.
                ArrayList Departments = new ArrayList();
                foreach (string c in itemKit)
                {
                    if (Departments.Contains(c))
                    {
                    }
                    else
                    {
                        Departments.Add(c);
                    }
                }
                string sb_print;
                sb_print = "";
                foreach (string s in Departments)
                {
                    // Show mode again keeps appending across departments; print mode starts each
                    // ticket empty.
                    if (ShowFlag == false)
                        sb_print = "";
                    MemoryStream stream = new System.IO.MemoryStream();
                    using (BinaryWriter writer = new System.IO.BinaryWriter(stream))
                    {
                        sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                        sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1);


                        // linebefore + 1 leading feeds, none when linebefore is negative.
                        for (int l = 0; l <= linebefore; l++)
                        {
                            sb_print = sb_print + "\n";
                        }
                        // Banners match exactly as in KitchenFormat14; an unknown flag prints
                        // none.
                        if (OrderFlag == "C")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "******************VOID*******************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "***************MODIFIED****************\n";
                        }
                        if (OrderFlag == "R")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "*************RUNNING TABLE************\n";
                        }
                        if (OrderFlag == "O")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "****************REPRINT***************\n";
                        }

                        // The department line has no ESC ! of its own, so it prints in the same
                        // mode as the Outlet line.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Outlet : " + posName + "\n";
                        sb_print = sb_print + "Department : " + s + "\n";
                        sb_print = sb_print + "------------------------------------------\n";
                        if (postype == "0" || postype == "8")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Table : " + tbl + "\n";
                        if (postype == "3")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Room : " + tbl + "\n";
                        sb_print = sb_print + "------------------------------------------\n";

                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No             Date          Time     \n";

                        sb_print = sb_print + (OrderNo).PadRight(19) + (dt).PadRight(14) + (time).PadRight(9) + "\n";
                        // Server appears for postype 0 or 3, while Table appears for 0 or 8, so
                        // postype 8 shows a table but no server. Steward must be non-null for 0 or
                        // 3.
                        if (postype == "0" || postype == "3")
                            sb_print = sb_print + "User ID  : " + (uid).PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                        else
                            sb_print = sb_print + "User ID  : " + (uid).PadRight(12) + "\n";

                        if (orderRemark != "")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Remark  : " + orderRemark + "\n";
                        if (comptype != "")
                            sb_print = sb_print + "NC Guest: " + comptype + "\n";
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------\n";
                        // The heading lines up with item rows: 5 columns for quantity, 25 for the
                        // name and 10 right-aligned for the amount, 40 in all.
                        sb_print = sb_print + "Qty  Item Name                    Amount\n";

                        sb_print = sb_print + "------------------------------------------\n";
                        // Declared inside the department loop, so each ticket totals only its own
                        // department's items.
                        double total;
                        total = 0;
                        for (int x = 0; x <= (itemname.Count - 1); x++)
                        {
                            if (s == itemKit[x].ToString())
                            {
                                if (itemname[x].ToString().Length <= 25)
                                    sb_print = sb_print + itemqty[x].ToString().PadRight(5) + (itemname[x].ToString().PadRight(25)) + (Convert.ToDouble(itemqty[x]) * Convert.ToDouble(itemRate[x])).ToString("0.00").PadLeft(10) + "\n";
                                else
                                {
                                    sb_print = sb_print + itemqty[x].ToString().PadRight(5) + (itemname[x].ToString()).Substring(0, 25) + (Convert.ToDouble(itemqty[x]) * Convert.ToDouble(itemRate[x])).ToString("0.00").PadLeft(10) + "\n";
                                    // Overflow beyond 25 characters goes on its own line with no
                                    // indent, padded to 40, and is never cut.
                                    sb_print = sb_print + (itemname[x].ToString()).Substring(25).PadRight(40) + "\n";
                                }

                                // The subtotal adds the unrounded products, so it can differ in
                                // the last digit from the sum of the rounded amounts printed
                                // above.
                                total = total + (Convert.ToDouble(itemqty[x]) * Convert.ToDouble(itemRate[x]));
                                if (itemremark[x].ToString() != "")
                                    sb_print = sb_print + "   **" + itemremark[x].ToString().PadRight(37) + "\n";
                                if (itemvariants[x].ToString() != "")
                                {
                                    string[] vari = itemvariants[x].ToString().Split('/');
                                    foreach (string S in vari)
                                    {
                                        sb_print = sb_print + S.ToString().PadRight(40) + "\n";
                                    }

                                }
                            }
                        }
                        sb_print = sb_print + "------------------------------------------\n";
                        // "Sub Total:" is 10 characters and the value is right-aligned in 30,
                        // giving 40 columns.
                        sb_print = sb_print + "Sub Total:" + (total).ToString("0.00").PadLeft(30) + "\n";
                        // discount and m_strtax are not split by department, so every department's
                        // ticket shows the full discount and tax lines against its own subtotal.
                        // Example: subtotal 300, discount 20 and taxes 9 and 9 print Gross Amount
                        // 298.00.
                        if (discount != 0)
                        {
                            sb_print = sb_print + "Discount: " + (discount).ToString("0.00").PadLeft(30) + "\n";
                            total = total - discount;
                        }
                        // taxcount, a member of this class, sets how many rows are read. Zero
                        // prints no tax lines, and a value beyond the array's first dimension
                        // throws and the call returns false.
                        for (int x = 0; x <= (taxcount - 1); x++)
                        {
                            // Rows whose amount parses to zero are skipped; a non-numeric amount
                            // throws.
                            if (Convert.ToDouble(m_strtax[x, 1]) != 0)
                            {
                                total = total + Convert.ToDouble(m_strtax[x, 1]);
                                sb_print = sb_print + (m_strtax[x, 0].ToString()).PadRight(30) + (Convert.ToDouble(m_strtax[x, 1])).ToString("0.00").PadLeft(10) + "\n";
                            }
                        }


                        // The label padded to 20 plus the total right-aligned in 20 keeps the
                        // 40-column width.
                        sb_print = sb_print + ("Gross Amount:").PadRight(20) + (total).ToString("0.00").PadLeft(20) + "\n";
                        sb_print = sb_print + "------------------------------------------\n";
                        // Same order-number lookup as KitchenFormat14, placed after the gross
                        // amount. The '/' in both format strings stands for the current culture's
                        // date separator, and a dt that fails to parse ends the call before this
                        // department is printed.
                        DataSet ds99 = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + (BillNo ?? "").Replace("'", "''") + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow dr in ds99.Tables[0].Rows)
                        {
                            if (dr["Flag"].ToString() == "Z")
                            {
                                sb_print = sb_print + "Zomato Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                            else if (dr["Flag"].ToString() == "S")
                            {
                                sb_print = sb_print + "Swiggy Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                        }
                        // lineafter + 1 trailing feeds before the cut.
                        for (int l = 0; l <= lineafter; l++)
                        {
                            sb_print = sb_print + "\n";
                        }
                        // ESC i is encoded with the text, and the GS V bytes follow as raw bytes.
                        sb_print = sb_print + Convert.ToChar(27).ToString() + "i";
                        writer.Write(System.Text.Encoding.GetEncoding(437).GetBytes(sb_print));

                        writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        writer.Write((byte)66);
                        writer.Write((byte)3);
                        writer.Flush();

                    }
                    // Printer routing per department works as in KitchenFormat14; zero matching
                    // printers still returns true.
                    if (ShowFlag == false)
                    {
                        SqlDataAdapter da2 = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", global.conn);
                        da2.SelectCommand.Parameters.AddWithValue("@KitCode", "" + findkitcode(s));
                        da2.SelectCommand.Parameters.AddWithValue("@MachineName", "" + global.objmain.Get_MachineName());
                        DataSet ds2 = new DataSet();
                        da2.Fill(ds2);
                        foreach (DataRow dr in ds2.Tables[0].Rows)
                        {
                            Print(dr["Printer"].ToString(), stream.ToArray());
                        }
                    }
                    else
                    {
                        // Receives the text accumulated over all departments handled so far.
                        global.objmain.Set_ReturnValue(sb_print);
                    }
                }

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Same layout and totals as KitchenFormat11, plus Guest Name and Guest Phone lines when
        /// given. The outlet, KOT heading and item table print in the ESC ! 16 mode rather than 8.
        /// </summary>
        bool KitchenFormat12(string posName, string OrderNo, String dt, String time, String uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty
                               , bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore, ArrayList itemvariants, string[,] m_strtax, double discount, string GuestName, string Phone, string BillNo)
        {
            try
            {
                // Department grouping is the same as in the other formats.
                ArrayList Departments = new ArrayList();
                foreach (string c in itemKit)
                {
                    if (Departments.Contains(c))
                    {
                    }
                    else
                    {
                        Departments.Add(c);
                    }
                }
                string sb_print;
                sb_print = "";
                foreach (string s in Departments)
                {
                    // Show mode accumulates text across departments here too.
                    if (ShowFlag == false)
                        sb_print = "";
                    MemoryStream stream = new System.IO.MemoryStream();
                    using (BinaryWriter writer = new System.IO.BinaryWriter(stream))
                    {
                        sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                        sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1);



                        // linebefore + 1 leading feeds.
                        for (int l = 0; l <= linebefore; l++)
                        {
                            sb_print = sb_print + "\n";
                        }
                        if (OrderFlag == "C")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "******************VOID*******************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "***************MODIFIED****************\n";
                        }
                        if (OrderFlag == "R")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "*************RUNNING TABLE************\n";
                        }
                        if (OrderFlag == "O")
                        {
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "****************REPRINT***************\n";
                        }

                        // The department line inherits this mode because it has no ESC ! prefix.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Outlet : " + posName + "\n";
                        sb_print = sb_print + "Department : " + s + "\n";
                        sb_print = sb_print + "------------------------------------------\n";
                        // An empty GuestName or Phone skips its line, but a null one is not equal
                        // to "" and throws on PadRight, ending the call with false. 12 + 28 and 13
                        // + 27 keep both lines at 40 columns.
                        if (GuestName != "")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Guest Name: " + GuestName.PadRight(28) + "\n";
                        if (Phone != "")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Guest Phone: " + Phone.PadRight(27) + "\n";

                        // Table for postype 0 or 8, Room for 3, as in the other formats.
                        if (postype == "0" || postype == "8")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Table : " + tbl + "\n";
                        if (postype == "3")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "Room : " + tbl + "\n";
                        sb_print = sb_print + "------------------------------------------\n";

                        // The number row and user line below inherit this mode.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "KOT No             Date          Time     \n";

                        sb_print = sb_print + (OrderNo).PadRight(19) + (dt).PadRight(14) + (time).PadRight(9) + "\n";
                        // Server for postype 0 or 3 only; Steward must then be non-null.
                        if (postype == "0" || postype == "3")
                            sb_print = sb_print + "User ID  : " + (uid).PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                        else
                            sb_print = sb_print + "User ID  : " + (uid).PadRight(12) + "\n";

                        if (orderRemark != "")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Remark  : " + orderRemark + "\n";
                        if (comptype != "")
                            sb_print = sb_print + "NC Guest: " + comptype + "\n";
                        // Sets the mode again, so the item table, totals and order-number lines
                        // all print in it.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "------------------------------------------\n";
                        sb_print = sb_print + "Qty  Item Name                    Amount\n";
                        sb_print = sb_print + "------------------------------------------\n";
                        double total;
                        total = 0;
                        for (int x = 0; x <= (itemname.Count - 1); x++)
                        {
                            if (s == itemKit[x].ToString())
                            {
                                // Same 5 + 25 + 10 item row and unindented name overflow as
                                // KitchenFormat11.
                                if (itemname[x].ToString().Length <= 25)
                                    sb_print = sb_print + itemqty[x].ToString().PadRight(5) + (itemname[x].ToString().PadRight(25)) + (Convert.ToDouble(itemqty[x]) * Convert.ToDouble(itemRate[x])).ToString("0.00").PadLeft(10) + "\n";
                                else
                                {
                                    sb_print = sb_print + itemqty[x].ToString().PadRight(5) + (itemname[x].ToString()).Substring(0, 25) + (Convert.ToDouble(itemqty[x]) * Convert.ToDouble(itemRate[x])).ToString("0.00").PadLeft(10) + "\n";
                                    sb_print = sb_print + (itemname[x].ToString()).Substring(25).PadRight(40) + "\n";
                                }

                                // Per-department subtotal of unrounded qty × rate products.
                                total = total + (Convert.ToDouble(itemqty[x]) * Convert.ToDouble(itemRate[x]));
                                if (itemremark[x].ToString() != "")
                                    sb_print = sb_print + "   **" + itemremark[x].ToString().PadRight(37) + "\n";
                                if (itemvariants[x].ToString() != "")
                                {
                                    string[] vari = itemvariants[x].ToString().Split('/');
                                    foreach (string S in vari)
                                    {
                                        sb_print = sb_print + S.ToString().PadRight(40) + "\n";
                                    }

                                }
                            }
                        }
                        sb_print = sb_print + "------------------------------------------\n";
                        sb_print = sb_print + "Sub Total:" + (total).ToString("0.00").PadLeft(30) + "\n";
                        // The whole order's discount is subtracted from this department's subtotal
                        // when non-zero.
                        if (discount != 0)
                        {
                            sb_print = sb_print + "Discount: " + (discount).ToString("0.00").PadLeft(30) + "\n";
                            total = total - discount;
                        }
                        // Tax rows 0 to taxcount - 1 with a non-zero amount are added and printed.
                        for (int x = 0; x <= (taxcount - 1); x++)
                        {
                            if (Convert.ToDouble(m_strtax[x, 1]) != 0)
                            {
                                total = total + Convert.ToDouble(m_strtax[x, 1]);
                                sb_print = sb_print + (m_strtax[x, 0].ToString()).PadRight(30) + (Convert.ToDouble(m_strtax[x, 1])).ToString("0.00").PadLeft(10) + "\n";
                            }
                        }
                        sb_print = sb_print + ("Gross Amount:").PadRight(20) + (total).ToString("0.00").PadLeft(20) + "\n";
                        sb_print = sb_print + "------------------------------------------\n";
                        // dt must parse as dd/MM/yyyy in the current culture or the call returns
                        // false.
                        DataSet ds99 = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + (BillNo ?? "").Replace("'", "''") + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow dr in ds99.Tables[0].Rows)
                        {
                            if (dr["Flag"].ToString() == "Z")
                            {
                                sb_print = sb_print + "Zomato Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                            else if (dr["Flag"].ToString() == "S")
                            {
                                sb_print = sb_print + "Swiggy Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                        }
                        // lineafter + 1 trailing feeds.
                        for (int l = 0; l <= lineafter; l++)
                        {
                            sb_print = sb_print + "\n";
                        }
                        sb_print = sb_print + Convert.ToChar(27).ToString() + "i";
                        writer.Write(System.Text.Encoding.GetEncoding(437).GetBytes(sb_print));

                        writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        writer.Write((byte)66);
                        writer.Write((byte)3);
                        writer.Flush();

                    }
                    // One copy of the ticket goes to each matching printer row for this department
                    // and machine.
                    if (ShowFlag == false)
                    {
                        SqlDataAdapter da2 = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", global.conn);
                        da2.SelectCommand.Parameters.AddWithValue("@KitCode", "" + findkitcode(s));
                        da2.SelectCommand.Parameters.AddWithValue("@MachineName", "" + global.objmain.Get_MachineName());
                        DataSet ds2 = new DataSet();
                        da2.Fill(ds2);
                        foreach (DataRow dr in ds2.Tables[0].Rows)
                        {
                            Print(dr["Printer"].ToString(), stream.ToArray());
                        }
                    }
                    else
                    {
                        // Receives the accumulated text of all departments so far.
                        global.objmain.Set_ReturnValue(sb_print);
                    }
                }

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Prints a free-text message to each kitchen printer registered for Kitchen on this
        /// machine. It has no show mode and always sends to the printers. It returns false on any
        /// exception, including a database error, and true even when no printer row matches.
        /// </summary>
        public bool KitchenMessage(string Kitchen, string Table, string Message, string posName)
        {
            try
            {
                string sb_print;

                sb_print = "";

                MemoryStream stream = new System.IO.MemoryStream();
                using (BinaryWriter writer = new System.IO.BinaryWriter(stream))
                {
                    // ESC @ resets the printer before the message so earlier print modes do not
                    // carry over.
                    sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();


                    sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1);

                    // The banner sets one mode and the outlet line another; the Department line
                    // inherits the outlet line's mode.
                    sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "** MESSAGE **\n";

                    sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Outlet : " + posName + "\n";
                    sb_print = sb_print + "Department : " + Kitchen + "\n";
                    sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + Table + "\n";
                    // The date comes from Get_SYSDATE on global.objmain while the time comes from
                    // the local clock through DateTime.Now, so the two parts have different
                    // sources.
                    sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Date & Time : " + global.objmain.Get_SYSDATE().ToString("dd/MM/yyyy") + " " + DateTime.Now.ToString("HH:mm") + "\n";
                    sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "------------------------------------------\n";
                    // The message is printed as given, with no wrapping or padding by this method.
                    sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + Message + "\n";

                    sb_print = sb_print + "------------------------------------------\n";

                    // A fixed feed of seven lines, 0 through 6, takes the place of the lineafter
                    // setting used by the formats.
                    for (int l = 0; l <= 6; l++)
                    {
                        sb_print = sb_print + "\n";
                    }
                    // ESC i is encoded with the text, and the GS V bytes follow as raw bytes.
                    sb_print = sb_print + Convert.ToChar(27).ToString() + "i";
                    writer.Write(System.Text.Encoding.GetEncoding(437).GetBytes(sb_print));

                    writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    writer.Write((byte)66);
                    writer.Write((byte)3);
                    writer.Flush();
                }
                // Kitchen is turned into a kitchen code through findkitcode, the same way a
                // department name is in the format methods.
                SqlDataAdapter da2 = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", global.conn);
                da2.SelectCommand.Parameters.AddWithValue("@KitCode", "" + findkitcode(Kitchen));
                da2.SelectCommand.Parameters.AddWithValue("@MachineName", "" + global.objmain.Get_MachineName());
                DataSet ds2 = new DataSet();
                da2.Fill(ds2);
                foreach (DataRow dr in ds2.Tables[0].Rows)
                {
                    Print(dr["Printer"].ToString(), stream.ToArray());
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Prints a Bill Modify ticket for each department, listing that department's items with
        /// the name first, the quantity last and no variants. A table line prints only for postype
        /// 0, not 8.
        /// </summary>
        bool KitchenFormat1BillKitchen(string posName, string OrderNo, String dt, String time, String uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty
                                         , bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, int lineafter)
        {
            // Any exception returns false, with earlier departments already printed.
            try
            {
                // Distinct departments in first-seen order, compared case-sensitively.
                ArrayList Departments = new ArrayList();
                foreach (string c in itemKit)
                {
                    if (Departments.Contains(c))
                    {
                    }
                    else
                    {
                        Departments.Add(c);
                    }
                }
                foreach (string s in Departments)
                {
                    // Declared inside the loop, so in show mode each Set_ReturnValue call receives
                    // only that department's ticket, unlike the other formats where the text
                    // accumulates.
                    string sb_print = "";
                    MemoryStream stream = new System.IO.MemoryStream();
                    using (BinaryWriter writer = new System.IO.BinaryWriter(stream))
                    {
                        sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                        sb_print = sb_print + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1);

                        // The banner prints unconditionally and sets the mode for the lines up to
                        // the outlet line.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "*************Bill Modify*************\n";


                        // The department line inherits this mode.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Outlet : " + posName + "\n";
                        sb_print = sb_print + "Department : " + s + "\n";
                        if (postype == "0")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                        // Room for postype 3; other postypes besides 0 print no location line.
                        if (postype == "3")
                            sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Room : " + tbl + "\n";
                        // Resets the mode before the KOT heading, so the number row, user line and
                        // remark print in it.
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No             Date          Time     \n";

                        sb_print = sb_print + (OrderNo).PadRight(19) + (dt).PadRight(14) + (time).PadRight(9) + "\n";
                        // Server for postype 0 only; Steward must then be non-null.
                        if (postype == "0")
                            sb_print = sb_print + "User ID  : " + (uid).PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                        else
                            sb_print = sb_print + "User ID  : " + (uid).PadRight(12) + "\n";

                        // The remark has no mode prefix here and inherits the mode set by the KOT
                        // heading.
                        if (orderRemark != "")
                            sb_print = sb_print + "Remark  : " + orderRemark + "\n";
                        sb_print = sb_print + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------\n";
                        // The name comes first in 36 columns and the quantity is right-aligned in
                        // 5, 41 in all.
                        sb_print = sb_print + "Item Name                              Qty\n";
                        sb_print = sb_print + "------------------------------------------\n";

                        for (int x = 0; x <= (itemname.Count - 1); x++)
                        {
                            // Items of other departments are skipped, keeping the supplied order.
                            if (s != itemKit[x].ToString()) continue;
                            // A name of exactly 36 characters still fits on one line. A
                            // 40-character name with qty 2 prints its first 36 characters followed
                            // directly by "2" with no padding, then its last 4 characters on the
                            // next line padded to 40.
                            if (itemname[x].ToString().Length <= 36)
                                sb_print = sb_print + (itemname[x].ToString()).PadRight(36) + (itemqty[x].ToString()).PadLeft(5) + "\n";
                            else
                            {
                                sb_print = sb_print + (itemname[x].ToString()).Substring(0, 36) + (itemqty[x]).ToString() + "\n";
                                sb_print = sb_print + ((itemname[x].ToString()).Substring(36).PadRight(40) + "\n");
                            }
                            // Remarks in this format are marked "   ##" instead of "   **".
                            if (itemremark[x].ToString() != "")
                                sb_print = sb_print + "   ##" + itemremark[x].ToString().PadRight(37) + "\n";

                        }

                        // This format ends with a rule and does no order-number lookup.
                        sb_print = sb_print + "------------------------------------------\n";
                        // lineafter + 1 trailing feeds, none when lineafter is negative.
                        for (int l = 0; l <= lineafter; l++)
                        {
                            sb_print = sb_print + "\n";
                        }
                        sb_print = sb_print + Convert.ToChar(27).ToString() + "i";
                        writer.Write(System.Text.Encoding.GetEncoding(437).GetBytes(sb_print));

                        writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        writer.Write((byte)66);
                        writer.Write((byte)3);
                        writer.Flush();
                    }
                    // One copy per matching printer row; none matching still returns true.
                    if (ShowFlag == false)
                    {
                        SqlDataAdapter da2 = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", global.conn);
                        da2.SelectCommand.Parameters.AddWithValue("@KitCode", "" + findkitcode(s));
                        da2.SelectCommand.Parameters.AddWithValue("@MachineName", "" + global.objmain.Get_MachineName());
                        DataSet ds2 = new DataSet();
                        da2.Fill(ds2);
                        foreach (DataRow dr in ds2.Tables[0].Rows)
                        {
                            Print(dr["Printer"].ToString(), stream.ToArray());
                        }
                    }
                    else
                    {
                        // Only the current department's text is passed, since the buffer is local
                        // to the loop.
                        global.objmain.Set_ReturnValue(sb_print);
                    }
                }

                return true;
            }
            catch { return false; }
        }

    }
}
