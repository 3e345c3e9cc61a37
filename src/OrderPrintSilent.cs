/*
 * Builds kitchen order tickets for ESC/POS receipt printers in several layouts. Each method turns
 * one order's header fields and its parallel item lists into a single text string with embedded
 * printer control codes. Every method follows the same path: a MemoryStream receives printer-reset
 * and line-spacing bytes, then the whole ticket text encoded as code page 437, then a feed-and-cut
 * command. With ShowFlag false the bytes go through Print to each printer that the POS_Printer
 * table lists for this machine with Flag 'O'. With ShowFlag true nothing is printed and only the
 * text goes to global.objmain.Set_ReturnValue. Any exception in building, querying or printing is
 * caught and reported as a false return.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Windows.Forms;


namespace Restaurant
{
    partial class OrderPrint
    {
        /// <summary>
        /// Builds the narrow ticket. The POS name and, for postype "0" or "8", the table print in
        /// double height, followed by the order number, date, time, user, remarks and one
        /// 32-character row per item. itemname drives the item loop, so itemqty and itemremark need
        /// at least as many entries, or the indexer throws and the method returns false. It returns
        /// true once the ticket is printed or handed to the preview, including when no printer row
        /// matches.
        /// </summary>
        private bool OrderFormat7(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int linebefore, int lineafter)
        {
            try
            {
                // ptest holds everything that is previewed or printed; the binary stream s
                // receives it only after the text is complete.
                string ptest = "";
                System.IO.MemoryStream s = new System.IO.MemoryStream();
                BinaryWriter osw = new BinaryWriter(s);
                // ESC @ resets the printer before anything else. BinaryWriter writes these ASCII
                // chars as one byte each.
                osw.Write('\x1B'); osw.Write('@');
                // ESC 3 n sets line spacing to n motion units, here 24; this goes into the byte
                // stream only.
                osw.Write('\x1B'); osw.Write('3'); osw.Write((Byte)24);
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(64);
                // ESC a 1 centres every following line. Rows below are padded to fixed widths, so
                // centred rows of equal length still line up in columns.
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                //--------Line Before  print        

                for (int i = 0; i <= linebefore; i++)
                {
                    // Because the loop test is <=, it runs linebefore + 1 times: 0 gives one blank
                    // line, 2 gives three, and -1 or lower gives none.
                    ptest = ptest + "\n";
                }
                //-------- Void or Modified or RunningTable Display-        
                if (OrderFlag == "C") { ptest = ptest + "**********VOID**************" + "\n"; }
                // OrderFlag is compared to four distinct codes, so at most one banner prints; any
                // other value, including empty, prints none.
                if (OrderFlag == "M") { ptest = ptest + "***********MODIFIED*************" + "\n"; }
                if (OrderFlag == "R") { ptest = ptest + "***********RUNNING TABLE**********" + "\n"; }
                if (OrderFlag == "O") { ptest = ptest + "***********REPRINT***********" + "\n"; }
                // ESC ! n replaces the whole print mode. 16 selects double height, so the POS line
                // and the optional table line print tall.
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "POS : " + posName + "\n";
                if (postype == "0" || postype == "8") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                // ESC ! 8 switches to emphasized normal-height text, which stays in effect for the
                // rest of this ticket because no later line changes the mode.
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Order No   Date       Time     " + "\n";
                // Widths of 19, 14 and 9 make a 42-character row; an order number "105" gets 16
                // trailing spaces, so the date starts at column 20. PadRight never shortens a
                // value, so a longer one shifts the fields after it.
                ptest = ptest + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                // Only postype "0" shows the server: 9 + 8 + 8 + 8 makes a 33-character line.
                // Other types print the user ID alone, padded to 12.
                if (postype == "0") ptest = ptest + "User ID: " + uid.PadRight(8) + "Server: " + Steward.PadRight(8) + "\n"; else ptest = ptest + "User ID: " + uid.PadRight(12) + "\n";
                // The remark and NC Guest lines are skipped only for an exactly empty string.
                if (orderRemark != "") ptest = ptest + "Remark  : " + orderRemark + "\n";
                if (comptype != "") ptest = ptest + "NC Guest: " + comptype + "\n";
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "---------------------------------" + "\n";
                ptest = ptest + "Item Name                              Qty" + "\n";
                ptest = ptest + "---------------------------------" + "\n";
                // With an empty itemname the loop body never runs, and the ticket still prints its
                // headers and rules.
                for (int m = 0; m <= itemname.Count - 1; m++)
                {
                    // Name padded to 29 plus quantity right-aligned in 3: "Veg Soup" with 2 gives
                    // the name, 21 spaces, then "  2". A quantity "1000" is not cut and widens the
                    // row to 33.
                    ptest = ptest + itemname[m].ToString().PadRight(29) + itemqty[m].ToString().PadLeft(3) + "\n";
                    // A non-empty item remark gets its own line under the item, 5 characters of
                    // indent marker plus the remark padded to 32.
                    if (itemremark[m].ToString() != "") ptest = ptest + "   ##" + itemremark[m].ToString().PadRight(32) + "\n";
                }
                ptest = ptest + "---------------------------------" + "\n";
                //--------Line After  Print
                for (int i = 0; i <= lineafter; i++)
                {
                    // Same count rule as before: lineafter + 1 newlines, and none when lineafter
                    // is below 0.
                    ptest = ptest + "\n";
                }
                // ESC i closes the text. The cut bytes after it go only to the printed stream,
                // never to the preview.
                ptest = ptest + Convert.ToChar(27) + "i";
                // Encoding happens only after the whole string is built. Code page 437 maps each
                // character to one byte, and characters it lacks become "?" under the default
                // replacement fallback.
                osw.Write(System.Text.Encoding.GetEncoding(437).GetBytes(ptest));
                osw.Write((byte)29); osw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                osw.Write((Byte)66); osw.Write((Byte)3);
                // Flush moves the writer's buffered bytes into s, so the ToArray calls below see
                // the complete ticket.
                osw.Flush();
                // The byte stream is built in both cases but is used only on the printing path.
                if (ShowFlag == false)
                {

                    // Selects every printer row with Flag 'O' for this machine. Fill opens
                    // global.conn itself if it is closed and closes it again afterwards.
                    SqlDataAdapter dabill = new SqlDataAdapter("select * from POS_Printer where Flag='O' and MachineName=@MachineName", global.conn);
                    // The machine name from global.objmain.Get_MachineName is bound as a parameter
                    // rather than spliced into the SQL text.
                    dabill.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    DataSet dsbill = new DataSet();
                    dabill.Fill(dsbill);
                    foreach (DataRow dr in dsbill.Tables[0].Rows)
                    {
                        // Each matching printer is sent the same bytes. If one Print call throws,
                        // later printers are skipped and false is returned, even though earlier
                        // ones have printed.
                        Print(dr["Printer"].ToString(), s.ToArray());
                    }

                }
                else
                {
                    // The preview receives the text string with its ESC control characters still
                    // embedded.
                    global.objmain.Set_ReturnValue(ptest);

                }

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Produces the same narrow ticket as OrderFormat7, line for line. Its last two parameters
        /// are lineafter then linebefore, the reverse of the other formats, so a caller passing
        /// them by position must put the after-count first.
        /// </summary>
        private bool OrderFormat4(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore)
        {
            try
            {
                // Built as one string so the preview and the printer receive identical text.
                string ptest = "";
                System.IO.MemoryStream s = new System.IO.MemoryStream();
                BinaryWriter osw = new BinaryWriter(s);
                // The printer reset goes straight into the byte stream, ahead of any text.
                osw.Write('\x1B'); osw.Write('@');
                // Line spacing 24 is set in the stream only; the preview string never carries it.
                osw.Write('\x1B'); osw.Write('3'); osw.Write((Byte)24);
                // The text repeats ESC @ at its start, so the preview string also opens with a
                // reset code.
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(64);
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                //--------Line Before  print        

                for (int i = 0; i <= linebefore; i++)
                {
                    // linebefore arrives as the last argument here; a value of 1 adds two
                    // newlines.
                    ptest = ptest + "\n";
                }
                //-------- Void or Modified or RunningTable Display-        
                if (OrderFlag == "C") { ptest = ptest + "**********VOID**************" + "\n"; }
                // The star runs differ in length, but every line is centred, so each banner still
                // sits in the middle.
                if (OrderFlag == "M") { ptest = ptest + "***********MODIFIED*************" + "\n"; }
                if (OrderFlag == "R") { ptest = ptest + "***********RUNNING TABLE**********" + "\n"; }
                if (OrderFlag == "O") { ptest = ptest + "***********REPRINT***********" + "\n"; }
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "POS : " + posName + "\n";
                // The table line appears only for postype "0" and "8"; this layout has no room
                // line for other types.
                if (postype == "0" || postype == "8") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Order No   Date       Time     " + "\n";
                // Same 42-character order row as the other layouts; a 9-character order number
                // gets 10 trailing spaces.
                ptest = ptest + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                // For any postype other than "0", only the user line prints.
                if (postype == "0") ptest = ptest + "User ID: " + uid.PadRight(8) + "Server: " + Steward.PadRight(8) + "\n"; else ptest = ptest + "User ID: " + uid.PadRight(12) + "\n";
                if (orderRemark != "") ptest = ptest + "Remark  : " + orderRemark + "\n";
                if (comptype != "") ptest = ptest + "NC Guest: " + comptype + "\n";
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "---------------------------------" + "\n";
                ptest = ptest + "Item Name                              Qty" + "\n";
                ptest = ptest + "---------------------------------" + "\n";
                // itemname.Count sets the bound; itemqty and itemremark are indexed by the same m.
                for (int m = 0; m <= itemname.Count - 1; m++)
                {
                    // Items print in list order. The list contents are not sorted or merged, so a
                    // repeated name prints twice.
                    ptest = ptest + itemname[m].ToString().PadRight(29) + itemqty[m].ToString().PadLeft(3) + "\n";
                    if (itemremark[m].ToString() != "") ptest = ptest + "   ##" + itemremark[m].ToString().PadRight(32) + "\n";
                }
                ptest = ptest + "---------------------------------" + "\n";
                //--------Line After  Print
                for (int i = 0; i <= lineafter; i++)
                {
                    ptest = ptest + "\n";
                }
                ptest = ptest + Convert.ToChar(27) + "i";
                // Every control code inside ptest reaches the printer in order, after the reset
                // and spacing bytes written above.
                osw.Write(System.Text.Encoding.GetEncoding(437).GetBytes(ptest));
                osw.Write((byte)29); osw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                osw.Write((Byte)66); osw.Write((Byte)3);
                osw.Flush();
                // false means print now; true means build the text for preview only.
                if (ShowFlag == false)
                {
                    // The lookup runs on every print; the printer list is not cached between
                    // calls.
                    SqlDataAdapter dabill = new SqlDataAdapter("select * from POS_Printer where Flag='O' and MachineName=@MachineName", global.conn);
                    dabill.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    DataSet dsbill = new DataSet();
                    dabill.Fill(dsbill);
                    foreach (DataRow dr in dsbill.Tables[0].Rows)
                    {
                        // s.ToArray copies the stream contents, so each Print call gets its own
                        // array holding the same bytes.
                        Print(dr["Printer"].ToString(), s.ToArray());
                    }
                }
                else
                {
                    // No database access happens on the preview path, so only text building can
                    // fail there.
                    global.objmain.Set_ReturnValue(ptest);

                }

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Wide layout labelled Outlet and KOT No. It adds a double-height Room line for postype
        /// "3" beside the Table line for "0" and "8", and gives each item a 36-character name and a
        /// 5-character quantity.
        /// </summary>
        private bool OrderFormat1(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int linebefore, int lineafter)
        {
            try
            {
                string ptest = "";
                System.IO.MemoryStream s = new System.IO.MemoryStream();
                BinaryWriter osw = new BinaryWriter(s);
                // Reset and spacing bytes lead the stream exactly as in the narrow layouts.
                osw.Write('\x1B'); osw.Write('@');
                osw.Write('\x1B'); osw.Write('3'); osw.Write((Byte)24);
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(64);
                // Centring applies to the whole ticket, including the wider item rows.
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                //--------Line Before  print        

                for (int i = 0; i <= linebefore; i++)
                {
                    // linebefore + 1 blank lines go at the top.
                    ptest = ptest + "\n";
                }
                //-------- Void or Modified or RunningTable Display-        
                if (OrderFlag == "C") { ptest = ptest + "******************VOID*******************" + "\n"; }
                // Wider banners match the wider layout; at most one of the four flags matches.
                if (OrderFlag == "M") { ptest = ptest + "***************MODIFIED****************" + "\n"; }
                if (OrderFlag == "R") { ptest = ptest + "*************RUNNING TABLE************" + "\n"; }
                if (OrderFlag == "O") { ptest = ptest + "****************REPRINT***************" + "\n"; }
                // ESC ! 16 prints the outlet name in double height.
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Outlet : " + posName + "\n";
                if (postype == "0" || postype == "8") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                // postype "3" reuses tbl as the room number, shown under the Room label.
                if (postype == "3") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Room : " + tbl + "\n";
                // ESC ! 8 returns to emphasized normal-height text for the rest of the ticket.
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No           Date          Time     " + "\n";
                ptest = ptest + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                // Server variant: 11 + 12 + 9 + 10 makes 42 characters, the same width as the
                // order row.
                if (postype == "0") ptest = ptest + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n"; else ptest = ptest + "User ID  : " + uid.PadRight(12) + "\n";
                if (orderRemark != "") ptest = ptest + "Remark  : " + orderRemark + "\n";
                if (comptype != "") ptest = ptest + "NC Guest: " + comptype + "\n";
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------" + "\n";
                ptest = ptest + "Item Name                              Qty" + "\n";
                ptest = ptest + "------------------------------------------" + "\n";
                for (int m = 0; m <= itemname.Count - 1; m++)
                {
                    // Rows are 36 + 5 = 41 characters: "Dal Makhani" (11 characters) gets 25
                    // spaces, and quantity 12 prints as "   12".
                    ptest = ptest + itemname[m].ToString().PadRight(36) + itemqty[m].ToString().PadLeft(5) + "\n";
                    // Remark lines are 5 + 37 = 42 characters wide.
                    if (itemremark[m].ToString() != "") ptest = ptest + "   ##" + itemremark[m].ToString().PadRight(37) + "\n";
                }
                ptest = ptest + "------------------------------------------" + "\n";
                //--------Line After  Print
                for (int i = 0; i <= lineafter; i++)
                {
                    // lineafter + 1 feed lines go before the end code.
                    ptest = ptest + "\n";
                }
                ptest = ptest + Convert.ToChar(27) + "i";
                // The text bytes land after the reset and spacing bytes and before the cut bytes.
                osw.Write(System.Text.Encoding.GetEncoding(437).GetBytes(ptest));
                osw.Write((byte)29); osw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                osw.Write((Byte)66); osw.Write((Byte)3);
                osw.Flush();
                // Printing path: sends the bytes to the configured printers.
                if (ShowFlag == false)
                {
                    SqlDataAdapter dabill = new SqlDataAdapter("select * from POS_Printer where Flag='O' and MachineName=@MachineName", global.conn);
                    dabill.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    DataSet dsbill = new DataSet();
                    dabill.Fill(dsbill);
                    foreach (DataRow dr in dsbill.Tables[0].Rows)
                    {
                        // Zero matching rows means nothing prints, and the method still returns
                        // true.
                        Print(dr["Printer"].ToString(), s.ToArray());
                    }
                }
                else
                {
                    // Preview path: only the text string is returned.
                    global.objmain.Set_ReturnValue(ptest);

                }

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Same wide layout as OrderFormat1, plus optional emphasized guest-name and phone lines
        /// placed after the table or room line and before the KOT header.
        /// </summary>
        private bool OrderFormat8(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, string GuestName, string Phone, int linebefore, int lineafter)
        {
            try
            {
                string ptest = "";
                System.IO.MemoryStream s = new System.IO.MemoryStream();
                BinaryWriter osw = new BinaryWriter(s);
                osw.Write('\x1B'); osw.Write('@');
                osw.Write('\x1B'); osw.Write('3'); osw.Write((Byte)24);
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(64);
                // ESC a 1 centres all following lines, including the guest lines.
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                //--------Line Before  print        

                for (int i = 0; i <= linebefore; i++)
                {
                    // One newline per pass, linebefore + 1 passes.
                    ptest = ptest + "\n";
                }
                //-------- Void or Modified or RunningTable Display-        
                if (OrderFlag == "C") { ptest = ptest + "******************VOID*******************" + "\n"; }
                if (OrderFlag == "M") { ptest = ptest + "***************MODIFIED****************" + "\n"; }
                if (OrderFlag == "R") { ptest = ptest + "*************RUNNING TABLE************" + "\n"; }
                // Banner selection matches the other wide layouts.
                if (OrderFlag == "O") { ptest = ptest + "****************REPRINT***************" + "\n"; }
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Outlet : " + posName + "\n";
                if (postype == "0" || postype == "8") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                // Room label is shown only for postype "3", using tbl.
                if (postype == "3") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Room : " + tbl + "\n";
                // Each guest line is 40 characters: a 12-character label plus the name padded to
                // 28, or a 13-character label plus the phone padded to 27. Each is skipped only
                // when its value is exactly empty.
                if (GuestName != "") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Guest Name: " + GuestName.PadRight(28) + "\n";
                if (Phone != "") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Guest Phone: " + Phone.PadRight(27) + "\n";
                // ESC ! 8 is selected here even after the guest lines. Without them, the mode
                // would still be double height from the outlet or table line.
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No           Date          Time     " + "\n";
                ptest = ptest + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                // User line width is 42 for postype "0" and 23 otherwise.
                if (postype == "0") ptest = ptest + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n"; else ptest = ptest + "User ID  : " + uid.PadRight(12) + "\n";
                if (orderRemark != "") ptest = ptest + "Remark  : " + orderRemark + "\n";
                if (comptype != "") ptest = ptest + "NC Guest: " + comptype + "\n";
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------" + "\n";
                ptest = ptest + "Item Name                              Qty" + "\n";
                ptest = ptest + "------------------------------------------" + "\n";
                for (int m = 0; m <= itemname.Count - 1; m++)
                {
                    // Name and quantity columns match OrderFormat1.
                    ptest = ptest + itemname[m].ToString().PadRight(36) + itemqty[m].ToString().PadLeft(5) + "\n";
                    if (itemremark[m].ToString() != "") ptest = ptest + "   ##" + itemremark[m].ToString().PadRight(37) + "\n";
                }
                ptest = ptest + "------------------------------------------" + "\n";
                //--------Line After  Print
                for (int i = 0; i <= lineafter; i++)
                {
                    ptest = ptest + "\n";
                }
                ptest = ptest + Convert.ToChar(27) + "i";
                // Encoded with code page 437, one byte per character.
                osw.Write(System.Text.Encoding.GetEncoding(437).GetBytes(ptest));
                osw.Write((byte)29); osw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                osw.Write((Byte)66); osw.Write((Byte)3);
                osw.Flush();
                if (ShowFlag == false)
                {
                    // Same printer lookup as the other layouts, keyed on this machine's name.
                    SqlDataAdapter dabill = new SqlDataAdapter("select * from POS_Printer where Flag='O' and MachineName=@MachineName", global.conn);
                    dabill.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    DataSet dsbill = new DataSet();
                    dabill.Fill(dsbill);
                    foreach (DataRow dr in dsbill.Tables[0].Rows)
                    {
                        // The stream bytes, including the cut, go to each listed printer.
                        Print(dr["Printer"].ToString(), s.ToArray());
                    }
                }
                else
                {
                    // Hands the string, guest lines included, to global.objmain.Set_ReturnValue.
                    global.objmain.Set_ReturnValue(ptest);

                }

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Wide layout like OrderFormat1 but without a Room line. The KOT header, order row, user
        /// line, remarks and item list all print in double height, because ESC ! 16 is selected
        /// where the other layouts select 8.
        /// </summary>
        private bool OrderFormat5(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int linebefore, int lineafter)
        {
            try
            {
                string ptest = "";
                System.IO.MemoryStream s = new System.IO.MemoryStream();
                BinaryWriter osw = new BinaryWriter(s);
                osw.Write('\x1B'); osw.Write('@');
                osw.Write('\x1B'); osw.Write('3'); osw.Write((Byte)24);
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(64);
                // Centring applies to the whole ticket.
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                //--------Line Before  print        

                for (int i = 0; i <= linebefore; i++)
                {
                    // linebefore + 1 newlines; none for a negative count.
                    ptest = ptest + "\n";
                }
                //-------- Void or Modified or RunningTable Display-        
                if (OrderFlag == "C") { ptest = ptest + "******************VOID*******************" + "\n"; }
                if (OrderFlag == "M") { ptest = ptest + "***************MODIFIED****************" + "\n"; }
                if (OrderFlag == "R") { ptest = ptest + "*************RUNNING TABLE************" + "\n"; }
                if (OrderFlag == "O") { ptest = ptest + "****************REPRINT***************" + "\n"; }
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Outlet : " + posName + "\n";
                // Only postype "0" and "8" get a table line; "3" gets nothing here.
                if (postype == "0" || postype == "8") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                // ESC ! 16 here keeps the header and everything below it in double height, not
                // emphasized.
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "KOT No           Date          Time     " + "\n";
                ptest = ptest + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                // Because double height is still active, the user and server line prints tall.
                if (postype == "0") ptest = ptest + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n"; else ptest = ptest + "User ID  : " + uid.PadRight(12) + "\n";
                if (orderRemark != "") ptest = ptest + "Remark  : " + orderRemark + "\n";
                if (comptype != "") ptest = ptest + "NC Guest: " + comptype + "\n";
                // The rule line re-selects double height, so the item rows also print tall.
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "------------------------------------------" + "\n";
                ptest = ptest + "Item Name                              Qty" + "\n";
                ptest = ptest + "------------------------------------------" + "\n";
                for (int m = 0; m <= itemname.Count - 1; m++)
                {
                    // Rows are 41 characters, as in the other wide layouts.
                    ptest = ptest + itemname[m].ToString().PadRight(36) + itemqty[m].ToString().PadLeft(5) + "\n";
                    if (itemremark[m].ToString() != "") ptest = ptest + "   ##" + itemremark[m].ToString().PadRight(37) + "\n";
                }
                ptest = ptest + "------------------------------------------" + "\n";
                //--------Line After  Print
                for (int i = 0; i <= lineafter; i++)
                {
                    ptest = ptest + "\n";
                }
                ptest = ptest + Convert.ToChar(27) + "i";
                // Control codes travel inside the encoded text.
                osw.Write(System.Text.Encoding.GetEncoding(437).GetBytes(ptest));
                osw.Write((byte)29); osw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                osw.Write((Byte)66); osw.Write((Byte)3);
                osw.Flush();
                if (ShowFlag == false)
                {
                    // The printer list comes from POS_Printer for this machine's name.
                    SqlDataAdapter dabill = new SqlDataAdapter("select * from POS_Printer where Flag='O' and MachineName=@MachineName", global.conn);
                    dabill.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    DataSet dsbill = new DataSet();
                    dabill.Fill(dsbill);
                    foreach (DataRow dr in dsbill.Tables[0].Rows)
                    {
                        // A failure on any printer ends the loop and makes the method return
                        // false.
                        Print(dr["Printer"].ToString(), s.ToArray());
                    }

                }
                else
                {
                    // The preview string carries the double-height codes as embedded characters.
                    global.objmain.Set_ReturnValue(ptest);

                }

                return true;
            }
            catch { return false; }

        }
        /// <summary>
        /// Wide layout that adds a DINE IN or PACKING line. For postype "2", "4" or "5" it replaces
        /// the KOT column header with a token number and a date and time line. billtyp "D" gives
        /// DINE IN; any other value, including empty, gives PACKING.
        /// </summary>
        private bool OrderFormat6(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, string billtyp, int linebefore, int lineafter)
        {
            try
            {
                string ptest = "";
                System.IO.MemoryStream s = new System.IO.MemoryStream();
                BinaryWriter osw = new BinaryWriter(s);
                osw.Write('\x1B'); osw.Write('@');
                osw.Write('\x1B'); osw.Write('3'); osw.Write((Byte)24);
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(64);
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                //--------Line Before  print        

                for (int i = 0; i <= linebefore; i++)
                {
                    // Blank lines before the ticket body, linebefore + 1 of them.
                    ptest = ptest + "\n";
                }
                //-------- Void or Modified or RunningTable Display-        
                if (OrderFlag == "C") { ptest = ptest + "******************VOID*******************" + "\n"; }
                if (OrderFlag == "M") { ptest = ptest + "***************MODIFIED****************" + "\n"; }
                if (OrderFlag == "R") { ptest = ptest + "*************RUNNING TABLE************" + "\n"; }
                if (OrderFlag == "O") { ptest = ptest + "****************REPRINT***************" + "\n"; }
                // The preview version of the service line carries no size code; the printed
                // version below selects ESC ! 32, double width.
                if (ShowFlag == true)
                {
                    if (billtyp == "D") ptest = ptest + "DINE IN" + "\n"; else ptest = ptest + "PACKING" + "\n";
                }
                else
                {
                    // ESC ! 32 stays active until the next ESC !. Every branch below sends one
                    // before its own text, so only this line, and for token types the blank line
                    // after it, uses double width.
                    if (billtyp == "D") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "DINE IN" + "\n"; else ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "PACKING" + "\n";
                }
                if (postype == "0" || postype == "8") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                if (postype == "3") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Room : " + tbl + "\n";
                // Token types show the order number as a double-height token instead of the KOT
                // column row.
                if (postype == "2" || postype == "4" || postype == "5")
                {
                    ptest = ptest + "\n";
                    // The token line ends with the newline appended on the next line.
                    ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Token No.:" + OrderNo;
                    ptest = ptest + "\n";
                    // The date line is emphasized: 6 + 14 + 5 + 15 = 40 characters.
                    ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Date: " + dt.PadRight(14) + "Time:" + time.PadRight(15) + "\n";
                }
                else
                {
                    // Other types, including "0", "3" and "8", keep the KOT No header and the
                    // 42-character order row.
                    ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No           Date          Time     " + "\n";
                    ptest = ptest + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                }

                // The server is shown only for postype "0", so token types print the user ID
                // alone.
                if (postype == "0") ptest = ptest + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n"; else ptest = ptest + "User ID  : " + uid.PadRight(12) + "\n";
                if (orderRemark != "") ptest = ptest + "Remark  : " + orderRemark + "\n";
                if (comptype != "") ptest = ptest + "NC Guest: " + comptype + "\n";
                // ESC ! 8 makes the item section emphasized in every branch.
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------" + "\n";
                ptest = ptest + "Item Name                              Qty" + "\n";
                ptest = ptest + "------------------------------------------" + "\n";
                for (int m = 0; m <= itemname.Count - 1; m++)
                {
                    // Item rows are a 36-character name and a 5-character right-aligned quantity.
                    ptest = ptest + itemname[m].ToString().PadRight(36) + itemqty[m].ToString().PadLeft(5) + "\n";
                    if (itemremark[m].ToString() != "") ptest = ptest + "   ##" + itemremark[m].ToString().PadRight(37) + "\n";
                }
                ptest = ptest + "------------------------------------------" + "\n";
                //--------Line After  Print
                for (int i = 0; i <= lineafter; i++)
                {
                    ptest = ptest + "\n";
                }
                ptest = ptest + Convert.ToChar(27) + "i";
                // The service line's ESC ! 32 is inside ptest, so the printer receives it.
                osw.Write(System.Text.Encoding.GetEncoding(437).GetBytes(ptest));
                osw.Write((byte)29); osw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                osw.Write((Byte)66); osw.Write((Byte)3);
                osw.Flush();
                if (ShowFlag == false)
                {

                    // Same printer lookup as the other layouts.
                    SqlDataAdapter dabill = new SqlDataAdapter("select * from POS_Printer where Flag='O' and MachineName=@MachineName", global.conn);
                    dabill.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    DataSet dsbill = new DataSet();
                    dabill.Fill(dsbill);
                    foreach (DataRow dr in dsbill.Tables[0].Rows)
                    {
                        // Every listed printer receives an identical byte array.
                        Print(dr["Printer"].ToString(), s.ToArray());
                    }

                }
                else
                {
                    // The preview text holds the plain DINE IN or PACKING line built in the
                    // ShowFlag branch above.
                    global.objmain.Set_ReturnValue(ptest);

                }

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Builds exactly the ticket of OrderFormat6, with the same parameters, the same service
        /// line, and the same token and KOT branches.
        /// </summary>
        private bool OrderFormat13(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, string billtyp, int linebefore, int lineafter)
        {
            try
            {
                string ptest = "";
                System.IO.MemoryStream s = new System.IO.MemoryStream();
                BinaryWriter osw = new BinaryWriter(s);
                // Printer reset bytes lead the stream.
                osw.Write('\x1B'); osw.Write('@');
                osw.Write('\x1B'); osw.Write('3'); osw.Write((Byte)24);
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(64);
                ptest = ptest + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                //--------Line Before  print        

                for (int i = 0; i <= linebefore; i++)
                {
                    // linebefore + 1 blank lines.
                    ptest = ptest + "\n";
                }
                //-------- Void or Modified or RunningTable Display-        
                if (OrderFlag == "C") { ptest = ptest + "******************VOID*******************" + "\n"; }
                if (OrderFlag == "M") { ptest = ptest + "***************MODIFIED****************" + "\n"; }
                if (OrderFlag == "R") { ptest = ptest + "*************RUNNING TABLE************" + "\n"; }
                // A REPRINT banner prints only for OrderFlag "O".
                if (OrderFlag == "O") { ptest = ptest + "****************REPRINT***************" + "\n"; }
                if (ShowFlag == true)
                {
                    // Preview: plain service line, with no size code.
                    if (billtyp == "D") ptest = ptest + "DINE IN" + "\n"; else ptest = ptest + "PACKING" + "\n";
                }
                else
                {
                    // Printing: double-width service line, cleared by the next ESC ! that follows.
                    if (billtyp == "D") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "DINE IN" + "\n"; else ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(32) + "PACKING" + "\n";
                }
                if (postype == "0" || postype == "8") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl + "\n";
                if (postype == "3") ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Room : " + tbl + "\n";
                // Token branch for postype "2", "4" or "5".
                if (postype == "2" || postype == "4" || postype == "5")
                {
                    ptest = ptest + "\n";
                    // The token number prints double height, since ESC ! 16 is selected just
                    // before it.
                    ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Token No.:" + OrderNo;
                    ptest = ptest + "\n";
                    // The date and time line switches to emphasized, 40 characters wide.
                    ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Date: " + dt.PadRight(14) + "Time:" + time.PadRight(15) + "\n";
                }
                else
                {
                    // Non-token types get the KOT No header in emphasized text.
                    ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "KOT No           Date          Time     " + "\n";
                    ptest = ptest + OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                }
                // For postype "0" the server column appears: 42 characters in total.
                if (postype == "0") ptest = ptest + "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n"; else ptest = ptest + "User ID  : " + uid.PadRight(12) + "\n";
                if (orderRemark != "") ptest = ptest + "Remark  : " + orderRemark + "\n";
                if (comptype != "") ptest = ptest + "NC Guest: " + comptype + "\n";
                ptest = ptest + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------" + "\n";
                ptest = ptest + "Item Name                              Qty" + "\n";
                ptest = ptest + "------------------------------------------" + "\n";
                // One row per itemname entry; the other lists must be at least as long.
                for (int m = 0; m <= itemname.Count - 1; m++)
                {
                    // PadLeft right-aligns the quantity in 5 columns, so "3" becomes "    3".
                    ptest = ptest + itemname[m].ToString().PadRight(36) + itemqty[m].ToString().PadLeft(5) + "\n";
                    if (itemremark[m].ToString() != "") ptest = ptest + "   ##" + itemremark[m].ToString().PadRight(37) + "\n";
                }
                ptest = ptest + "------------------------------------------" + "\n";
                //--------Line After  Print
                for (int i = 0; i <= lineafter; i++)
                {
                    ptest = ptest + "\n";
                }
                ptest = ptest + Convert.ToChar(27) + "i";
                // Encodes the finished string after all layout branches have run.
                osw.Write(System.Text.Encoding.GetEncoding(437).GetBytes(ptest));
                osw.Write((byte)29); osw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                osw.Write((Byte)66); osw.Write((Byte)3);
                osw.Flush();
                if (ShowFlag == false)
                {

                    // Looks up printers for this machine with Flag 'O'.
                    SqlDataAdapter dabill = new SqlDataAdapter("select * from POS_Printer where Flag='O' and MachineName=@MachineName", global.conn);
                    dabill.SelectCommand.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    DataSet dsbill = new DataSet();
                    dabill.Fill(dsbill);
                    foreach (DataRow dr in dsbill.Tables[0].Rows)
                    {
                        // Sends the complete ticket bytes to one configured printer per row.
                        Print(dr["Printer"].ToString(), s.ToArray());
                    }
                }
                else
                {
                    // Preview path: returns the text only.
                    global.objmain.Set_ReturnValue(ptest);

                }

                return true;
            }
            catch { return false; }
        }


    }


}
