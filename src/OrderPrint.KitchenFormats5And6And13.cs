/*
 * Builds ESC/POS slips for a restaurant order: a bill-modify slip, table-transfer slips and three
 * variants of the kitchen ticket. Each method encodes its text in code page 437 and appends a
 * feed-and-cut sequence. The bytes go to printers listed in POS_Printer for this machine, or the
 * text is handed back through @global.objmain when previewing. The transfer and kitchen methods
 * first collect the distinct department names from itemKit in first-seen order. They then build
 * one slip per department, and each kitchen ticket keeps only the items whose itemKit entry
 * matches, reading itemname, itemqty, itemremark and, for format 13, variants as lists indexed in
 * step. Every method relies on shared state in @global (conn, GetDataset, objmain) and returns
 * false whenever any step throws; slips already sent before the failure stay printed.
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
        /// Builds one bill-modify slip that lists all items regardless of department. It then sends
        /// the slip to every printer row flagged 'B' for this machine or, when ShowFlag is true,
        /// returns the text for preview. Any exception, including an itemqty or itemremark list
        /// shorter than itemname, makes it return false.
        /// </summary>
        private bool KitchenFormat1Bill(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, int lineafter)
        {
            try
            {
                // PrintData carries control characters and text in one string that is encoded once
                // at the end, so every escape sequence must be appended as chars in the right
                // place within the text.
                string PrintData = "";

                // The stream sits outside the using block. Disposing the writer closes it, but
                // MemoryStream.ToArray still returns the written bytes on a closed stream.
                MemoryStream memstream_ = new MemoryStream();
                using (BinaryWriter binaryWriter_ = new BinaryWriter(memstream_))
                {
                    // ESC @ resets the printer to its defaults, so modes left over from a previous
                    // job do not carry into this one.
                    PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                    // ESC a 1 centers every following line. Nothing later returns to left
                    // alignment, so the whole slip prints centered.
                    PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();

                    // ESC ! 16 selects double height, and an ESC ! mode stays in force until the
                    // next ESC !. The title therefore prints tall, and the outlet line below
                    // switches to 8, emphasized at normal size.
                    PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "*************Bill Modify*************\n";

                    PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Outlet : " + posName + "\n";

                    // postype "0" prints the table and "3" prints the room, both at double height.
                    // Any other postype prints neither line.
                    if (postype == "0")
                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Table : " + tbl + "\n";

                    if (postype == "3")
                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Room : " + tbl + "\n";

                    // The header and the value row use columns of 19, 14 and 9, which makes 42
                    // characters. PadRight never truncates, so a longer order number pushes the
                    // date and time to the right.
                    PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "KOT No             Date          Time     \n";

                    PrintData = PrintData + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";

                    // Here the server name appears only for postype "0"; the kitchen formats below
                    // also show it for "3".
                    if (postype == "0")
                        PrintData = PrintData + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                    else
                        PrintData = PrintData + "User ID  : " + uid.PadRight(12) + "\n";

                    // An empty orderRemark skips this line. A null remark is not equal to "" and
                    // concatenates as empty, so it prints a bare 'Remark' label.
                    if (orderRemark != "")
                        PrintData = PrintData + "Remark  : " + orderRemark + "\n";

                    PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "------------------------------------------\n";
                    PrintData = PrintData + "Item Name                              Qty\n";
                    PrintData = PrintData + "------------------------------------------\n";

                    // itemqty and itemremark are read at the same index as itemname, so both need
                    // at least as many entries as itemname or the loop throws.
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        // Names longer than 36 characters are split. The first 36 characters go on
                        // the quantity line and the rest on a second line padded to 40. For a
                        // 50-character name, characters 0 to 35 print with the quantity, and
                        // characters 36 to 49 follow on their own line.
                        if (itemname[i].ToString().Length > 36)
                        {
                            // In this slip the quantity follows the 36 characters with no padding,
                            // unlike the short-name branch, which right-aligns it in 5 columns.
                            PrintData = PrintData + itemname[i].ToString().Substring(0, 36) + itemqty[i].ToString() + "\n";
                            PrintData = PrintData + itemname[i].ToString().Substring(36).PadRight(40) + "\n";
                        }
                        else
                        {
                            // 36 name columns plus a 5-column right-aligned quantity give a
                            // 41-character row. A quantity wider than 5 characters is not cut.
                            PrintData = PrintData + itemname[i].ToString().PadRight(36) + itemqty[i].ToString().PadLeft(5) + "\n";
                        }
                        // Remarks are marked "##" on this slip, while the kitchen tickets use
                        // "**". The 5 prefix characters plus 37 padded characters make 42.
                        if (itemremark[i].ToString() != "")
                            PrintData = PrintData + "   ##" + itemremark[i].ToString().PadRight(37) + "\n";
                    }

                    PrintData = PrintData + "------------------------------------------\n";

                    // The loop runs lineafter + 1 times, so 0 feeds one blank line and 3 feeds
                    // four. Any value of -1 or less feeds none.
                    for (int i = 0; i <= lineafter; i++)
                    {
                        PrintData = PrintData + "\n";
                    }

                    // ESC i is a partial-cut command in the ESC/POS set. It travels inside the
                    // string, so the preview text contains it too.
                    PrintData = PrintData + Convert.ToChar(27) + "i";

                    // Code page 437 maps each character to one byte, so 27, 64, 97 and the mode
                    // values pass through unchanged. Characters that the code page lacks are
                    // replaced by '?'.
                    binaryWriter_.Write(System.Text.Encoding.GetEncoding(437).GetBytes(PrintData));

                    // Every job in this class ends with GS V 66 3 (feed and cut) after ESC i.
                    binaryWriter_.Write((byte)29); binaryWriter_.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    binaryWriter_.Write((byte)0x42); // m = 66: feed to the cutter plus n, then partial cut
                    binaryWriter_.Write((byte)0x03); // n = 3 motion units
                    // Flush pushes the cut bytes into the stream before ToArray reads it below.
                    binaryWriter_.Flush();

                    // When ShowFlag is false, the same byte array goes to every matching printer.
                    // If no rows match, nothing prints but the method still returns true.
                    if (!ShowFlag)
                    {

                        // Only rows with Flag 'B' and this machine's name qualify. Prefixing ""
                        // turns a null machine name into an empty string before it is bound as a
                        // parameter.
                        SqlDataAdapter da = new SqlDataAdapter("select * from POS_Printer where Flag='B' and MachineName=@MachineName", @global.conn);
                        da.SelectCommand.Parameters.AddWithValue("@MachineName", "" + @global.objmain.Get_MachineName());
                        DataSet ds = new DataSet();
                        da.Fill(ds);

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each printer name from the result gets the complete byte array. A
                            // failure here or in the query returns false, but printers earlier in
                            // the loop have already received the slip.
                            Print(dr["Printer"].ToString(), memstream_.ToArray());
                        }
                    }
                    else
                    {
                        // Preview returns the string with its control characters but without the
                        // trailing cut bytes.
                        @global.objmain.Set_ReturnValue(PrintData);
                    }
                }
                // This point is reached only when no step threw, whether or not anything was
                // printed.
                return true;
            }
            catch
            {
                // Every failure, from mismatched list sizes to database or printer errors,
                // collapses into false, and the exception is discarded.
                return false;
            }
        }

        /// <summary>
        /// Prints one table-transfer slip per distinct department in itemKit, each giving the
        /// source and destination tables. Each slip goes to that department's kitchen printers on
        /// this machine. There is no preview path.
        /// </summary>
        private bool TableTransfer(string posName, string OrderNo, string dt, string time, string uid, string tbl, ArrayList itemKit, string totbl)
        {
            try
            {
                // kit collects distinct department names in first-seen order; for example, itemKit
                // A, B, A, C yields A, B, C. An element that is not a string fails the cast in
                // foreach and makes the method return false.
                ArrayList kit = new ArrayList();
                foreach (string s in itemKit)
                {
                    if (kit.Contains(s))
                    {
                        continue;
                    }
                    kit.Add(s);
                }

                // Each department gets a fresh string and stream, so slips never share content.
                foreach (string s in kit)
                {
                    string PrintData = "";

                    MemoryStream memstream_ = new MemoryStream();
                    using (BinaryWriter binaryWriter_ = new BinaryWriter(memstream_))
                    {
                        PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                        PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();

                        // ESC ! 32 prints the title double width. The next line switches to 16,
                        // double height, which then holds for the rest of the slip.
                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "*****Table Transfer*****\n";

                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "POS : " + posName + "\n";
                        PrintData = PrintData + "Department : " + s + "\n";
                        // The date is padded to 14 columns, followed by a space and the time
                        // padded to 9.
                        PrintData = PrintData + "Date & Time : " + dt.PadRight(14) + " " + time.PadRight(9) + "\n";

                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "From Table : " + tbl + "\n";
                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "To Table : " + totbl + "\n";

                        PrintData = PrintData + "------------------------------------------\n";

                        // Four fixed blank lines feed the text past the cutter; this slip takes no
                        // count of lines to feed.
                        PrintData = PrintData + "\n";
                        PrintData = PrintData + "\n";
                        PrintData = PrintData + "\n";
                        PrintData = PrintData + "\n";

                        PrintData = PrintData + Convert.ToChar(27) + "i";

                        binaryWriter_.Write(System.Text.Encoding.GetEncoding(437).GetBytes(PrintData));

                        binaryWriter_.Write((byte)29); binaryWriter_.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        binaryWriter_.Write((byte)0x42); // m = 66: feed to the cutter plus n, then partial cut
                        binaryWriter_.Write((byte)0x03); // n = 3 motion units
                        binaryWriter_.Flush();

                        // Kitchen printers are chosen by Flag 'K', the code findkitcode returns
                        // for the department name, and this machine's name. A department with no
                        // matching row prints nothing, and the loop moves on.
                        SqlDataAdapter da = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", @global.conn);
                        da.SelectCommand.Parameters.AddWithValue("@KitCode", "" + findkitcode(s));
                        da.SelectCommand.Parameters.AddWithValue("@MachineName", "" + @global.objmain.Get_MachineName());
                        DataSet ds = new DataSet();
                        da.Fill(ds);

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            Print(dr["Printer"].ToString(), memstream_.ToArray());
                        }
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
        /// Builds one kitchen ticket per distinct department, listing only that department's items.
        /// Each ticket carries a banner for the order state, the optional remark and
        /// complimentary-guest lines, and any order numbers stored for the bill in POS_AGG_Order.
        /// Each ticket goes to the department's kitchen printers, or its text is returned when
        /// previewing.
        /// </summary>
        private bool KitchenFormat5(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore, string BillNo)
        {
            try
            {
                ArrayList kit = new ArrayList();
                foreach (string s in itemKit)
                {
                    if (kit.Contains(s))
                    {
                        continue;
                    }
                    kit.Add(s);
                }

                // PrintData is declared outside the loop. When printing it is cleared for each
                // department, but in preview it keeps growing, so each Set_ReturnValue call
                // receives the tickets of all departments built so far, each starting with its own
                // ESC @.
                string PrintData ="";

                foreach (string s in kit)
                {
                    if (!ShowFlag)
                        PrintData = "";
                    MemoryStream memstream_ = new MemoryStream();
                    using (BinaryWriter binaryWriter_ = new BinaryWriter(memstream_))
                    {
                        PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                        PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();

                        // The top margin is linebefore + 1 blank lines; for example, 0 gives one
                        // line and 2 gives three.
                        for (int i = 0; i <= linebefore; i++)
                        {
                            PrintData = PrintData + "\n";
                        }

                        // OrderFlag values C, M, R and O each add one banner. Any other value adds
                        // none.
                        if (OrderFlag == "C")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "******************VOID*******************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "***************MODIFIED****************\n";
                        }
                        if (OrderFlag == "R")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "*************RUNNING TABLE************\n";
                        }
                        if (OrderFlag == "O")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "****************REPRINT***************\n";
                        }

                        // Every ESC ! in the rest of this ticket selects 16, so the whole body,
                        // item list included, prints at double height.
                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Outlet : " + posName + "\n";
                        PrintData = PrintData + "Department : " + s + "\n";

                        // postype "8" also counts as a table here, unlike in KitchenFormat1Bill.
                        if (postype == "0" || postype=="8")
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Table : " + tbl + "\n";

                        if (postype == "3")
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Room : " + tbl + "\n";

                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "KOT No             Date          Time     \n";

                        PrintData = PrintData + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";

                        // The server line appears for postype "0" and "3"; other types show only
                        // the user ID.
                        if (postype == "0"||postype=="3")
                            PrintData = PrintData + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                        else
                            PrintData = PrintData + "User ID  : " + uid.PadRight(12) + "\n";

                        if (orderRemark != "")
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Remark  : " + orderRemark + "\n";
                        
                        // A non-empty comptype adds an "NC Guest" line naming it.
                        if (comptype != "")
                            PrintData = PrintData + "NC Guest: " + comptype + "\n";

                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "------------------------------------------\n";
                        PrintData = PrintData + "Item Name                              Qty\n";
                        PrintData = PrintData + "------------------------------------------\n";

                        // itemKit is read at index i alongside itemname, so it must be parallel to
                        // itemname. Each item therefore prints only on the ticket of its own
                        // department.
                        for (int i = 0; i <= itemname.Count - 1; i++)
                        {
                            if (s == itemKit[i].ToString())
                            {
                                if (itemname[i].ToString().Length > 36)
                                {
                                    // Unlike on the bill-modify slip, the quantity on a split
                                    // name's first line is right-aligned in 5 columns here as
                                    // well.
                                    PrintData = PrintData + itemname[i].ToString().Substring(0, 36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                    PrintData = PrintData + itemname[i].ToString().Substring(36).PadRight(40) + "\n";
                                }
                                else
                                {
                                    PrintData = PrintData + itemname[i].ToString().PadRight(36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                }
                                if (itemremark[i].ToString() != "")
                                    PrintData = PrintData + "   **" + itemremark[i].ToString().PadRight(37) + "\n";
                            }
                        }

                        PrintData = PrintData + "------------------------------------------\n";
                        // This lookup runs once per department and returns the same rows each
                        // time. dt is read back from dd/MM/yyyy and sent as yyyy/MM/dd, and a
                        // null BillNo is searched as an empty bill number.
                        DataSet dsg = @global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + (BillNo ?? "").Replace("'", "''") + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        // Rows flagged 'Z' or 'S' each add one labelled line with the stored order
                        // number. Rows with other flags add nothing, and an empty result leaves
                        // the ticket unchanged.
                        foreach (DataRow dr in dsg.Tables[0].Rows)
                        {
                            if (dr["Flag"].ToString() == "Z")
                            {
                                PrintData = PrintData + "Zomato Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                            else if (dr["Flag"].ToString() == "S")
                            {
                                PrintData = PrintData + "Swiggy Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                        }
                        // lineafter + 1 feed lines follow the optional order-number lines, so the
                        // cut lands below them.
                        for (int i = 0; i <= lineafter; i++)
                        {
                            PrintData = PrintData + "\n";
                        }

                        PrintData = PrintData + Convert.ToChar(27) + "i";

                        binaryWriter_.Write(System.Text.Encoding.GetEncoding(437).GetBytes(PrintData));

                        binaryWriter_.Write((byte)29); binaryWriter_.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        binaryWriter_.Write((byte)0x42); // m = 66: feed to the cutter plus n, then partial cut
                        binaryWriter_.Write((byte)0x03); // n = 3 motion units
                        binaryWriter_.Flush();

                        // ShowFlag decides for each department whether the ticket is sent to
                        // printers or the accumulated text is returned.
                        if (!ShowFlag)
                        {
                            // This is the same kitchen-printer lookup as in TableTransfer, run
                            // once per department while the writer is still open.
                            SqlDataAdapter da = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", @global.conn);
                            da.SelectCommand.Parameters.AddWithValue("@KitCode", "" + findkitcode(s));
                            da.SelectCommand.Parameters.AddWithValue("@MachineName", "" + @global.objmain.Get_MachineName());
                            DataSet ds = new DataSet();
                            da.Fill(ds);
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                Print(dr["Printer"].ToString(), memstream_.ToArray());
                            }
                        
                        }
                        else
                        {
                            @global.objmain.Set_ReturnValue(PrintData);
                        }
                    }
                }
                // The method returns true only after every department has been processed. A
                // failure partway through returns false after earlier departments have already
                // printed.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same per-department split as KitchenFormat5 and adds a DINE IN or PACKING line
        /// chosen by billtyp. It also adds a token-number layout for postype 2, 4 and 5, and prints
        /// the item list at normal size.
        /// </summary>
        private bool KitchenFormat6(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore, string billtyp, string BillNo)
        {
            try
            {
                ArrayList kit = new ArrayList();
                foreach (string s in itemKit)
                {
                    if (kit.Contains(s))
                    {
                        continue;
                    }
                    kit.Add(s);
                }

                string PrintData ="";

                foreach (string s in kit)
                {
                    if (!ShowFlag)
                        PrintData = "";
                    // memstream_ is read after the using block below has disposed the writer. A
                    // closed MemoryStream still serves ToArray, so the bytes written inside remain
                    // available.
                    MemoryStream memstream_ = new MemoryStream();
                    using (BinaryWriter binaryWriter_ = new BinaryWriter(memstream_))
                    {
                        PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                        PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();

                        for (int i = 0; i <= linebefore; i++)
                        {
                            PrintData = PrintData + "\n";
                        }

                        if (OrderFlag == "C")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "******************VOID*******************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "***************MODIFIED****************\n";
                        }
                        if (OrderFlag == "R")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "*************RUNNING TABLE************\n";
                        }
                        if (OrderFlag == "O")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "****************REPRINT***************\n";
                        }

                        // In preview, the bill-type label has no ESC ! prefix; when printing, ESC
                        // ! 32 makes it double width. billtyp "D" gives DINE IN, and any other
                        // value, null included, gives PACKING.
                        if (ShowFlag)
                        {
                            if (billtyp == "D")
                                PrintData = PrintData + "DINE IN\n";
                            else
                                PrintData = PrintData + "PACKING\n";
                        }
                        else
                        {
                            if (billtyp == "D")
                                PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "DINE IN\n";
                            else
                                PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "PACKING\n";
                        }



                        // When printing, the department line inherits double width from the
                        // bill-type line, since no mode change comes between them.
                        PrintData = PrintData + "Department : " + s + "\n";

                        if (postype == "0" || postype == "8")
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Table : " + tbl + "\n";

                        if (postype == "3")
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Room : " + tbl + "\n";

                        // postype 2, 4 or 5 prints the order number as a double-height token
                        // between blank lines, then the date and the time each padded to 14 in
                        // emphasized mode. Other types get the 42-column KOT No, Date and Time
                        // header instead.
                        if (postype == "2" || postype == "4" || postype=="5")
                        {
                            PrintData = PrintData + "\n";
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Token No : " + OrderNo + "\n";
                            PrintData = PrintData + "\n";
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Date: " + dt.PadRight(14) + "Time: " + time.PadRight(14) + "\n";
                        }
                        else
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "KOT No             Date          Time     \n";

                            PrintData = PrintData + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                        }

                        // As in KitchenFormat5, the server line appears only for postype "0" and
                        // "3".
                        if (postype == "0" || postype == "3")
                            PrintData = PrintData + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                        else
                            PrintData = PrintData + "User ID  : " + uid.PadRight(12) + "\n";

                        if (orderRemark != "")
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Remark  : " + orderRemark + "\n";

                        if (comptype != "")
                            PrintData = PrintData + "NC Guest: " + comptype + "\n";

                        // ESC ! 8 switches the dash rule and the item list to emphasized normal
                        // size, unlike KitchenFormat5, where they stay double height.
                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "------------------------------------------\n";
                        PrintData = PrintData + "Item Name                              Qty\n";
                        PrintData = PrintData + "------------------------------------------\n";

                        for (int i = 0; i <= itemname.Count - 1; i++)
                        {
                            if (s == itemKit[i].ToString())
                            {
                                if (itemname[i].ToString().Length > 36)
                                {
                                    PrintData = PrintData + itemname[i].ToString().Substring(0, 36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                    PrintData = PrintData + itemname[i].ToString().Substring(36).PadRight(40) + "\n";
                                }
                                else
                                {
                                    PrintData = PrintData + itemname[i].ToString().PadRight(36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                }
                                if (itemremark[i].ToString() != "")
                                    PrintData = PrintData + "   **" + itemremark[i].ToString().PadRight(37) + "\n";
                            }
                        }

                        PrintData = PrintData + "------------------------------------------\n";
                        // This is the same per-department lookup as in KitchenFormat5. ParseExact
                        // with a null provider uses the current culture, so the '/' in both
                        // formats stands for that culture's date separator. A dt that does not
                        // match throws, and the method returns false before this department
                        // prints.
                        DataSet dsg = @global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + (BillNo ?? "").Replace("'", "''") + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow dr in dsg.Tables[0].Rows)
                        {
                            if (dr["Flag"].ToString() == "Z")
                            {
                                PrintData = PrintData + "Zomato Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                            else if (dr["Flag"].ToString() == "S")
                            {
                                PrintData = PrintData + "Swiggy Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                        }
                        // lineafter + 1 blank lines feed past the last text, so 0 still feeds one
                        // line.
                        for (int i = 0; i <= lineafter; i++)
                        {
                            PrintData = PrintData + "\n";
                        }

                        PrintData = PrintData + Convert.ToChar(27) + "i";

                        binaryWriter_.Write(System.Text.Encoding.GetEncoding(437).GetBytes(PrintData));

                        binaryWriter_.Write((byte)29); binaryWriter_.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        binaryWriter_.Write((byte)0x42); // m = 66: feed to the cutter plus n, then partial cut
                        binaryWriter_.Write((byte)0x03); // n = 3 motion units
                        binaryWriter_.Flush();
                    }    

                    // Dispatch runs after the writer has been disposed. The bytes, including the
                    // cut sequence, are still taken from memstream_ through ToArray.
                    if (!ShowFlag)
                    {
                        SqlDataAdapter da = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", @global.conn);
                        da.SelectCommand.Parameters.AddWithValue("@KitCode", "" + findkitcode(s));
                        da.SelectCommand.Parameters.AddWithValue("@MachineName", "" + @global.objmain.Get_MachineName());
                        DataSet ds = new DataSet();
                        da.Fill(ds);

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            Print(dr["Printer"].ToString(), memstream_.ToArray());
                        }
                    }
                    else
                    {
                        // The preview text accumulates across departments, as in KitchenFormat5.
                        @global.objmain.Set_ReturnValue(PrintData);
                    }
                    
                }
                // True means every department was built and dispatched without an exception.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works like KitchenFormat6 and additionally prints variant lines under each item. The
        /// variants are read from the variants list at the same index as itemname, so that list
        /// must be parallel as well.
        /// </summary>
        private bool KitchenFormat13(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore, string billtyp,ArrayList variants,string BillNo)
        {
            try
            {
                ArrayList kit = new ArrayList();
                foreach (string s in itemKit)
                {
                    if (kit.Contains(s))
                    {
                        continue;
                    }
                    kit.Add(s);
                }

                string PrintData = "";

                foreach (string s in kit)
                {
                    // When printing, the buffer is cleared for each department; in preview it
                    // keeps the earlier departments' tickets.
                    if (!ShowFlag)
                        PrintData = "";
                    MemoryStream memstream_ = new MemoryStream();
                    using (BinaryWriter binaryWriter_ = new BinaryWriter(memstream_))
                    {
                        PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                        PrintData = PrintData + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
                        
                        for (int i = 0; i <= linebefore; i++)
                        {
                            PrintData = PrintData + "\n";
                        }

                        if (OrderFlag == "C")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "******************VOID*******************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "***************MODIFIED****************\n";
                        }
                        if (OrderFlag == "R")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "*************RUNNING TABLE************\n";
                        }
                        if (OrderFlag == "O")
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "****************REPRINT***************\n";
                        }

                        if (ShowFlag)
                        {
                            if (billtyp == "D")
                                PrintData = PrintData + "DINE IN\n";
                            else
                                PrintData = PrintData + "PACKING\n";
                        }
                        else
                        {
                            if (billtyp == "D")
                                PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "DINE IN\n";
                            else
                                PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(32).ToString() + "PACKING\n";
                        }



                        PrintData = PrintData + "Department : " + s + "\n";

                        if (postype == "0"||postype=="8")
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Table : " + tbl + "\n";

                        if (postype == "3")
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Room : " + tbl + "\n";

                        // The token layout replaces the KOT header for postype 2, 4 and 5, exactly
                        // as in KitchenFormat6.
                        if (postype == "2" || postype == "4" || postype == "5")
                        {
                            PrintData = PrintData + "\n";
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Token No : " + OrderNo + "\n";
                            PrintData = PrintData + "\n";
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "Date: " + dt.PadRight(14) + "Time: " + time.PadRight(14) + "\n";
                        }
                        else
                        {
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "KOT No             Date          Time     \n";

                            PrintData = PrintData + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                        }

                        if (postype == "0" || postype == "3")
                            PrintData = PrintData + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                        else
                            PrintData = PrintData + "User ID  : " + uid.PadRight(12) + "\n";

                        if (orderRemark != "")
                            PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(16).ToString() + "Remark  : " + orderRemark + "\n";

                        if (comptype != "")
                            PrintData = PrintData + "NC Guest: " + comptype + "\n";

                        // From here the list prints emphasized at normal size.
                        PrintData = PrintData + Convert.ToChar(27).ToString() + "!" + Convert.ToChar(8).ToString() + "------------------------------------------\n";
                        PrintData = PrintData + "Item Name                              Qty\n";
                        PrintData = PrintData + "------------------------------------------\n";

                        for (int i = 0; i <= itemname.Count - 1; i++)
                        {
                            // Only items whose itemKit entry equals the current department appear
                            // on this ticket.
                            if (s == itemKit[i].ToString())
                            {
                                if (itemname[i].ToString().Length > 36)
                                {
                                    PrintData = PrintData + itemname[i].ToString().Substring(0, 36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                    PrintData = PrintData + itemname[i].ToString().Substring(36).PadRight(40) + "\n";
                                }
                                else
                                {
                                    PrintData = PrintData + itemname[i].ToString().PadRight(36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                }
                                if (itemremark[i].ToString() != "")
                                    PrintData = PrintData + "   **" + itemremark[i].ToString().PadRight(37) + "\n";
                                // A non-empty variants entry is split on '/', and each piece goes
                                // on its own line padded to 40, after the remark line. For
                                // example, "Large/Extra cheese" gives two lines. Adjacent slashes
                                // yield an empty piece, which prints as a blank padded line.
                                if (variants[i].ToString() != "")
                                {
                                    string[] vnts = variants[i].ToString().Split('/');
                                    foreach (string variant in vnts)
                                    {
                                        PrintData = PrintData + variant.ToString().PadRight(40) + "\n";
                                    }
                                }
                            }
                        }

                        PrintData = PrintData + "------------------------------------------\n";
                        // The dt conversion follows the same culture-dependent date separator as
                        // the earlier formats. A parse failure ends the method with false.
                        DataSet dsg = @global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + (BillNo ?? "").Replace("'", "''") + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow dr in dsg.Tables[0].Rows)
                        {
                            if (dr["Flag"].ToString() == "Z")
                            {
                                PrintData = PrintData + "Zomato Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                            else if (dr["Flag"].ToString() == "S")
                            {
                                PrintData = PrintData + "Swiggy Order No:" + dr["SOrder_No"].ToString() + "\n";
                            }
                        }
                        // The loop runs lineafter + 1 times, so -1 or less adds no trailing lines.
                        for (int i = 0; i <= lineafter; i++)
                        {
                            PrintData = PrintData + "\n";
                        }

                        PrintData = PrintData + Convert.ToChar(27) + "i";

                        binaryWriter_.Write(System.Text.Encoding.GetEncoding(437).GetBytes(PrintData));

                        binaryWriter_.Write((byte)29); binaryWriter_.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        binaryWriter_.Write((byte)0x42); // m = 66: feed to the cutter plus n, then partial cut
                        binaryWriter_.Write((byte)0x03); // n = 3 motion units
                        binaryWriter_.Flush();
                        
                    }

                    // The bytes are sent after the using block. A department with no kitchen
                    // printer row for this machine is skipped silently.
                    if (!ShowFlag)
                    {
                        SqlDataAdapter da = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", @global.conn);
                        da.SelectCommand.Parameters.AddWithValue("@KitCode", "" + findkitcode(s));
                        da.SelectCommand.Parameters.AddWithValue("@MachineName", "" + @global.objmain.Get_MachineName());
                        DataSet ds = new DataSet();
                        da.Fill(ds);

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            Print(dr["Printer"].ToString(), memstream_.ToArray());                        
                        }
                    }
                    else
                    {
                        // The preview receives all tickets built so far, including the ESC codes
                        // but not the trailing cut bytes.
                        @global.objmain.Set_ReturnValue(PrintData);
                    }
                    
                }

                // This point is reached only when every department completed without an exception.
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
