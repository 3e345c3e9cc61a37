/*
 * Builds printed order and kitchen slips for a restaurant point of sale from order data in SQL
 * Server, running every query on the shared connection global.conn. Both print methods first read
 * the POS master row and then choose between the live tables and their _HIS counterparts by
 * comparing the requested date with global.objmain.Get_SYSDATE(). PrintOrderconsol merges the
 * items of several comma-separated orders into one list and passes it to OrderFormatComp.
 * PrintOrder fills parallel ArrayLists, one entry per item line, and totals discount and tax. It
 * can also reduce the lines to the changes since the latest modification snapshot, then calls the
 * formatters chosen by the POS row's order_Format. The helpers findItemKitchen and finditemdesc
 * run once per item line to supply the kitchen name and the printed description.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Restaurant
{
    partial class OrderPrint
    {
        /// <summary>
        /// Returns the kitchen description linked to an item through the item's KITID, or an empty
        /// string when no row comes back. The nested query does the item-to-kitchen lookup in one
        /// round trip, and a null item code is sent as an empty string rather than as a null
        /// parameter.
        /// </summary>
        private string findItemKitchen(string stritemcode)
        {

            SqlCommand cmd = new SqlCommand();
            string strkit = "";
            cmd.CommandText = "select KIT_DESC from POS_KIT_MST where ID=(select KITID from POS_ITEM_MST where ID=@itemcode)";
            cmd.Parameters.AddWithValue("@itemcode", stritemcode ?? "");
            cmd.Connection = global.conn;
            // The reader is disposed before the method returns because global.conn is shared. A
            // SqlConnection without multiple active result sets allows only one open reader, and
            // PrintOrder calls this method inside its item loop between other commands on the same
            // connection.
            SqlDataReader dr = cmd.ExecuteReader();
            // Only the first row is read. A subquery compared with "=" must return at most one
            // KITID, so the item ID is expected to identify a single item row.
            if (dr.Read())
            {
                strkit = dr["KIT_DESC"].ToString();
            }
            dr.Dispose();
            cmd.Dispose();
            return strkit;
        }
        /// <summary>
        /// Prints one combined slip for several orders of the same POS and date. OrderNo is a
        /// comma-separated list such as "12,13" or "'12','13'", and quantities of matching items
        /// are added across the orders. Any exception is shown in a message box and true is still
        /// returned, so the return value does not tell success from failure.
        /// </summary>
        public bool PrintOrderconsol(DateTime dt, string poscode, string OrderNo, bool ShowFlag)
        {

            try
            {
                SqlDataAdapter da, da1;
                String steward = "", strcmpguest = "";
                DataSet ds = new DataSet(), ds1 = new DataSet();
                DataSet ds2 = new DataSet();
                ArrayList Item_Code = new ArrayList();
                ArrayList Item_Desc = new ArrayList();
                ArrayList Item_Qty = new ArrayList();
                ArrayList Sno = new ArrayList();
                ArrayList Item_Rate = new ArrayList();
                ArrayList arrKitchenDesc = new ArrayList();
                ArrayList ArrMODIFIER = new ArrayList();
                ArrayList ArrRemark = new ArrayList();
                ArrayList ArrMain_Item = new ArrayList();
                ArrayList ArrWeighted_Item = new ArrayList();
                ArrayList ArrDisc = new ArrayList();
                ArrayList ArrFree_Qty = new ArrayList();
                ArrayList ArrItem_Type = new ArrayList();
                ArrayList ArrID = new ArrayList();
                ArrayList ArrUOMQty = new ArrayList();
                ArrayList ArrTax1 = new ArrayList();
                ArrayList ArrGroup = new ArrayList();
                ArrayList ArrUOMGroup = new ArrayList();


                int intFormat = 0;
                String POSName = "";
                String Header = "";
                string Footer = "";
                string strdate = "", UID = "", TBL = "", OrderFrom = "", Remark = "";

                // Loads the POS name, header, footer, slip format and POS type. If no POS row
                // matches, these stay empty and intFormat stays 0. A DBNull order_Format makes
                // Convert.ToInt32 throw, which ends in the catch block.
                SqlCommand cmd1 = new SqlCommand();
                cmd1.CommandText = "Select * from POS_POS_MST where ID=@poscode";
                cmd1.Parameters.AddWithValue("@poscode", poscode ?? "");
                cmd1.Connection = global.conn;
                SqlDataReader dr1 = cmd1.ExecuteReader();
                if (dr1.Read())
                {
                    POSName = dr1["POS_DESC"].ToString();
                    Header = dr1["Header"].ToString();
                    Footer = dr1["Footer"].ToString();
                    intFormat = Convert.ToInt32(dr1["order_Format"]);
                    OrderFrom = dr1["POS_TYP"].ToString();
                }
                dr1.Dispose();
                cmd1.Dispose();
                bool chkdel = false;
                // MODDEL_ORD is read from the first POS_Config row. An empty value leaves chkdel
                // false instead of being passed to Convert.ToBoolean, which would fail on it.
                cmd1.CommandText = "select MODDEL_ORD from POS_Config";
                cmd1.Connection = global.conn;
                dr1 = cmd1.ExecuteReader();
                if (dr1.Read())
                {
                    if (dr1["MODDEL_ORD"].ToString() != "") chkdel = Convert.ToBoolean(dr1["MODDEL_ORD"]);
                }
                dr1.Dispose();
                cmd1.Dispose();
                // Each order number gets its own parameter, so "12, '13'" produces the IN list
                // "@ord0,@ord1". A null or empty OrderNo still yields one parameter, holding an
                // empty string.
                string[] orderNos = (OrderNo ?? "").Split(',');
                string orderParams = "";
                for (int n = 0; n < orderNos.Length; n++)
                {
                    orderParams += (n > 0 ? "," : "") + "@ord" + n;
                }
                // Orders dated on the current system date are read from POS_Order_TRN, and any
                // other date uses POS_Order_TRN_HIS. The same choice is made again for the item
                // table inside the loop. The date is written into the query as yyyy/MM/dd.
                if (global.objmain.Get_SYSDATE() == dt)
                {
                    da1 = new SqlDataAdapter("select * from POS_Order_TRN where dt='" + dt.ToString("yyyy/MM/dd") + "' and POSID=@poscode and Order_NO in(" + orderParams + ")", global.conn);
                }
                else
                {
                    da1 = new SqlDataAdapter("select * from POS_Order_TRN_HIS where dt='" + dt.ToString("yyyy/MM/dd") + "' and POSID=@poscode and Order_NO in(" + orderParams + ")", global.conn);
                }
                da1.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                for (int n = 0; n < orderNos.Length; n++)
                {
                    // Surrounding spaces and single quotes are trimmed, so an entry written as "
                    // '12'" binds the value 12 and matches the same rows as "12".
                    da1.SelectCommand.Parameters.AddWithValue("@ord" + n, orderNos[n].Trim().Trim('\''));
                }
                da1.Fill(ds1);
                // The header values are overwritten on each pass, so the printed UID, table, guest
                // flag, steward, date and time come from the last order row returned. In this
                // method Remark holds the order time as HH:mm:ss, not a remark column.
                foreach (DataRow KOT1 in ds1.Tables[0].Rows)
                {
                    UID = KOT1["UID"].ToString();
                    TBL = KOT1["tbl"].ToString();
                    strcmpguest = KOT1["Comp_Guest"].ToString();
                    Remark = Convert.ToDateTime(KOT1["Time"]).ToString("HH:mm:ss");
                    steward = KOT1["stw"].ToString();
                    strdate = Convert.ToDateTime(KOT1["dt"]).ToString("dd/MM/yyyy");
                    // ds2 is cleared so that Tables[0] holds only this order's item rows. Without
                    // the clear, Fill would append to the previous order's rows and their
                    // quantities would be added a second time.
                    ds2.Clear();
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        da = new SqlDataAdapter("Select * from POS_Item_trn where Order_No=@orderno and POSID=@poscode and dt='" + dt.ToString("yyyy/MM/dd") + "'", global.conn);
                    }
                    else
                    {
                        da = new SqlDataAdapter("Select * from POS_Item_trn_His where Order_No=@orderno and POSID=@poscode and dt='" + dt.ToString("yyyy/MM/dd") + "'", global.conn);
                    }
                    da.SelectCommand.Parameters.AddWithValue("@orderno", KOT1["Order_No"].ToString());
                    da.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                    da.Fill(ds2);
                    foreach (DataRow dr in ds2.Tables[0].Rows)
                    {
                        if (Item_Code.Contains(dr["Item_Code"].ToString()) == true && Item_Desc.Contains(dr["Item_Desc"].ToString()))
                        {
                            Item_Qty[Item_Code.IndexOf(dr["Item_Code"].ToString())] = Convert.ToDouble(Item_Qty[Item_Code.IndexOf(dr["Item_Code"].ToString())]) + Convert.ToDouble(dr["Item_Qty"].ToString());
                        }
                        else
                        {
                            Item_Code.Add(dr["Item_Code"].ToString());
                            Item_Desc.Add(dr["Item_Desc"].ToString());
                            Item_Qty.Add(dr["Item_Qty"].ToString());
                        }
                    }
                }
                // OrderNo is passed in its original comma-separated form, so the slip shows every
                // merged order number. Only the code, description and quantity lists are filled in
                // this method.
                OrderFormatComp(POSName, OrderNo, strdate, Remark, UID, Item_Code, Item_Desc, Sno, Item_Qty, ShowFlag, steward, OrderFrom, TBL, strcmpguest, arrKitchenDesc);

                return true;
            }
            catch (Exception ex)
            {
                // Failures such as a SQL error or a bad column conversion are reported here. The
                // method still returns true afterwards.
                MessageBox.Show(ex.Message.ToString(), "Error");
                return true;

            }
        }
        /// <summary>
        /// Returns the printed description for one item line. The master Item_Desc is used unless
        /// the item's Item_Open flag is set. In that case a POS_Item_Deviation row matching this
        /// order, item, serial number and POS replaces it, and if several rows match, the last one
        /// read wins. An item ID with no master row yields an empty string.
        /// </summary>
        private string finditemdesc(int itemid, string orderno, string sn, string posid)
        {
            string strdesc = "";
            DataSet ds1 = global.GetDataset("select Item_Desc,Item_Open from POS_Item_mst where ID='" + itemid.ToString() + "'", "tbl");
            foreach (DataRow dr1 in ds1.Tables[0].Rows)
            {
                strdesc = dr1["Item_Desc"].ToString();
                if (Convert.ToBoolean(dr1["Item_Open"]))
                {
                    // The deviation lookup runs only for open items, so fixed items cost one query
                    // per line instead of two.
                    SqlDataAdapter daDev = new SqlDataAdapter("select Item_Desc from POS_Item_Deviation where Order_No=@orderno and ItemID=@itemid and S_No=@sno and POSID=@posid", global.conn);
                    daDev.SelectCommand.Parameters.AddWithValue("@orderno", orderno ?? "");
                    daDev.SelectCommand.Parameters.AddWithValue("@itemid", itemid.ToString());
                    daDev.SelectCommand.Parameters.AddWithValue("@sno", sn ?? "");
                    daDev.SelectCommand.Parameters.AddWithValue("@posid", posid ?? "");
                    DataSet ds2 = new DataSet();
                    daDev.Fill(ds2, "tblo");
                    foreach (DataRow dr2 in ds2.Tables[0].Rows)
                    {
                        strdesc = dr2["Item_Desc"].ToString();
                    }
                }
            }
            return strdesc;
        }
        /// <summary>
        /// Prints one order as an order slip, a kitchen slip or both, in the layout given by the
        /// POS row's order_Format. Index i of Item_Code, Item_Desc, Item_Qty, Item_Rate,
        /// arrKitchen, ArrRemark and ArrVarDetail always describes the same line, so every add or
        /// remove must touch each of these lists. With OrderFlag "M" the lines are reduced to the
        /// changes since the latest modification snapshot. Errors are shown in a message box, and
        /// true is returned either way.
        /// </summary>
        public bool PrintOrder(DateTime dt, string poscode, string OrderNo, bool ShowFlag, string OrderFlag)

        {
            try
            {
                SqlDataAdapter da, da1, da2;
                String steward = "", strtime12h = "";
                DataSet ds = new DataSet(),ds3=new DataSet();
                DataSet ds1 = new DataSet();
                DataSet ds2 = new DataSet();
                ArrayList Item_Code = new ArrayList();
                ArrayList Item_Desc = new ArrayList();
                ArrayList Item_Qty = new ArrayList();
                ArrayList Sno = new ArrayList();
                ArrayList Item_Rate = new ArrayList();
                ArrayList arrKitchenDesc = new ArrayList();
                ArrayList ArrMODIFIER = new ArrayList();
                ArrayList ArrRemark = new ArrayList();
                ArrayList ArrMain_Item = new ArrayList();
                ArrayList ArrWeighted_Item = new ArrayList();
                ArrayList ArrDisc = new ArrayList();
                ArrayList ArrFree_Qty = new ArrayList();
                ArrayList ArrItem_Type = new ArrayList();
                ArrayList ArrUOMQty = new ArrayList();
                ArrayList ArrTax1 = new ArrayList();
                ArrayList ArrGroup = new ArrayList();
                ArrayList ArrUOMGroup = new ArrayList();
                ArrayList arrKitchen = new ArrayList();
                ArrayList ArrVarDetail = new ArrayList();
                double dblDisc = 0;

                String POSName = "";
                int intFormat = 0;
                String Header = "";
                string strVarDetail = "";
                string strcmpguest = "";
                string strtime = "";
                string Footer = "";
                // DelPer starts as "P" and changes only when the order has a bill number and a
                // BILL_TYP is found for that bill on this date.
                string strdate = "", Guest = "", Phone = "", UID = "", TBL = "", OrderFrom = "",Remark="",DelPer="P",BillNo="",Pax="";
                int order_after = 0;
                int order_before = 0;
                // Besides the display fields, the POS row supplies Order_After and Order_Before,
                // which are passed unchanged to the formatters. A DBNull in either column makes
                // Convert.ToInt32 throw into the catch block.
                SqlCommand cmd1 = new SqlCommand();
                cmd1.CommandText = "Select * from POS_POS_MST where ID=@poscode";
                cmd1.Parameters.AddWithValue("@poscode", poscode ?? "");
                cmd1.Connection = global.conn;
                SqlDataReader dr1 = cmd1.ExecuteReader();
                if (dr1.Read())
                {
                    POSName = dr1["POS_DESC"].ToString();
                    Header = dr1["Header"].ToString();
                    Footer = dr1["Footer"].ToString();
                    intFormat = Convert.ToInt32(dr1["order_Format"]);
                    OrderFrom = dr1["POS_TYP"].ToString();
                    order_after = Convert.ToInt32(dr1["Order_After"]);
                    order_before=Convert.ToInt32(dr1["Order_Before"]);
                }
                dr1.Dispose();
                cmd1.Dispose();
                SqlCommand cmd = new SqlCommand();
                // The tax grid is sized from the count of active tax codes. It is then filled from
                // a second query with the same filter, ordered by ID. taxcount is a class field,
                // so its value stays set after this call.
                cmd.CommandText = "Select count(*) from POS_TAXCODE where status='A'";
                cmd.Connection = global.conn;
                SqlDataReader drTax = cmd.ExecuteReader();
                if (drTax.Read())
                {
                    taxcount = Convert.ToInt32(drTax[0].ToString());
                }
                drTax.Dispose();
                cmd.Dispose();
                // Each tax row holds the name, two running totals that start at "0", the tax type,
                // the tax ID and the IS_Manual flag, in columns 0 to 5.
                string[,] TaxAmt = new string[taxcount, 6];
                cmd.CommandText = "Select Taxname,TaxType,ID,IS_Manual from POS_TAXCODE where status='A' order by ID";
                cmd.Connection = global.conn;
                int i = 0;
                drTax = cmd.ExecuteReader();
                while (drTax.Read())
                {
                    TaxAmt[i, 0] = drTax[0].ToString();
                    TaxAmt[i, 1] = "0";
                    TaxAmt[i, 2] = "0";
                    TaxAmt[i, 3] = drTax[1].ToString();
                    TaxAmt[i, 4] = drTax[2].ToString();
                    TaxAmt[i, 5] = drTax[3].ToString();
                    i++;
                }
                drTax.Dispose();
                cmd.Dispose();
                bool chkdel = false;
                cmd1.CommandText = "select MODDEL_ORD from POS_Config";
                cmd1.Connection = global.conn;
                dr1 = cmd1.ExecuteReader();
                if (dr1.Read())
                {
                    if (dr1["MODDEL_ORD"].ToString() != "") chkdel = Convert.ToBoolean(dr1["MODDEL_ORD"]);
                }
                dr1.Dispose();
                cmd1.Dispose();
                if (global.objmain.Get_SYSDATE() == dt)
                {
                    da1 = new SqlDataAdapter("select * from POS_Order_TRN where dt='" + dt.ToString("yyyy/MM/dd") + "' and POSID=@poscode and Order_NO=@orderno", global.conn);
                }
                else
                {
                    da1 = new SqlDataAdapter("select * from POS_Order_TRN_HIS where dt='" + dt.ToString("yyyy/MM/dd") + "' and POSID=@poscode and Order_NO=@orderno", global.conn);
                }
                da1.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                da1.SelectCommand.Parameters.AddWithValue("@orderno", OrderNo ?? "");
                da1.Fill(ds1);
                // OrderNo is bound as a single value, so normally one order row is read here, and
                // its fields fill the slip header.
                foreach (DataRow KOT1 in ds1.Tables[0].Rows)
                {
                    strcmpguest = KOT1["Comp_Guest"].ToString();
                    UID = KOT1["UID"].ToString();
                    TBL = KOT1["tbl"].ToString();
                    Remark=KOT1["Remark"].ToString();
                    // The order time is kept in 24-hour form for most formats, and in 12-hour form
                    // with AM/PM for the kitchen slip of format 13.
                    strtime = Convert.ToDateTime(KOT1["Time"]).ToString("HH:mm:ss");
                    strtime12h = Convert.ToDateTime(KOT1["Time"]).ToString("hh:mm tt");
                    steward = KOT1["stw"].ToString();
                    strdate = Convert.ToDateTime(KOT1["dt"]).ToString("dd/MM/yyyy");
                    BillNo = KOT1["Bill_No"].ToString();
                    Pax = KOT1["Pax"].ToString();
                    // The guest name and phone are looked up only when the order has a guest ID.
                    // If several rows match, the last one wins. Formats 8 and 12 print them.
                    if (KOT1["Guest"].ToString() != "")
                    {
                        DataSet dsGuest = global.GetDataset("Select * from POS_Guest where ID='" + KOT1["Guest"].ToString() + "'", "tbl");
                        foreach (DataRow dr2 in dsGuest.Tables[0].Rows)
                        {
                            Guest = dr2["GuestName"].ToString(); Phone = dr2["Phone"].ToString();
                        }
                    }
                    // An order with a bill takes BILL_TYP from the live or history bill table,
                    // chosen the same way as the order tables. Formats 6 and 13 use it.
                    if (BillNo != "")
                    {
                        DataSet ds4;
                        if (global.objmain.Get_SYSDATE() == dt)
                            ds4 = global.GetDataset("Select BILL_TYP from POS_BILL_TRN where Bill_No='" + BillNo + "' and DT='" + dt.ToString("yyyy/MM/dd") + "'", "tbl");
                        else
                            ds4 = global.GetDataset("Select Bill_TYP from POS_BILL_TRN_HIS where Bill_No='" + BillNo + "' and DT='" + dt.ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow dr4 in ds4.Tables[0].Rows)
                        {
                            DelPer = dr4["BILL_TYP"].ToString();
                        }
                    }
                    // Item rows are sorted by Main_Item and then S_No, which fixes the order in
                    // which lines reach the formatters.
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        da = new SqlDataAdapter("Select * from POS_Item_trn where Order_No=@orderno and POSID=@poscode and dt='" + dt.ToString("yyyy/MM/dd") + "' order by Main_Item,S_No", global.conn);
                    }
                    else
                    {
                        da = new SqlDataAdapter("Select * from POS_Item_trn_His where Order_No=@orderno and POSID=@poscode and dt='" + dt.ToString("yyyy/MM/dd") + "' order by Main_Item,S_No", global.conn);
                    }
                    da.SelectCommand.Parameters.AddWithValue("@orderno", KOT1["Order_No"].ToString());
                    da.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                    da.Fill(ds2);
                    foreach (DataRow dr in ds2.Tables[0].Rows)
                    {
                        // Each item row appends exactly one entry to every per-line list in the
                        // same pass, which keeps the lists aligned. finditemdesc and
                        // findItemKitchen each run their own queries for every line.
                        Item_Code.Add(dr["ItemID"].ToString());
                        Item_Desc.Add(finditemdesc(Convert.ToInt32(dr["ItemID"]), KOT1["Order_No"].ToString(), dr["S_No"].ToString(), poscode));
                        Item_Qty.Add(dr["Item_Qty"].ToString());
                        Item_Rate.Add(dr["Item_Rate"].ToString());
                        arrKitchen.Add(findItemKitchen(dr["ItemID"].ToString()));
                        // The line discount is quantity × rate × discount percent / 100. For
                        // example, 2 × 150 × 10 / 100 = 30. The sum over all lines goes into
                        // dblDisc, which formats 11 and 12 receive.
                        dblDisc += Convert.ToDouble(dr["Item_Qty"].ToString()) * Convert.ToDouble(dr["Item_Rate"].ToString())*Convert.ToDouble(dr["Item_DISC"].ToString())/100;
                        // CalculateTax receives the tax ID, the gross amount (quantity × rate) and
                        // the discount amount computed as above.
                        string taxItem = global.objmain.CalculateTax(dr["Taxid"].ToString(), (Convert.ToDouble(dr["Item_Qty"].ToString()) * Convert.ToDouble(dr["Item_Rate"].ToString())).ToString(), (Convert.ToDouble(dr["Item_Qty"].ToString()) * Convert.ToDouble(dr["Item_Rate"].ToString())*Convert.ToDouble(dr["Item_DISC"].ToString())/100).ToString(), null);
                        // The result is split on control character 2 into entries, and each entry
                        // is split on control character 1 into fields. An entry whose first field
                        // equals an active tax name adds its second and third fields to that tax's
                        // two totals, stored as text with two decimals. For example, a total of
                        // "10.00" plus a field of "2.5" becomes "12.50". Entries with no matching
                        // name are ignored.
                        string[] arr2 = taxItem.Split(Convert.ToChar(2));
                        for (Int32 h = 0; h <= arr2.Length - 1; h++)
                        {
                            String[] arr3 = arr2[h].Split(Convert.ToChar(1));
                            for (Int32 g = 0; g <= taxcount - 1; g++)
                            {
                                if (arr3[0] != null)
                                {
                                    if (arr3[0].ToString() == TaxAmt[g, 0])
                                    {
                                        TaxAmt[g, 1] = (Convert.ToDouble(TaxAmt[g, 1]) + Convert.ToDouble(arr3[1])).ToString("0.00");
                                        TaxAmt[g, 2] = (Convert.ToDouble(TaxAmt[g, 2]) + Convert.ToDouble(arr3[2])).ToString("0.00");
                                    }
                                }
                            }
                        }
                        ArrRemark.Add(dr["Item_remark"].ToString());
                        // strVarDetail is reset for each item row. Variants are joined as "Name #qty/",
                        // for example "Large #1/Extra #2/", and ArrVarDetail receives exactly one
                        // entry per item row, empty when the item has no variants.
                        strVarDetail = "";
                        // Variant rows are joined to POS_Variant on Variant_Code and filtered by
                        // the current property ID, POS, order, item, serial number and date. This
                        // ties them to exactly this item line.
                        da2 = new SqlDataAdapter("Select * from POS_Variant_Trn a,POS_Variant b where a.variant_Code=b.Variant_Code   and Property_ID=@propid and POSid=@poscode and Order_No=@orderno and a.ITEMid=@itemid and S_No=@sno and DT='" + dt.ToString("yyyy/MM/dd") + "'", global.conn);
                        da2.SelectCommand.Parameters.AddWithValue("@propid", global.objmain.getPropertyID().ToString());
                        da2.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                        da2.SelectCommand.Parameters.AddWithValue("@orderno", KOT1["Order_No"].ToString());
                        da2.SelectCommand.Parameters.AddWithValue("@itemid", dr["ITEMid"].ToString());
                        da2.SelectCommand.Parameters.AddWithValue("@sno", dr["S_No"].ToString());
                        ds3 = new DataSet();
                        da2.Fill(ds3);
                        foreach (DataRow dr2 in ds3.Tables[0].Rows)
                        {
                            strVarDetail = strVarDetail + dr2["Variant_Name"].ToString() + " #" + dr2["Variant_Qty"].ToString() + "/";

                        }
                        ArrVarDetail.Add(strVarDetail);
                    }
                }
                // With OrderFlag "M", quantities are compared against the latest snapshot in
                // POS_Item_trn_Mod, meaning the rows with the highest sn for this order, POS and
                // date, summed per ITEMID.
                if (OrderFlag == "M")
                {
                    Int32 h = 0;
                    da2 = new SqlDataAdapter("Select sum(Item_Qty) as Item_Qty,ITEMID from POS_Item_trn_Mod where Order_No in(Select Order_No from POS_Order_TRN_Mod where Order_No=@orderno and POSID=@poscode) and POSID=@poscode and dt='" + dt.ToString("yyyy/MM/dd") + "' and sn=(select max(sn) from POS_item_trn_Mod where Order_No in(Select Order_No from POS_Order_TRN_Mod where Order_No=@orderno and POSID=@poscode) and POSID=@poscode and dt='" + dt.ToString("yyyy/MM/dd") + "') group by ITEMID ", global.conn);
                    da2.SelectCommand.Parameters.AddWithValue("@orderno", OrderNo ?? "");
                    da2.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                    ds = new DataSet();
                    da2.Fill(ds);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in ds.Tables[0].Rows)
                        {
                            Boolean Flag = false; ;
                            // This loop leaves h at the first line with this item code, because
                            // IndexOf returns the first match. An item that appears on several
                            // lines is therefore compared through that first line only.
                            foreach (string str3 in Item_Code)
                            {
                                if (str3 == dr2["ITEMID"].ToString())
                                {
                                    h = Item_Code.IndexOf(str3);
                                    Flag = true;
                                }
                            }
                            // Snapshot items that are no longer live are skipped here and added by
                            // the query below. Live items missing from the snapshot keep their
                            // full quantity with no mark.
                            if (Flag)
                            {
                                // An unchanged quantity removes the line from every list, so only
                                // changed items reach the slip.
                                if (Convert.ToDouble(dr2["Item_Qty"]) == Convert.ToDouble(Item_Qty[h]))
                                {
                                    // These lists are indexed together. Any list that is filled
                                    // per item must lose the same position here, or later entries
                                    // shift against each other.
                                    Item_Code.RemoveAt(h);
                                    Item_Desc.RemoveAt(h);
                                    Item_Rate.RemoveAt(h);
                                    Item_Qty.RemoveAt(h);
                                    arrKitchen.RemoveAt(h);
                                    ArrRemark.RemoveAt(h);
                                    ArrVarDetail.RemoveAt(h);
                                }
                                else if (Convert.ToDouble(dr2["Item_Qty"]) > Convert.ToDouble(Item_Qty[h]))
                                {
                                    Item_Desc[h] = Item_Desc[h] + "(-)";
                                    Item_Qty[h] = (Convert.ToDouble(dr2["Item_Qty"]) - Convert.ToDouble(Item_Qty[h])).ToString();
                                }
                                else if (Convert.ToDouble(dr2["Item_Qty"]) < Convert.ToDouble(Item_Qty[h]))
                                {
                                    Item_Desc[h] = Item_Desc[h] + "(+)";
                                    Item_Qty[h] = (Convert.ToDouble(Item_Qty[h]) - Convert.ToDouble(dr2["Item_Qty"])).ToString();
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the latest snapshot has no rows, only the line at index h, still 0
                        // at this point, gets the "(+)" mark, and every quantity stays as it is.
                        Item_Desc[h] = Item_Desc[h] + "(+)";
                    }
                    // Items that are in the latest snapshot but no longer in the live order are
                    // appended as "(-)" lines with their snapshot quantity, rate and kitchen, plus
                    // an empty remark and variant so ArrRemark and ArrVarDetail stay aligned.
                    da2 = new SqlDataAdapter("Select * from POS_ITEM_TRN_MOD where sn=(select max(sn) from POS_item_trn_Mod where Order_No in(Select Order_No from POS_Order_TRN_Mod where Order_No=@orderno and POSID=@poscode) and POSID=@poscode and dt='" + dt.ToString("yyyy/MM/dd") + "') and Order_No in(Select Order_No from POS_Order_TRN_Mod where Order_No=@orderno and POSID=@poscode) and POSID=@poscode and dt='" + dt.ToString("yyyy/MM/dd") + "' and ITEMID not in(Select ITEMID from POS_ITEM_TRN where Order_No in(Select Order_No from POS_Order_TRN where Order_No=@orderno and POSID=@poscode) and POSID=@poscode and dt='" + dt.ToString("yyyy/MM/dd") + "') ", global.conn);
                    da2.SelectCommand.Parameters.AddWithValue("@orderno", OrderNo ?? "");
                    da2.SelectCommand.Parameters.AddWithValue("@poscode", poscode ?? "");
                    ds = new DataSet();
                    da2.Fill(ds);
                    foreach (DataRow dr2 in ds.Tables[0].Rows)
                    {
                        Item_Code.Add(dr2["ITEMID"].ToString());
                        Item_Desc.Add(finditemdesc(Convert.ToInt32(dr2["ITEMID"]), dr2["Order_No"].ToString(), dr2["S_NO"].ToString(), poscode) + "(-)");
                        Item_Rate.Add(dr2["ITEM_RATE"].ToString());
                        Item_Qty.Add(dr2["ITEM_Qty"].ToString());
                        arrKitchen.Add(findItemKitchen(dr2["ItemID"].ToString()));
                        ArrRemark.Add("");
                        ArrVarDetail.Add("");
                    }
                }
                // order_Format picks the layout. Formats 1, 2, 5, 6, 7, 8 and 13 print an order
                // slip and a kitchen slip. Format 3 calls TableFormat, and format 4 picks one
                // formatter by POS type. Formats 9 to 12 and 14 call only a kitchen formatter. Any
                // value outside 1 to 15 prints nothing and still returns true. The OrderFormat
                // calls pass order_before before order_after, while OrderFormat4 and the kitchen
                // calls pass order_after first, so check the order when adding arguments.
                if (intFormat == 1)
                {
                    OrderFormat1(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, OrderFlag, Remark, ArrRemark, strcmpguest, order_before, order_after);
                    KitchenFormat1(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, ArrVarDetail,Pax,BillNo);
                }
                else if (intFormat == 2)
                {
                    OrderFormat2(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, OrderFlag, Remark, ArrRemark, strcmpguest, order_before, order_after);
                    KitchenFormat2(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, BillNo);
                }
                else if (intFormat == 3)
                {
                    TableFormat(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest);
                }
                else if (intFormat == 4)
                {
                    // POS types "2" and "4" get the order-slip layout, and every other type gets
                    // the kitchen layout.
                    if (OrderFrom == "2" || OrderFrom == "4")
                        OrderFormat4(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before);
                    else
                        KitchenFormat4(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, BillNo);
                }
                else if (intFormat == 5)
                {
                    OrderFormat5(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, OrderFlag, Remark, ArrRemark, strcmpguest, order_before, order_after);
                    KitchenFormat5(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, BillNo);
                }
                else if (intFormat == 6)
                {
                    OrderFormat6(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, OrderFlag, Remark, ArrRemark, strcmpguest, DelPer, order_before, order_after);
                    KitchenFormat6(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, DelPer, BillNo);
                }
                else if (intFormat == 7)
                {
                    OrderFormat7(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, OrderFlag, Remark, ArrRemark, strcmpguest, order_before, order_after);
                    KitchenFormat7(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, BillNo);
                }
                else if (intFormat == 8)
                {
                    OrderFormat8(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, OrderFlag, Remark, ArrRemark, strcmpguest, Guest, Phone, order_before, order_after);
                    KitchenFormat8(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, Guest, Phone, BillNo);
                }
                else if (intFormat == 9)
                {
                    KitchenFormat9(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, ArrVarDetail,BillNo);
                }
                else if (intFormat == 10)
                {
                    KitchenFormat10(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, ArrVarDetail,Pax,BillNo);
                }
                else if(intFormat==11)
                {
                    // Formats 11 and 12 also receive the tax grid and the summed discount, so
                    // their slips can show totals built in the item loop above.
                    KitchenFormat11(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, ArrVarDetail,TaxAmt,dblDisc,BillNo);
                }
                else if( intFormat == 12)
                {
                    KitchenFormat12(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, ArrVarDetail,TaxAmt,dblDisc,Guest,Phone,BillNo);
                }
                else if (intFormat == 13)
                {
                    OrderFormat13(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, OrderFlag, Remark, ArrRemark, strcmpguest, DelPer, order_before, order_after);
                    // Format 13's kitchen slip is the only one given the 12-hour time string,
                    // while its order slip uses the 24-hour time.
                    KitchenFormat13(POSName, OrderNo, strdate, strtime12h, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, DelPer, ArrVarDetail,BillNo);
                }
                else if (intFormat == 14)
                {
                    KitchenFormat14(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, ArrVarDetail, Pax,BillNo);
                }
                else if (intFormat == 15)
                {
                    // Format 15 uses the format 10 kitchen layout when ShowFlag is set and its own
                    // layout otherwise, so the same order can print differently depending on the
                    // caller's flag.
                    if (ShowFlag)
                        KitchenFormat10(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, ArrVarDetail,Pax,BillNo);
                    else
                        KitchenFormat15(POSName, OrderNo, strdate, strtime, UID, Item_Code, Item_Desc, Item_Rate, Item_Qty, ShowFlag, steward, OrderFrom, TBL, arrKitchen, OrderFlag, Remark, ArrRemark, strcmpguest, order_after, order_before, ArrVarDetail,Pax,BillNo);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error");
                return true;
            }
        }
    }
}
