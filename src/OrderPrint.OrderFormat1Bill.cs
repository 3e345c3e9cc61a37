/*
 * Builds a "Bill Modify" slip for an ESC/POS receipt printer from parallel lists of item names,
 * quantities and remarks. The header, item table and cut commands go into one byte buffer, and the
 * printable part is also kept as a string. When ShowFlag is false, the buffer is sent to each
 * POS_Printer row for this machine. Otherwise the string is passed to
 * global.objmain.Set_ReturnValue. Any exception makes the method return false.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Main;
namespace Restaurant
{
    partial class OrderPrint
    {
        /// <summary>
        /// itemname drives the loop, so itemqty and itemremark need at least as many entries;
        /// otherwise the index error is caught and the method returns false.
        /// </summary>
        private bool OrderFormat1Bill(string posName, string OrderNo, String dt, String time, String uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, string OrderFlag, string orderRemark, ArrayList itemremark)
        {
            try
            {
                // Holds only the text part, which is also the preview result; it lacks the leading
                // line-spacing bytes and the trailing GS V cut.
                string textToPrint = "";
                MemoryStream ms = new MemoryStream();
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    writer.Write((char)(27));
                    writer.Write('@');
                    //set 1/8" gap
                    writer.Write((char)(27));
                    writer.Write('3');
                    writer.Write((byte)0x18);

                    // The text carries its own ESC @ reset, then ESC a 1 centres every following
                    // line.
                    textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(64);

                    textToPrint += Convert.ToChar(27).ToString() + Convert.ToChar(97)
                        + Convert.ToChar(1);
                   
                    textToPrint += "*************Bill Modify**************" + "\n";
                    // ESC ! 16 selects double height for the outlet and table lines; ESC ! 8 on
                    // the header returns to normal height with emphasis.
                    textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Outlet : " + posName + "\n";
                    if (postype == "0")
                        textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(16) + "Table : " + tbl +  "\n";
                    textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "Bill No           Date          Time     " + "\n";
                    // The 19, 14 and 9 character widths line up under the header; PadRight never
                    // truncates, so a longer value shifts the fields after it.
                    textToPrint += OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                    
                        if (postype == "0")
                            textToPrint += "Cashier  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                        else
                            textToPrint += "Cashier  : " + uid.PadRight(12) + "" + "\n";
                        if (orderRemark != "") textToPrint += "Remark  : " + orderRemark + "" + "\n";
                    

                    textToPrint += Convert.ToChar(27) + "!" + Convert.ToChar(8) + "------------------------------------------" + "\n";
                    textToPrint += "Item Name                              Qty" + "\n";
                    textToPrint += "------------------------------------------" + "\n";
                    for (int i = 0; i <= itemname.Count - 1; i++)
                    {
                        // For example, "Tea" with quantity 2 gives "Tea", 33 spaces, then "    2":
                        // 41 characters under the 42-character rule.
                        textToPrint += itemname[i].ToString().PadRight(36) + itemqty[i].ToString().PadLeft(5) + "\n";
                        if (itemremark[i].ToString() != "")
                            textToPrint += "   ##" + itemremark[i].ToString().PadRight(37) + "\n";
                    }
                    textToPrint += "------------------------------------------" + "\n";
                    
                    // The blank lines feed the text past the cutter before ESC i.
                    textToPrint += "\n";
                    textToPrint += "\n";
                    textToPrint += "\n";
                    textToPrint += "\n";

                    textToPrint += Convert.ToChar(27) + "i";

                    writer.Write(System.Text.Encoding.GetEncoding(437).GetBytes(textToPrint));
                    //---- Cut ----
                    writer.Write((byte)29); writer.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    writer.Write((byte)(66));
                    writer.Write((byte)(3));

                    // Disposing the writer closes ms, but MemoryStream.ToArray still returns its
                    // contents afterwards, and the print loop relies on that.
                    writer.Flush();
                }
                if (ShowFlag == false)
                {
                    // A null machine name becomes DBNull, which matches no row; with no rows
                    // nothing prints, yet true is returned.
                    SqlDataAdapter da = new SqlDataAdapter("select * from POS_Printer where Flag='O' and MachineName=@MachineName", global.conn);
                    da.SelectCommand.Parameters.AddWithValue("@MachineName", (object)global.objmain.Get_MachineName() ?? DBNull.Value);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        Print(dr["Printer"].ToString(), ms.ToArray());
                    }

                }
                else
                {
                    // Preview receives only the text, without the cut bytes.
                    global.objmain.Set_ReturnValue(textToPrint);
                }
                return true;
            }
            catch
            { return false; }
        }

        private class KitchenPrintRow
{
    public string Type { get; set; }
    public string Text { get; set; }
    public string Qty { get; set; } 
    public Font Font { get; set; }
}
        int taxcount = 0;
        

    }
}
