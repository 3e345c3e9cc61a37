/*
 * Builds kitchen tickets, one per distinct department named in itemKit, and either sends each
 * ticket to that department's printers or passes it to global.objmain.Set_ReturnValue for preview.
 * KitchenFormat9 and KitchenFormat10 compose ESC/POS text, encode it as code page 437, append a GS
 * V cut and send the bytes through Print to every matching POS_Printer row. KitchenFormat15
 * instead collects KitchenPrintRow entries. For preview, BuildKitchenRtf turns those rows into RTF
 * using EscapeRtf; for printing, a PrintDocument pages them, with MeasureKitchenRow deciding what
 * fits and DrawKitchenRow drawing it. All three read parallel ArrayLists indexed alike, add
 * delivery order numbers from POS_AGG_Order, and return false when any exception is thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Restaurant
{
    internal partial class OrderPrint
    {
        /// <summary>
        /// Produces one ESC/POS ticket per department; itemname, itemKit, itemqty, itemremark and
        /// itemvariants are parallel lists read at the same index, so each must have at least as
        /// many entries as itemname. itemcode and itemRate are not read here.
        /// </summary>
        private bool KitchenFormat9(string posName, string OrderNo, string dt, string time, string uid,
            ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty,
            bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit,
            string OrderFlag, string orderRemark, ArrayList itemremark, string comptype,
            int lineafter, int linebefore, ArrayList itemvariants, string BillNo)
        {
            try
            {
                // Collects the distinct department names in first-seen order, so itemKit [Bar,
                // Grill, Bar] gives two tickets, Bar then Grill.
                ArrayList uk = new ArrayList();
                foreach (string kitName in itemKit)
                {
                    if (uk.Contains(kitName))
                        continue;
                    uk.Add(kitName);
                }

                string str = "";
                foreach (string kitchen in uk)
                {
                    // Printing resets str for each department. In preview str keeps growing, so
                    // each Set_ReturnValue call receives every ticket built so far, and the last
                    // call holds all departments.
                    if (!ShowFlag)
                        str = "";
                    MemoryStream memoryStream = new MemoryStream();
                    using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
                    {
                        // ESC @ resets the printer and ESC a 1 centres the lines that follow;
                        // every ticket begins with these, including each one chained in preview.
                        str += Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
                        str += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
                        // The bound is inclusive, so this emits linebefore + 1 newlines: 0 gives
                        // one blank line and a negative value gives none.
                        for (int num1 = 0; num1 <= linebefore; ++num1)
                            str += "\n";
                        // ESC ! 16 switches to the larger banner mode; at most one banner appears
                        // because the flags are mutually exclusive string values, and any other
                        // OrderFlag prints no banner.
                        if (OrderFlag == "C")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "******************VOID*******************\n";
                        if (OrderFlag == "M")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "***************MODIFIED****************\n";
                        if (OrderFlag == "R")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "*************RUNNING TABLE************\n";
                        if (OrderFlag == "O")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "****************REPRINT***************\n";

                        // ESC ! 8 sets the normal header style again after a banner; later lines
                        // keep whichever ESC ! mode was last sent.
                        str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(8).ToString() + "Outlet : " + posName + "\n";
                        str = str + "Department : " + kitchen + "\n";
                        // postype 0 and 8 print tbl as a table, 3 prints it as a room, and every
                        // other postype omits the line.
                        if (postype == "0" || postype == "8")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "Table : " + tbl + "\n";
                        if (postype == "3")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "Room : " + tbl + "\n";
                        str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(8).ToString() + "KOT No             Date          Time     \n";
                        // Column widths 19, 14 and 9 line the values up under the heading above;
                        // values longer than their width are not cut and push later columns right.
                        str = str + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                        // The server name appears only for postype 0 and 3; other types show just
                        // the user ID.
                        if (postype == "0" || postype == "3")
                            str = str + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                        else
                            str = str + "User ID  : " + uid.PadRight(12) + "\n";
                        if (orderRemark != "")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "Remark  : " + orderRemark + "\n";
                        if (comptype != "")
                            str = str + "NC Guest: " + comptype + "\n";
                        str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(8).ToString() + "------------------------------------------\n";
                        str += "Qty  Item Name                          \n";
                        str += "------------------------------------------\n";

                        // Walks every item but keeps only those whose department matches this
                        // ticket. If a parallel list is shorter, indexing throws and the whole
                        // call returns false.
                        for (int index = 0; index <= itemname.Count - 1; ++index)
                        {
                            if (kitchen == itemKit[index].ToString())
                            {
                                // Names up to 36 characters fit beside the 5-character quantity. A
                                // 40-character name puts its first 36 characters on the quantity
                                // line and the last 4 on a line of their own, padded to 40.
                                if (itemname[index].ToString().Length <= 36)
                                {
                                    str = str + itemqty[index].ToString().PadRight(5) + itemname[index].ToString().PadRight(36) + "\n";
                                }
                                else
                                {
                                    str = str + itemqty[index].ToString().PadRight(5) + itemname[index].ToString().Substring(0, 36) + "\n";
                                    str = str + itemname[index].ToString().Substring(36).PadRight(40) + "\n";
                                }
                                // Item remarks print on their own line, prefixed with asterisks.
                                if (itemremark[index].ToString() != "")
                                    str = str + "   **" + itemremark[index].ToString().PadRight(37) + "\n";
                                if (itemvariants[index].ToString() != "")
                                {
                                    // Variants are stored slash-separated, so "Extra cheese/No
                                    // onion" prints as two lines; empty parts between slashes
                                    // print as blank padded lines.
                                    foreach (string variant in itemvariants[index].ToString().Split('/'))
                                        str = str + variant.ToString().PadRight(40) + "\n";
                                }
                            }
                        }

                        str += "------------------------------------------\n";
                        // Runs once per department and reads dt back from dd/MM/yyyy. Single
                        // quotes in BillNo are doubled for the SQL literal.
                        DataSet dset = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + BillNo.Replace("'", "''") + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        // Flag Z adds a Zomato order number and S a Swiggy one; other flags and an
                        // empty result add nothing. ParseExact above throws if dt is not
                        // dd/MM/yyyy, which fails the whole call.
                        foreach (DataRow dataRow in dset.Tables[0].Rows)
                        {
                            if (dataRow["Flag"].ToString() == "Z")
                                str = str + "Zomato Order No:" + dataRow["SOrder_No"].ToString() + "\n";
                            else if (dataRow["Flag"].ToString() == "S")
                                str = str + "Swiggy Order No:" + dataRow["SOrder_No"].ToString() + "\n";
                        }

                        // As with linebefore, the inclusive bound gives lineafter + 1 trailing
                        // newlines.
                        for (int index = 0; index <= lineafter; ++index)
                            str += "\n";
                        // ESC i becomes part of the encoded text itself and is sent ahead of the
                        // GS V sequence written as raw bytes below.
                        str = str + Convert.ToChar(27).ToString() + "i";
                        // The text goes as code page 437 bytes, with no length prefix. That, with
                        // the cut bytes below, is exactly what memoryStream hands to the printer.
                        binaryWriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(str));
                        binaryWriter.Write((byte)29); binaryWriter.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        binaryWriter.Write((byte)66);
                        binaryWriter.Write((byte)3);
                        // Flushing before the using block ends makes sure every byte is in
                        // memoryStream; ToArray still works after disposing the writer closes the
                        // stream.
                        binaryWriter.Flush();
                    }

                    // In print mode the ticket goes to each POS_Printer row with Flag K for this
                    // department's kitchen code on this machine; no rows means nothing prints for
                    // that department, yet the method still returns true.
                    if (!ShowFlag)
                    {
                        SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", global.conn);
                        // Null results from findkitcode or Get_MachineName become empty strings so
                        // AddWithValue always gets a value; an empty value then matches no printer
                        // rows unless the table holds empty codes.
                        sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@KitCode", findkitcode(kitchen) ?? "");
                        sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");
                        DataSet dataSet = new DataSet();
                        sqlDataAdapter.Fill(dataSet);
                        // Each matching printer gets the same byte array, so a department mapped
                        // to two printers prints two identical tickets.
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                            Print(dataRow["Printer"].ToString(), memoryStream.ToArray());
                    }
                    else
                    {
                        // Preview receives str, which holds the text and ESC codes but not the GS
                        // V bytes, because those go only into memoryStream.
                        global.objmain.Set_ReturnValue(str);
                    }
                }
                return true;
            }
            catch
            {
                // Any exception, whether from parsing, indexing, the database or Print, ends with
                // false; tickets already sent for earlier departments are not undone.
                return false;
            }
        }

        /// <summary>
        /// Same flow as KitchenFormat9, with a larger outlet name and table line, a pax count on
        /// the user line and indented name wrapping.
        /// </summary>
        private bool KitchenFormat10(string posName, string OrderNo, string dt, string time, string uid,
            ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty,
            bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit,
            string OrderFlag, string orderRemark, ArrayList itemremark, string comptype,
            int lineafter, int linebefore, ArrayList itemvariants, string pax, string BillNo)
        {
            try
            {
                ArrayList uk = new ArrayList();
                foreach (string kitName in itemKit)
                {
                    if (uk.Contains(kitName))
                        continue;
                    uk.Add(kitName);
                }

                string str = "";
                foreach (string kitchen in uk)
                {
                    if (!ShowFlag)
                        str = "";
                    MemoryStream memoryStream = new MemoryStream();
                    using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
                    {
                        str += Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
                        str += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
                        for (int num1 = 0; num1 <= linebefore; ++num1)
                            str += "\n";
                        if (OrderFlag == "C")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "******************VOID*******************\n";
                        if (OrderFlag == "M")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "***************MODIFIED****************\n";
                        if (OrderFlag == "R")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "*************RUNNING TABLE************\n";
                        if (OrderFlag == "O")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "****************REPRINT***************\n";
                        // ESC ! 32 prints posName in wide mode without a label; the department
                        // line returns to mode 8.
                        str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(32).ToString() + posName + "\n";
                        str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(8).ToString() + "Department : " + kitchen + "\n";
                        str += "------------------------------------------\n";
                        // The table or room line is framed by separator rules and printed wide.
                        // For postypes other than 0, 3 and 8 the two rules print back to back.
                        if (postype == "0" || postype == "8")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(32).ToString() + "Table : " + tbl + "\n";
                        if (postype == "3")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(32).ToString() + "Room : " + tbl + "\n";
                        str += "------------------------------------------\n";
                        str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(8).ToString() + "KOT No             Date          Time     \n";
                        str = str + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                        // UID, Pax and Stw share one line: 5 + 12 + 5 + 3 + 5 + 10 = 40 characters
                        // when every value fits its padding.
                        if (postype == "0" || postype == "3")
                            str = str + "UID: " + uid.PadRight(12) + "Pax: " + pax.PadRight(3) + "Stw: " + Steward.PadRight(10) + "\n";
                        else
                            str = str + "User ID  : " + uid.PadRight(12) + "\n";
                        if (orderRemark != "")
                            str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(16).ToString() + "Remark  : " + orderRemark + "\n";
                        if (comptype != "")
                            str = str + "NC Guest: " + comptype + "\n";
                        str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(8).ToString() + "------------------------------------------\n";
                        str += "Qty  Item Name                          \n";
                        str += "------------------------------------------\n";

                        for (int index = 0; index <= itemname.Count - 1; ++index)
                        {
                            if (kitchen == itemKit[index].ToString())
                            {
                                if (itemname[index].ToString().Length <= 36)
                                {
                                    str = str + itemqty[index].ToString().PadRight(5) + itemname[index].ToString().PadRight(36) + "\n";
                                }
                                else
                                {
                                    str = str + itemqty[index].ToString().PadRight(5) + itemname[index].ToString().Substring(0, 36) + "\n";
                                    // Continuation text is indented 5 spaces to sit under the item
                                    // name and padded to 35, keeping the line at 40 characters; a
                                    // name over 72 characters still prints in full and overflows.
                                    str = str + "     " + itemname[index].ToString().Substring(36).PadRight(35) + "\n";
                                }
                                if (itemremark[index].ToString() != "")
                                    str = str + "   **" + itemremark[index].ToString().PadRight(37) + "\n";
                                if (itemvariants[index].ToString() != "")
                                {
                                    foreach (string variant in itemvariants[index].ToString().Split('/'))
                                        str = str + variant.ToString().PadRight(40) + "\n";
                                }
                            }
                        }

                        // The closing rule resets ESC ! mode 8 first, so any wide or banner mode
                        // set earlier does not carry into the footer.
                        str = str + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(8).ToString() + "------------------------------------------\n";
                        // Same POS_AGG_Order lookup as KitchenFormat9, run once per department,
                        // with single quotes in BillNo doubled for the SQL literal.
                        DataSet dataSet = global.GetDataset("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no='" + BillNo.Replace("'", "''") + "' and DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            if (dataRow["Flag"].ToString() == "Z")
                                str = str + "Zomato Order No:" + dataRow["SOrder_No"].ToString() + "\n";
                            else if (dataRow["Flag"].ToString() == "S")
                                str = str + "Swiggy Order No:" + dataRow["SOrder_No"].ToString() + "\n";
                        }

                        for (int index = 0; index <= lineafter; ++index)
                            str += "\n";
                        str = str + Convert.ToChar(27).ToString() + "i";
                        binaryWriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(str));
                        binaryWriter.Write((byte)29); binaryWriter.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        binaryWriter.Write((byte)66);
                        binaryWriter.Write((byte)3);
                        binaryWriter.Flush();
                    }

                    // Printer lookup and fan-out match KitchenFormat9: one copy of the bytes per
                    // matching POS_Printer row.
                    if (!ShowFlag)
                    {
                        SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@KitCode and MachineName=@MachineName", global.conn);
                        sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@KitCode", findkitcode(kitchen) ?? "");
                        sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");
                        DataSet dataSet2 = new DataSet();
                        sqlDataAdapter.Fill(dataSet2);
                        foreach (DataRow dataRow in dataSet2.Tables[0].Rows)
                            Print(dataRow["Printer"].ToString(), memoryStream.ToArray());
                    }
                    else
                    {
                        // Preview mode chains tickets in str across departments, as in
                        // KitchenFormat9.
                        global.objmain.Set_ReturnValue(str);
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
        /// Escapes text for an RTF body: empty or null gives an empty string.
        /// </summary>
        private string EscapeRtf(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";

            // Backslashes are doubled first, so the backslashes added for braces are not doubled
            // again. CRLF is replaced before lone LF and CR, so "a\r\nb" becomes one \line rather
            // than two.
            return text
                .Replace("\\", "\\\\")
                .Replace("{", "\\{")
                .Replace("}", "\\}")
                .Replace("\r\n", "\\line ")
                .Replace("\n", "\\line ")
                .Replace("\r", "\\line ");
        }

        /// <summary>
        /// Turns KitchenPrintRow entries into one RTF document with a single Arial font, one
        /// paragraph per row, matching the layout KitchenFormat15 prints.
        /// </summary>
        private string BuildKitchenRtf(List<KitchenPrintRow> rows)
        {
            System.Text.StringBuilder rtf = new System.Text.StringBuilder();
            rtf.Append("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}");
            rtf.Append("\\viewkind4\\uc1 ");

            foreach (KitchenPrintRow row in rows)
            {
                if (row.Type == "SEPARATOR")
                {
                    // A separator becomes an empty paragraph with a thin single bottom border, and
                    // it has no font, so it skips the size and bold handling below.
                    rtf.Append("\\pard\\brdrb\\brdrs\\brdrw10\\brsp20\\par ");
                    continue;
                }

                // RTF \fs counts half-points, so the 9 pt fonts give \fs18 and the 14 pt header
                // gives \fs28; fractional sizes are truncated.
                int halfPoints = (int)(row.Font.Size * 2);
                // Bold is set explicitly on or off for every paragraph, so a bold row never
                // carries over into the next one.
                string bold = row.Font.Bold ? "\\b " : "\\b0 ";

                if (row.Type == "CENTER")
                {
                    rtf.Append("\\pard\\qc\\f0\\fs" + halfPoints + bold + EscapeRtf(row.Text) + "\\par ");
                }
                else if (row.Type == "ITEM")
                {
                    // Item rows put the quantity and name in one left-aligned paragraph separated
                    // by a tab; no tab stop is defined, so the default RTF tab position applies.
                    rtf.Append("\\pard\\ql\\f0\\fs" + halfPoints + bold +
                               EscapeRtf(row.Qty) + "\\tab " + EscapeRtf(row.Text) + "\\par ");
                }
                else
                {
                    rtf.Append("\\pard\\ql\\f0\\fs" + halfPoints + bold + EscapeRtf(row.Text) + "\\par ");
                }
            }

            // Closes the group opened by \rtf1; without it the RTF would be unbalanced.
            rtf.Append("}");
            return rtf.ToString();
        }

        /// <summary>
        /// Draws one row at vertical offset y within a page width, keeping 2 units clear on each
        /// side. It returns the height it used, but KitchenFormat15 advances y by
        /// MeasureKitchenRow's result instead.
        /// </summary>
        private float DrawKitchenRow(Graphics g, KitchenPrintRow row, float y, float width)
        {
            float left = 2;
            float right = width - 2;
            float bodyWidth = right - left;

            if (row.Type == "SEPARATOR")
            {
                using (Pen pen = new Pen(Color.Black, 1))
                {
                    // The separator line is drawn 5 units down, inside an 11-unit band, and
                    // MeasureKitchenRow reserves the same 11.
                    g.DrawLine(pen, left, y + 5, right, y + 5);
                }
                return 11;
            }

            using (StringFormat fmt = new StringFormat(StringFormat.GenericTypographic))
            {
                fmt.Alignment = row.Type == "CENTER" ? StringAlignment.Center : StringAlignment.Near;
                fmt.LineAlignment = StringAlignment.Near;
                // Word trimming applies when text overflows its layout rectangle. The rectangles
                // below are sized from the text's own measured height, so normally nothing is
                // trimmed.
                fmt.Trimming = StringTrimming.Word;
                // FormatFlags stay GenericTypographic's (LineLimit with NoClip): LineLimit alone
                // would drop NoClip, and on Mono's printer graphics every line below the first
                // few of the page would then be clipped away.

                if (row.Type == "ITEM")
                {
                    // The quantity column is a fixed 37 units; the name takes the rest of the body
                    // width and wraps there.
                    float qtyWidth = 37;
                    float itemWidth = bodyWidth - qtyWidth;

                    // The 10000 height leaves measurement effectively unbounded vertically, so the
                    // result is the full wrapped height; 3 units of spacing are added beneath.
                    SizeF textSize = g.MeasureString(row.Text, row.Font, new SizeF(itemWidth, 10000), fmt);
                    SizeF qtySize = g.MeasureString(row.Qty, row.Font, new SizeF(qtyWidth, 10000), fmt);
                    float rowHeight = System.Math.Max(textSize.Height, qtySize.Height) + 3;

                    // The quantity is drawn 2 units narrower than it was measured here;
                    // MeasureKitchenRow measures at that narrower width.
                    g.DrawString(row.Qty, row.Font, Brushes.Black,
                        new RectangleF(left, y, qtyWidth - 2, rowHeight), fmt);

                    g.DrawString(row.Text, row.Font, Brushes.Black,
                        new RectangleF(left + qtyWidth, y, itemWidth, rowHeight), fmt);

                    return rowHeight;
                }

                // Blank rows from linebefore and lineafter draw nothing but still take space: at
                // least 14 units, or the font's line height plus 3 if that is larger.
                if (string.IsNullOrEmpty(row.Text))
                    return System.Math.Max(14, row.Font.GetHeight(g) + 3);

                SizeF size = g.MeasureString(row.Text, row.Font, new SizeF(bodyWidth, 10000), fmt);
                float height = size.Height + 3;

                g.DrawString(row.Text, row.Font, Brushes.Black,
                    new RectangleF(left, y, bodyWidth, height), fmt);

                return height;
            }
        }

        /// <summary>
        /// Same inputs as KitchenFormat10, but builds graphical rows instead of ESC/POS text. It
        /// bounds-checks the item lists, prints through PrintDocument, and shows a message box on
        /// failure.
        /// </summary>
        private bool KitchenFormat15(string posName, string OrderNo, string dt, string time, string uid,
            ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty,
            bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit,
            string OrderFlag, string orderRemark, ArrayList itemremark, string comptype,
            int lineafter, int linebefore, ArrayList itemvariants, string pax, string BillNo)
        {
            try
            {
                // Distinct departments in first-seen order; each gets its own row list, fonts and
                // print job.
                List<string> kitchenList = new List<string>();
                foreach (string kitName in itemKit)
                {
                    if (!kitchenList.Contains(kitName))
                        kitchenList.Add(kitName);
                }

                foreach (string deptName in kitchenList)
                {
                    // Fonts are created and disposed for each department, and rows hold references
                    // to them, so rendering or printing must finish inside this block.
                    using (Font normalFont = new Font("Arial", 9, FontStyle.Regular))
                    using (Font boldFont = new Font("Arial", 9, FontStyle.Bold))
                    using (Font headerFont = new Font("Arial", 14, FontStyle.Bold))
                    using (Font remarkFont = new Font("Arial", 8, FontStyle.Bold))
                    {
                        List<KitchenPrintRow> rows = new List<KitchenPrintRow>();

                        // Add, AddCenter and AddLine all append to the shared rows list; null text
                        // becomes empty, which later renders as a blank-height row.
                        Action<string, Font> Add = (text, font) =>
                        {
                            rows.Add(new KitchenPrintRow
                            {
                                Type = "TEXT",
                                Text = text ?? "",
                                Font = font
                            });
                        };

                        Action<string, Font> AddCenter = (text, font) =>
                        {
                            rows.Add(new KitchenPrintRow
                            {
                                Type = "CENTER",
                                Text = text ?? "",
                                Font = font
                            });
                        };

                        Action AddLine = () =>
                        {
                            rows.Add(new KitchenPrintRow
                            {
                                Type = "SEPARATOR"
                            });
                        };

                        // Unlike the ESC/POS formats, this loop is exclusive: linebefore gives
                        // exactly that many blank rows, and 0 gives none.
                        for (int i = 0; i < linebefore; i++)
                            Add("", normalFont);

                        if (OrderFlag == "C")
                            AddCenter("*** VOID ***", boldFont);
                        else if (OrderFlag == "M")
                            AddCenter("*** MODIFIED ***", boldFont);
                        else if (OrderFlag == "R")
                            AddCenter("*** RUNNING TABLE ***", boldFont);
                        else if (OrderFlag == "O")
                            AddCenter("*** REPRINT ***", boldFont);

                        AddCenter(posName, headerFont);
                        AddCenter("Department : " + deptName, boldFont);
                        AddLine();

                        // Table or room uses the 14 pt header font; postypes other than 0, 3 and 8
                        // skip it, leaving two separators adjacent.
                        if (postype == "0" || postype == "8")
                            AddCenter("TABLE : " + tbl, headerFont);
                        else if (postype == "3")
                            AddCenter("ROOM : " + tbl, headerFont);

                        AddLine();

                        Add("KOT NO : " + OrderNo, boldFont);
                        Add("DATE : " + dt, normalFont);
                        Add("TIME : " + time, normalFont);

                        if (postype == "0" || postype == "3")
                        {
                            Add("UID : " + uid, normalFont);
                            Add("PAX : " + pax + "    STEWARD : " + Steward, normalFont);
                        }
                        else
                        {
                            Add("USER ID : " + uid, normalFont);
                        }

                        // Whitespace-only remarks and NC guest values are skipped, where
                        // KitchenFormat9 and 10 skip only the exact empty string.
                        if (!string.IsNullOrWhiteSpace(orderRemark))
                        {
                            Add("ORDER REMARK :", remarkFont);
                            Add(orderRemark, normalFont);
                        }

                        if (!string.IsNullOrWhiteSpace(comptype))
                            Add("NC GUEST : " + comptype, normalFont);

                        AddLine();

                        Add("QTY           ITEM NAME", boldFont);
                        AddLine();

                        // Only indexes present in both itemname and itemKit are visited, so a
                        // shorter itemKit drops trailing items instead of throwing.
                        int count = Math.Min(itemname.Count, itemKit.Count);

                        for (int i = 0; i < count; i++)
                        {
                            if (deptName != itemKit[i].ToString())
                                continue;

                            // A missing quantity prints as blank; a null element in itemname or
                            // itemKit would still throw on ToString and fail the call.
                            string qty = i < itemqty.Count ? itemqty[i].ToString() : "";
                            string itemName = itemname[i].ToString();

                            // Item rows use the bold font, and the quantity and name are laid out
                            // in two columns by MeasureKitchenRow and DrawKitchenRow.
                            rows.Add(new KitchenPrintRow
                            {
                                Type = "ITEM",
                                Qty = qty,
                                Text = itemName,
                                Font = boldFont
                            });

                            if (i < itemremark.Count)
                            {
                                string remark = itemremark[i]?.ToString() ?? "";
                                if (!string.IsNullOrWhiteSpace(remark))
                                {
                                    Add("** " + remark, remarkFont);
                                }
                            }

                            if (i < itemvariants.Count)
                            {
                                string variants = itemvariants[i]?.ToString() ?? "";
                                if (!string.IsNullOrWhiteSpace(variants))
                                {
                                    // Variant parts are trimmed and empty ones dropped, so "Extra
                                    // cheese//No onion " yields two indented lines.
                                    var variantLines = variants.Split('/');
                                    foreach (var v in variantLines)
                                    {
                                        if (!string.IsNullOrWhiteSpace(v))
                                        {
                                            Add("   " + v.Trim(), normalFont);
                                        }
                                    }
                                }
                            }
                        }

                        AddLine();

                        DataSet order = global.GetDataset(
                            "SELECT SOrder_No, Flag FROM POS_AGG_Order WHERE Bill_no='" + BillNo.Replace("'", "''") +
                            "' AND DT='" + DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd") + "'", "tbl");

                        // The Tables.Count check avoids indexing an empty DataSet; Z and S flags
                        // add platform order numbers as in the other formats.
                        if (order.Tables.Count > 0)
                        {
                            foreach (DataRow dataRow in order.Tables[0].Rows)
                            {
                                if (dataRow["Flag"].ToString() == "Z")
                                    Add("Zomato Order No : " + dataRow["SOrder_No"].ToString(), boldFont);
                                else if (dataRow["Flag"].ToString() == "S")
                                    Add("Swiggy Order No : " + dataRow["SOrder_No"].ToString(), boldFont);
                            }
                        }

                        for (int i = 0; i < lineafter; i++)
                            Add("", normalFont);

                        // Preview returns the ticket as RTF
                        if (ShowFlag)
                        {
                            // Each preview call receives only this department's RTF, unlike the
                            // accumulated text of the ESC/POS formats; continue skips the printer
                            // lookup.
                            string rtf = BuildKitchenRtf(rows);
                            global.objmain.Set_ReturnValue(rtf);
                            continue;
                        }

                        // Direct kitchen printing uses native PrintDocument
                        SqlDataAdapter printerAdapter = new SqlDataAdapter(
                            "SELECT * FROM POS_Printer WHERE Flag='K' AND KIT_CODE=@KitCode AND MachineName=@MachineName", global.conn);
                        // Printers are chosen exactly as in KitchenFormat9, by kitchen code and
                        // machine name.
                        printerAdapter.SelectCommand.Parameters.AddWithValue("@KitCode", findkitcode(deptName) ?? "");
                        printerAdapter.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName() ?? "");

                        DataSet printers = new DataSet();
                        printerAdapter.Fill(printers);

                        foreach (DataRow printerRow in printers.Tables[0].Rows)
                        {
                            string printerName = printerRow["Printer"].ToString();

                            using (PrintDocument pd = new PrintDocument())
                            {
                                pd.PrinterSettings.PrinterName = printerName;

                                // An unknown printer name throws, which ends the whole method
                                // through the catch below; departments and printers already
                                // handled stay printed.
                                if (!pd.PrinterSettings.IsValid)
                                {
                                    throw new Exception("Printer not found: " + printerName);
                                }

                                // Margins are in hundredths of an inch: left 20, right 8, top 8,
                                // bottom 8. OriginAtMargins puts the graphics origin at the
                                // top-left margin, so y starts at 0 and widths come from
                                // MarginBounds.
                                pd.DefaultPageSettings.Margins = new Margins(20, 8, 8, 8);
                                pd.OriginAtMargins = true;

                                // rowIndex lives outside the handler, so each PrintPage call
                                // resumes where the previous page stopped.
                                int rowIndex = 0;

                                pd.PrintPage += delegate (object sender, PrintPageEventArgs e)
                                {
                                    Graphics g = e.Graphics;
                                    float width = e.MarginBounds.Width;
                                    float pageHeight = e.MarginBounds.Height;
                                    float y = 0;

                                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                                    while (rowIndex < rows.Count)
                                    {
                                        KitchenPrintRow row = rows[rowIndex];
                                        // Fit is decided with MeasureKitchenRow's height, and y
                                        // advances by that same value, so measuring and drawing
                                        // must agree on widths.
                                        float rowHeight = MeasureKitchenRow(g, row, width);

                                        // A row that does not fit asks for another page and is
                                        // retried at y = 0 on that page; a row is never split
                                        // across pages.
                                        if (y + rowHeight > pageHeight)
                                        {
                                            e.HasMorePages = true;
                                            return;
                                        }

                                        DrawKitchenRow(g, row, y, width);

                                        y += rowHeight;
                                        rowIndex++;
                                    }

                                    // Reaching the end of rows ends the job; the same rows list is
                                    // reused for each printer, but rowIndex restarts for each
                                    // PrintDocument.
                                    e.HasMorePages = false;
                                };

                                pd.Print();
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // The full exception goes to the debug output and its message to a modal box; the
                // caller sees only false.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                MessageBox.Show(ex.Message, "Kitchen Printing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns the height DrawKitchenRow will use for a row, using the same 11-unit separator,
        /// the same blank-row minimum, 37-unit quantity column and 3-unit spacing.
        /// </summary>
        private float MeasureKitchenRow(Graphics g, KitchenPrintRow row, float width)
        {
            if (row.Type == "SEPARATOR")
                return 11;

            // ITEM rows are excluded here, as in DrawKitchenRow, so an item with an empty name is
            // still measured through the two-column path.
            if (string.IsNullOrEmpty(row.Text) && row.Type != "ITEM")
                return System.Math.Max(14, row.Font.GetHeight(g) + 3);

            // width - 4 equals DrawKitchenRow's right minus left, because both keep 2 units on
            // each side.
            float bodyWidth = width - 4;

            using (StringFormat fmt = new StringFormat(StringFormat.GenericTypographic))
            {
                fmt.Trimming = StringTrimming.Word;
                // LineLimit replaces GenericTypographic's flags here, so only whole lines count
                // toward the height, whereas DrawKitchenRow keeps the original flags.
                fmt.FormatFlags = StringFormatFlags.LineLimit;

                if (row.Type == "ITEM")
                {
                    float qtyWidth = 37;
                    float itemWidth = bodyWidth - qtyWidth;

                    SizeF textSize = g.MeasureString(row.Text, row.Font, new SizeF(itemWidth, 10000), fmt);
                    // The quantity is measured at 35, matching the rectangle it is drawn in, not
                    // the full 37-unit column.
                    SizeF qtySize = g.MeasureString(row.Qty, row.Font, new SizeF(qtyWidth - 2, 10000), fmt);

                    return System.Math.Max(textSize.Height, qtySize.Height) + 3;
                }

                SizeF size = g.MeasureString(row.Text, row.Font, new SizeF(bodyWidth, 10000), fmt);
                return size.Height + 3;
            }
        }
    }
}
