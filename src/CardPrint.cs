/*
 * Builds card receipts for refunds, recharges and new cards, then either sends them as raw ESC/POS
 * bytes to the printers configured for this machine or shows them in a preview dialog. Each public
 * method assembles one string, final, in the same shape: a centred header, a rule, labelled lines
 * and four blank lines; when printing, ESC/POS control characters surround the header. final is
 * written through a BinaryWriter into a memory stream, followed by GS V cut bytes. For printing,
 * those bytes go to Print once per matching POS_Printer row; for preview, final goes to
 * global.objmain before frmShowBill opens.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.IO;
using System.Net.Http.Headers;
using System.Drawing.Imaging;
namespace Restaurant
{
    class CardPrint
    {

        /// <summary>
        /// Sends document as one RAW job to the named Windows spooler printer. The steps are: open
        /// the printer, start a document, start a page, write the bytes, then end the page, end the
        /// document and close, in reverse order. A failure at open, StartDoc or StartPage throws
        /// Win32Exception, whose parameterless constructor reads Marshal.GetLastWin32Error. The
        /// first two failures also show a message box before throwing.
        /// </summary>
        private static void Print(string printerName, byte[] document)
        {
            NativeMethodss.DOC_INFO_1 documentStructure = new NativeMethodss.DOC_INFO_1();
            // RAW makes the spooler pass the bytes through unchanged, so the ESC/POS commands
            // built by the card methods reach the device instead of being rendered by a driver.
            documentStructure.pDataType = "RAW";
            documentStructure.pDocName = "POS PRINT";
            IntPtr printerHandle = new IntPtr(0);
            // Normalize hands OpenPrinter the composed Unicode form of the name; the handle comes
            // back through the out parameter and is valid only when the call returns true.
            if (NativeMethodss.OpenPrinter(printerName.Normalize(), out printerHandle, IntPtr.Zero))
            {
                if (NativeMethodss.StartDocPrinter(printerHandle, 1, documentStructure))
                {

                    int numberOfBytesPrinted;
                    byte[] ba = document;
                    // WritePrinter takes a pointer, so the bytes are copied into unmanaged memory
                    // that the GC does not manage; FreeCoTaskMem below releases it after the page
                    // is ended.
                    IntPtr documentInPtr = Marshal.AllocCoTaskMem(ba.Length);
                    Marshal.Copy(ba, 0, documentInPtr, ba.Length);
                    if (NativeMethodss.StartPagePrinter(printerHandle))
                    {
                        // The whole buffer, ba.Length bytes, goes out in one call; neither the
                        // return value nor numberOfBytesPrinted is read afterwards.
                        NativeMethodss.WritePrinter(printerHandle, documentInPtr, ba.Length, out numberOfBytesPrinted);
                        NativeMethodss.EndPagePrinter(printerHandle);
                    }
                    else
                    {
                        //the printer can not print the page...
                        throw new Win32Exception();
                    }
                    Marshal.FreeCoTaskMem(documentInPtr);
                    // EndDocPrinter closes the job so the spooler can release it to the printer;
                    // ClosePrinter then releases the handle taken by OpenPrinter.
                    NativeMethodss.EndDocPrinter(printerHandle);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Print Error");
                    //unable to configure printer as a RawPrinter...
                    throw new Win32Exception();
                }
                NativeMethodss.ClosePrinter(printerHandle);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Error");
                //Failed to Load Printer ()....
                throw new Win32Exception();
            }
        }

        #region CardFunctions
        /// <summary>
        /// Formats a refund receipt from the labelled values, adding guestID and GuestName only
        /// when GuestName is not empty; remark is not printed. amt is printed as given and also
        /// spelled out in words, so it must parse as a double under the current culture. A
        /// non-numeric amt throws FormatException, which the catch turns into a message box, so
        /// nothing is printed or shown.
        /// </summary>
        public void RefCardFormat1(string refNo, string CardNo, string session, string guestID, string GuestName,
        string amt, string settmode, string remark, string cardtype, bool ShowFlag, string refdate, string time)
        {
            try
            {
                string final = "";
                double wordlength = 0;
                System.IO.MemoryStream printed = new MemoryStream();
                // The text goes out as UTF-8, so any non-ASCII character takes more than one byte.
                using (BinaryWriter bw = new BinaryWriter(printed))
                {
                    if (ShowFlag == false)
                    {
                        // ESC @ (27, 64) resets the printer to its power-on settings, then ESC a 1
                        // (27, 97, 1) centres the following lines; both are skipped in preview so
                        // the dialog gets plain text.
                        final = final + Convert.ToChar(27) + Convert.ToChar(64);
                        final = final + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                    }
                    // ESC ! 16 selects double-height text for the company name; the REFUND CARD
                    // title line repeats it.
                    if (ShowFlag == true) final = final + global.objmain.getCompName() + "\n";
                    else final = final + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "" + global.objmain.getCompName() + "\n";

                    if (ShowFlag == true) final = final + "REFUND CARD" + "\n";
                    else final = final + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "REFUND CARD" + "\n";

                    // ESC a 0 returns to left alignment; it comes after the two titles so only
                    // they are centred.
                    if (ShowFlag == false)
                        final = final + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(0);
                    // ESC ! 8 replaces double height with emphasized text, which stays in effect
                    // for the rule and every later line because no further ESC ! follows.
                    if (ShowFlag == true) final = final + "  ---------------------------------------" + "\n";
                    else final = final + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "  ---------------------------------------" + "\n";

                    // From here the print and preview branches append the same text; only the
                    // escape sequences above differ between the two modes.
                    if (ShowFlag == true) final = final + "  Card Number : " + CardNo + "\n";
                    else final = final + "  Card Number : " + CardNo + "\n";

                    if (ShowFlag == true) final = final + "  Usage ID : " + session + "\n";
                    else final = final + "  Usage ID : " + session + "\n";

                    if (ShowFlag == true) final = final + "  Card Type : " + cardtype + "\n";
                    else final = final + "  Card Type : " + cardtype + "\n";

                    if (ShowFlag == true) final = final + "  Ref. No : " + refNo + "\n";
                    else final = final + "  Ref. No : " + refNo + "\n";

                    if (ShowFlag == true) final = final + "  Date & Time : " + refdate + " " + time + "\n";
                    else final = final + "  Date & Time : " + refdate + " " + time + "\n";

                    if (ShowFlag == true) final = final + "  Refund Amount : " + amt + "\n";
                    else final = final + "  Refund Amount : " + amt + "\n";

                    final = final + "  Payment Mode : " + settmode + "\n";

                    if (ShowFlag == true) final = final + "  " + global.objmain.GenerateWordsinRs(Convert.ToDouble(amt)) + "\n";
                    else final = final + "  " + global.objmain.GenerateWordsinRs(Convert.ToDouble(amt)) + "\n";

                    // A null GuestName is not equal to "" and so also takes this branch, printing
                    // empty values after the labels.
                    if (GuestName != "")
                    {
                        if (ShowFlag == true) final = final + "  Guest ID : " + guestID + "\n";
                        else final = final + "  Guest ID : " + guestID + "\n";
                        if (ShowFlag == true) final = final + "  Guest Name : " + GuestName + "\n";
                        else final = final + "  Guest Name : " + GuestName + "\n";
                    }

                    if (ShowFlag == true) final = final + "  ---------------------------------------" + "\n";
                    else final = final + "  ---------------------------------------" + "\n";

                    // Four blank lines end the text in both modes; when printing, they advance the
                    // paper ahead of the cut commands.
                    final = final + "\n";
                    final = final + "\n";
                    final = final + "\n";
                    final = final + "\n";
                    // ESC i is an ESC/POS cut command; because it is part of final, it goes out
                    // before the GS V bytes and only when printing.
                    if (ShowFlag == false)
                        final = final + Convert.ToChar(27) + "i";
                    //for cutter
                    bw.Write(final.ToCharArray());
                    // These bytes go into the printer stream only. The preview uses final,
                    // which never contains them.
                    bw.Write((byte)29); bw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    bw.Write((byte)66);
                    bw.Write((byte)3);
                    // Flush moves the writer's buffered bytes into printed; printed.ToArray below
                    // still works after the using block disposes the writer and closes the stream.
                    bw.Flush();
                }
                // Every POS_Printer row with Flag 'B' for this machine receives the same byte
                // array: two matching rows print two receipts, and no rows prints nothing and
                // shows no message.
                if (ShowFlag == false)
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    // The machine name is bound as a parameter instead of being concatenated into
                    // the SQL text.
                    cmd1.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    // global.conn is used as it is, so it must already be open; ExecuteReader
                    // throws InvalidOperationException on a closed connection.
                    cmd1.Connection = global.conn;
                    using (SqlDataReader dr1 = cmd1.ExecuteReader())
                    {
                        while (dr1.Read())
                        {
                            // If Print throws for one printer, the loop ends through the catch
                            // below, so printers later in the result set get nothing while earlier
                            // ones have already printed.
                            Print(dr1["Printer"].ToString(), printed.ToArray());
                        }
                    }
                    cmd1.Dispose();
                }
                else
                {
                    // The plain text is stored through Set_ReturnValue before frmShowBill is
                    // created; ShowDialog blocks until that dialog closes.
                    global.objmain.Set_ReturnValue(final);
                    frmShowBill objshow = new frmShowBill();
                    objshow.ShowDialog();
                }
            }
            catch (Exception er)
            {
                // Any exception, whether Win32Exception from Print, FormatException from amt or a
                // SQL error, ends here as a message box and is not rethrown, so callers cannot
                // tell whether the receipt came out.
                System.Windows.Forms.MessageBox.Show(er.Message.ToString(), "Print Error");
            }
        }
        /// <summary>
        /// Formats a recharge receipt in the same structure as RefCardFormat1 and adds Card Balance
        /// and Min Value lines. Here the amount spelled out in words is cardbalance, not amt;
        /// remark is not printed.
        /// </summary>
        public void RecCardFormat1(string refNo, string CardNo, string session, string guestID, string GuestName,
      string amt, string settmode, string remark, string cardtype, string minRef, bool ShowFlag, string refdate, string time, string cardbalance)
        {
            try
            {
                string final = "";
                double wordlength = 0;
                System.IO.MemoryStream printed = new MemoryStream();
                using (BinaryWriter bw = new BinaryWriter(printed))
                {
                    if (ShowFlag == false)
                    {
                        final = final + Convert.ToChar(27) + Convert.ToChar(64);
                        final = final + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                    }
                    if (ShowFlag == true) final = final + global.objmain.getCompName() + "\n";
                    else final = final + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "" + global.objmain.getCompName() + "\n";

                    if (ShowFlag == true) final = final + "RECHARGE CARD" + "\n";
                    else final = final + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "RECHARGE CARD" + "\n";

                    if (ShowFlag == false)
                        final = final + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(0);
                    if (ShowFlag == true) final = final + "  ---------------------------------------" + "\n";
                    else final = final + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "  ---------------------------------------" + "\n";

                    if (ShowFlag == true) final = final + "  Card Number : " + CardNo + "\n";
                    else final = final + "  Card Number : " + CardNo + "\n";

                    if (ShowFlag == true) final = final + "  Usage ID : " + session + "\n";
                    else final = final + "  Usage ID : " + session + "\n";

                    if (ShowFlag == true) final = final + "  Card Type : " + cardtype + "\n";
                    else final = final + "  Card Type : " + cardtype + "\n";

                    if (ShowFlag == true) final = final + "  Ref. No : " + refNo + "\n";
                    else final = final + "  Ref. No : " + refNo + "\n";

                    if (ShowFlag == true) final = final + "  Date & Time : " + refdate + " " + time + "\n";
                    else final = final + "  Date & Time : " + refdate + " " + time + "\n";

                    if (ShowFlag == true) final = final + "  Receipt Amount : " + amt + "\n";
                    else final = final + "  Receipt Amount : " + amt + "\n";

                    final = final + "  Payment Mode : " + settmode + "\n";

                    if (ShowFlag == true) final = final + "  Card Balance : " + cardbalance + "\n";
                    else final = final + "  Card Balance : " + cardbalance + "\n";

                    if (cardbalance != "")
                        final = final + "  " + global.objmain.GenerateWordsinRs(Convert.ToDouble(cardbalance)) + "\n";

                    // minRef is printed as given, without being parsed.
                    if (ShowFlag == true) final = final + "  Min Value : " + minRef + "\n";
                    else final = final + "  Min Value : " + minRef + "\n";

                    if (ShowFlag == true) final = final + "  (Refunded at Return of Card)\n";
                    else final = final + "  (Refunded at Return of Card)\n";

                    // As in the refund format, a null GuestName also passes this check.
                    if (GuestName != "")
                    {
                        if (ShowFlag == true) final = final + "  Guest ID : " + guestID + "\n";
                        else final = final + "  Guest ID : " + guestID + "\n";
                        if (ShowFlag == true) final = final + "  Guest Name : " + GuestName + "\n";
                        else final = final + "  Guest Name : " + GuestName + "\n";
                    }

                    if (ShowFlag == true) final = final + "  ---------------------------------------" + "\n";
                    else final = final + "  ---------------------------------------" + "\n";

                    final = final + "\n";
                    final = final + "\n";
                    final = final + "\n";
                    final = final + "\n";
                    if (ShowFlag == false)
                        final = final + Convert.ToChar(27) + "i";
                    //for cutter
                    bw.Write(final.ToCharArray());
                    bw.Write((byte)29); bw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    bw.Write((byte)66);
                    bw.Write((byte)3);
                    bw.Flush();
                }
                // As in RefCardFormat1, printing goes once to every matching POS_Printer row, and
                // the preview shows final without the cut bytes.
                if (ShowFlag == false)
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd1.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    cmd1.Connection = global.conn;
                    using (SqlDataReader dr1 = cmd1.ExecuteReader())
                    {
                        while (dr1.Read())
                        {
                            Print(dr1["Printer"].ToString(), printed.ToArray());
                        }
                    }
                    cmd1.Dispose();
                }
                else
                {
                    global.objmain.Set_ReturnValue(final);
                    frmShowBill objshow = new frmShowBill();
                    objshow.ShowDialog();
                }
            }
            catch (Exception er)
            {
                // Errors from parsing, SQL or the spooler all end in this message box; nothing is
                // rethrown.
                System.Windows.Forms.MessageBox.Show(er.Message.ToString(), "Print Error");
            }
        }
        /// <summary>
        /// Formats a new-card receipt. Unlike the other two formats it takes no guestID, and it
        /// prints amt both as Receipt Amount and as Card Balance. amt is also spelled out in words,
        /// so it must be numeric.
        /// </summary>
        public void NewCardFormat1(string refNo, string CardNo, string session, string GuestName,
     string amt, string settmode, string remark, string cardtype, string minRef, bool ShowFlag, string refdate, string time)
        {
            try
            {
                string final = "";
                double wordlength = 0;
                System.IO.MemoryStream printed = new MemoryStream();
                using (BinaryWriter bw = new BinaryWriter(printed))
                {
                    if (ShowFlag == false)
                    {
                        final = final + Convert.ToChar(27) + Convert.ToChar(64);
                        final = final + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(1);
                    }
                    if (ShowFlag == true) final = final + global.objmain.getCompName() + "\n";
                    else final = final + Convert.ToChar(27) + "!" + Convert.ToChar(16) + "" + global.objmain.getCompName() + "\n";
                    // The NEW CARD title has no ESC ! 16 of its own; when printing, it keeps the
                    // double-height mode set for the company name, which lasts until the ESC ! 8
                    // on the rule line.
                    if (ShowFlag == true) final = final + "NEW CARD" + "\n";
                    else final = final + "NEW CARD" + "\n";
                    if (ShowFlag == false)
                        final = final + Convert.ToChar(27) + Convert.ToChar(97) + Convert.ToChar(0);
                    if (ShowFlag == true) final = final + "  ---------------------------------------" + "\n";
                    else final = final + Convert.ToChar(27) + "!" + Convert.ToChar(8) + "  ---------------------------------------" + "\n";
                    // The body lines have no ShowFlag branch; they are the same text in both
                    // modes.
                    final = final + "  Card Number : " + CardNo + "\n";
                    final = final + "  Usage ID : " + session + "\n";
                    final = final + "  Card Type : " + cardtype + "\n";
                    final = final + "  Ref. No : " + refNo + "\n";
                    final = final + "  Date & Time : " + refdate + " " + time + "\n";
                    final = final + "  Receipt Amount : " + amt + "\n";
                    final = final + "  Payment Mode : " + settmode + "\n";
                    final = final + "  Card Balance : " + amt + "\n";
                    final = final + "  " + global.objmain.GenerateWordsinRs(Convert.ToDouble(amt)) + "\n";
                    final = final + "  Min Value : " + minRef + "\n";
                    final = final + "  (Refunded at Return of Card)\n";
                    // Only the guest name is printed; this format has no guest ID line.
                    if (GuestName != "")
                    {
                        final = final + "  Guest Name : " + GuestName + "\n";
                    }
                    final = final + "  ---------------------------------------" + "\n";
                    final = final + "\n";
                    final = final + "\n";
                    final = final + "\n";
                    final = final + "\n";
                    if (ShowFlag == false)
                        final = final + Convert.ToChar(27) + "i";
                    //for cutter
                    bw.Write(final.ToCharArray());
                    bw.Write((byte)29); bw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    bw.Write((byte)66);
                    bw.Write((byte)3);
                    bw.Flush();
                }
                // The printer rows are selected and each one is sent the same bytes, exactly as in
                // the refund and recharge formats.
                if (ShowFlag == false)
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@MachineName";
                    cmd1.Parameters.AddWithValue("@MachineName", global.objmain.Get_MachineName());
                    cmd1.Connection = global.conn;
                    using (SqlDataReader dr1 = cmd1.ExecuteReader())
                    {
                        while (dr1.Read())
                        {
                            Print(dr1["Printer"].ToString(), printed.ToArray());
                        }
                    }
                    cmd1.Dispose();
                }
                else
                {
                    // The preview gets final, which holds neither escape sequences nor cut bytes
                    // because ShowFlag is true here.
                    global.objmain.Set_ReturnValue(final);
                    frmShowBill objshow = new frmShowBill();
                    objshow.ShowDialog();
                }
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message.ToString(), "Print Error");
            }
        }
        #endregion CardFunctions
        #region Static Calss for Default Printer
        /// <summary>
        /// Exposes the winspool SetDefaultPrinter export directly under its own name, so the entry
        /// point is taken from the method name. Unlike BillPrint's wrapper of the same name, it
        /// does not touch the installed printer list afterwards.
        /// </summary>
        public static class myPrinters
        {
            /// <summary>
            /// SetDefaultPrinter Function
            /// </summary>
            /// <param name="Name">Printer Name</param>
            /// <returns>Bool Value</returns>
            [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern bool SetDefaultPrinter(string Name);
        }
        #endregion Static Calss for Default Printer
    }
}
