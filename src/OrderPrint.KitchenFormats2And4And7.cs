/*
 * Builds kitchen, table, complimentary and order tickets as ESC/POS byte streams for receipt
 * printers, one method per layout. The three kitchen layouts and TableFormat group the parallel
 * item lists by department and produce one ticket per distinct department, while OrderFormatComp
 * and OrderFormat2 put every item on a single ticket. Each method assembles the ticket as a
 * string, encodes it as code page 437 into a MemoryStream, and then either sends those bytes to
 * every printer row the database returns for this machine or, when ShowFlag is set, hands the text
 * to global.objmain.Set_ReturnValue instead. SqlText quotes values for the SQL text, and
 * findtablegroup supplies the table group for TableFormat's printer lookup. Every ticket method
 * catches all exceptions and reports failure only by returning false.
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
        /// Makes a value fit inside a single-quoted SQL literal by doubling each single quote, so
        /// it's becomes it''s and the quote cannot end the literal early. Every query in this class
        /// wraps its values with it.
        /// </summary>
        private static string SqlText(object value)
        {
            // Convert.ToString on a null object gives an empty string, so a null value becomes ''
            // in the query rather than throwing.
            return Convert.ToString(value).Replace("'", "''");
        }
        /// <summary>
        /// Prints one kitchen ticket per department without first resetting the printer or setting
        /// alignment. Per item it reads only itemname, itemqty, itemKit and itemremark, indexed
        /// together by position, so itemKit, itemqty and itemremark need at least as many entries
        /// as itemname. The loops that add blank lines run from 0 to linebefore and to lineafter
        /// inclusive. Returns true once every department has been handled, even if no printer
        /// matched.
        /// </summary>
        private bool KitchenFormat7(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, Boolean ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore, String BillNo)
        {
            try
            {
                // Collects the distinct department names in first-seen order. ArrayList.Contains
                // compares with string Equals, which is case-sensitive. For example, itemKit [Bar,
                // Grill, Bar] gives [Bar, Grill], which means two tickets, each listing only its
                // own items.
                ArrayList alKit = new ArrayList();
                // The foreach casts each element to string, so a non-string entry throws
                // InvalidCastException. The catch at the end then turns that into false.
                foreach (string itmKit in itemKit)
                {
                    if (alKit.Contains(itmKit)) { }
                    else
                        alKit.Add(itmKit);
                }
                // Each department gets a fresh text buffer and stream. An empty itemKit produces
                // no ticket at all, and the method still returns true.
                foreach (string Kit in alKit)
                {
                    string textToPrint = "";
                    MemoryStream stm = new MemoryStream();
                    using (BinaryWriter BinWriter = new BinaryWriter(stm))
                    {
                        // The loop is inclusive, so it adds linebefore + 1 newlines: 0 gives one
                        // blank line, 2 gives three, and -1 gives none.
                        for (int l = 0; l <= linebefore; l++)
                        {
                            textToPrint += "\n";
                        }

                        // These are plain equality checks, so at most one banner prints. An
                        // OrderFlag other than C, M, R or O prints no banner.
                        if (OrderFlag == "C")
                        {
                            textToPrint += "**********VOID**********\n";
                        }
                        if (OrderFlag == "M")
                        {
                            textToPrint += "**********MODIFIED**********\n";
                        }
                        if (OrderFlag == "R")
                        {
                            textToPrint += "*********RUNNING TABLE*********\n";
                        }
                        if (OrderFlag == "O")
                        {
                            textToPrint += "**********REPRINT**********\n";
                        }
                        // ESC ! 16 selects double-height text. The mode stays on for the
                        // Department line and any Table or Room line until ESC ! 8 replaces it.
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Outlet : " + posName + "\n";
                        textToPrint += "Department : " + Kit + "\n";
                        // Postype 0 or 8 labels tbl as a table and 3 labels it as a room. Any
                        // other postype prints neither line.
                        if (postype == "0" || postype == "8")
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                        if (postype == "3")
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Room : " + tbl + "\n";
                        // ESC ! sets the whole print mode at once, so 8 turns on emphasized text
                        // and turns double height off. The header words start at columns 0, 12 and
                        // 23, matching the paddings on the next line.
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No      Date       Time     \n";
                        // PadRight only pads and never truncates. An order number of 12 or more
                        // characters therefore shifts the date and time to the right of their
                        // headings.
                        textToPrint += OrderNo.PadRight(12) + dt.PadRight(11) + time.PadRight(9) + "\n";
                        // Only postype 0 and 3 get the server name. Every other postype prints the
                        // user ID alone.
                        if (postype == "0" || postype == "3")
                            textToPrint += "User ID: " + uid.PadRight(8) + "Server: " + Steward.PadRight(8) + "\n";
                        else
                            textToPrint += "User ID : " + uid.PadRight(10) + "\n";
                        if (orderRemark != "")
                            textToPrint += "Remark  : " + orderRemark + "\n";
                        if (comptype != "")
                            textToPrint += "NC Guest: " + comptype + "\n";
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "-------------------------------\n";
                        textToPrint += "Item Name                    Qty\n";
                        textToPrint += "-------------------------------\n";
                        // Walks the whole item list once per department and keeps the items whose
                        // itemKit entry equals this ticket's department. A null itemKit entry
                        // throws on ToString, and the method returns false.
                        for (int pr = 0; pr <= itemname.Count - 1; pr++)
                        {
                            if (Kit == (itemKit[pr].ToString()))
                            {
                                // Names over 29 characters are split after character 28. A
                                // 35-character name prints its first 28 characters plus a 3-wide
                                // quantity, then the last 7 characters on a line of their own. A
                                // name of exactly 29 takes the else branch and fills 29 + 3 = 32
                                // columns.
                                if (itemname[pr].ToString().Length > 29)
                                {
                                    textToPrint += itemname[pr].ToString().Substring(0, 28) + itemqty[pr].ToString().PadLeft(3) + "\n";
                                    textToPrint += (itemname[pr].ToString().Substring(28)).PadRight(32) + "\n";
                                }
                                else
                                    textToPrint += itemname[pr].ToString().PadRight(29) + itemqty[pr].ToString().PadLeft(3) + "\n";

                                // A remark prints under its item, indented and marked with ##. An
                                // empty remark adds no line.
                                if (itemremark[pr].ToString() != "")
                                    textToPrint += "   ##" + itemremark[pr].ToString().PadRight(33) + "\n";
                            }
                        }
                        textToPrint += "-------------------------------\n";
                        // This runs once per department, so every ticket of the bill repeats the
                        // partner order numbers. dt is read back from dd/MM/yyyy and reformatted
                        // as yyyy/MM/dd. Only rows flagged Z or S are printed.
                        DataSet dscommon = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + SqlText(BillNo) + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        // When the bill has no matching rows, no order number lines are added.
                        foreach (DataRow drcommon in dscommon.Tables[0].Rows)
                        {
                            if (drcommon["Flag"].ToString() == "Z")
                            {
                                textToPrint += "Zomato Order No:" + drcommon["SOrder_No"].ToString() + "\n";
                            }
                            else if (drcommon["Flag"].ToString() == "S")
                            {
                                textToPrint += "Swiggy Order No:" + drcommon["SOrder_No"].ToString() + "\n";
                            }
                        }
                        // Inclusive like the leading loop, so lineafter + 1 newlines follow the
                        // ticket body.
                        for (int l = 0; l <= lineafter; l++)
                        {
                            textToPrint += "\n";
                        }
                        // ESC i is the ESC/POS partial cut. This layout writes no GS V after the
                        // text, so ESC i is its only cut command.
                        textToPrint += Convert.ToChar(27) + "i";
                        // The text reaches the printer as code page 437 bytes, one per character,
                        // with no length prefix.
                        BinWriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(textToPrint));
                    }
                    // ShowFlag chooses between printing and preview. When it is set, no printer is
                    // queried and nothing is sent.
                    if (!ShowFlag)
                    {
                        // Selects the printers with Flag K for this department's kitchen code and
                        // this machine's name. Each department can therefore go to a different set
                        // of printers.
                        SqlDataAdapter Adp0 = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE='" + SqlText(findkitcode(Kit)) + "' and MachineName='" + SqlText(global.objmain.Get_MachineName()) + "'", global.conn);
                        DataSet Dset0 = new DataSet();
                        Adp0.Fill(Dset0);
                        // Every matching row receives the same bytes, so two rows print two
                        // copies. With no rows nothing is printed, but the method still returns
                        // true.
                        foreach (DataRow Drow0 in Dset0.Tables[0].Rows)
                        {
                            // MemoryStream.ToArray still works after the using block has disposed
                            // the writer and closed the stream, so the encoded bytes are available
                            // here.
                            Print(Drow0["Printer"].ToString(), stm.ToArray());
                        }
                    }
                    else
                    {
                        // The preview receives the string before encoding, escape characters
                        // included. Set_ReturnValue is called once per department with that
                        // department's text.
                        global.objmain.Set_ReturnValue(textToPrint);
                    }
                }
                return true;
            }
            catch
            {
                // Any exception, including a bad dt or a short parallel list, ends here. Tickets
                // for departments handled before the failure have already been sent to their
                // printers.
                return false;
            }
        }
        /// <summary>
        /// Same per-department kitchen ticket as KitchenFormat7, except that it first resets the
        /// printer and centers the text. It also prints the remark in double height, pads item
        /// remarks to 26 characters, and gives the time column 8 characters instead of 9.
        /// </summary>
        private bool KitchenFormat4(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, Boolean ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore, String BillNo)
        {
            try
            {
                ArrayList alKit = new ArrayList();
                foreach (string itmKit in itemKit)
                {
                    if (alKit.Contains(itmKit)) { }
                    else
                        alKit.Add(itmKit);
                }
                foreach (string Kit in alKit)
                {
                    string textToPrint = "";
                    MemoryStream stm = new MemoryStream();
                    using (BinaryWriter BinWriter = new BinaryWriter(stm))
                    {

                        // ESC @ resets the printer to its defaults. The newline after it, and
                        // after the centering command, adds a blank line on top of the linebefore
                        // + 1 lines.
                        textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(64) + "\n";
                        // ESC a 1 selects centered justification for the rest of the ticket.
                        textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(1) + "\n";
                        for (int l = 0; l <= linebefore; l++)
                        {
                            textToPrint += "\n";
                        }

                        if (OrderFlag == "C")
                        {
                            textToPrint += "**********VOID**********\n";
                        }
                        if (OrderFlag == "M")
                        {
                            textToPrint += "**********MODIFIED**********\n";
                        }
                        if (OrderFlag == "R")
                        {
                            textToPrint += "*********RUNNING TABLE*********\n";
                        }
                        if (OrderFlag == "O")
                        {
                            textToPrint += "**********REPRINT**********\n";
                        }
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Outlet : " + posName + "\n";
                        textToPrint += "Department : " + Kit + "\n";
                        if (postype == "0" || postype == "8")
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                        if (postype == "3")
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Room : " + tbl + "\n";
                        // Padding "Time" to 8 keeps the heading the same width as the time value
                        // padded on the next line.
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No      Date       " + "Time".PadRight(8) + "\n";
                        textToPrint += OrderNo.PadRight(12) + dt.PadRight(11) + time.PadRight(8) + "\n";
                        if (postype == "0" || postype == "3")
                            textToPrint += "User ID: " + uid.PadRight(8) + "Server: " + Steward.PadRight(8) + "\n";
                        else
                            textToPrint += "User ID : " + uid.PadRight(10) + "\n";
                        if (orderRemark != "")
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Remark  : " + orderRemark + "\n";
                        if (comptype != "")
                            textToPrint += "NC Guest: " + comptype + "\n";
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "-------------------------------\n";
                        textToPrint += "Item Name                    Qty\n";
                        textToPrint += "-------------------------------\n";
                        for (int pr = 0; pr <= itemname.Count - 1; pr++)
                        {
                            if (Kit == (itemKit[pr].ToString()))
                            {
                                if (itemname[pr].ToString().Length > 29)
                                {
                                    textToPrint += itemname[pr].ToString().Substring(0, 28) + itemqty[pr].ToString().PadLeft(3) + "\n";
                                    textToPrint += (itemname[pr].ToString().Substring(28)).PadRight(32) + "\n";
                                }
                                else
                                    textToPrint += itemname[pr].ToString().PadRight(29) + itemqty[pr].ToString().PadLeft(3) + "\n";

                                if (itemremark[pr].ToString() != "")
                                    textToPrint += "   ##" + itemremark[pr].ToString().PadRight(26) + "\n";
                            }
                        }
                        textToPrint += "-------------------------------\n";
                        // Same partner order lookup as KitchenFormat7. A dt that is not in
                        // dd/MM/yyyy form makes ParseExact throw, and the method returns false.
                        // With a null provider, the / in both patterns is the current culture's
                        // date separator.
                        DataSet dscommon = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + SqlText(BillNo) + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow drcommon in dscommon.Tables[0].Rows)
                        {
                            if (drcommon["Flag"].ToString() == "Z")
                            {
                                textToPrint += "Zomato Order No:" + drcommon["SOrder_No"].ToString() + "\n";
                            }
                            else if (drcommon["Flag"].ToString() == "S")
                            {
                                textToPrint += "Swiggy Order No:" + drcommon["SOrder_No"].ToString() + "\n";
                            }
                        }
                        for (int l = 0; l <= lineafter; l++)
                        {
                            textToPrint += "\n";
                        }
                        textToPrint += Convert.ToChar(27) + "i";
                        // As in KitchenFormat7, the stream ends with the ESC i cut and no GS V
                        // bytes.
                        BinWriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(textToPrint));
                    }
                    if (!ShowFlag)
                    {
                        // Printers are chosen the same way as in KitchenFormat7: Flag K, the
                        // department's kitchen code and this machine's name.
                        SqlDataAdapter Adp0 = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE='" + SqlText(findkitcode(Kit)) + "' and MachineName='" + SqlText(global.objmain.Get_MachineName()) + "'", global.conn);
                        DataSet Dset0 = new DataSet();
                        Adp0.Fill(Dset0);
                        foreach (DataRow Drow0 in Dset0.Tables[0].Rows)
                        {
                            Print(Drow0["Printer"].ToString(), stm.ToArray());
                        }
                    }
                    else
                    {
                        global.objmain.Set_ReturnValue(textToPrint);
                    }
                }
                return true;
            }
            catch
            {
                // Any exception returns false, and departments printed before the failure stay
                // printed.
                return false;
            }
        }
        /// <summary>
        /// Per-department kitchen ticket that prints its banner in double height and appends a GS V
        /// cut after the text. It also routes to Flag T printers filtered by POS code and table
        /// group instead of Flag K. Item lines use a 30-character name column and a 5-character
        /// quantity column.
        /// </summary>
        private bool KitchenFormat2(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, Boolean ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore, String BillNo)
        {

            try
            {
                ArrayList alKit = new ArrayList();
                foreach (string itmKit in itemKit)
                {
                    if (alKit.Contains(itmKit)) { }
                    else
                        alKit.Add(itmKit);
                }
                foreach (string Kit in alKit)
                {
                    string textToPrint = "";
                    MemoryStream stm = new MemoryStream();
                    using (BinaryWriter BinWriter = new BinaryWriter(stm))
                    {

                        // Unlike KitchenFormat4, no newline follows ESC @ or the centering
                        // command, so only the linebefore + 1 newlines come before the banner.
                        textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(64);
                        textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(1);
                        for (int l = 0; l <= linebefore; l++)
                        {
                            textToPrint += "\n";
                        }

                        if (OrderFlag == "C")
                        {
                            // Each banner sets double height itself. The ESC ! 8 at the start of
                            // the Outlet line then switches to emphasized text, so the outlet name
                            // prints at normal height.
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "*************VOID**************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "**********MODIFIED***********\n";
                        }
                        if (OrderFlag == "R")
                        {
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "********RUNNING TABLE*******\n";
                        }
                        if (OrderFlag == "O")
                        {
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "***********REPRINT**********\n";
                        }
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Outlet : " + posName + "\n";
                        textToPrint += "Department : " + Kit + "\n";
                        if (postype == "0" || postype == "8")
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                        if (postype == "3")
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Room : " + tbl + "\n";
                        // The columns here are 11, 11 and 10 wide, against 12, 11 and 9 in
                        // KitchenFormat7, and the heading spacing matches those widths.
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No     Date       Time      \n";
                        textToPrint += OrderNo.PadRight(11) + dt.PadRight(11) + time.PadRight(10) + "\n";
                        // Postype 0 and 3 print the UID and Stw labels. Every other postype prints
                        // the uid under the Cashier label.
                        if (postype == "0" || postype == "3")
                            textToPrint += "UID: " + uid.PadRight(12) + "Stw: " + Steward.PadRight(10) + "\n";
                        else
                            textToPrint += "Cashier  : " + uid.PadRight(12) + "\n";
                        if (orderRemark != "")
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Remark  : " + orderRemark + "\n";
                        if (comptype != "")
                            textToPrint += "NC Guest: " + comptype + "\n";
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "--------------------------------\n";
                        textToPrint += "Item Name                     Qty\n";
                        textToPrint += "--------------------------------\n";
                        for (int pr = 0; pr <= itemname.Count - 1; pr++)
                        {
                            if (Kit == (itemKit[pr].ToString()))
                            {
                                // Names up to 30 characters fill a 30-wide column followed by a
                                // 5-wide quantity. A 42-character name prints its first 30
                                // characters and the quantity, then the remaining 12 characters
                                // padded to 40 on the next line.
                                if (itemname[pr].ToString().Length <= 30)
                                    textToPrint += itemname[pr].ToString().PadRight(30) + itemqty[pr].ToString().PadLeft(5) + "\n";
                                else
                                {
                                    textToPrint += itemname[pr].ToString().Substring(0, 30) + itemqty[pr].ToString().PadLeft(5) + "\n";
                                    textToPrint += (itemname[pr].ToString().Substring(30)).PadRight(40) + "\n";
                                }
                                if (itemremark[pr].ToString() != "")
                                    textToPrint += "   ##" + itemremark[pr].ToString().PadRight(28) + "\n";
                            }
                        }
                        textToPrint += "--------------------------------\n";
                        DataSet dscommon = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + SqlText(BillNo) + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow drcommon in dscommon.Tables[0].Rows)
                        {
                            if (drcommon["Flag"].ToString() == "Z")
                            {
                                textToPrint += "Zomato Order No:" + drcommon["SOrder_No"].ToString() + "\n";
                            }
                            else if (drcommon["Flag"].ToString() == "S")
                            {
                                textToPrint += "Swiggy Order No:" + drcommon["SOrder_No"].ToString() + "\n";
                            }
                        }
                        for (int l = 0; l <= lineafter; l++)
                        {
                            textToPrint += "\n";
                        }
                        textToPrint += Convert.ToChar(27) + "i";


                        // The encoded text is written first, and the cut bytes follow it in the
                        // same stream.
                        BinWriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(textToPrint));
                        // These cut bytes go to the printer after the text. They are not part of
                        // the preview text passed to Set_ReturnValue.
                        BinWriter.Write((byte)29); BinWriter.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        BinWriter.Write((byte)66);
                        BinWriter.Write((byte)3);
                        BinWriter.Flush();
                    }

                    // Before choosing printers, the print path looks up the table's group so that
                    // printers can be matched to a group of tables.
                    if (!ShowFlag)
                    {
                        // If the lookup returns several rows the last Description wins. With no
                        // rows tablegrp stays empty.
                        string tablegrp = "";
                        // Only POS_Online_mst rows with Flag TG are considered, and the table is
                        // matched by number within the POS code from global.getPosCode. That same
                        // POS code also filters the printer query.
                        DataSet dstgrp = global.GetDataset("select Description from POS_Online_mst where Flag='TG' and ID in(select Table_Group from POS_Table_Mst where Table_No='" + SqlText(tbl) + "' and POSID='" + SqlText(global.getPosCode(posName, global.objmain.getPropertyID())) + "')", "tbl");
                        foreach (DataRow drtgrp in dstgrp.Tables[0].Rows)
                        {
                            tablegrp = drtgrp["Description"].ToString();
                        }
                        // Printers must match Flag T, the kitchen code, this machine, the POS code
                        // and the table group. When tablegrp is empty, only rows whose Tbl is
                        // empty match.
                        SqlDataAdapter Adp0 = new SqlDataAdapter("select * from POS_Printer where Flag='T' and KIT_CODE='" + SqlText(findkitcode(Kit)) + "' and MachineName='" + SqlText(global.objmain.Get_MachineName()) + "' and POS_COde='" + SqlText(global.getPosCode(posName, global.objmain.getPropertyID())) + "' and Tbl='" + SqlText(tablegrp) + "'", global.conn);
                        DataSet Dset0 = new DataSet();
                        Adp0.Fill(Dset0);
                        foreach (DataRow Drow0 in Dset0.Tables[0].Rows)
                        {
                            Print(Drow0["Printer"].ToString(), stm.ToArray());
                        }
                    }
                    else
                    {
                        // As in the other kitchen layouts, the preview text excludes the cut bytes
                        // and is set once per department.
                        global.objmain.Set_ReturnValue(textToPrint);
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
        /// Returns the Description of the table group assigned to table tbl in the POS whose
        /// pos_desc equals posName. Unlike the lookup inside KitchenFormat2, it finds the POS by
        /// description and does not filter on Flag TG. If several rows come back the last one wins,
        /// and with none it returns an empty string.
        /// </summary>
        private string findtablegroup(string tbl, String posName)
        {
            string tbgrp = "";

            // Both nested selects use = instead of IN, so each must yield at most one value for
            // the query to run.
            DataSet dskt = global.GetDataset("Select Description from POS_Online_Mst where ID=(Select Table_Group from POS_Table_Mst where Table_No='" + SqlText(tbl) + "' and POSID=(Select POSID from POS_Pos_mst where pos_desc='" + SqlText(posName) + "'))", "tbl");
            foreach (DataRow drkt in dskt.Tables[0].Rows)
            {
                tbgrp = drkt["Description"].ToString();
            }
            return tbgrp;
        }
        /// <summary>
        /// Per-department table ticket with no linebefore or lineafter parameters. It always ends
        /// with four blank lines before the cut, and it prints the Table and UID/Stw lines only for
        /// postype 0. In preview mode it also opens frmShowBill for each department.
        /// </summary>
        private bool TableFormat(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, Boolean ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype)
        {

            try
            {
                ArrayList alKit = new ArrayList();
                foreach (string itmKit in itemKit)
                {
                    if (alKit.Contains(itmKit)) { }
                    else
                        alKit.Add(itmKit);
                }
                foreach (string Kit in alKit)
                {
                    string textToPrint = "";
                    MemoryStream stm = new MemoryStream();
                    using (BinaryWriter BinWriter = new BinaryWriter(stm))
                    {

                        // Resets the printer and centers the text with no newline after either
                        // command. Nothing is added before the banner.
                        textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(64);
                        textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(1);

                        if (OrderFlag == "C")
                        {
                            textToPrint += "*************VOID**************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            textToPrint += "**********MODIFIED***********\n";
                        }
                        if (OrderFlag == "R")
                        {
                            textToPrint += "********RUNNING TABLE*******\n";
                        }
                        if (OrderFlag == "O")
                        {
                            textToPrint += "***********REPRINT**********\n";
                        }
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "POS : " + posName + "\n";
                        textToPrint += "Department : " + Kit + "\n";
                        if (postype == "0")
                            textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                        // Order No takes an 11-wide column here, where the kitchen formats print
                        // KOT No.
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Order No   Date       Time      \n";
                        textToPrint += OrderNo.PadRight(11) + dt.PadRight(11) + time.PadRight(10) + "\n";
                        if (postype == "0")
                            textToPrint += "UID: " + uid.PadRight(12) + "Stw: " + Steward.PadRight(10) + "\n";
                        else
                            textToPrint += "Cashier  : " + uid.PadRight(12) + "\n";
                        if (orderRemark != "")
                            textToPrint += "Remark  : " + orderRemark + "\n";
                        if (comptype != "")
                            textToPrint += "NC Guest: " + comptype + "\n";
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "--------------------------------\n";
                        textToPrint += "Item Name                     Qty\n";
                        textToPrint += "--------------------------------\n";
                        for (int pr = 0; pr <= itemname.Count - 1; pr++)
                        {
                            if (Kit == (itemKit[pr].ToString()))
                            {
                                // Names are not split. A name longer than 30 characters pushes its
                                // 3-wide quantity further right, and the quantity may wrap past
                                // the 32-character rule.
                                textToPrint += itemname[pr].ToString().PadRight(30) + itemqty[pr].ToString().PadLeft(3) + "\n";

                                if (itemremark[pr].ToString() != "")
                                    textToPrint += "   ##" + itemremark[pr].ToString().PadRight(28) + "\n";
                            }
                        }
                        textToPrint += "--------------------------------\n";
                        // These four fixed blank lines take the place of the configurable
                        // lineafter loop in the kitchen formats.
                        textToPrint += "\n";
                        textToPrint += "\n";
                        textToPrint += "\n";
                        textToPrint += "\n";
                        textToPrint += Convert.ToChar(27) + "i";


                        BinWriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(textToPrint));
                        // Same feed-and-cut sequence as KitchenFormat2, written after the encoded
                        // text.
                        BinWriter.Write((byte)29); BinWriter.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        BinWriter.Write((byte)66);
                        BinWriter.Write((byte)3);
                        BinWriter.Flush();
                    }

                    if (!ShowFlag)
                    {
                        // Printers must match Flag T, the group from findtablegroup, the POS whose
                        // ID belongs to posName, the kitchen code and this machine. Here the POS
                        // code comes from a subquery on pos_desc, not from global.getPosCode.
                        SqlDataAdapter Adp0 = new SqlDataAdapter("select * from POS_Printer where Flag='T' and Tbl='" + SqlText(findtablegroup(tbl, posName)) + "' and POS_CODE=(Select ID from POS_Pos_mst where pos_desc='" + SqlText(posName) + "') and KIT_CODE='" + SqlText(findkitcode(Kit)) + "' and MachineName='" + SqlText(global.objmain.Get_MachineName()) + "'", global.conn);
                        DataSet Dset0 = new DataSet();
                        Adp0.Fill(Dset0);
                        foreach (DataRow Drow0 in Dset0.Tables[0].Rows)
                        {
                            Print(Drow0["Printer"].ToString(), stm.ToArray());
                        }
                    }
                    else
                    {
                        // The preview text is set for this department and then shown in a modal
                        // frmShowBill. The next department's ticket is not built until the dialog
                        // closes.
                        global.objmain.Set_ReturnValue(textToPrint);
                        // A new dialog is created for every department, so a bill spanning three
                        // departments opens three dialogs one after another.
                        frmShowBill SB = new frmShowBill();
                        SB.ShowDialog();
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
        /// Prints one slip listing every item with its quantity under an NC banner, with no
        /// department grouping. OrderNo, itemremark, itemcode and itemRate are not printed. The
        /// slip ends with a signature line and a cut, and it goes to the printers flagged B for
        /// this machine.
        /// </summary>
        private bool OrderFormatComp(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, Boolean ShowFlag, string Steward, string postype, string tbl, string orderRemark, ArrayList itemremark)
        {
            try
            {
                string textToPrint = "";
                MemoryStream stm = new MemoryStream();
                using (BinaryWriter BinWriter = new BinaryWriter(stm))
                {
                    // Write(char) emits one byte for each of these values, so the printer gets ESC
                    // @ and ESC 3 24 as raw codes ahead of the text. ESC 3 n sets
                    // the line spacing to n units.
                    BinWriter.Write((char)27);
                    BinWriter.Write((char)64);
                    BinWriter.Write((char)27);
                    BinWriter.Write((char)51);
                    BinWriter.Write((byte)24);

                    // The ticket text then starts with its own ESC @ and ESC a 1 sequence. These
                    // reach the printer right after the raw prefix bytes.
                    textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(64);
                    textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(1);
                    textToPrint += "***************NC****************\n";
                    textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "POS : " + posName + "\n";
                    if (postype == "0")
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                    textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Date          Time     \n";
                    // The date column is 14 wide and the time column 9, matching the spacing of
                    // the header line above.
                    textToPrint += dt.PadRight(14) + time.PadRight(9) + "\n";
                    if (postype == "0")
                        textToPrint += "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                    else
                        textToPrint += "User ID  : " + uid.PadRight(12) + "\n";
                    if (orderRemark != "")
                        textToPrint += "Remark  : " + orderRemark + "\n";
                    // This slip uses a 42-character rule, wider than the kitchen tickets.
                    textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------\n";
                    textToPrint += "Item Name                              Qty\n";
                    textToPrint += "------------------------------------------\n";
                    for (int pr = 0; pr <= itemname.Count - 1; pr++)
                    {
                        // Each line is a 36-wide name plus a 5-wide quantity, 41 characters under
                        // the 42-character rule. Names longer than 36 are not split and push the
                        // quantity to the right.
                        textToPrint += itemname[pr].ToString().PadRight(36) + itemqty[pr].ToString().PadLeft(5) + "\n";
                    }
                    textToPrint += "------------------------------------------\n";
                    textToPrint += "\n";
                    textToPrint += "\n";
                    // The signature line is followed by three blank lines that leave room to sign
                    // before the ESC i and GS V cut commands.
                    textToPrint += "                    Auth. Signatature\n";
                    textToPrint += "\n";
                    textToPrint += "\n";
                    textToPrint += "\n";
                    textToPrint += Convert.ToChar(27) + "i";
                    BinWriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(textToPrint));
                    BinWriter.Write((byte)29); BinWriter.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    BinWriter.Write((byte)66);
                    BinWriter.Write((byte)3);
                    BinWriter.Flush();
                }
                if (!ShowFlag)
                {
                    // Flag B printers are matched by machine name alone, with no kitchen, POS or
                    // table filter.
                    SqlDataAdapter Adp0 = new SqlDataAdapter("select * from POS_Printer where Flag='B' and MachineName='" + SqlText(global.objmain.Get_MachineName()) + "'", global.conn);
                    DataSet Dset0 = new DataSet();
                    Adp0.Fill(Dset0);
                    foreach (DataRow Drow0 in Dset0.Tables[0].Rows)
                    {
                        Print(Drow0["Printer"].ToString(), stm.ToArray());
                    }
                }
                else
                {
                    global.objmain.Set_ReturnValue(textToPrint);
                    // In preview mode the modal frmShowBill opens once, after Set_ReturnValue, and
                    // the method returns only when it closes.
                    frmShowBill SB = new frmShowBill();
                    SB.ShowDialog();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Prints the whole order on one ticket with no department split, and sends it to this
        /// machine's Flag O printers. The parameters list linebefore before lineafter, the reverse
        /// of the kitchen formats, so callers must pass them in this order.
        /// </summary>
        private bool OrderFormat2(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, Boolean ShowFlag, string Steward, string postype, string tbl, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int linebefore, int lineafter)
        {

            try
            {
                string textToPrint = "";
                MemoryStream stm = new MemoryStream();
                using (BinaryWriter BinWriter = new BinaryWriter(stm))
                {
                    // Writes the same raw prefix as OrderFormatComp, an ESC @ followed by ESC 3
                    // 24, ahead of the encoded text.
                    BinWriter.Write((char)27);
                    BinWriter.Write((char)64);
                    BinWriter.Write((char)27);
                    BinWriter.Write((char)51);
                    BinWriter.Write((byte)24);

                    textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(64);
                    textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(1);
                    // Inclusive loop: linebefore + 1 newlines come before the banner, so 0 still
                    // gives one blank line.
                    for (int l = 0; l <= linebefore; l++)
                    {
                        textToPrint += "\n";
                    }


                    if (OrderFlag == "C")
                    {
                        textToPrint += "*************VOID**************\n";
                    }
                    if (OrderFlag == "M")
                    {
                        textToPrint += "**********MODIFIED***********\n";
                    }
                    if (OrderFlag == "R")
                    {
                        textToPrint += "********RUNNING TABLE*******\n";
                    }
                    if (OrderFlag == "O")
                    {
                        textToPrint += "***********REPRINT**********\n";
                    }


                    textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "POS : " + posName + "\n";
                    // A Table line prints for postype 0 or 8. The UID/Stw line below is kept for
                    // postype 0 alone, so postype 8 prints its uid under the Cashier label.
                    if (postype == "0" || postype == "8")
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                    textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Order No  Date        Time      \n";
                    // The columns here are 10, 12 and 10 wide, and PadRight never truncates longer
                    // values.
                    textToPrint += OrderNo.PadRight(10) + dt.PadRight(12) + time.PadRight(10) + "\n";
                    if (postype == "0")
                        textToPrint += "UID: " + uid.PadRight(12) + "Stw: " + Steward.PadRight(11) + "\n";
                    else
                        textToPrint += "Cashier  : " + uid.PadRight(12) + "\n";
                    if (orderRemark != "")
                        textToPrint += "Remark  : " + orderRemark + "\n";
                    if (comptype != "")
                        textToPrint += "NC Guest: " + comptype + "\n";
                    textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "--------------------------------\n";
                    textToPrint += "Item Name                   Qty\n";
                    textToPrint += "--------------------------------\n";
                    // Every item is listed whatever its department. The name takes 30 columns and
                    // the quantity 3, and longer names are not split.
                    for (int pr = 0; pr <= itemname.Count - 1; pr++)
                    {
                        textToPrint += itemname[pr].ToString().PadRight(30) + itemqty[pr].ToString().PadLeft(3) + "\n";
                        if (itemremark[pr].ToString() != "")
                            textToPrint += "   ##" + itemremark[pr].ToString().PadRight(28) + "\n";
                    }
                    textToPrint += "--------------------------------\n";
                    // Inclusive loop: lineafter + 1 newlines follow the closing rule before the
                    // cut.
                    for (int l = 0; l <= lineafter; l++)
                    {
                        textToPrint += "\n";
                    }
                    textToPrint += Convert.ToChar(27) + "i";
                    // Same code page 437 text as the other formats, followed by the same cut
                    // bytes, which the preview text does not include.
                    BinWriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(textToPrint));
                    BinWriter.Write((byte)29); BinWriter.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    BinWriter.Write((byte)66);
                    BinWriter.Write((byte)3);
                    BinWriter.Flush();
                }
                if (!ShowFlag)
                {
                    // Flag O printers are matched by machine name only, and each matching row
                    // prints a copy.
                    SqlDataAdapter Adp0 = new SqlDataAdapter("select * from POS_Printer where Flag='O' and MachineName='" + SqlText(global.objmain.Get_MachineName()) + "'", global.conn);
                    DataSet Dset0 = new DataSet();
                    Adp0.Fill(Dset0);
                    foreach (DataRow Drow0 in Dset0.Tables[0].Rows)
                    {
                        Print(Drow0["Printer"].ToString(), stm.ToArray());
                    }
                }
                else
                {
                    // Preview mode only sets the text. Unlike TableFormat and OrderFormatComp, no
                    // dialog is opened here.
                    global.objmain.Set_ReturnValue(textToPrint);
                }

                return true;
            }
            catch
            {
                // Any exception, such as an itemqty or itemremark list shorter than itemname, ends
                // here and returns false.
                return false;
            }

        }
    }
}
