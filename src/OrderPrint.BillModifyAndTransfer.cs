/*
 * Builds kitchen order tickets for a restaurant point of sale and sends them to receipt printers,
 * reading order and item rows through the shared open connection global.conn. PrintOrderBillModify
 * gathers the items ordered against a bill and merges repeated descriptions. For a modification
 * (flag M) it nets them against the latest saved modification, then hands parallel item lists to
 * one of two kitchen print routines, chosen by the BM_KOT setting. PrintTableTransfer collects the
 * kitchen of each item on the chosen orders and passes them to TableTransfer. KitchenFormat1 and
 * KitchenFormat8 turn parallel item lists into one ticket per distinct kitchen and either send the
 * bytes through Print to every printer registered for that kitchen on this machine, or hand the
 * text back for preview. The parallel ArrayLists must keep equal length and order, because one
 * index names one item across all of them.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.Sockets;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace Restaurant
{
    partial class OrderPrint
    {

        /// <summary>
        /// Returns true on every path, including after an exception. Nothing is printed when the
        /// collected item list ends up empty, for example when a modification leaves no added
        /// quantity.
        /// </summary>
        public bool PrintOrderBillModify(DateTime dt, string poscode, string BillNo, bool ShowFlag,string OrderFlag)
        {
            try
            {
                string remark = "";

                DataSet ds1 = new DataSet();
                DataSet ds2 = new DataSet();
                DataSet ds3 = new DataSet();
                SqlDataAdapter obj1, obj2;

                // Index i in itemcode, itemname, itemrate, itemqty, itemKitname and itemremark
                // describes one ticket line, so each add or remove below must touch these six
                // lists together.
                ArrayList itemcode = new ArrayList();
                ArrayList itemname = new ArrayList();
                ArrayList itemrate = new ArrayList();
                ArrayList itemqty = new ArrayList();
                ArrayList itemKitname = new ArrayList();
                ArrayList itemKitcode = new ArrayList();
                ArrayList itempkey = new ArrayList();
                ArrayList itemremark = new ArrayList();
                ArrayList itempamt = new ArrayList();
                ArrayList itemptax = new ArrayList();
                ArrayList itemstax = new ArrayList();
                ArrayList itemlstax = new ArrayList();
                ArrayList itemscharge = new ArrayList();
                ArrayList itemvariants = new ArrayList();
                ArrayList itemkottime = new ArrayList();


                string header = "", POSName = "", Steward = "";
                string strdate = "", strtime = "", uid = "", table = "";
                string footer = "";
                int order_format = 0;
                string postype = "";
                int Order_After = 0;
                // Outlet settings come from the POS master row for poscode. If no row matches, the
                // empty and zero defaults above are passed on unchanged.
                SqlCommand cmdPrinter = new SqlCommand();
                cmdPrinter.CommandText = "Select * from POS_POS_MST where ID=@poscode";
                cmdPrinter.Parameters.AddWithValue("@poscode", poscode ?? "");
                cmdPrinter.Connection = global.conn;

                // ExecuteReader throws unless global.conn is already open, unlike
                // SqlDataAdapter.Fill, which opens and closes a closed connection by itself.
                SqlDataReader drPrinter = cmdPrinter.ExecuteReader();
                if (drPrinter.Read())
                {
                    POSName = drPrinter["POS_DESC"].ToString();
                    header = drPrinter["Header"].ToString();
                    footer = drPrinter["Footer"].ToString();
                    order_format = Convert.ToInt32(drPrinter["order_Format"]);
                    postype = drPrinter["POS_TYP"].ToString();
                    Order_After = Convert.ToInt32(drPrinter["Order_After"]);
                }
                // The reader must be disposed before the next command runs on the same connection,
                // since a connection can carry only one open reader unless multiple active result
                // sets are enabled.
                drPrinter.Dispose();
                cmdPrinter.Dispose();
                bool modifydelete = false, ADD = false;
                // The command object is reused with new text, and its @poscode parameter stays
                // attached but is not referenced. An empty MODDEL_ORD or BM_KOT value leaves the
                // flag false, and only the first config row is read.
                cmdPrinter.CommandText = "select MODDEL_ORD,BM_KOT from POS_Config";
                cmdPrinter.Connection = global.conn;
                drPrinter = cmdPrinter.ExecuteReader();
                if (drPrinter.Read())
                {
                    if (drPrinter["MODDEL_ORD"].ToString() != "") modifydelete = Convert.ToBoolean(drPrinter["MODDEL_ORD"]);
                    if (drPrinter["BM_KOT"].ToString() != "") ADD = Convert.ToBoolean(drPrinter["BM_KOT"]);
                }
                drPrinter.Dispose();
                cmdPrinter.Dispose();

              

                //Order
                obj1 = new SqlDataAdapter("select * from POS_Order_TRN where dt=@dt and POSID=@poscode and Order_NO in (Select Order_No from POS_ORDER_TRN where Bill_No=@billno and POSID=@poscode)", global.conn);
                // The order query takes every order row on dt for this POS whose order number
                // appears on the bill, and its inner lookup of bill orders is not limited to dt.
                // The "/" in these format strings is the current culture's date separator, so the
                // text sent depends on that culture.
                obj1.SelectCommand.Parameters.AddWithValue("@dt", dt.ToString("yyyy/MM/dd"));
                obj1.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                obj1.SelectCommand.Parameters.AddWithValue("@billno", BillNo ?? "");
                obj1.Fill(ds1);

                // Header fields are overwritten for each order row, so the ticket header shows the
                // user, table, remark, time and steward of the last row returned.
                foreach (DataRow dr1 in ds1.Tables[0].Rows)
                {

                    uid = dr1["UID"].ToString();
                    table = dr1["tbl"].ToString();
                    remark = dr1["Remark"].ToString();
                    strtime = Convert.ToDateTime(dr1["Time"]).ToString("HH:mm:ss");
                    Steward = dr1["stw"].ToString();
                    strdate = Convert.ToDateTime(dr1["dt"]).ToString("dd/MM/yyyy");

                    // Item rows are read from POS_Item_trn only when dt equals the value from
                    // Get_SYSDATE exactly, including any time part; any other date reads
                    // POS_Item_trn_His.
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        obj2 = new SqlDataAdapter("Select * from POS_Item_trn where Order_No=@orderno and POSID=@poscode and dt=@dt", global.conn);
                    }
                    else
                    {
                        obj2 = new SqlDataAdapter("Select * from POS_Item_trn_His where Order_No=@orderno and POSID=@poscode and dt=@dt", global.conn);

                    }
                    obj2.SelectCommand.Parameters.AddWithValue("@orderno", dr1["Order_No"].ToString());
                    obj2.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                    obj2.SelectCommand.Parameters.AddWithValue("@dt", dt.ToString("yyyy/MM/dd"));

                    // Clearing keeps the previous order's item rows out of this order's loop,
                    // because Fill adds rows to the same table each time.
                    ds2.Clear();
                    obj2.Fill(ds2);

                    foreach (DataRow dr2 in ds2.Tables[0].Rows)
                    {
                        // Lines are merged by the description from finditemdesc rather than by
                        // ItemID. For example, Tea with quantity 2 on one order and 1 on another
                        // becomes one entry of 3. The code, rate, kitchen and remark of the first
                        // occurrence are kept.
                        if (itemname.Contains(finditemdesc(Convert.ToInt32(dr2["ItemID"]), dr1["Order_No"].ToString(), dr2["S_No"].ToString(), poscode)))
                        {
                            int i = 0;
                            foreach (string str in itemname)
                            {
                                if (str == finditemdesc(Convert.ToInt32(dr2["ItemID"]), dr1["Order_No"].ToString(), dr2["S_No"].ToString(), poscode))
                                {
                                    // The first row of an item stores its quantity as a string and
                                    // later rows replace it with a double. Convert handles both, but
                                    // every reader must go through Convert.
                                    itemqty[i] = Convert.ToDouble(itemqty[i]) + Convert.ToDouble(dr2["Item_Qty"].ToString());
                                }
                                i++;
                            }
                        }
                        else
                        {
                            itemcode.Add(dr2["ItemID"].ToString());
                            itemname.Add(finditemdesc(Convert.ToInt32(dr2["ItemID"]), dr1["Order_No"].ToString(), dr2["S_No"].ToString(), poscode));
                            itemqty.Add(dr2["Item_Qty"].ToString());
                            itemrate.Add(dr2["Item_Rate"].ToString());
                            itemKitname.Add(findItemKitchen(dr2["ItemID"].ToString()));
                            itemremark.Add(dr2["Item_remark"].ToString());
                        }

                    }

                }
                // For a modification, the merged list is compared with the latest saved snapshot
                // of the bill, so only increases remain on the ticket.
                if (OrderFlag == "M")
                {
                    int i = 0;
                    // Only order rows with the highest SNO for this bill, POS and date are read,
                    // that is, the most recent modification snapshot.
                    SqlDataAdapter adOrderMod = new SqlDataAdapter("Select * from POS_Order_Trn_Mod where Bill_No=@billno and POSID=@poscode and dt=@dt and SNO=(Select max(SNO) from POS_Order_TRN_Mod where Bill_No=@billno and POSID=@poscode and dt=@dt)", global.conn);
                    adOrderMod.SelectCommand.Parameters.AddWithValue("@billno", BillNo ?? "");
                    adOrderMod.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                    adOrderMod.SelectCommand.Parameters.AddWithValue("@dt", dt.ToString("yyyy/MM/dd"));
                    DataSet ds5 = new DataSet();
                    adOrderMod.Fill(ds5, "tbl");
                    foreach (DataRow dr1 in ds5.Tables[0].Rows)
                    {
                        // The max(sn) filter is computed across the whole bill, not per order. An
                        // order whose rows carry an older sn therefore returns nothing here.
                        SqlDataAdapter adItemMod = new SqlDataAdapter("Select * from POS_Item_Trn_Mod where Order_No=@orderno  and POSID=@poscode and dt=@dt and Bill_No=@billno and sn=(select max(sn) from POS_item_trn_Mod where POSID=@poscode and Bill_No=@billno and dt=@dt)", global.conn);
                        adItemMod.SelectCommand.Parameters.AddWithValue("@orderno", dr1["Order_No"].ToString());
                        adItemMod.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                        adItemMod.SelectCommand.Parameters.AddWithValue("@dt", dt.ToString("yyyy/MM/dd"));
                        adItemMod.SelectCommand.Parameters.AddWithValue("@billno", BillNo ?? "");
                        DataSet ds6 = new DataSet();
                        adItemMod.Fill(ds6, "tbl");
                        foreach (DataRow dr2 in ds6.Tables[0].Rows)
                        {
                            bool found = false;
                            // Items are matched by ItemID. IndexOf gives the first entry with that
                            // code, so when merging by description left several entries with one
                            // code, only the first is compared. i is used only when found is true,
                            // because a miss leaves it at its previous value.
                            foreach (string str in itemcode)
                            {
                                if (str == dr2["ITEMID"].ToString())
                                {
                                    i = itemcode.IndexOf(str);
                                    found = true;
                                }
                            }
                            if (found)
                            {
                                // A snapshot quantity equal to or above the current total means
                                // nothing was added, so the entry is dropped from all six lists.
                                // Removing shifts later indices, but i is searched again for every
                                // snapshot row.
                                if (Convert.ToDouble(dr2["Item_Qty"]) == Convert.ToDouble(itemqty[i]))
                                {
                                    itemcode.RemoveAt(i);
                                    itemname.RemoveAt(i);
                                    itemrate.RemoveAt(i);
                                    itemqty.RemoveAt(i);
                                    itemKitname.RemoveAt(i);
                                    itemremark.RemoveAt(i);

                                }
                                else if (Convert.ToDouble(dr2["Item_Qty"]) > Convert.ToDouble(itemqty[i]))
                                {
                                    itemcode.RemoveAt(i);
                                    itemname.RemoveAt(i);
                                    itemrate.RemoveAt(i);
                                    itemqty.RemoveAt(i);
                                    itemKitname.RemoveAt(i);
                                    itemremark.RemoveAt(i);
                                }
                                else if (Convert.ToDouble(dr2["Item_Qty"]) < Convert.ToDouble(itemqty[i]))
                                {
                                    // When the current total exceeds the snapshot, only the
                                    // difference is printed and the name is marked. For example,
                                    // current 5 against snapshot 3 prints the name with "(+)" and
                                    // quantity "2", stored as a string.
                                    itemname[i] = itemname[i]?.ToString() + "(+)";
                                    itemqty[i] = (Convert.ToDouble(itemqty[i]) - Convert.ToDouble(dr2["Item_Qty"])).ToString();
                                }
                            }
                        }
                    }
                }
                // BM_KOT true selects KitchenFormat1BillKitchen, otherwise KitchenFormat1Bill.
                // Both receive the same lists, the outlet fields and Order_After.
                if (itemcode.Count > 0) if (ADD) KitchenFormat1BillKitchen(POSName, BillNo, strdate, strtime, uid, itemcode, itemname, itemrate, itemqty, ShowFlag, Steward, postype, table, itemKitname, OrderFlag, remark, itemremark, Order_After); else KitchenFormat1Bill(POSName, BillNo, strdate, strtime, uid, itemcode, itemname, itemrate, itemqty, ShowFlag, Steward, postype, table, itemKitname, OrderFlag, remark, itemremark, Order_After);

                // Callers cannot tell failure from success by the result; an error surfaces only
                // through the message box below.
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return true;
            }
        }


      

        /// <summary>
        /// Gathers the header fields and item kitchens for a table transfer slip and passes them to
        /// TableTransfer. Like PrintOrderBillModify, it returns true even when an exception was
        /// shown.
        /// </summary>
        public bool PrintTableTransfer(DateTime dt,string poscode,string OrderNo,string fromtbl,string totbl)
        {
            try
            {
                string remark = "";

                DataSet ds1 = new DataSet();
                DataSet ds2 = new DataSet();
                DataSet ds3 = new DataSet();
              
                SqlDataAdapter obj1, obj2;

                ArrayList itemcode = new ArrayList();
                ArrayList itemname = new ArrayList();
                ArrayList itemrate = new ArrayList();
                ArrayList itemqty = new ArrayList();
                ArrayList itemKitname = new ArrayList();
                ArrayList itemKitcode = new ArrayList();
                ArrayList itempkey = new ArrayList();
                ArrayList itemremark = new ArrayList();
                ArrayList itempamt = new ArrayList();
                ArrayList itemptax = new ArrayList();
                ArrayList itemstax = new ArrayList();
                ArrayList itemlstax = new ArrayList();
                ArrayList itemscharge = new ArrayList();
                ArrayList itemvariants = new ArrayList();
                ArrayList itemkottime = new ArrayList();


                string header = "", POSName = "", Steward = "";
                string strdate = "", strtime = "", uid = "", table = "";
                string footer = "";
                int order_format = 0;
              
                string postype = "";
                
                SqlCommand cmdPrinter = new SqlCommand();
                cmdPrinter.CommandText = "Select * from POS_POS_MST where ID=@poscode";
                cmdPrinter.Parameters.AddWithValue("@poscode", poscode ?? "");
                cmdPrinter.Connection = global.conn;

                SqlDataReader drPrinter = cmdPrinter.ExecuteReader();
                if (drPrinter.Read())
                {
                    POSName = drPrinter["POS_DESC"].ToString();
                    header = drPrinter["Header"].ToString();
                    footer = drPrinter["Footer"].ToString();
                    order_format = Convert.ToInt32(drPrinter["order_Format"]);
                    postype = drPrinter["POS_TYP"].ToString();

                }
                drPrinter.Dispose();
                cmdPrinter.Dispose();



                // OrderNo "ALL" selects every order still in status O on the destination table
                // totbl; any other value selects that single order number. Only the parameter the
                // chosen query names is added.
                if (OrderNo == "ALL") obj1 = new SqlDataAdapter("select * from POS_Order_TRN where dt=@dt and POSID=@poscode  and Tbl=@totbl and STS='O' ", global.conn); else obj1 = new SqlDataAdapter("select * from POS_Order_TRN where dt=@dt and POSID=@poscode and Order_NO=@orderno", global.conn);
                obj1.SelectCommand.Parameters.AddWithValue("@dt", dt.ToString("yyyy/MM/dd"));
                obj1.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                if (OrderNo == "ALL") obj1.SelectCommand.Parameters.AddWithValue("@totbl", totbl ?? ""); else obj1.SelectCommand.Parameters.AddWithValue("@orderno", OrderNo ?? "");

                //Order
                obj1.Fill(ds1);

                // As in PrintOrderBillModify, the header fields end up holding the values of the
                // last order row. With no matching rows they stay empty.
                foreach (DataRow dr1 in ds1.Tables[0].Rows)
                {

                    uid = dr1["UID"].ToString();
                    table = dr1["tbl"].ToString();
                    remark = dr1["Remark"].ToString();
                    strtime = Convert.ToDateTime(dr1["Time"]).ToString("HH:mm:ss");
                    Steward = dr1["stw"].ToString();
                    strdate = Convert.ToDateTime(dr1["dt"]).ToString("dd/MM/yyyy");

                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        obj2 = new SqlDataAdapter("Select * from POS_Item_trn where Order_No=@orderno and POSID=@poscode and dt=@dt", global.conn);
                    }
                    else
                    {
                        obj2 = new SqlDataAdapter("Select * from POS_Item_trn_His where Order_No=@orderno and POSID=@poscode and dt=@dt", global.conn);

                    }
                    obj2.SelectCommand.Parameters.AddWithValue("@orderno", dr1["Order_No"].ToString());
                    obj2.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                    obj2.SelectCommand.Parameters.AddWithValue("@dt", dt.ToString("yyyy/MM/dd"));

                    obj2.Fill(ds2);

                    // Only the kitchen and remark of each item row are kept here; names and
                    // quantities are not collected for the transfer slip.
                    foreach (DataRow dr2 in ds2.Tables[0].Rows)
                    {
                        itemKitname.Add(findItemKitchen(dr2["ItemID"].ToString()));
                        itemremark.Add(dr2["Item_remark"].ToString());
                        
                    }

                }
              
                // OrderNo is passed as received, so it may be "ALL", and fromtbl comes from the
                // caller rather than from the order rows. TableTransfer runs even when no order
                // matched, with empty date, time and user.
                TableTransfer(POSName, OrderNo, strdate, strtime, uid,fromtbl, itemKitname,totbl);


                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return true;
            }
        }








        /// <summary>
        /// Sends raw bytes to the named printer: it opens the printer, starts a RAW document and a
        /// page, writes the buffer, then ends the page and document and closes the printer. A
        /// failed open, document start or page start throws Win32Exception, which carries the last
        /// Win32 error code.
        /// </summary>
        private static void Print(string printerName, byte[] document)
        {
            NativeMethodss.DOC_INFO_1 docInfo = new NativeMethodss.DOC_INFO_1();

            docInfo.pDataType = "RAW";
            docInfo.pDocName = "POS PRINT";
            IntPtr hPrinter = new IntPtr(0);
            if (NativeMethodss.OpenPrinter(
                 printerName.Normalize(), out hPrinter, IntPtr.Zero))
            {
              
                if (NativeMethodss.StartDocPrinter(hPrinter, 1, docInfo))
                {


                    int dwWritten;

                    var bytes = document;
                    // The write call takes a pointer, so the managed bytes are copied into
                    // unmanaged memory allocated with AllocCoTaskMem, which FreeCoTaskMem must
                    // release.
                    IntPtr ptrUnmanagedBytes = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(bytes.Length);
                    System.Runtime.InteropServices.Marshal.Copy(bytes, 0, ptrUnmanagedBytes, bytes.Length);
                    if (NativeMethodss.StartPagePrinter(hPrinter))
                    {




                        NativeMethodss.WritePrinter(hPrinter,
                            ptrUnmanagedBytes,
                            bytes.Length, out dwWritten);
                        NativeMethodss.EndPagePrinter(hPrinter);
                    }
                    else
                    {
                        throw new Win32Exception();
                    }


                    // The unmanaged buffer is freed only after the write has returned, then the
                    // document is ended before the printer handle is closed.
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(ptrUnmanagedBytes);
                    NativeMethodss.EndDocPrinter(hPrinter);
                }
                else
                {
                    throw new Win32Exception();
                }

                NativeMethodss.ClosePrinter(hPrinter);
            }
            else
            {
                throw new Win32Exception();
            }
        }

        /// <summary>
        /// Returns the ID of the kitchen whose description equals kitdesc. When several rows match,
        /// the last one read wins, and with no match the result is an empty string.
        /// </summary>
        private string findkitcode(string kitdesc)
        {
            string kitcode = "";
            SqlDataAdapter ad = new SqlDataAdapter("select * from POS_KIT_MST where KIT_Desc=@kitdesc", global.conn);
            ad.SelectCommand.Parameters.AddWithValue("@kitdesc", kitdesc ?? "");
            DataSet ds = new DataSet();
            ad.Fill(ds);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                kitcode = dr["ID"].ToString();
            }
            return kitcode;
        }

        /// <summary>
        /// Builds one ticket per distinct value in itemKit and returns false if any step throws,
        /// including printing, so tickets already sent for earlier kitchens stay printed. itemKit,
        /// itemname, itemqty, itemremark and itemvariants must have an entry at every index up to
        /// itemname.Count - 1. dt must be dd/MM/yyyy text.
        /// </summary>
        private bool KitchenFormat1(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter,int linebefore,ArrayList itemvariants,string pax,string BillNo)
        {

            try
            {


                // Kitchens keep the order in which they first appear, which fixes the order in
                // which tickets are built and printed.
                ArrayList KitList = new ArrayList();

                foreach (string kit in itemKit)
                {
                    if (KitList.Contains(kit))
                    {

                    }
                    else
                    {
                        KitList.Add(kit);
                    }

                }
                string print = "";



                foreach (string str in KitList)
                {

                    // When printing, each kitchen starts with fresh text. In preview, text keeps
                    // growing, so the second kitchen's preview value holds both tickets, and the
                    // last holds them all.
                    if (!ShowFlag) print = "";   //(!preview) means printing is directly happening

                    MemoryStream stream = new MemoryStream();
                    // Disposing the writer also closes the MemoryStream, but ToArray still returns
                    // its contents afterwards, which the printing step relies on.
                    using (System.IO.BinaryWriter bwriter = new BinaryWriter(stream))
                    {
                        print += System.Convert.ToChar(27).ToString() + System.Convert.ToChar(64).ToString() + System.Convert.ToChar(27).ToString() + System.Convert.ToChar(97).ToString() + System.Convert.ToChar(1).ToString();
                        // The loop runs linebefore + 1 times: linebefore 0 feeds one blank line
                        // and 2 feeds three. The trailing loop on lineafter works the same way.
                        for (int l = 0; l <= linebefore; l++)
                        {
                            print += "\n";
                        }
                        // Only flags C, M, R and O print a banner line; any other OrderFlag, such
                        // as a new order, gets none.
                        if (OrderFlag=="C")
                        {
                            print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "******************VOID*******************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "***************MODIFIED****************\n";
                        }
                        if (OrderFlag == "R")
                        {
                            print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "*************RUNNING TABLE************\n";
                        }
                        if (OrderFlag == "O")
                        {
                            print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "****************REPRINT***************\n";
                        }
                        print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(8).ToString() + "Outlet : " + posName + "\n";

                        print += "Department : " + str + "\n";


                        // The table line appears for postype 0 or 8 and a room line for postype 3;
                        // other types show neither.
                        if (postype == "0" || postype == "8") print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "Table : " + tbl + "\n";    //Table
                        if (postype == "3") print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "Room : " + tbl + "\n";

                        print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(8).ToString() + "KOT No             Date          Time     \n";
                        // Columns of 19, 14 and 9 characters line up under the header above,
                        // giving 42 characters per row.
                        print += OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                        // Postype 0 and 3 print user, pax and steward on one line; other types
                        // print only the user. pax and Steward must not be null here, or PadRight
                        // throws and the method returns false.
                        if (postype == "0" || postype=="3") print += "UID: " + uid.PadRight(12) + "Pax: " + pax.PadRight(3) + "Stw: " + Steward.PadRight(10) + "\n";
                        else print += "User ID  : " + uid.PadRight(12) + "\n";
                        if (orderRemark!="") print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "Remark  : "+ orderRemark +"\n";
                        if (comptype != "") print += "NC Guest: " + comptype + "\n";
                        print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(8).ToString() + "------------------------------------------\n";
                        print += "Item Name                              Qty\n";
                        print += "------------------------------------------\n";

                        for (int i = 0; i <= itemname.Count - 1; i++)
                        {
                            if (str == itemKit[i].ToString())
                            {

                                // Names up to 36 characters sit beside a quantity right-aligned in
                                // 5 columns. A 40-character name prints its first 36 characters
                                // with the quantity, then the remaining 4 on a line of their own;
                                // text beyond a further 40 characters is not wrapped again.
                                if (itemname[i].ToString().Length <= 36) print += itemname[i].ToString().PadRight(36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                else
                                {
                                    print += itemname[i].ToString().Substring(0, 36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                    print += itemname[i].ToString().Substring(36).PadRight(40) + "\n";
                                }
                                if (itemremark[i].ToString() != "") print += "   **" + itemremark[i].ToString().PadRight(37) + "\n";
                                // Variants are stored as one string separated by '/', and each
                                // part prints on its own line under the item.
                                if (itemvariants[i].ToString()!="")
                                {
                                    string[] vars = itemvariants[i].ToString().Split(new char[] { '/' });
                                    foreach (string item in vars)
                                    {
                                        print += item.ToString().PadRight(40) + "\n";
                                    }
                                }
                            }
                        }
                        print += "------------------------------------------\n";
                        // Rows in POS_AGG_Order for this bill and date add an external order
                        // number line, labelled by Flag Z or S. Other flags print nothing, and a
                        // format mismatch in dt throws here.
                        SqlDataAdapter adAgg = new SqlDataAdapter("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no=@billno and DT=@dt", global.conn);
                        adAgg.SelectCommand.Parameters.AddWithValue("@billno", BillNo ?? "");
                        // dt arrives as dd/MM/yyyy display text and is read back in that format.
                        adAgg.SelectCommand.Parameters.AddWithValue("@dt", DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd"));
                        DataSet ds1 = new DataSet();
                        adAgg.Fill(ds1, "tbl");
                        {
                            foreach (DataRow dr3 in ds1.Tables[0].Rows)
                            {
                                if (dr3["Flag"].ToString() == "Z")
                                {
                                    print += "Zomato Order No:" + dr3["SOrder_No"].ToString() + "\n";
                                }
                                else if (dr3["Flag"].ToString() == "S")
                                {
                                    print += "Swiggy Order No:" + dr3["SOrder_No"].ToString() + "\n";
                                }
                            }
                        }
                        for (int i = 0; i <= lineafter; i++)
                        {
                            print += "\n";
                        }

                        print += System.Convert.ToChar(27).ToString() + "i";


                        // The text is encoded with code page 437, so characters outside that page
                        // become the encoder's replacement character. The cut command follows as
                        // raw bytes after the text.
                        bwriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(print));
                        bwriter.Write((byte)29); bwriter.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        bwriter.Write(System.Convert.ToByte(66));
                        bwriter.Write(System.Convert.ToByte(3));

                       



                        bwriter.Flush();
                    }

                    // Printers come from POS_Printer rows with Flag K for this kitchen's code and
                    // this machine's name, and each receives the same bytes. With no matching row,
                    // the ticket is silently not printed.
                    if (!ShowFlag)
                    {
                        SqlDataAdapter ad = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@kitcode and MachineName=@machinename", global.conn);
                        ad.SelectCommand.Parameters.AddWithValue("@kitcode", findkitcode(str) ?? "");
                        ad.SelectCommand.Parameters.AddWithValue("@machinename", global.objmain.Get_MachineName() ?? "");
                        DataSet ds = new DataSet();
                        ad.Fill(ds);

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            Print(dr["Printer"].ToString(), stream.ToArray());
                        }

                    }
                    else
                    {
                        // In preview no printer is used, and the running text, not the byte
                        // stream, is handed back through Set_ReturnValue once per kitchen.
                        global.objmain.Set_ReturnValue(print);
                    }
                }
                return true;


            }
            catch
            {
                // Every exception is swallowed here, so the only sign of failure is the false
                // result.
                return false;
            }
        }

        /// <summary>
        /// Same ticket flow as KitchenFormat1, with optional guest name and phone lines and
        /// "Server" in place of pax and steward. Item variants are not printed. Null GuestName or
        /// Phone passes the empty check and throws at PadRight, which makes the method return
        /// false.
        /// </summary>
        private bool KitchenFormat8(string posName, string OrderNo, string dt, string time, string uid, ArrayList itemcode, ArrayList itemname, ArrayList itemRate, ArrayList itemqty, bool ShowFlag, string Steward, string postype, string tbl, ArrayList itemKit, string OrderFlag, string orderRemark, ArrayList itemremark, string comptype, int lineafter, int linebefore,string GuestName,string Phone,string BillNo)
        {

            try
            {


                ArrayList KitList = new ArrayList();

                foreach (string kit in itemKit)
                {
                    if (KitList.Contains(kit))
                    {

                    }
                    else
                    {
                        KitList.Add(kit);
                    }

                }
                string print = "";

                foreach (string str in KitList)
                {

                    // As in KitchenFormat1, text is reset per kitchen only when printing; preview
                    // accumulates every ticket.
                    if (!ShowFlag) print = "";   //(!preview) means printing is directly happening

                    MemoryStream stream = new MemoryStream();
                    using (System.IO.BinaryWriter bwriter = new BinaryWriter(stream))
                    {
                        print += System.Convert.ToChar(27).ToString() + System.Convert.ToChar(64).ToString() + System.Convert.ToChar(27).ToString() + System.Convert.ToChar(97).ToString() + System.Convert.ToChar(1).ToString();
                        for (int l = 0; l <= linebefore; l++)
                        {
                            print += "\n";
                        }
                        if (OrderFlag == "C")
                        {
                            print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "******************VOID*******************\n";
                        }
                        if (OrderFlag == "M")
                        {
                            print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "***************MODIFIED****************\n";
                        }
                        if (OrderFlag == "R")
                        {
                            print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "*************RUNNING TABLE************\n";
                        }
                        if (OrderFlag == "O")
                        {
                            print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "****************REPRINT***************\n";
                        }
                        print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(8).ToString() + "Outlet : " + posName + "\n";

                        print += "Department : " + str + "\n";


                        if (postype == "0" || postype == "8") print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "Table : " + tbl + "\n";    //Table
                        if (postype == "3") print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "Room : " + tbl + "\n";
                        // "Guest Name: " is 12 characters and is padded by 28, and "Guest Phone: "
                        // is 13 and padded by 27, so both lines fill 40 columns.
                        if (GuestName != "") print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(8).ToString() + "Guest Name: " + GuestName.PadRight(28) + "\n";
                        if (Phone != "") print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(8).ToString() + "Guest Phone: " + Phone.PadRight(27) + "\n";
                        
                        print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(8).ToString() + "KOT No             Date          Time     \n";
                        print += OrderNo.PadRight(19) + dt.PadRight(14) + time.PadRight(9) + "\n";
                        // Postype 0 and 3 add the server after the user id; 8 and other types
                        // print the user id alone.
                        if (postype == "0" || postype == "3") print += "User ID  : " + uid.PadRight(12) + "Server : " + Steward.PadRight(10) + "\n";
                        else print += "User ID  : " + uid.PadRight(12) + "\n";
                        if (orderRemark != "") print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(16).ToString() + "Remark  : " + orderRemark + "\n";
                        if (comptype != "") print += "NC Guest: " + comptype + "\n";
                        print += System.Convert.ToChar(27).ToString() + "!" + System.Convert.ToChar(8).ToString() + "------------------------------------------\n";
                        print += "Item Name                              Qty\n";
                        print += "------------------------------------------\n";

                        for (int i = 0; i <= itemname.Count - 1; i++)
                        {
                            if (str == itemKit[i].ToString())
                            {

                                // The 36-column wrap matches KitchenFormat1: a longer name
                                // continues on a second line without a quantity.
                                if (itemname[i].ToString().Length <= 36) print += itemname[i].ToString().PadRight(36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                else
                                {
                                    print += itemname[i].ToString().Substring(0, 36) + itemqty[i].ToString().PadLeft(5) + "\n";
                                    print += itemname[i].ToString().Substring(36).PadRight(40) + "\n";
                                }
                                if (itemremark[i].ToString() != "") print += "   **" + itemremark[i].ToString().PadRight(37) + "\n";
                            }
                        }
                        print += "------------------------------------------\n";
                        // The external order number lookup matches KitchenFormat1, including its
                        // dependence on dd/MM/yyyy text in dt.
                        SqlDataAdapter adAgg = new SqlDataAdapter("Select SOrder_No,Flag from POS_AGG_Order where  Bill_no=@billno and DT=@dt", global.conn);
                        adAgg.SelectCommand.Parameters.AddWithValue("@billno", BillNo ?? "");
                        // dt is read back from dd/MM/yyyy, as in KitchenFormat1.
                        adAgg.SelectCommand.Parameters.AddWithValue("@dt", DateTime.ParseExact(dt, "dd/MM/yyyy", null).ToString("yyyy/MM/dd"));
                        DataSet ds1 = new DataSet();
                        adAgg.Fill(ds1, "tbl");
                        {
                            foreach (DataRow dr3 in ds1.Tables[0].Rows)
                            {
                                if (dr3["Flag"].ToString() == "Z")
                                {
                                    print += "Zomato Order No:" + dr3["SOrder_No"].ToString() + "\n";
                                }
                                else if (dr3["Flag"].ToString() == "S")
                                {
                                    print += "Swiggy Order No:" + dr3["SOrder_No"].ToString() + "\n";
                                }
                            }
                        }
                        for (int i = 0; i <= lineafter; i++)
                        {
                            print += "\n";
                        }

                        print += System.Convert.ToChar(27).ToString() + "i";


                        bwriter.Write(System.Text.Encoding.GetEncoding(437).GetBytes(print));
                        // The byte layout and trailing cut bytes are the same as in
                        // KitchenFormat1, so both formats end tickets the same way.
                        bwriter.Write((byte)29); bwriter.Write((byte)86); // GS V: with 66 and 3, feed and cut
                        bwriter.Write(System.Convert.ToByte(66));
                        bwriter.Write(System.Convert.ToByte(3));





                        bwriter.Flush();
                    }

                    // Printer selection matches KitchenFormat1: every Flag K printer for this
                    // kitchen code on this machine gets the ticket.
                    if (!ShowFlag)
                    {
                        SqlDataAdapter ad = new SqlDataAdapter("select * from POS_Printer where Flag='K' and KIT_CODE=@kitcode and MachineName=@machinename", global.conn);
                        ad.SelectCommand.Parameters.AddWithValue("@kitcode", findkitcode(str) ?? "");
                        ad.SelectCommand.Parameters.AddWithValue("@machinename", global.objmain.Get_MachineName() ?? "");
                        DataSet ds = new DataSet();
                        ad.Fill(ds);

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            Print(dr["Printer"].ToString(), stream.ToArray());
                        }

                    }
                    else
                    {
                        global.objmain.Set_ReturnValue(print);
                    }
                }
                return true;


            }
            catch
            {
                // A failure in any kitchen stops the remaining kitchens and yields false.
                return false;
            }
        }
    }
}
