/*
 * Builds customer bill and payment receipt output for a point-of-sale terminal. PrintBillWhatsApp
 * reads a bill's header, guest, tender, settlements, card balance, tax totals and ordered items
 * from the database. It picks the live tables when the bill date equals the system date and the
 * history tables otherwise, appends the results to the class's shared item, tax, discount and
 * payment lists, and passes everything to BillPrintFormat3WhatsApp. PrintReceiptOnly instead
 * composes a short ESC/POS payment receipt in memory and sends it through Print, which streams raw
 * bytes to a named Windows printer via the spooler calls in NativeMethodss. RenderQR, RenderLogo
 * and RenderLogoFooter turn bitmap files in the application folder into ESC/POS 24-dot bit-image
 * bands written to a caller's BinaryWriter. Both public entry points catch any exception, show its
 * message and return false.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Data;
using System.IO;



namespace Restaurant
{
    partial class BillPrint
    {
        /// <summary>
        /// Gathers one bill's data and hands it, with strPhone, to BillPrintFormat3WhatsApp. It
        /// returns true once that call finishes, and false after showing a message box for any
        /// exception. Scalar results such as PosName, Header, time, billamt and tender go into
        /// class fields. Item, tax, discount and payment rows are appended to the class's lists,
        /// which this method adds to but never clears.
        /// </summary>
        public bool PrintBillWhatsApp(DateTime dt, string poscode, string BillNo, bool ShowFlag, string strPhone)
        {
            try
            {
                bool freeitem = false;
                SqlDataAdapter da, da1, da2;
                // cardno and cardsession hold the last prepaid-card settlement found, CID receives
                // that card's balance formatted to two decimals, and orderlist collects order
                // numbers joined by commas.
                string cardno = "", cardsession = "", CID = "", orderlist = "";
                DataSet ds = new DataSet();
                string GuestID = "", GuestName = "", customer6 = "", customer7 = "", customergst_no = "", customer4 = "", statedesc = "",nationaldesc="",
                    discountremark="", remark = "", str = "", isStatus = "";
                // Receives the Refundable value of the card's type, read in the card lookup below.
                double cardbalance = 0;
                int tax = 0;
                StrBillNo = BillNo;
                SqlCommand cmd = new SqlCommand();
                SqlCommand cmd1 = new SqlCommand();
                // With no active tax codes, the tax segments below leave each line's rate and GST at 0.
                cmd1.CommandText = "Select count(*) from POS_TAXCODE where status='A'";
                cmd1.Connection = global.conn;
                // Each reader is disposed before the next command runs on global.conn, because a
                // SqlConnection without multiple active result sets allows only one open reader at
                // a time.
                SqlDataReader r1 = cmd1.ExecuteReader();
                if (r1.Read())
                {
                    tax = Convert.ToInt32(r1[0].ToString());

                }
                r1.Dispose();
                cmd1.Dispose();
                // Loads the terminal's name, header and footer text, type, bill format and the
                // Bill_Before and Bill_After counts into class fields; if no row matches, those
                // fields keep whatever values they held before.
                cmd.CommandText = "Select * from POS_POS_MST where ID=@pos";
                cmd.Parameters.AddWithValue("@pos", poscode ?? "");
                cmd.Connection = global.conn;
                r1 = cmd.ExecuteReader();
                if (r1.Read())
                {
                    PosName = r1["POS_DESC"].ToString();
                    Header = r1["Header"].ToString();
                    Footer = r1["Footer"].ToString();
                    postype = r1["POS_TYP"].ToString();
                    billformat = Convert.ToInt32(r1["bill_Format"]);
                    billBefore = Convert.ToInt32(r1["Bill_Before"]);
                    billAfter = Convert.ToInt32(r1["Bill_After"]);

                }
                r1.Dispose();
                cmd.Dispose();
                // The bill date decides the source: a bill dated on the current system date is
                // read from the live tables, and any other date from the _HIS tables. The same
                // test is repeated before each per-bill query below.
                if (global.objmain.Get_SYSDATE() == dt)
                {
                    da = new SqlDataAdapter("select * from POS_BILL_TRN where dt=@dt and POSID=@pos and BILL_NO=@bill", global.conn);
                }
                else
                {
                    da = new SqlDataAdapter("select * from POS_BILL_TRN_HIS where dt=@dt and POSID=@pos and BILL_NO=@bill", global.conn);
                }
                AddBillParametersWA(da.SelectCommand, dt, poscode, BillNo);
                da.Fill(ds);
                // Every query from here to the end of this loop runs once for each bill row
                // returned, and each pass appends its results to the shared lists.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    remark = dr["Remark"].ToString();
                    str = dr["reason"].ToString();
                    isStatus = dr["STS"].ToString();
                    time = Convert.ToDateTime(dr["Time"]).ToString("HH:mm");
                    // Only status 'Q' copies the reason text into discountremark; for other
                    // statuses discountremark stays empty while the reason still goes out as str.
                    if (isStatus == "Q")
                        discountremark = str;
                    // A guest ID on the bill pulls the guest's name, address lines, GSTIN and
                    // phone. The guest's State column holds a geography ID, which the next lookup
                    // replaces with the nationality and state names.
                    if (dr["Guest"].ToString() != "")
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "Select * from POS_Guest where ID=@guest";
                        cmd.Parameters.AddWithValue("@guest", dr["Guest"].ToString());
                        cmd.Connection = global.conn;
                        r1 = cmd.ExecuteReader();
                        if (r1.Read())
                        {
                            GuestID = r1["id"].ToString();
                            GuestName = r1["GuestName"].ToString();
                            customer6 = r1["Address_Line1"].ToString();
                            customer7 = r1["Address_Line2"].ToString();
                            customergst_no = r1["gstin_no"].ToString();
                            customer4 = r1["Phone"].ToString();
                            nationaldesc = r1["State"].ToString();
                        }
                        r1.Dispose();
                        cmd.Dispose();
                        // If no geography row with Flag 'S' matches, nationaldesc keeps the raw ID
                        // and statedesc stays empty.
                        if (nationaldesc != "")
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = "select * from POS_geography where ID=@state and Flag='S'";
                            cmd.Parameters.AddWithValue("@state", nationaldesc);
                            cmd.Connection = global.conn;
                            r1 = cmd.ExecuteReader();
                            if (r1.Read())
                            {
                                nationaldesc = r1["Nationality"].ToString();
                                statedesc = r1["State"].ToString();
                            }
                            r1.Dispose();
                            cmd.Dispose();
                        }

                    }
                    SqlDataAdapter da10;
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        da10 = new SqlDataAdapter("Select Tender as tenderamt from POS_BILL_TRN where dt=@dt and POSID=@pos and BILL_NO=@bill", global.conn);
                    }
                    else
                    {
                        da10 = new SqlDataAdapter("Select Tender as tenderamt from POS_BILL_TRN_his where dt=@dt and POSID=@pos and BILL_NO=@bill", global.conn);
                    }
                    AddBillParametersWA(da10.SelectCommand, dt, poscode, BillNo);
                    DataSet ds5 = new DataSet();
                    da10.Fill(ds5);
                    // If several rows come back, the last non-empty Tender value wins; an empty
                    // value leaves the tender field unchanged.
                    foreach (DataRow dr5 in ds5.Tables[0].Rows)
                    {
                        if (dr5["tenderamt"].ToString() != "")
                            tender = Convert.ToDouble(dr5["tenderamt"]);
                    }
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        da10 = new SqlDataAdapter("Select a.CC_No,b.Sett_Typ,b.SETT_DESC,a.Amount from POS_REC_TRN a, POS_SETTLEMENT_MST b where a.SETTID=b.ID and dt=@dt and POSID=@pos and BILL_NO=@bill", global.conn);
                    }
                    else
                    {
                        da10 = new SqlDataAdapter("Select a.CC_No,b.Sett_Typ,b.SETT_DESC,a.Amount  from POS_REC_TRN_HIS a, POS_SETTLEMENT_MST b  where  a.SETTID=b.ID and dt=@dt and POSID=@pos and BILL_NO=@bill", global.conn);
                    }
                    AddBillParametersWA(da10.SelectCommand, dt, poscode, BillNo);
                    DataSet ds8 = new DataSet();
                    da10.Fill(ds8);
                    // Each settlement row adds its description and amount to arpaymode and
                    // arpayamt at the same index, so the two lists stay paired for printing.
                    foreach (DataRow dr5 in ds8.Tables[0].Rows)
                    {

                        arpaymode.Add(dr5["SETT_DESC"].ToString());
                        arpayamt.Add(dr5["Amount"].ToString());
                        // Only type 'P' settlements with a card number start the card lookup. The
                        // card transaction gives the session, the session and card number give the
                        // card master row and its balance, and the card's Type gives the
                        // Refundable value. Each inner loop overwrites its result, so the last
                        // matching row wins.
                        if (dr5["CC_No"].ToString() != "" && dr5["Sett_Typ"].ToString() == "P")
                        {
                            cardno = dr5["CC_No"].ToString();
                            SqlDataAdapter da15 = new SqlDataAdapter("select session from POS_card_trn_DATA where c_no=@cardno and trn_refno=@bill and dt=@dt", global.conn);
                            AddBillParametersWA(da15.SelectCommand, dt, poscode, BillNo);
                            // @cardno is added after the shared parameters, and this query leaves
                            // @pos unused.
                            da15.SelectCommand.Parameters.AddWithValue("@cardno", dr5["CC_No"].ToString());
                            DataSet ds15 = new DataSet();
                            da15.Fill(ds15);
                            foreach (DataRow dr15 in ds15.Tables[0].Rows)
                            {
                                cardsession = dr15["session"].ToString();
                                SqlDataAdapter da20 = new SqlDataAdapter("select * from POS_card_master_DATA where Card_No=@cardno and Session=@session", global.conn);
                                da20.SelectCommand.Parameters.AddWithValue("@cardno", cardno);
                                da20.SelectCommand.Parameters.AddWithValue("@session", cardsession);
                                DataSet ds20 = new DataSet();
                                da20.Fill(ds20);
                                foreach (DataRow dr20 in ds20.Tables[0].Rows)
                                {
                                    // The balance is formatted with two decimals, e.g. 125.5
                                    // becomes "125.50".
                                    CID = Convert.ToDouble(dr20["Balance"]).ToString("0.00");
                                    SqlDataAdapter da40 = new SqlDataAdapter("select Refundable from POS_CARD_TYPE_MST where Code=@type", global.conn);
                                    da40.SelectCommand.Parameters.AddWithValue("@type", dr20["Type"].ToString());
                                    DataSet ds40 = new DataSet();
                                    da40.Fill(ds40, "tbld");
                                    foreach (DataRow dr40 in ds40.Tables[0].Rows)
                                    {
                                        cardbalance = Convert.ToDouble(dr40["Refundable"]);
                                    }

                                }
                            }
                        }
                    }

                    // time is rewritten here with seconds, so the HH:mm value set at the top of
                    // the loop is replaced before the format call.
                    UserID = dr["UID"].ToString();
                    pax = dr["pax"].ToString();
                    time = Convert.ToDateTime(dr["Time"]).ToString("HH:mm:ss");
                    // An empty Total leaves billamt unchanged.
                    if (dr["Total"].ToString() != "")
                        billamt = Convert.ToDouble(dr["Total"]);
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        // Tax amounts are summed per tax code and ordered by prnord, so the output
                        // gets one tax line per code in that order.
                        da = new SqlDataAdapter("Select sum(taxonamt),sum(taxamt),a.taxID,b.prnord,B.TAXNAME from POS_TAX_TRN a,POS_taxCode b where a.taxID=b.ID and dt=@dt and POSID=@pos and BILL_No=@bill group by prnord,a.taxID,B.TAXNAME order by prnord ", global.conn);
                    }
                    else
                    {
                        da = new SqlDataAdapter("Select sum(taxonamt),sum(taxamt),a.taxID,b.prnord,B.TAXNAME from POS_TAX_TRN_HIS a,POS_taxCode b where a.taxID=b.ID and dt=@dt and POSID=@pos and BILL_No=@bill group by prnord,a.taxID,B.TAXNAME  order by prnord ", global.conn);
                    }
                    AddBillParametersWA(da.SelectCommand, dt, poscode, BillNo);
                    DataSet ds1 = new DataSet();
                    da.Fill(ds1);

                    // Columns are read by position: 0 is the taxable sum, 1 the tax sum and 4 the
                    // tax name, appended to three lists at matching indexes.
                    foreach (DataRow dr1 in ds1.Tables[0].Rows)
                    {
                        strtaxdesc.Add(dr1[4].ToString());
                        dbltaxable.Add(dr1[0].ToString());
                        dbltax.Add(dr1[1].ToString());
                    }
                    if (global.objmain.Get_SYSDATE() == dt)
                    {
                        // Orders with status 'C' are left out, so their items never reach the bill
                        // lines.
                        da1 = new SqlDataAdapter("Select * from POS_Order_trn where Bill_No=@bill and POSID=@pos and STS<>'C' and dt=@dt", global.conn);
                    }
                    else
                    {
                        da1 = new SqlDataAdapter("Select * from POS_Order_trn_His where Bill_No=@bill and POSID=@pos  and STS<>'C' and dt=@dt", global.conn);
                    }
                    AddBillParametersWA(da1.SelectCommand, dt, poscode, BillNo);
                    DataSet ds2 = new DataSet();
                    da1.Fill(ds2);
                    string variant = "";

                    // tbl and stw end up with the values from the last order returned, and the
                    // steward code is turned into a name through findstewardname.
                    foreach (DataRow dr2 in ds2.Tables[0].Rows)
                    {
                        // For orders 12 and 15 this builds "12,15,", and the trailing comma is
                        // trimmed after the loop.
                        orderlist += dr2["Order_No"].ToString() + ",";
                        tbl = dr2["tbl"].ToString();
                        stw = findstewardname(dr2["stw"].ToString());

                        if (global.objmain.Get_SYSDATE() == dt)
                        {
                            // Item rows are sorted by Main_Item and then S_No, and that order
                            // decides where each new line lands in the lists.
                            da2 = new SqlDataAdapter("Select * from POS_Item_trn where Order_No=@order and POSID=@pos and dt=@dt order by Main_Item,S_No", global.conn);
                        }
                        else
                        {
                            da2 = new SqlDataAdapter("Select * from POS_Item_trn_His where Order_No=@order and POSID=@pos and dt=@dt  order by Main_Item,S_No", global.conn);
                        }
                        AddBillParametersWA(da2.SelectCommand, dt, poscode, BillNo);
                        da2.SelectCommand.Parameters.AddWithValue("@order", dr2["Order_No"].ToString());
                        DataSet ds3 = new DataSet();
                        da2.Fill(ds3);
                        foreach (DataRow dr3 in ds3.Tables[0].Rows)
                        {
                            string itemname2 = finditemName(Convert.ToInt32(dr3["ItemID"]), poscode, dr2["Order_No"].ToString(), dr3["S_NO"].ToString());

                            // Discounts are grouped by their percentage text. strdiscount holds
                            // each distinct Item_DISC value and dbldiscount the running amount at
                            // the same index. For example, qty 2 at rate 150 with 10 percent adds
                            // 2*150*10/100 = 30 under "10". A zero percentage never starts a
                            // group.
                            if (strdiscount.Contains(dr3["Item_DISC"].ToString()))
                            {
                                dbldiscount[strdiscount.IndexOf(dr3["Item_DISC"].ToString())] = Convert.ToDouble(dbldiscount[strdiscount.IndexOf(dr3["Item_DISC"].ToString())]) + (Convert.ToDouble(dr3["Item_Qty"].ToString()) * Convert.ToDouble(dr3["Item_Rate"].ToString()) * Convert.ToDouble(dr3["Item_DISC"].ToString()) / 100);
                            }
                            else
                            {
                                if (Convert.ToDouble(dr3["Item_DISC"].ToString()) != 0)
                                {
                                    strdiscount.Add(dr3["Item_DISC"].ToString());
                                    dbldiscount.Add(Convert.ToDouble(dr3["Item_Qty"].ToString()) * Convert.ToDouble(dr3["Item_Rate"].ToString()) * Convert.ToDouble(dr3["Item_DISC"].ToString()) / 100);
                                }
                            }
                            // CalculateTaxRate receives the tax ID, the gross amount qty*rate and
                            // the discount amount, all as text. Its result is split below on
                            // character 2 into segments, and each segment on character 1 into a
                            // kind, a rate and an amount.
                            string strTax = global.objmain.CalculateTaxRate(dr3["Taxid"].ToString(), (Convert.ToDouble(dr3["Item_Qty"].ToString()) * Convert.ToDouble(dr3["Item_Rate"].ToString())).ToString(),
                                (Convert.ToDouble(dr3["Item_Qty"].ToString()) * Convert.ToDouble(dr3["Item_Rate"].ToString()) * Convert.ToDouble(dr3["Item_DISC"].ToString()) / 100).ToString());
                            // variant is rebuilt for every item row as the variant names, each
                            // followed by "/", e.g. "A/B/". It stays empty when the item has no
                            // variants.
                            variant = "";
                            // Variant rows are matched on property, terminal, order, item and
                            // serial number; @bill is supplied but this query does not use it.
                            SqlDataAdapter da7 = new SqlDataAdapter("Select * from POS_Variant_Trn a,POS_Variant b where a.variant_Code=b.Variant_Code   and Property_ID=@prop and POSid=@pos and Order_No=@order and a.ITEMid=@item and S_No=@sno", global.conn);
                            AddBillParametersWA(da7.SelectCommand, dt, poscode, BillNo);
                            da7.SelectCommand.Parameters.AddWithValue("@prop", global.objmain.getPropertyID().ToString());
                            da7.SelectCommand.Parameters.AddWithValue("@order", dr2["Order_No"].ToString());
                            da7.SelectCommand.Parameters.AddWithValue("@item", dr3["ITEMid"].ToString());
                            da7.SelectCommand.Parameters.AddWithValue("@sno", dr3["S_No"].ToString());
                            DataSet ds7 = new DataSet();
                            da7.Fill(ds7);
                            foreach (DataRow dr7 in ds7.Tables[0].Rows)
                            {
                                variant = variant + dr7["Variant_Name"].ToString() + "/";
                            }
                            // A row merges into the entry whose code, name and variant all match
                            // its own.
                            int line = itemname.IndexOf(itemname2);
                            // The search resumes after each name hit whose code or variant
                            // differs. A plain line and a variant line of the same dish therefore
                            // stay separate, while two plain rows merge and their quantities add,
                            // e.g. 1 + 2 = 3.
                            while (line >= 0 && (itemcode[line].ToString() != dr3["Itemid"].ToString() || variants[line].ToString() != variant))
                                line = itemname.IndexOf(itemname2, line + 1);
                            if (line >= 0)
                            {
                                itemqty[line] = Convert.ToDouble(itemqty[line]) + Convert.ToDouble(dr3["Item_Qty"].ToString());

                                // On a merge, each matching segment overwrites the line's rate
                                // with its own rate and adds its amount to the running CGST, SGST
                                // or IGST total.
                                string[] tx = strTax.Split(Convert.ToChar(2));
                                for (int c = 0; c <= tx.Length - 1; c++)
                                {
                                    string[] tx1 = tx[c].Split(Convert.ToChar(1));

                                    // tax > 0 means at least one active tax code exists; otherwise
                                    // the segments are split but nothing is stored.
                                    if (tax > 0)
                                    {

                                        if (tx1[0] != null)
                                        {
                                            // Kind "0" goes to CGST, "1" to SGST and "2" to IGST,
                                            // and any other kind is ignored.
                                            if (tx1[0].ToString() == "0")
                                            {
                                                dblTaxRate[line] = tx1[1].ToString();
                                                dblCGST[line] = (Convert.ToDouble(dblCGST[line]) + Convert.ToDouble(tx1[2].ToString())).ToString();
                                            }
                                            if (tx1[0].ToString() == "1")
                                            {
                                                dblTaxRate[line] = tx1[1].ToString();
                                                dblSGST[line] = (Convert.ToDouble(dblSGST[line]) + Convert.ToDouble(tx1[2].ToString())).ToString();
                                            }
                                            if (tx1[0].ToString() == "2")
                                            {
                                                dblTaxRate[line] = tx1[1].ToString();
                                                dblIGST[line] = (Convert.ToDouble(dblIGST[line]) + Convert.ToDouble(tx1[2].ToString())).ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A new bill line appends one value to each parallel list, so a
                                // single index describes one line. HSN code and unit come from
                                // findhsncode and finditemunit.
                                itemcode.Add(dr3["ItemID"].ToString());
                                itemname.Add(itemname2);
                                itemqty.Add(dr3["Item_Qty"].ToString());
                                itemrate.Add(dr3["Item_Rate"].ToString());
                                itemhsn.Add(findhsncode(dr3["ItemID"].ToString()));
                                itemRemark.Add(dr3["Item_Remark"].ToString());
                                variants.Add(variant);
                                itemcombo.Add("");
                                UOM.Add(finditemunit(Convert.ToInt32(dr3["ItemID"].ToString())));
                                // The rate and the three tax amounts start at "0" and are then set
                                // from the segments. For example, segments for CGST 2.5 with
                                // amount 5 and SGST 2.5 with amount 5 leave rate "2.5", CGST "5",
                                // SGST "5" and IGST "0".
                                dblTaxRate.Add("0"); dblCGST.Add("0"); dblSGST.Add("0"); dblIGST.Add("0");
                                string[] tx = strTax.Split(Convert.ToChar(2));
                                for (int c = 0; c <= tx.Length - 1; c++)
                                {
                                    string[] tx1 = tx[c].Split(Convert.ToChar(1));
                                    if (tax > 0)
                                    {
                                        if (tx1[0] != null)
                                        {
                                            if (tx1[0].ToString() == "0")
                                            {
                                                dblTaxRate[dblTaxRate.Count - 1] = tx1[1].ToString();
                                                dblCGST[dblCGST.Count - 1] = tx1[2].ToString();
                                            }
                                            if (tx1[0].ToString() == "1")
                                            {
                                                dblTaxRate[dblTaxRate.Count - 1] = tx1[1].ToString();
                                                dblSGST[dblSGST.Count - 1] = tx1[2].ToString();
                                            }
                                            if (tx1[0].ToString() == "2")
                                            {
                                                dblTaxRate[dblTaxRate.Count - 1] = tx1[1].ToString();
                                                dblIGST[dblIGST.Count - 1] = tx1[2].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            if (freeitem)
                            {
                                if (dr3["Item_typ"].ToString() == "C")
                                {
                                    SqlDataAdapter da5 = new SqlDataAdapter("select c.Item_desc,a.combo_qty,a.item_code,a.combo_code from POS_combo_Detail a,POS_combo_Item_mst b,POS_item_mst c where a.combo_code=b.ITEM_CODE and a.item_code=b.COMBO_CODE and b.item_Code=c.Item_Code and Order_No=@order and POS_CODE=@pos and dt=@dt and a.item_code=@item and SN=@sno ", global.conn);
                                    AddBillParametersWA(da5.SelectCommand, dt, poscode, BillNo);
                                    da5.SelectCommand.Parameters.AddWithValue("@order", dr2["Order_No"].ToString());
                                    da5.SelectCommand.Parameters.AddWithValue("@item", dr3["item_code"].ToString());
                                    da5.SelectCommand.Parameters.AddWithValue("@sno", dr3["S_No"].ToString());
                                    DataSet ds6 = new DataSet();
                                    da5.Fill(ds6);
                                    foreach (DataRow dr5 in ds6.Tables[0].Rows)
                                    {
                                        if (itemcombo.Contains(dr5["item_code"].ToString() + dr5["combo_code"].ToString()))
                                        {
                                            itemqty[itemcombo.IndexOf(dr5["item_code"].ToString() + dr5["combo_code"].ToString())] = Convert.ToDouble(itemqty[itemcombo.IndexOf(dr5["item_code"].ToString() + dr5["combo_code"].ToString())]) + Convert.ToDouble(dr3["Item_Qty"].ToString());
                                        }
                                        else
                                        {
                                            itemcode.Add(dr5["item_code"].ToString());
                                            itemname.Add("##" + dr5["Item_desc"].ToString());
                                            itemqty.Add(dr5["combo_qty"].ToString());
                                            itemrate.Add("0");
                                            itemcombo.Add(dr5["item_code"].ToString() + dr5["combo_code"].ToString());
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

                // Drops the trailing comma, e.g. "12,15," becomes "12,15"; an empty list is left
                // as it is.
                if (orderlist != "")
                    orderlist = orderlist.Substring(0, orderlist.Length - 1);

                // All gathered fields and lists go out in one call: CID carries the card balance
                // text and cardbalance the card type's Refundable value.
                BillPrintFormat3WhatsApp(Header, Footer, billBefore, billAfter, PosName, BillNo, dt, time, UserID, itemcode, itemname, itemrate, itemqty,
                    ShowFlag, strtaxdesc, dbltaxable, dbltax, billamt, postype, tbl, stw, tender, strdiscount, dbldiscount, GuestName, customer6, customer7,
                    customer4, customergst_no, nationaldesc, statedesc, isStatus, remark, str, CID, cardno, cardsession, variants, discountremark, cardbalance, pax, arpaymode, arpayamt, strPhone);


                return true;
            }
            catch (Exception ex)
            {
                // A failure in any query or conversion lands here. Entries already appended to the
                // shared lists keep their partial contents.
                MessageBox.Show(ex.Message.ToString(), "Error");
                return false;
            }
        }

        /// <summary>
        /// Adds the three values shared by the bill queries. The date goes in as text formatted
        /// year/month/day, and a null terminal code or bill number becomes an empty string. Queries
        /// that use only some of the three names still receive all three.
        /// </summary>
        private static void AddBillParametersWA(SqlCommand command, DateTime dt, string poscode, string BillNo)
        {
            command.Parameters.AddWithValue("@dt", dt.ToString("yyyy/MM/dd"));
            command.Parameters.AddWithValue("@pos", poscode ?? "");
            command.Parameters.AddWithValue("@bill", BillNo ?? "");
        }

        #region Report Printing (CR)

        /// <summary>
        /// Sends document unchanged to printerName through the Windows spooler. It opens the
        /// printer, starts a RAW document and a page, writes the bytes, then ends the page and the
        /// document and closes the printer. The RAW data type passes the bytes straight to the
        /// device, so they must already be in its command language, as the ESC/POS streams built
        /// here are.
        /// </summary>
        public static void Print(string printerName, byte[] document)
        {
            NativeMethodss.DOC_INFO_1 DI = new NativeMethodss.DOC_INFO_1();
            DI.pDataType = "RAW";
            DI.pDocName = "POS PRINT"; //any string value
            IntPtr printerhandle = new IntPtr(0);
            // Each failing spooler step throws Win32Exception, whose parameterless constructor
            // takes its message from the last Win32 error.
            if (NativeMethodss.OpenPrinter(printerName.Normalize(), out printerhandle, IntPtr.Zero))
            {
                if (NativeMethodss.StartDocPrinter(printerhandle, 1, DI))
                {
                    int bytewritten;
                    byte[] managedData = document;
                    // WritePrinter takes a pointer, so the bytes are copied into a COM task-memory
                    // block, which is freed after the page ends.
                    IntPtr unmanagedData = Marshal.AllocCoTaskMem(managedData.Length);
                    Marshal.Copy(managedData, 0, unmanagedData, managedData.Length);
                    if (NativeMethodss.StartPagePrinter(printerhandle))
                    {
                        NativeMethodss.WritePrinter(printerhandle, unmanagedData, managedData.Length, out bytewritten);
                        NativeMethodss.EndPagePrinter(printerhandle);
                    }
                    else
                    {
                        throw new Win32Exception();

                    }
                    Marshal.FreeCoTaskMem(unmanagedData);
                    NativeMethodss.EndDocPrinter(printerhandle);
                }
                else
                {
                    MessageBox.Show("Print Error");
                    throw new Win32Exception();

                }
                NativeMethodss.ClosePrinter(printerhandle);
            }
            else
            {
                MessageBox.Show("Error");
                throw new Win32Exception();
            }
        }

        /// <summary>
        /// Writes tmp.bmp from the application folder as ESC/POS bit images. ESC 3 with 24 sets the
        /// line spacing to one band's height so bands touch. Each band of 24 rows is then sent as
        /// ESC * mode 33, followed by the width in low and high bytes. GetBitmapData supplies the
        /// pixels as a flat bit array, row after row, one bit per pixel.
        /// </summary>
        private static void RenderQR(BinaryWriter bw)
        {
            BitmapData bmpData = GetBitmapData(Application.StartupPath + "/tmp.bmp");
            BitArray dots = bmpData.Dots;
            // On a little-endian machine element 0 is the low byte, e.g. a width of 200 gives 200
            // and 0.
            byte[] width = System.BitConverter.GetBytes(bmpData.Width);

            int offset = 0;
            // BinaryWriter encodes chars with UTF-8 by default, so each control char below 128
            // here goes out as exactly one byte.
            bw.Write('\x0A');
            bw.Write('\x1B');
            bw.Write('\x33');
            bw.Write((byte)24);
            // Bands advance 24 rows at a time: a height of 50 gives bands at offsets 0, 24 and 48,
            // the last covering rows 48 to 71.
            while (offset < bmpData.Height)
            {
                bw.Write('\x1B');
                bw.Write('\x2A');          // bit-image mode
                bw.Write((byte)33);            // 24-dot double-density
                bw.Write(width[0]);  // width low byte
                bw.Write(width[1]);  // width high byte

                for (int x = 0; x < bmpData.Width; ++x)
                {
                    // Each column of a band takes three bytes, top to bottom, with the topmost
                    // pixel in the high bit. Since offset is a multiple of 24, y works out to
                    // offset + 8k + b, e.g. offset 24, k 1 and b 3 give row 35.
                    for (int k = 0; k < 3; ++k)
                    {
                        byte slice = 0;
                        for (int b = 0; b < 8; ++b)
                        {
                            int y = (((offset / 8) + k) * 8) + b;
                            // Calculate the location of the pixel we want in the bit array.
                            // It'll be at (y * width) + x.
                            int i = (y * bmpData.Width) + x;

                            // If the image is shorter than 24 dots, pad with zero.
                            bool v = false;
                            if (i < dots.Length)
                            {
                                v = dots[i];
                            }
                            slice |= (byte)((v ? 1 : 0) << (7 - b));
                        }

                        bw.Write(slice);
                    }
                }
                offset += 24;
                // A line feed after each band moves the paper by the spacing set with ESC 3,
                // placing the next band directly below.
                bw.Write('\x0A');
            }
            // ESC 2 restores the default line spacing after the code, as in RenderLogo.
            bw.Write('\x1B');
            bw.Write('\x32');
        }

        /// <summary>
        /// Uses the same band rendering as RenderQR for clientlogo.bmp; when the file is absent
        /// nothing is written, not even the leading line feed.
        /// </summary>
        private static void RenderLogo(BinaryWriter bw)
        {

            if (File.Exists(Application.StartupPath + "/clientlogo.bmp"))
            {
                BitmapData bmpData = GetBitmapData(Application.StartupPath + "/clientlogo.bmp");
                BitArray dots = bmpData.Dots;
                byte[] width = System.BitConverter.GetBytes(bmpData.Width);

                int offset = 0;
                bw.Write('\x0A');
                bw.Write('\x1B');
                bw.Write('\x33');
                bw.Write((byte)24);
                while (offset < bmpData.Height)
                {
                    bw.Write('\x1B');
                    bw.Write('\x2A');          // bit-image mode
                    bw.Write((byte)33);            // 24-dot double-density
                    bw.Write(width[0]);  // width low byte
                    bw.Write(width[1]);  // width high byte

                    for (int x = 0; x < bmpData.Width; ++x)
                    {
                        for (int k = 0; k < 3; ++k)
                        {
                            byte slice = 0;
                            for (int b = 0; b < 8; ++b)
                            {
                                int y = (((offset / 8) + k) * 8) + b;
                                // Calculate the location of the pixel we want in the bit array.
                                // It'll be at (y * width) + x.
                                int i = (y * bmpData.Width) + x;

                                // If the image is shorter than 24 dots, pad with zero.
                                bool v = false;
                                if (i < dots.Length)
                                {
                                    v = dots[i];
                                }
                                slice |= (byte)((v ? 1 : 0) << (7 - b));
                            }

                            bw.Write(slice);
                        }
                    }
                    offset += 24;
                    bw.Write('\x0A');
                }

                bw.Write('\x1B');
                bw.Write('\x32');
            }
        }

        /// <summary>
        /// Renders feedback.bmp with the same banding, but Width and Height are set to 300 before
        /// drawing. The output is therefore 300 by 300 dots, and the bit array is indexed as if
        /// every row were 300 pixels wide. Nothing is written when the file is missing.
        /// </summary>
        private static void RenderLogoFooter(BinaryWriter bw)
        {

            if (File.Exists(Application.StartupPath + "/feedback.bmp"))
            {
                BitmapData bmpData = GetBitmapData(Application.StartupPath + "/feedback.bmp");
                bmpData.Height = 300;
                bmpData.Width = 300;
                BitArray dots = bmpData.Dots;
                // 300 = 1*256 + 44, so the width bytes sent are 44 and then 1.
                byte[] width = System.BitConverter.GetBytes(bmpData.Width);

                int offset = 0;
                bw.Write('\x0A');
                bw.Write('\x1B');
                bw.Write('\x33');
                bw.Write((byte)24);
                // 300 rows take 13 bands, at offsets 0 through 288, the last reaching row 311.
                while (offset < bmpData.Height)
                {
                    bw.Write('\x1B');
                    bw.Write('\x2A');          // bit-image mode
                    bw.Write((byte)33);            // 24-dot double-density
                    bw.Write(width[0]);  // width low byte
                    bw.Write(width[1]);  // width high byte

                    for (int x = 0; x < bmpData.Width; ++x)
                    {
                        for (int k = 0; k < 3; ++k)
                        {
                            byte slice = 0;
                            for (int b = 0; b < 8; ++b)
                            {
                                int y = (((offset / 8) + k) * 8) + b;
                                // Calculate the location of the pixel we want in the bit array.
                                // It'll be at (y * width) + x.
                                int i = (y * bmpData.Width) + x;

                                // If the image is shorter than 24 dots, pad with zero.
                                bool v = false;
                                if (i < dots.Length)
                                {
                                    v = dots[i];
                                }
                                slice |= (byte)((v ? 1 : 0) << (7 - b));
                            }

                            bw.Write(slice);
                        }
                    }
                    offset += 24;
                    bw.Write('\x0A');
                }

                bw.Write('\x1B');
                bw.Write('\x32');
            }
        }


        /// <summary>
        /// Builds a payment-only receipt in memory and prints one copy on each printer row with
        /// Flag 'B' for this machine. It returns false after showing the message if any step
        /// throws.
        /// </summary>
        public bool PrintReceiptOnly(string poscode, string BillNo, DateTime dt)
        {
            try
            {
                string strfirst = "";
                MemoryStream ms = new MemoryStream();
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // ESC @ resets the printer before anything else is sent, so earlier settings
                    // cannot affect this receipt.
                    bw.Write('\x1B');
                    bw.Write('\x40');
                    // ESC a 1 centres the text, and ESC ! 8 selects emphasized print for the
                    // company name line.
                    strfirst = strfirst + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
                    strfirst = strfirst + Convert.ToChar(27).ToString() + '!' + Convert.ToChar(8).ToString() + global.objmain.getCompName() + "\n";
                    strfirst = strfirst + "--------------- RECEIPT ----------------\n";
                    strfirst = strfirst + "Rec. Date : " + dt.ToString("dd/MM/yyyy") + "\n";
                    // The bill number is padded to 12 characters.
                    strfirst = strfirst + "Bill No : " + BillNo.PadRight(12) + "\n";
                    strfirst = strfirst + "------------------------------------------\n";
                    strfirst = strfirst + "Payment Mode                 Amount\n";
                    strfirst = strfirst + "------------------------------------------\n";
                    // Settlement rows are selected on bill number only; dt is used just for the
                    // printed receipt date.
                    SqlDataAdapter daRec = new SqlDataAdapter("select SETT_DESC,Amount from POS_REC_TRN a, POS_SETTLEMENT_MST b where a.SETTID=b.ID and a.Bill_no=@bill", global.conn);
                    daRec.SelectCommand.Parameters.AddWithValue("@bill", BillNo ?? "");
                    DataSet DSds = new DataSet();
                    daRec.Fill(DSds, "tbl");
                    foreach (DataRow dr in DSds.Tables[0].Rows)
                    {
                        // Rows with an empty amount are skipped. Others print the description
                        // padded to 20 and the amount with two decimals right-aligned in 15, e.g.
                        // 1250.5 shows as "1250.50" at the end of a 35-character line.
                        if (dr["Amount"].ToString() != "")
                            strfirst = strfirst + dr["SETT_DESC"].ToString().PadRight(20) + Convert.ToDouble(dr["Amount"]).ToString("0.00").PadLeft(15) + "\n";
                    }
                    strfirst = strfirst + "------------------------------------------\n";
                    // Sets the billAfter field to 6, replacing any Bill_After value loaded
                    // earlier; the loop runs for 0 through 6 and adds 7 line feeds.
                    billAfter = 6;
                    for (int i = 0; i <= billAfter; i++)
                        strfirst = strfirst + "\n";
                    strfirst = strfirst + Convert.ToChar(27).ToString() + 'i';
                    // The whole text goes out through BinaryWriter's default UTF-8 encoding, so
                    // characters below 128, including the control codes, take one byte each.
                    bw.Write(strfirst.ToCharArray());
                    bw.Write((byte)29); bw.Write((byte)86); // GS V: with 66 and 3, feed and cut
                    bw.Write('\x42');
                    bw.Write((byte)3);
                    // Disposing the writer closes ms, but MemoryStream.ToArray still returns the
                    // contents after the stream is closed, so the bytes remain available below.
                    bw.Flush();
                }


                SqlCommand cmd = new SqlCommand();
                // Every printer row for this machine receives the same bytes. With no matching row
                // the receipt is built but not printed, and true is still returned.
                cmd.CommandText = "select * from POS_Printer where Flag='B' and MachineName=@machine";
                cmd.Parameters.AddWithValue("@machine", global.objmain.Get_MachineName() ?? "");
                cmd.Connection = global.conn;
                using (SqlDataReader r1 = cmd.ExecuteReader())
                {
                    while (r1.Read())
                    {
                        Print(r1["Printer"].ToString(), ms.ToArray());
                    }
                }
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Print Error");
                return false;
            }
        }
        #endregion
    }

}
