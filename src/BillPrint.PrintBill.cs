/*
 * Builds and prints one restaurant bill from database rows. PrintBill first reads the count of
 * active tax codes and the point-of-sale settings. It then reads the bill, guest, payment, card,
 * tax, discount and item rows for one date, POS and bill number, using the tables without the _HIS
 * suffix when dt equals the system date and the _HIS tables otherwise. As it goes it fills
 * class-level lists and fields, then hands them to the BillPrintFormat method that matches the POS
 * row's bill_Format value. AddBillParameters binds the shared @dt, @posid and @billno values, and
 * every query runs on the one global.conn connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Security.Principal;


namespace Restaurant
{
    partial class BillPrint
    {
        /// <summary>
        /// Returns true once the chosen layout method has been called, or when no layout matches
        /// billformat. Returns false after showing an error box for any exception thrown on the
        /// way. The lists it appends to, such as itemname, itemqty, arpaymode and strtaxdesc, are
        /// class members, and nothing here clears them, so anything they held before the call also
        /// reaches the layout. totalbillamount is only passed through. ShowFlag is passed through
        /// and also picks the layout for formats 29 and 30.
        /// </summary>
        public bool PrintBill(System.DateTime dt, string poscode, string BillNo, bool ShowFlag, double totalbillamount)
        {
            try
            {
                bool onlyCombo = false;
                SqlDataAdapter da1, da2, da3;
                // Bill-level round-off from the bill row. Only format 9 receives it, and it stays
                // 0 when no bill row is found.
                double roundoff=0;
                // Bill type from Bill_Typ. Formats 12 and 19 receive it, and the default P is what
                // they get when no bill row is found.
                string typ = "P";

                string strRoomNo = "";
                
                string CCCardNo = "";
                string CCbalance="";
                string CC_Session ="";
                // Comma-separated order numbers of the bill, built in the order loop and trimmed
                // of its last comma before the layout is called.
                string billnos = "";
                // Holds the bill rows first and is later reused for the summed tax rows.
                DataSet aset = new DataSet( );
                string guestid = "";
                string cusname = "";
                string guestaddress1 = "";
                string guestaddress2 = "";
                string cusphone = "";
                string companyName = "";
                string guestgst = "";
                string S_Address = "";
                string cuscountry = "";
                string cusstate = "";
                string status = "";
                string paidby = "";
                string Remark = "";
                string reason = "";
                // Refundable value of the last card type read. It stays 0 unless a card payment
                // with a session and a master row is found.
                double refundProcess = 0;
                // Group id of the last item row read. Format 21 receives this single value, not
                // one value per item.
                int itemgrpid = 0;
                int taxCodeCount = 0;
                // The bill number is also kept in the StrBillNo member, set before any query, so
                // it holds this number even if a later step throws.
                StrBillNo = BillNo;

                SqlCommand cmdt = new SqlCommand();
                SqlCommand cmdt1 = new SqlCommand();
                // Read before everything else because the item loop tests the count for every item
                // row. The reader is disposed before the next command runs on global.conn, since a
                // SqlConnection serves only one open data reader at a time unless multiple active
                // result sets are enabled.
                cmdt1.CommandText = "Select count(*) from POS_TAXCODE where status='A'";
                cmdt1.Connection = global.conn;
                SqlDataReader busy3 = cmdt1.ExecuteReader();
                if (busy3.Read())
                {
                    taxCodeCount = Convert.ToInt32(busy3[0].ToString());
                }
                busy3.Dispose();
                cmdt1.Dispose();

                cmdt.CommandText = "Select * from POS_POS_MST where ID=@posid";
                // A null poscode is sent as an empty string, the same rule AddBillParameters
                // applies to the later queries.
                cmdt.Parameters.AddWithValue("@posid", poscode ?? "");
                cmdt.Connection = global.conn;
                busy3 = cmdt.ExecuteReader();
                // If the POS has no row, PosName, Header, Footer, postype and the three format
                // numbers keep whatever values they held before this call.
                if (busy3.Read())
                {
                    PosName = busy3["POS_DESC"].ToString();
                    Header = busy3["Header"].ToString();
                    Footer = busy3["Footer"].ToString();
                    postype = busy3["POS_TYP"].ToString();
                    // bill_Format picks the layout at the end, and Bill_Before and Bill_After are
                    // passed to the layouts that take them. Convert.ToInt32 throws on a database
                    // null, which ends in the error box and a false result.
                    billformat = Convert.ToInt32(busy3["bill_Format"]);
                    billBefore = Convert.ToInt32(busy3["Bill_Before"]);
                    billAfter= Convert.ToInt32(busy3["Bill_After"]);                                                           
                }
                busy3.Dispose();
                cmdt.Dispose();
               
                // DateTime equality compares the full value, including the time of day. So the
                // table without the _HIS suffix is read only when dt equals Get_SYSDATE() exactly,
                // and any other value, even the same day at another time, reads POS_BILL_TRN_HIS.
                // The same test picks the table pair for every later query.
                if (global.objmain.Get_SYSDATE() == dt)
                {
                    da1 = new SqlDataAdapter("select * from POS_BILL_TRN where dt=@dt and POSID=@posid and BILL_NO=@billno", global.conn); 
                }
                else
                {
                   da1 = new SqlDataAdapter("select * from POS_BILL_TRN_HIS where dt=@dt and POSID=@posid and BILL_NO=@billno", global.conn);                    
                }
                // Binds @dt, @posid and @billno, which the SQL above names.
                AddBillParameters(da1.SelectCommand, dt, poscode, BillNo);
                da1.Fill(aset);                
                // Every later query sits inside this loop. With no matching bill row, only the POS
                // settings are read, the lists stay as they were, and the layout method is still
                // called. With more than one row, every query runs again for each row and the
                // lists gain their entries again.
                foreach (DataRow dsrow in aset.Tables[0].Rows)
                {
                    Remark = dsrow["Remark"].ToString();
                    reason = dsrow["reason"].ToString();
                    status = dsrow["STS"].ToString();
                    typ = dsrow["Bill_Typ"].ToString();
                    roundoff = Convert.ToDouble(dsrow["RoundOff"]);

                    // time is set here to hours and minutes and is overwritten further down with
                    // seconds added. timeampm keeps the 12-hour form that formats 8 and 28
                    // receive. Example: a Time of 14:05:30 leaves time as 14:05:30 and timeampm as
                    // 02:05 PM in an English culture.
                    time = Convert.ToDateTime(dsrow["Time"]).ToString("HH:mm");
                    timeampm= Convert.ToDateTime(dsrow["Time"]).ToString("hh:mm tt");
                    // For a bill with status Q the reason text also serves as the paid-by text.
                    // Otherwise paidby stays empty.
                    if (status == "Q")
                         paidby = reason;        
                        
                    // A blank Guest column skips the guest and geography lookups, leaving every
                    // customer field empty.
                    if (dsrow["Guest"].ToString() != "")
                    { 
                        SqlDataAdapter gda = new SqlDataAdapter("Select * from POS_Guest where ID=@guestid", global.conn);
                        gda.SelectCommand.Parameters.AddWithValue("@guestid", dsrow["Guest"].ToString());
                        DataSet aset1 = new DataSet();
                        gda.Fill(aset1, "tbl");
                        // If several guest rows share the id, each field ends with the value from
                        // the last row.
                        foreach (DataRow dsrow1 in aset1.Tables[0].Rows)
                        {
                            guestid = dsrow1["id"].ToString();
                            cusname = dsrow1["GuestName"].ToString();
                            guestaddress1 = dsrow1["Address_Line1"].ToString();
                            guestaddress2 = dsrow1["Address_Line2"].ToString();
                            guestgst= dsrow1["gstin_no"].ToString();
                            cusphone = dsrow1["Phone"].ToString();
                            // cuscountry first holds the guest's State column, which is used below
                            // as a POS_geography id and then replaced by that row's Nationality.
                            cuscountry = dsrow1["State"].ToString();
                            S_Address = dsrow1["S_Address"].ToString();
                            // A blank Company column leaves companyName empty. Otherwise
                            // findcompanyName supplies the text.
                            if (dsrow1["Company"].ToString() != "")
                            {
                                companyName = findcompanyName(dsrow1["Company"].ToString());
                            }
                        }

                        // Only geography rows with Flag S are matched. If none matches, cuscountry
                        // keeps the raw id from the guest row and cusstate stays empty. Example: a
                        // guest State value of 7 with a matching row becomes that row's
                        // Nationality text, and cusstate becomes its State text.
                        if (cuscountry != "")
                        {
                            cmdt.CommandText = "select * from POS_geography where ID=@id and Flag='S'";
                            // The parameters are cleared because cmdt still carries the @posid
                            // parameter from the POS query.
                            cmdt.Parameters.Clear();
                            cmdt.Parameters.AddWithValue("@id", cuscountry);
                            cmdt.Connection = global.conn;
                            busy3 = cmdt.ExecuteReader();
                            if (busy3.Read())
                            {
                                cuscountry = busy3["Nationality"].ToString();
                                cusstate = busy3["State"].ToString();
                            }
                            busy3.Dispose();
                            cmdt.Dispose();
                        }

                    }


                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        da2 = new SqlDataAdapter("Select Tender as tenderamt from POS_BILL_TRN where dt=@dt and POSID=@posid and BILL_NO=@billno", global.conn);                         
                    }
                    else
                    {
                        da2 = new SqlDataAdapter("Select Tender as tenderamt from POS_BILL_TRN_his where dt=@dt and POSID=@posid and BILL_NO=@billno", global.conn);
                    }
                    AddBillParameters(da2.SelectCommand, dt, poscode, BillNo);
                    DataSet aset2 = new DataSet();
                    da2.Fill(aset2);
                    // tender ends as the last non-blank Tender value. A blank value leaves tender
                    // at whatever it held before, instead of setting it to 0.
                    foreach (DataRow dsrow1 in aset2.Tables[0].Rows)
                    {
                        if (dsrow1["tenderamt"].ToString() != "")
                               tender = Convert.ToDouble(dsrow1["tenderamt"]);

                    }


                    SqlDataAdapter da5;
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        // Each payment row joins its settlement id to the settlement description
                        // and type.
                        da5 = new SqlDataAdapter("Select a.CC_No,b.Sett_Typ,b.SETT_DESC,a.Amount,a.Room from POS_REC_TRN a, POS_SETTLEMENT_MST b where a.SETTID=b.ID and dt=@dt and POSID=@posid and BILL_NO=@billno", global.conn);                         
                    }
                    else
                    {
                        da5 = new SqlDataAdapter("Select a.CC_No,b.Sett_Typ,b.SETT_DESC,a.Amount,a.Room  from POS_REC_TRN_HIS a, POS_SETTLEMENT_MST b  where  a.SETTID=b.ID and dt=@dt and POSID=@posid and BILL_NO=@billno", global.conn);                         
                    }
                    AddBillParameters(da5.SelectCommand, dt, poscode, BillNo);
                    DataSet aset5 = new DataSet();
                    da5.Fill(aset5);
                    // Each payment row adds one description and one amount, so arpaymode and
                    // arpayamt stay the same length and index i in each describes the same
                    // payment. strRoomNo ends as the Room of the last row, even when that Room is
                    // blank.
                    foreach (DataRow dsrow1 in aset5.Tables[0].Rows)
                    {
                        arpaymode.Add(dsrow1["SETT_DESC"].ToString());
                        arpayamt.Add(dsrow1["Amount"].ToString());
                        strRoomNo = dsrow1["Room"].ToString();

                        // Card details are looked up only for rows whose settlement type is P and
                        // that carry a card number. When several rows qualify, the last card's
                        // number, session, balance and refundable value are kept.
                        if (dsrow1["CC_No"].ToString() != "" && dsrow1["Sett_Typ"].ToString()=="P")
                        {
                            CCCardNo = dsrow1["CC_No"].ToString();

                            // The card transaction is matched by card number, by the bill number
                            // as trn_refno and by the bill date. AddBillParameters supplies
                            // @billno and @dt here, and @cno is added next.
                            SqlDataAdapter xda = new SqlDataAdapter("select session from POS_card_trn_DATA where c_no=@cno and trn_refno=@billno and dt=@dt", global.conn);
                            AddBillParameters(xda.SelectCommand, dt, poscode, BillNo);
                            xda.SelectCommand.Parameters.AddWithValue("@cno", dsrow1["CC_No"].ToString());
                            DataSet xset = new DataSet();
                            xda.Fill(xset);
                            // Each session row found leads to a master-row lookup for that card
                            // number and session.
                            foreach (DataRow dsrow2 in xset.Tables[0].Rows)
                            {
                                CC_Session = dsrow2["session"].ToString();
                                SqlDataAdapter xda1 = new SqlDataAdapter("select * from POS_card_master_DATA where Card_No=@cardno and Session=@session", global.conn);
                                xda1.SelectCommand.Parameters.AddWithValue("@cardno", CCCardNo);
                                xda1.SelectCommand.Parameters.AddWithValue("@session", CC_Session);
                                DataSet xset1 = new DataSet();
                                xda1.Fill(xset1);
                                foreach (DataRow dsrow3 in xset1.Tables[0].Rows)
                                {
                                    // The balance is formatted with two decimals. Example: 125.5
                                    // becomes 125.50.
                                    CCbalance = Convert.ToDouble(dsrow3["Balance"]).ToString("0.00");
                                    // The card type's Refundable column becomes refundProcess.
                                    // With no type row, refundProcess keeps its earlier value.
                                    SqlDataAdapter xda2 = new SqlDataAdapter("select Refundable from POS_CARD_TYPE_MST where Code=@code", global.conn);
                                    xda2.SelectCommand.Parameters.AddWithValue("@code", dsrow3["Type"].ToString());
                                    DataSet xset2 = new DataSet();
                                    xda2.Fill(xset2, "tbld");
                                    foreach (DataRow drow in xset2.Tables[0].Rows)
                                    {
                                        refundProcess = Convert.ToDouble(drow["Refundable"]);
                                    }
                                }
                            }
                        }
                    }
                    // UserID, pax, tbl and stw are class members passed on to the layouts. stw
                    // holds the name that findstewardname returns for the stw column, not the raw
                    // column value.
                    UserID = dsrow["UID"].ToString();
                    pax = dsrow["pax"].ToString();
                    time = Convert.ToDateTime(dsrow["Time"]).ToString("HH:mm:ss");
                    tbl = dsrow["tbl"].ToString();
                    stw = findstewardname(dsrow["stw"].ToString());

                    // A blank Total leaves billamt at the value it held before this call.
                    if (dsrow["Total"].ToString() != "")
                        billamt = Convert.ToDouble(dsrow["Total"]);
                    
                    // Tax rows are summed per tax code and sorted by the code's prnord, so the tax
                    // lines reach the layout in that order. The columns are read by position: 0 is
                    // the taxable sum, 1 is the tax sum and 4 is the tax name.
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        da1 = new SqlDataAdapter("Select sum(taxonamt),sum(taxamt),a.taxID,b.prnord,B.TAXNAME from POS_TAX_TRN a,POS_taxCode b where a.taxID=b.ID and dt=@dt and POSID=@posid and BILL_No=@billno group by prnord,a.taxID,B.TAXNAME order by prnord ", global.conn);
                    }
                    else
                    {
                       da1 = new SqlDataAdapter("Select sum(taxonamt),sum(taxamt),a.taxID,b.prnord,B.TAXNAME from POS_TAX_TRN_HIS a,POS_taxCode b where a.taxID=b.ID and dt=@dt and POSID=@posid and BILL_No=@billno group by prnord,a.taxID,B.TAXNAME  order by prnord ", global.conn);                         
                    }
                    AddBillParameters(da1.SelectCommand, dt, poscode, BillNo);

                    // Reassigning aset does not change the outer loop, whose rows were taken from
                    // the first table before this point.
                    aset = new DataSet();
                    da1.Fill(aset);
                    // strtaxdesc, dbltaxable and dbltax each gain one entry per tax code, so index
                    // i in each of them describes the same tax.
                    foreach (DataRow dsrow1 in aset.Tables[0].Rows)
                    {
                        strtaxdesc.Add(dsrow1[4].ToString());
                        dbltaxable.Add(dsrow1[0].ToString());
                        dbltax.Add(dsrow1[1].ToString());
                    }

                    DataSet aset3 = new DataSet();
                    SqlDataAdapter daDisc;
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        // Discount is summed per item group and percent over the bill's orders as
                        // qty × rate × percent / 100. Example: 2 items at 50 with 10% give 10 for
                        // that group and percent.
                        daDisc = new SqlDataAdapter("Select sum(ITEM_QTY*ITEM_RATE*ITEM_DISC/100) as Disc,GRPID,ITEM_DISC from POS_Item_trn where Order_No in(Select Order_no from POS_Order_Trn where Bill_No=@billno and DT=@dt and POSID=@posid) and POSID=@posid and dt=@dt group by GRPID,ITEM_DISC", global.conn);
                    }
                    else
                    {
                        daDisc = new SqlDataAdapter("Select sum(ITEM_QTY*ITEM_RATE*ITEM_DISC/100) as Disc,GRPID,ITEM_DISC  from POS_Item_trn_HIS where Order_No in(Select Order_no from POS_Order_Trn_HIS where Bill_No=@billno and DT=@dt and POSID=@posid) and POSID=@posid and dt=@dt group by GRPID,ITEM_DISC", global.conn);
                    }
                    AddBillParameters(daDisc.SelectCommand, dt, poscode, BillNo);
                    daDisc.Fill(aset3, "tbl");
                    // A group whose sum is null yields a blank Disc and is skipped, so the two
                    // category-discount lists stay the same length. Each name is the findcatName
                    // text followed by " Discount ", the ITEM_DISC text as the column returns it,
                    // and %.
                    foreach (DataRow drow3 in aset3.Tables[0].Rows)
                    {
                        if (drow3["Disc"].ToString() != "")
                        {
                            catDiscountName.Add(findcatName(drow3["GRPID"].ToString())+" Discount " +drow3["ITEM_DISC"].ToString()+"%");
                            catDiscountAmt.Add(drow3["Disc"].ToString());
                        }
                    }

                    // Orders with STS C are left out, so their items never reach the item,
                    // category or discount lists.
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        da3 = new SqlDataAdapter("Select * from POS_Order_trn where Bill_No=@billno and POSID=@posid and STS<>'C' and dt=@dt", global.conn);
                    }
                    else
                    {
                       da3 = new SqlDataAdapter("Select * from POS_Order_trn_His where Bill_No=@billno and POSID=@posid  and STS<>'C' and dt=@dt", global.conn);
                    }
                    AddBillParameters(da3.SelectCommand, dt, poscode, BillNo);

                    DataSet aset4 = new DataSet();
                    da3.Fill(aset4);
                    string variant = "";
                    foreach (DataRow drow1 in aset4.Tables[0].Rows)
                    {
                        // Example: orders 101 and 102 give 101,102, here, which is trimmed to
                        // 101,102 after the loops.
                        billnos = billnos + drow1["Order_No"].ToString() + ",";

                        if (global.objmain.Get_SYSDATE() == dt)
                        {
                            da2 = new SqlDataAdapter("Select * from POS_Item_trn where Order_No=@orderno and POSID=@posid and dt=@dt order by Main_Item,S_No", global.conn);
                        }
                        else
                        {
                            da2 = new SqlDataAdapter("Select * from POS_Item_trn_His where Order_No=@orderno and POSID=@posid and dt=@dt  order by Main_Item,S_No", global.conn);
                        }
                        // @posid and @dt come from AddBillParameters, and @orderno is added next
                        // from the current order row.
                        AddBillParameters(da2.SelectCommand, dt, poscode, BillNo);
                        da2.SelectCommand.Parameters.AddWithValue("@orderno", drow1["Order_No"].ToString());
                        aset2 = new DataSet();
                        da2.Fill(aset2);

                        
                        foreach (DataRow drow in aset2.Tables[0].Rows)
                        {                            
                            // Overwritten for every item row, so only the group of the last item
                            // read reaches format 21.
                            itemgrpid = Convert.ToInt32(drow["GRPID"]);
                            string itemname1 = finditemName(Convert.ToInt32(drow["ItemID"]), poscode, drow1["Order_No"].ToString(), drow["S_NO"].ToString());
                            // The (Free) tag is added before the merge lookup below. A free row
                            // and a paid row of the same item therefore stay on separate lines,
                            // because their names differ.
                            if (Convert.ToDouble(drow["Item_Rate"].ToString()) == 0)
                                itemname1 = itemname1 + "(Free)";

                            // Discount totals are keyed by the percent text with two decimals.
                            // Example: a row of 2 at 50 with 10% adds 10 under the key 10.00, and
                            // a later 10% row adds its amount to that same entry. A 0% row never
                            // creates a key, so zero discounts are not listed.
                            if (strdiscount.Contains(Convert.ToDouble(drow["Item_DISC"]).ToString("0.00")))
                            {
                                dbldiscount[strdiscount.IndexOf(Convert.ToDouble(drow["Item_DISC"]).ToString("0.00"))] = Convert.ToDouble(dbldiscount[strdiscount.IndexOf(Convert.ToDouble(drow["Item_DISC"]).ToString("0.00"))]) + Convert.ToDouble(drow["Item_Qty"].ToString()) * Convert.ToDouble(drow["Item_Rate"].ToString()) * Convert.ToDouble(drow["Item_DISC"].ToString()) / 100;
                            }
                            else
                            {
                                if (Convert.ToDouble(drow["Item_DISC"].ToString()) != 0)
                                {
                                    strdiscount.Add(Convert.ToDouble(drow["Item_DISC"]).ToString("0.00"));
                                    dbldiscount.Add(Convert.ToDouble(drow["Item_Qty"].ToString()) * Convert.ToDouble(drow["Item_Rate"].ToString()) * Convert.ToDouble(drow["Item_DISC"].ToString()) / 100);
                                }
                            }

                            // CalculateTaxRate receives the tax id, the gross amount qty × rate
                            // and the discount amount, all as text, and returns the breakdown
                            // parsed below. Example: qty 2, rate 50 and 10% send 100 and 10.
                            string taxunion = global.objmain.CalculateTaxRate(drow["Taxid"].ToString(), (Convert.ToDouble(drow["Item_Qty"].ToString()) * Convert.ToDouble(drow["Item_Rate"].ToString())).ToString(), (Convert.ToDouble(drow["Item_Qty"].ToString()) * Convert.ToDouble(drow["Item_Rate"].ToString()) * Convert.ToDouble(drow["Item_DISC"].ToString()) / 100).ToString());
                            // Reset for every item row, then built from the variant rows as name
                            // #qty/ for each one. Example: two variants give A #1/B #2/. This text
                            // also decides which rows merge into one line.
                            variant = "";
                            SqlDataAdapter dasl = new SqlDataAdapter("Select * from POS_Variant_Trn a,POS_Variant b where a.variant_Code=b.Variant_Code and a.DT=@dt  and Property_ID=@propertyid and POSid=@posid and Order_No=@orderno and a.ITEMid=@itemid and S_No=@sno", global.conn);
                            AddBillParameters(dasl.SelectCommand, dt, poscode, BillNo);
                            dasl.SelectCommand.Parameters.AddWithValue("@propertyid", global.objmain.getPropertyID().ToString());
                            dasl.SelectCommand.Parameters.AddWithValue("@orderno", drow1["Order_No"].ToString());
                            dasl.SelectCommand.Parameters.AddWithValue("@itemid", drow["ITEMid"].ToString());
                            dasl.SelectCommand.Parameters.AddWithValue("@sno", drow["S_No"].ToString());
                            DataSet Asetsl = new DataSet();
                            dasl.Fill(Asetsl);
                            foreach (DataRow Drowsl in Asetsl.Tables[0].Rows)
                            {
                                variant = variant + Drowsl["Variant_Name"].ToString() + " #" + Drowsl["Variant_Qty"].ToString() + "/";
                            }

                            // Category totals are net of discount: qty × rate − qty × rate ×
                            // percent / 100. Example: 2 at 50 with 10% adds 90 to that category's
                            // entry, which format 25 receives.
                            string catTemp = findcatName(drow["GRPID"].ToString());
                            if (catName.Contains(catTemp))
                                catAmt[catName.IndexOf(catTemp)] = Convert.ToDouble(catAmt[catName.IndexOf(catTemp)]) + Convert.ToDouble(drow["Item_Qty"].ToString()) * Convert.ToDouble(drow["Item_Rate"].ToString()) - Convert.ToDouble(drow["Item_Qty"].ToString()) * Convert.ToDouble(drow["Item_Rate"].ToString()) * Convert.ToDouble(drow["Item_Disc"].ToString()) / 100;
                            else
                            {
                                catName.Add(catTemp);
                                catAmt.Add(Convert.ToDouble(drow["Item_Qty"].ToString()) * Convert.ToDouble(drow["Item_Rate"].ToString()) - Convert.ToDouble(drow["Item_Qty"].ToString()) * Convert.ToDouble(drow["Item_Rate"].ToString()) * Convert.ToDouble(drow["Item_Disc"].ToString()) / 100);

                            }

                            // A row joins the existing line whose item id, name and variant text
                            // all match its own. Quantity, discount, tax and GST amounts add up.
                            // Rate, order rate, HSN code and unit stay those of the first row.
                            // Example: 2 and then 1 of the same item at rate 100 become one line
                            // of 3 at 100.
                            int line = itemname.IndexOf(itemname1);
                            // IndexOf finds the first line with the same name. If that line's item
                            // id or variant text differs, the search resumes just after it.
                            // Example: entries 0 and 1 share a name but have variants X and Y, so
                            // a row with variant Y skips entry 0 and merges into entry 1. line
                            // ends at -1 when nothing matches, and a new line is added instead.
                            while (line >= 0 && (itemcode[line].ToString() != drow["Itemid"].ToString() || variants[line].ToString() != variant))
                                line = itemname.IndexOf(itemname1, line + 1);
                            if (line >= 0)
                            {
                                itemqty[line] = Convert.ToDouble(itemqty[line]) + Convert.ToDouble(drow["Item_Qty"].ToString());

                                itemdiscount[line] = Convert.ToDouble(itemdiscount[line]) + Convert.ToDouble(drow["Item_Qty"]) * Convert.ToDouble(drow["Item_Rate"]) * Convert.ToDouble(drow["Item_Disc"]) / 100;
                                // Item_Tax1 to Item_Tax4 are summed into the line's tax total. A
                                // database null in any of them throws, which ends in the error
                                // box.
                                itemtaxes[line] = Convert.ToDouble(itemtaxes[line]) + Convert.ToDouble(drow["Item_Tax1"]) + Convert.ToDouble(drow["Item_Tax2"]) + Convert.ToDouble(drow["Item_Tax3"]) + Convert.ToDouble(drow["Item_Tax4"]);


                                // The breakdown string splits into parts at char 2, and each part
                                // splits into fields at char 1. Field 0 picks the list, field 1 is
                                // the rate and field 2 is the amount.
                                string[] taxunion1 = taxunion.Split(Convert.ToChar(2));

                                for (int tax = 0; tax <= taxunion1.Length - 1; tax++)
                                {
                                    // A part with fewer than three fields throws an index error
                                    // when a matching first field is read, and the outer handler
                                    // catches it.
                                    string[] taxunion2 = taxunion1[tax].Split(Convert.ToChar(1));

                                    // taxCodeCount is the number of active tax codes. With none, this block
                                    // is skipped and the line's rate and GST amounts stay 0.
                                    if (taxCodeCount > 0)
                                    {
                                        if (taxunion2[0] != null)
                                        {
                                            // For a merged line, the amounts add to the line's
                                            // totals, and the rate is replaced by the rate of the
                                            // last matching part read. Example: parts with first
                                            // fields 0 and 1, each with rate 2.5 and amount 5, set
                                            // the rate to 2.5 and add 5 to dblCGST and 5 to
                                            // dblSGST.
                                            if (taxunion2[0].ToString() == "0")
                                            {
                                                dblTaxRate[line] = taxunion2[1].ToString();
                                                dblCGST[line] = (Convert.ToDouble(dblCGST[line]) + Convert.ToDouble(taxunion2[2].ToString())).ToString();
                                            }
                                            if (taxunion2[0].ToString() == "1")
                                            {
                                                dblTaxRate[line] = taxunion2[1].ToString();
                                                dblSGST[line] = (Convert.ToDouble(dblSGST[line]) + Convert.ToDouble(taxunion2[2].ToString())).ToString();
                                            }
                                            if (taxunion2[0].ToString() == "2")
                                            {
                                                dblTaxRate[line] = taxunion2[1].ToString();
                                                dblIGST[line] = (Convert.ToDouble(dblIGST[line]) + Convert.ToDouble(taxunion2[2].ToString())).ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A new line appends one entry to each item list, so index line
                                // refers to the same line in all of them. Any list indexed by line
                                // must gain an entry here as well.
                                itemcode.Add(drow["ItemID"].ToString());
                                itemname.Add(itemname1);
                                itemqty.Add(drow["Item_Qty"].ToString());
                                itemrate.Add(drow["Item_Rate"].ToString());

                                orderrate.Add(drow["Order_Rate"].ToString());
                                // The HSN code and unit are looked up only for the first row of a
                                // line. Merged rows never change them.
                                itemhsn.Add(findhsncode(drow["ItemID"].ToString()));
                                itemRemark.Add(drow["Item_Remark"].ToString());
                                itemdiscount.Add(Convert.ToDouble(drow["Item_Qty"]) * Convert.ToDouble(drow["Item_Rate"]) * Convert.ToDouble(drow["Item_Disc"]) / 100);
                                itemtaxes.Add(Convert.ToDouble(drow["Item_Tax1"]) + Convert.ToDouble(drow["Item_Tax2"]) + Convert.ToDouble(drow["Item_Tax3"]) + Convert.ToDouble(drow["Item_Tax4"]));
                                variants.Add(variant);
                                // An empty combo key marks an ordinary line, keeping itemcombo the
                                // same length as the other item lists.
                                itemcombo.Add("");

                                UOM.Add(finditemunit(Convert.ToInt32(drow["ItemID"].ToString())));

                                // Same parsing as for a merged line. A new line gets one entry,
                                // zero until its parts set it, in the rate and in each GST list,
                                // so they stay in step with the item lists.
                                dblTaxRate.Add("0"); dblCGST.Add("0"); dblSGST.Add("0"); dblIGST.Add("0");
                                string[] taxunion1 = taxunion.Split(Convert.ToChar(2));

                                for (int tax = 0; tax <= taxunion1.Length - 1; tax++)
                                {
                                    string[] taxunion2 = taxunion1[tax].Split(Convert.ToChar(1));

                                    if (taxCodeCount > 0)
                                    {
                                        if (taxunion2[0] != null)
                                        {
                                            if (taxunion2[0].ToString() == "0")
                                            {
                                                // Unlike the merge branch, amounts here replace the
                                                // zero just placed instead of adding to it. If two
                                                // parts share a first field, the later amount is
                                                // kept.
                                                dblTaxRate[dblTaxRate.Count - 1] = taxunion2[1].ToString();
                                                dblCGST[dblCGST.Count - 1] = taxunion2[2].ToString();
                                            }
                                            if (taxunion2[0].ToString() == "1")
                                            {
                                                dblTaxRate[dblTaxRate.Count - 1] = taxunion2[1].ToString();
                                                dblSGST[dblSGST.Count - 1] = taxunion2[2].ToString();
                                            }
                                            if (taxunion2[0].ToString() == "2")
                                            {
                                                dblTaxRate[dblTaxRate.Count - 1] = taxunion2[1].ToString();
                                                dblIGST[dblIGST.Count - 1] = taxunion2[2].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            if (onlyCombo == true)
                            {
                                if (drow["Item_typ"].ToString() == "C")
                                {
                                    SqlDataAdapter da4 = new SqlDataAdapter("select c.Item_desc,a.combo_qty,a.item_code,a.combo_code from POS_combo_Detail a,POS_combo_Item_mst b,POS_item_mst c where a.combo_code=b.ITEM_CODE and a.item_code=b.COMBO_CODE and b.item_Code=c.Item_Code and Order_No=@orderno and POS_CODE=@posid and dt=@dt and a.item_code=@itemcode and SN=@sno ", global.conn);
                                    AddBillParameters(da4.SelectCommand, dt, poscode, BillNo);
                                    da4.SelectCommand.Parameters.AddWithValue("@orderno", drow1["Order_No"].ToString());
                                    da4.SelectCommand.Parameters.AddWithValue("@itemcode", drow["item_code"].ToString());
                                    da4.SelectCommand.Parameters.AddWithValue("@sno", drow["S_No"].ToString());
                                    DataSet aset1 = new DataSet();
                                    da4.Fill(aset1);
                                    foreach (DataRow drow2 in aset1.Tables[0].Rows)
                                    {
                                        if (itemcombo.Contains(drow2["item_code"].ToString() + drow2["combo_code"].ToString()))
                                        {
                                            itemqty[itemcombo.IndexOf(drow2["item_code"].ToString() + drow2["combo_code"].ToString())] = Convert.ToDouble(itemqty[itemcombo.IndexOf(drow2["item_code"].ToString() + drow2["combo_code"].ToString())]) + Convert.ToDouble(drow["Item_Qty"].ToString());
                                        }
                                        else
                                        {
                                            itemcode.Add(drow2["item_code"].ToString());
                                            itemname.Add("##" + drow2["Item_desc"].ToString());
                                            itemqty.Add(drow2["combo_qty"].ToString());
                                            itemrate.Add("0");
                                            orderrate.Add("0");
                                            itemcombo.Add(drow2["item_code"].ToString() + drow2["combo_code"].ToString());
                                            itemRemark.Add("");
                                            itemhsn.Add("");
                                            UOM.Add("");
                                            Batch.Add("");
                                            MRP.Add("");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The trailing comma is removed only when at least one order was read, so an empty
                // billnos stays empty.
                if (billnos != "")
                    billnos = billnos.Substring(0, billnos.Length - 1);

                // billformat picks one layout method. Values other than 1 to 30 call none, and the
                // method still returns true. Formats 8 and 28 receive timeampm instead of time.
                // Format 9 also gets roundoff, 12 and 19 get typ, 19 also gets itemhsn, and 21
                // gets poscode and itemgrpid. Format 27 gets the per-line discounts and taxes,
                // poscode, S_Address and Remark. Formats 22 and 25 receive the per-category
                // discount lists in the discount slots, and 25 also gets the category totals.
                if (billformat == 1)
                    BillPrintFormat1(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate,
                            itemqty, ShowFlag, strtaxdesc, dbltaxable, dbltax, billamt, postype, tbl, stw,
                            tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone, guestgst, cuscountry, cusstate,
                           status, paidby, Remark, strRoomNo, companyName);
                else if (billformat == 2)
                    BillPrintFormat2(billamt, Header, Footer, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, UOM, Batch,
                            ShowFlag, strtaxdesc, dbltaxable, dbltax, itemhsn, cusname, guestaddress1, guestaddress2, cusphone, guestgst, cuscountry,
                           cusstate, strdiscount, dbldiscount, itemRemark, MRP, strRoomNo);
                else if (billformat == 3)
                    BillPrintFormat3(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                       dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                       guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance,
                      CCCardNo, CC_Session, variants, paidby, refundProcess, pax, arpaymode, arpayamt, strRoomNo, companyName, totalbillamount);
                
                else if (billformat == 4)
                    BillPrintFormat4(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                            dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, strRoomNo);

                else if (billformat == 5)
                    BillPrintFormat5(billamt, Header, Footer, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, UOM, Batch,
                            ShowFlag, strtaxdesc, dbltaxable, dbltax, itemhsn, cusname, guestaddress1, guestaddress2, cusphone, guestgst, cuscountry,
                           cusstate, strdiscount, dbldiscount, itemRemark, MRP, strRoomNo, tbl);
                else if (billformat == 6)
                    BillPrintFormat6(billamt, Header, Footer, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, UOM, Batch,
                            ShowFlag, strtaxdesc, dbltaxable, dbltax, itemhsn, cusname, guestaddress1, guestaddress2, cusphone, guestgst, cuscountry,
                           cusstate, strdiscount, dbldiscount, itemRemark, strRoomNo);
                else if (billformat == 7)
                    BillPrintFormat7(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                        dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                        guestgst, cuscountry, cusstate, status, Remark, reason, strRoomNo);

                else if(billformat==8)
                    BillPrintFormat8(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, timeampm, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc, 
                       dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone, 
                       guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, 
                      CCCardNo, CC_Session, variants, paidby, refundProcess, pax, arpaymode, arpayamt, billnos, strRoomNo, companyName, guestid, totalbillamount);
                else if (billformat == 9)
                    BillPrintFormat9(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                        dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                        guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, roundoff, strRoomNo, companyName, totalbillamount);
                else if (billformat == 10)
                    BillPrintFormat10(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                        dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                        guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, strRoomNo, companyName, totalbillamount);
                else if (billformat == 11)
                    BillPrintFormat11(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                        dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                        guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, strRoomNo, companyName);
                else if (billformat == 12)
                    BillPrintFormat12(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                        dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                        guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, billnos, strRoomNo, typ, companyName);
                else if (billformat == 13)
                    BillPrintFormat13(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                        dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                        guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, strRoomNo, companyName);
                else if (billformat == 14)
                    BillPrintFormat14(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                        dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                        guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, strRoomNo, companyName);
                else if (billformat == 15)
                    BillPrintFormat15(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                        dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                        guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, strRoomNo, companyName);
                else if (billformat == 16)
                    BillPrintFormat16(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                        dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                        guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, strRoomNo, companyName);
                else if (billformat == 17)
                    BillPrintFormat17(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                          dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                          guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                         pax, arpaymode, arpayamt, billnos, strRoomNo, companyName);
                else if (billformat == 18)
                    BillPrintFormat18(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                          dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                          guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                         pax, arpaymode, arpayamt, billnos, strRoomNo, companyName);
                else if (billformat == 19)
                    BillPrintFormat19(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                          dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                          guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                         pax, arpaymode, arpayamt, billnos, strRoomNo, typ, companyName,itemhsn);

                else if (billformat == 20)
                    BillPrintFormat20(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                           dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                           guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                          pax, arpaymode, arpayamt, billnos, strRoomNo, companyName);
                else if (billformat == 21)
                    BillPrintFormat21(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag,
                        strtaxdesc, dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2,
                        cusphone, guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, billnos, strRoomNo, companyName, guestid, poscode, itemgrpid);
                else if (billformat == 22) 
                    BillPrintFormat22(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag,
                        strtaxdesc, dbltaxable, dbltax, billamt, postype, tbl, stw, tender, catDiscountName, catDiscountAmt, cusname, guestaddress1,guestaddress2,
                        cusphone, guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, billnos, strRoomNo, companyName, guestid, totalbillamount);
                else if (billformat == 23)
                    BillPrintFormat23(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag,
                        strtaxdesc, dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1,guestaddress2,
                        cusphone, guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, strRoomNo, companyName, totalbillamount);
                else if (billformat == 24)
                    BillPrintFormat24(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag,
                        strtaxdesc, dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2,
                        cusphone, guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, billnos, strRoomNo, companyName, guestid, totalbillamount);
                else if (billformat == 25)
                    BillPrintFormat25(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag,
                        strtaxdesc, dbltaxable, dbltax, billamt, postype, tbl, stw, tender, catDiscountName, catDiscountAmt, cusname, guestaddress1, guestaddress2,
                        cusphone, guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, billnos, strRoomNo, companyName, guestid, totalbillamount, catName, catAmt);
                else if (billformat == 26)
                    BillPrintFormat26(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag,
                        strtaxdesc, dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2,
                        cusphone, guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance, CCCardNo, CC_Session, variants, paidby, refundProcess,
                       pax, arpaymode, arpayamt, strRoomNo, companyName, totalbillamount);
                
                else if (billformat == 27)
                    BillPrintFormat27(billamt, Header, Footer, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, UOM, Batch,
                           ShowFlag, strtaxdesc, dbltaxable, dbltax, itemhsn, cusname, guestaddress1, guestaddress2, cusphone, guestgst, cuscountry,
                          cusstate, strdiscount, dbldiscount, itemRemark, MRP, strRoomNo, itemdiscount, itemtaxes, poscode,S_Address, Remark);
                
                else if (billformat == 28)
                    BillPrintFormat28(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, timeampm, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                       dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                       guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance,
                      CCCardNo, CC_Session, variants, paidby, refundProcess, pax, arpaymode, arpayamt, billnos, strRoomNo, companyName, guestid, totalbillamount);
                else if (billformat == 29)
                {
                    // With ShowFlag set, format 29 prints through the format 3 layout. Otherwise
                    // BillPrint_Format29 is called, with the same arguments in both cases.
                    if (ShowFlag)
                        BillPrintFormat3(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                           dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                           guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance,
                          CCCardNo, CC_Session, variants, paidby, refundProcess, pax, arpaymode, arpayamt, strRoomNo, companyName, totalbillamount);
                    else
                       BillPrint_Format29(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty, ShowFlag, strtaxdesc,
                           dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                           guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance,
                          CCCardNo, CC_Session, variants, paidby, refundProcess, pax, arpaymode, arpayamt, strRoomNo, companyName, totalbillamount);
                }
                else if (billformat == 30)
                {
                    // Format 30 passes orderrate where the other formats pass itemrate, so its
                    // rates come from Order_Rate. ShowFlag picks between the format 3 layout and
                    // BillPrint_Format30.
                    if (ShowFlag)
                        BillPrintFormat3(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, orderrate, itemqty, ShowFlag, strtaxdesc,
                           dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                           guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance,
                          CCCardNo, CC_Session, variants, paidby, refundProcess, pax, arpaymode, arpayamt, strRoomNo, companyName, totalbillamount);
                    else
                        BillPrint_Format30(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, orderrate, itemqty, ShowFlag, strtaxdesc,
                           dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, cusname, guestaddress1, guestaddress2, cusphone,
                           guestgst, cuscountry, cusstate, status, Remark, reason, CCbalance,
                          CCCardNo, CC_Session, variants, paidby, refundProcess, pax, arpaymode, arpayamt, strRoomNo, companyName, totalbillamount);
                }

                // Reached once the chosen layout method returns, or at once when no format
                // matched.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the queries, conversions or layouts lands here. The message
                // is shown in a box titled Error and the caller gets false. Lists already filled
                // keep their partial entries.
                MessageBox.Show(ex.Message.ToString(), "Error");
                return false;
            }
        }

        /// <summary>
        /// Adds the three parameters that the bill queries share. Null POS code and bill number
        /// become empty strings. Every adapter and command passed in gets all three, even when its
        /// SQL names only some of them.
        /// </summary>
        private static void AddBillParameters(SqlCommand command, System.DateTime dt, string poscode, string BillNo)
        {
            // The date is sent as text in the custom format yyyy/MM/dd, in which / is replaced by
            // the current culture's date separator. The time of day is dropped, so the dt column
            // is matched by date alone.
            command.Parameters.AddWithValue("@dt", dt.ToString("yyyy/MM/dd"));
            command.Parameters.AddWithValue("@posid", poscode ?? "");
            command.Parameters.AddWithValue("@billno", BillNo ?? "");
        }

    }
}
