using Main;
using Restaurant;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
namespace Restaurant
{
    public partial class frmWelcome : Form
    {
        public string operation = "REST";
        private System.ComponentModel.IContainer components = null;

        public frmWelcome()
        {
            InitializeComponent();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
           
        }
        public static void SetCertificatePolicy()
        {

            System.Net.ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
        }
        private static bool RemoteCertificateValidate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors error)
        {
            return error == System.Net.Security.SslPolicyErrors.None;
        }
        
        private void sendWhatsAppMessage()
        {
            try
            {
                bool act_sms = false;
                string mobileno = "";
                string branchName = "";
                DataSet ds = globalclass.GetDataset("select * from POS_config", "tbl");
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["Otp_Auth"].ToString() != "")
                        act_sms = Convert.ToBoolean(dr["Otp_Auth"]);
                    mobileno = global.objmain.Decrypt_Password(dr["Otp_Mobile"].ToString());
                    branchName = dr["Branch_Name"].ToString();
                }
                if (act_sms)
                {
                    string[] numbers = mobileno.Split(',');
                    for (int i = 0; i < numbers.Length; ++i)
                    {
                        string Version = "v20.0";
                        string PhoneNumberId = "YOUR_PHONE_NUMBER_ID";
                        string Token = "YOUR_WHATSAPP_ACCESS_TOKEN";
                        string WhatsApp = "https://graph.facebook.com/" + Version + "/" + PhoneNumberId + "/messages";
                        System.Net.WebRequest whatsapp = System.Net.WebRequest.Create(WhatsApp);
                        whatsapp.Method = "POST";
                        whatsapp.ContentType = "application/json";
                        whatsapp.Headers["Authorization"] = "Bearer " + Token;
                        SetCertificatePolicy();
                        System.Net.ServicePointManager.Expect100Continue = true;
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                        System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                        Restaurant.Model.whatsappmsg msgtoSend = new Restaurant.Model.whatsappmsg();
                        msgtoSend.messaging_product = "whatsapp";
                        msgtoSend.to = numbers[i];
                        msgtoSend.type = "template";
                        Restaurant.Model.Template template = new Restaurant.Model.Template();
                        template.name = "dayend";
                        List<Restaurant.Model.Component> components = new List<Restaurant.Model.Component>();
                        List<Restaurant.Model.Parameter> parameters = new List<Restaurant.Model.Parameter>();
                        Restaurant.Model.Parameter parameter = new Restaurant.Model.Parameter();
                        parameter.type = "text";
                        parameter.text = branchName;
                        parameters.Add(parameter);

                        Restaurant.Model.Parameter parameter1 = new Restaurant.Model.Parameter();
                        parameter1.type = "text";
                        parameter1.text = DateTime.Now.ToString("dd/MM/yyyy") +" " +DateTime.Now.ToString("HH:mm") ;
                        parameters.Add(parameter1);
                        string billno = ""; double netsale = 0, taxes = 0, total = 0, discount = 0; int cover = 0;
                        string items = "", reciept = "";
                        
                        DataSet billTotals = globalclass.GetDataset("select min(Bill_No) as mini,max(Bill_No) as maxi,sum(sub_Total-Disc) as netsale,sum(tax1+tax2+tax3+tax4) as taxes,sum(Total) as total,sum(Disc) as Discount,sum(Pax) as cover  from POS_BILL_TRN where STS not in('C','Q')", "tbl");
                        foreach (DataRow dr in billTotals.Tables[0].Rows)
                        {
                            billno = dr["mini"].ToString() + "-" + dr["maxi"].ToString();
                            if (dr["netsale"].ToString() != "")
                                netsale = Convert.ToDouble(dr["netsale"]);
                            if (dr["taxes"].ToString() != "")
                                taxes = Convert.ToDouble(dr["taxes"]);
                            if (dr["total"].ToString() != "")
                                total = Convert.ToDouble(dr["total"]);
                            if (dr["Discount"].ToString() != "")
                                discount = Convert.ToDouble(dr["Discount"]);
                            if (dr["cover"].ToString() != "")
                                cover = Convert.ToInt32(dr["cover"].ToString());
                        }
                        Restaurant.Model.Parameter parameter2 = new Restaurant.Model.Parameter();
                        parameter2.type = "text";
                        parameter2.text = billno;
                        parameters.Add(parameter2);
                        items = "";
                        DataSet groupSales = globalclass.GetDataset("SELECT sum(Item_Qty*Item_Rate-Item_Qty*Item_Rate*a.Item_Disc/100) as amt,Grp_Desc FROM POS_ITEM_TRN a,POS_ORDER_TRN b,POS_ITEM_MST c,POS_CAT_MST d,POS_GROUP_MST e where a.itemid=c.id and c.catid=d.id and d.GRPID=e.id and  b.sts not in('C','Q') and  a.posid=b.posid and a.ORDER_NO=b.ORDER_NO and a.Property_ID=b.Property_ID and a.dt=b.dt and a.dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  and  a.Property_ID=" + global.objmain.getPropertyID().ToString() + "  group by Grp_Desc ", "tbl");
                        foreach (DataRow dr in groupSales.Tables[0].Rows)
                        {
                            if (dr["Amt"].ToString() != "")
                                items = items + dr["Grp_desc"].ToString() + " : " + Convert.ToDouble(dr["Amt"]).ToString("0.00") + " ";
                        }
                        Restaurant.Model.Parameter parameter3 = new Restaurant.Model.Parameter();
                        parameter3.type = "text";
                        parameter3.text = items;
                        parameters.Add(parameter3);

                        Restaurant.Model.Parameter parameter4 = new Restaurant.Model.Parameter();
                        parameter4.type = "text";
                        parameter4.text = netsale.ToString("0.00");
                        parameters.Add(parameter4);

                        Restaurant.Model.Parameter parameter5 = new Restaurant.Model.Parameter();
                        parameter5.type = "text";
                        parameter5.text = taxes.ToString("0.00");
                        parameters.Add(parameter5);

                        Restaurant.Model.Parameter parameter6 = new Restaurant.Model.Parameter();
                        parameter6.type = "text";
                        parameter6.text = total.ToString("0.00");
                        parameters.Add(parameter6);

                         Restaurant.Model.Parameter parameter7 = new Restaurant.Model.Parameter();
                        parameter7.type = "text";
                        parameter7.text = discount.ToString("0.00");
                        parameters.Add(parameter7);

                        Restaurant.Model.Parameter parameter8 = new Restaurant.Model.Parameter();
                        parameter8.type = "text";
                        double pendingKot = 0;
                        DataSet pendingKotSale = globalclass.GetDataset("SELECT sum(Item_Qty*Item_Rate) as amt FROM POS_ITEM_TRN a,POS_ORDER_TRN b where   b.sts ='Q' and  a.POSID=b.POSID and a.ORDER_NO=b.ORDER_NO and a.Property_ID=b.Property_ID and a.dt=b.dt and a.dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  and  a.Property_ID=" + global.objmain.getPropertyID().ToString() + "   ", "tbl");
                        foreach (DataRow dr in pendingKotSale.Tables[0].Rows)
                        {
                            if (dr["Amt"].ToString() != "")
                                pendingKot = Convert.ToDouble(dr["Amt"]);
                        }
                        parameter8.text = pendingKot.ToString("0.00");
                        parameters.Add(parameter8);

                        Restaurant.Model.Parameter parameter9 = new Restaurant.Model.Parameter();
                        parameter9.type = "text";
                        parameter9.text = cover.ToString("0");
                        parameters.Add(parameter9);

                        Restaurant.Model.Parameter parameter10 = new Restaurant.Model.Parameter();
                        parameter10.type = "text";
                        double avgcheck = 0;
                        if (cover != 0)
                             avgcheck = netsale / cover;
                        parameter10.text = avgcheck.ToString("0");
                        parameters.Add(parameter10);

                        DataSet payments = globalclass.GetDataset("Select sum(Amount) as amt,sett_Desc from POS_REC_TRN a,POS_SETTLEMENT_MST b where a.SETTID=b.ID and  dt='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'  and Property_ID=" + global.objmain.getPropertyID().ToString() + "   group by SETT_DESC", "tbl");
                        reciept = "Payment: ";
                        foreach (DataRow dr in payments.Tables[0].Rows)
                        {
                            reciept = reciept + dr["sett_Desc"].ToString() + " : " + Convert.ToDouble(dr["Amt"]).ToString("0.00") + "  ";
                        }
                        double mtdAmt = 0;
                        DateTime monthStart = Convert.ToDateTime("01/" + global.objmain.Get_SYSDATE().Month.ToString() + "/" + global.objmain.Get_SYSDATE().Year.ToString());
                        DataSet monthSale = globalclass.GetDataset("Select sum(Total) as Total from POS_Bill_Trn_Data where DT>='" + monthStart.ToString("yyyy/MM/dd") + "' and DT<='" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "'", "tbl");
                        foreach (DataRow dr in monthSale.Tables[0].Rows)
                        {
                            if (dr[0].ToString() != "")
                                mtdAmt = Convert.ToDouble(dr[0]);
                        }
                      
                        Restaurant.Model.Parameter parameter12 = new Restaurant.Model.Parameter();
                        parameter12.type = "text";
                        parameter12.text = mtdAmt.ToString("0.00"); ;
                        parameters.Add(parameter12);
                        Restaurant.Model.Parameter parameter11 = new Restaurant.Model.Parameter();
                        parameter11.type = "text";
                        parameter11.text = reciept;
                        parameters.Add(parameter11);

                        Restaurant.Model.Component ctemplate1 = new Restaurant.Model.Component();
                        ctemplate1.type = "body";
                        ctemplate1.parameters = parameters;

                        components.Add(ctemplate1);
                        template.components = components;
                        Restaurant.Model.Language language = new Restaurant.Model.Language();
                        language.code = "en";
                        template.language = language;
                        msgtoSend.template = template;
                        byte[] sentData = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(msgtoSend));
                        whatsapp.ContentType = "application/json";
                        whatsapp.ContentLength = sentData.Length;
                        Stream sendStream = whatsapp.GetRequestStream();
                        whatsapp.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                        sendStream.Write(sentData, 0, sentData.Length);
                        System.Net.HttpWebResponse response1 = (System.Net.HttpWebResponse)whatsapp.GetResponse();
                        System.IO.StreamReader sr = new System.IO.StreamReader(response1.GetResponseStream(), System.Text.Encoding.ASCII);
                        string result = sr.ReadToEnd();
                        response1.Close();
                        sr.Close();
                        Restaurant.Model.response response = Newtonsoft.Json.JsonConvert.DeserializeObject<Restaurant.Model.response>(result);
                        List<Restaurant.Model.Message> message = response.messages;
                        String WApresult= "";
                        foreach (Restaurant.Model.Message m in message)
                        {
                         
                            WApresult = m.message_status;
                        }
                        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                        cmd.CommandText = "Insert into POS_WHATSAPPSMS_LOG(Flag,MSG,DT,Process,RESPONSE,NUM) values('W','Day End '+'" + global.objmain.Get_SYSDATE().ToString() + "','" + DateTime.Now.ToString("yyyy/MM/dd HH:mm") + "','P',@response,@number)"; 
                        cmd.Parameters.AddWithValue("@response", WApresult ?? "");
                        cmd.Parameters.AddWithValue("@number", numbers[i]);
                        cmd.Connection = globalclass.conn;
                        cmd.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "SendWhatsApp");
            }
        }
        private void NextDate()
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            System.Data.SqlClient.SqlTransaction trans;
            DateTime currentdate; 

            currentdate = global.objmain.Get_SYSDATE();
            trans = globalclass.conn.BeginTransaction("DayEndTransaction");
            try
            {
                System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter("Select * from POS_CARD_MASTER WHERE TYPE IN (SELECT CODE FROM POS_CARD_TYPE_MST WHERE TYPE='S') ", globalclass.conn);
                da.SelectCommand.Transaction = trans;
                DataSet ds = new DataSet();
                da.Fill(ds);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string recpayrefno = "";
                    cmd.CommandText = "select card_pay_refNo from POS_config";
                    cmd.Connection = globalclass.conn;
                    cmd.Transaction = trans;
                    System.Data.SqlClient.SqlDataReader rs = cmd.ExecuteReader();
                    if (rs.Read())
                    {
                        recpayrefno = rs[0].ToString();
                    }
                    rs.Dispose();
                    cmd.Dispose();
                    cmd.Parameters.Clear();
                    cmd.CommandText = "Insert into POS_card_TRN(Propertyid,Ref_No,DT,Head,rec,Pay,Flag,Guest,C_No,Session,SETTID,remark,ipadd,trn_refno,time,uid) values('" + global.objmain.Get_PropertyId().ToString() + "',@refNo,'" + currentdate.ToString("yyyy/MM/dd") + "','DCC',0,@balance,'N',@guest,@cardNo,@session,'1','Date Change Collection','" + global.objmain.Get_IPADD() + "','','" + DateTime.Now.ToString("yyyy/MM/dd HH:mm") + "','" + global.objmain.GetUID() + "')";
                    cmd.Parameters.AddWithValue("@refNo", recpayrefno);
                    cmd.Parameters.AddWithValue("@balance", dr["Balance"].ToString());
                    cmd.Parameters.AddWithValue("@guest", dr["Guest"].ToString());
                    cmd.Parameters.AddWithValue("@cardNo", dr["Card_No"].ToString());
                    cmd.Parameters.AddWithValue("@session", dr["Session"].ToString());
                    cmd.Connection = globalclass.conn;
                    cmd.Transaction = trans;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "Insert into POS_card_MASTER_HIS select * from POS_CARD_MASTER where card_no=@cardNo and session=@session";
                    cmd.Connection = globalclass.conn;
                    cmd.Transaction = trans;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "Delete from POS_card_MASTER where card_no=@cardNo and session=@session";
                    cmd.Connection = globalclass.conn;
                    cmd.Transaction = trans;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "Update POS_config set card_pay_refNo=@nextRefNo";
                    cmd.Parameters.AddWithValue("@nextRefNo", global.GenNextNumber(recpayrefno));
                    cmd.Connection = globalclass.conn;
                    cmd.Transaction = trans;
                    cmd.ExecuteNonQuery();
                }
                System.Data.SqlClient.SqlDataAdapter da1 = new System.Data.SqlClient.SqlDataAdapter("Select * from POS_CARD_TYPE_MST where Type='P'", globalclass.conn);
                DataSet ds1 = new DataSet();
                da1.SelectCommand.Transaction = trans;
                da1.Fill(ds1);
                foreach (DataRow dr1 in ds1.Tables[0].Rows)
                {
                    if (dr1["Type_Option"].ToString() == "U")
                    {
                        da = new System.Data.SqlClient.SqlDataAdapter("Select * from POS_CARD_MASTER  WHERE Type=@type and datediff(d,Last_Use,'" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "')>@period ", globalclass.conn);
                        da.SelectCommand.Parameters.AddWithValue("@type", dr1["Code"].ToString());
                        da.SelectCommand.Parameters.AddWithValue("@period", dr1["Period"].ToString());
                        da.SelectCommand.Transaction = trans;
                        DataSet ds2 = new DataSet();
                        da.Fill(ds2);
                        foreach (DataRow dr in ds2.Tables[0].Rows)
                        {
                            string recpayrefno = "";
                            cmd.CommandText = "select card_pay_refNo from POS_config";
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            System.Data.SqlClient.SqlDataReader rs = cmd.ExecuteReader();
                            if (rs.Read())
                            {
                                recpayrefno = rs[0].ToString();
                            }
                            rs.Dispose();
                            cmd.Dispose();
                            cmd.Parameters.Clear();
                             cmd.CommandText = "Insert into POS_card_TRN(Propertyid,Ref_No,DT,Head,rec,Pay,Flag,Guest,C_No,Session,SETTID,remark,ipadd,trn_refno,time,uid) values('" + global.objmain.Get_PropertyId().ToString() + "',@refNo,'" + currentdate.ToString("yyyy/MM/dd") + "','DCC',0,@balance,'N',@guest,@cardNo,@session,'1','Date Change Collection','" + global.objmain.Get_IPADD() + "','','" + DateTime.Now.ToString("yyyy/MM/dd HH:mm") + "','" + global.objmain.GetUID() + "')";
                            cmd.Parameters.AddWithValue("@refNo", recpayrefno);
                            cmd.Parameters.AddWithValue("@balance", dr["Balance"].ToString());
                            cmd.Parameters.AddWithValue("@guest", dr["Guest"].ToString());
                            cmd.Parameters.AddWithValue("@cardNo", dr["Card_No"].ToString());
                            cmd.Parameters.AddWithValue("@session", dr["Session"].ToString());
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "Insert into POS_card_MASTER_HIS select * from POS_CARD_MASTER where card_no=@cardNo and session=@session";
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "Delete from POS_card_MASTER where card_no=@cardNo and session=@session";
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "Update POS_config set card_pay_refNo=@nextRefNo";
                            cmd.Parameters.AddWithValue("@nextRefNo", global.GenNextNumber(recpayrefno));
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        da = new System.Data.SqlClient.SqlDataAdapter("Select * from POS_CARD_MASTER  WHERE Type=@type and datediff(d,DT,'" + global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd") + "')>@period ", globalclass.conn);
                        da.SelectCommand.Parameters.AddWithValue("@type", dr1["Code"].ToString());
                        da.SelectCommand.Parameters.AddWithValue("@period", dr1["Period"].ToString());
                        da.SelectCommand.Transaction = trans;
                        DataSet ds2 = new DataSet();
                        da.Fill(ds2);
                        foreach (DataRow dr in ds2.Tables[0].Rows)
                        {
                            string recpayrefno = "";
                            cmd.CommandText = "select card_pay_refNo from POS_config";
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            System.Data.SqlClient.SqlDataReader rs = cmd.ExecuteReader();
                            if (rs.Read())
                            {
                                recpayrefno = rs[0].ToString();
                            }
                            rs.Dispose();
                            cmd.Dispose();
                            cmd.Parameters.Clear();
                             cmd.CommandText = "Insert into POS_card_TRN(Propertyid,Ref_No,DT,Head,rec,Pay,Flag,Guest,C_No,Session,SETTID,remark,ipadd,trn_refno,time,uid) values('" + global.objmain.Get_PropertyId().ToString() + "',@refNo,'" + currentdate.ToString("yyyy/MM/dd") + "','DCC',0,@balance,'N',@guest,@cardNo,@session,'1','Date Change Collection','" + global.objmain.Get_IPADD() + "','','" + DateTime.Now.ToString("yyyy/MM/dd HH:mm") + "','" + global.objmain.GetUID() + "')";
                            cmd.Parameters.AddWithValue("@refNo", recpayrefno);
                            cmd.Parameters.AddWithValue("@balance", dr["Balance"].ToString());
                            cmd.Parameters.AddWithValue("@guest", dr["Guest"].ToString());
                            cmd.Parameters.AddWithValue("@cardNo", dr["Card_No"].ToString());
                            cmd.Parameters.AddWithValue("@session", dr["Session"].ToString());
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "Insert into POS_card_MASTER_HIS select * from POS_CARD_MASTER where card_no=@cardNo and session=@session";
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "Delete from POS_card_MASTER where card_no=@cardNo and session=@session";
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "Update POS_config set card_pay_refNo=@nextRefNo";
                            cmd.Parameters.AddWithValue("@nextRefNo", global.GenNextNumber(recpayrefno));
                            cmd.Connection = globalclass.conn;
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();
                        }
                    }

                }
                cmd.Parameters.Clear();
                cmd.CommandText = "Insert into POS_ITEM_TRN_HIS select * from POS_ITEM_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_ORDER_TRN_HIS select * from POS_ORDER_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_BILL_TRN_HIS select * from POS_BILL_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_TAX_TRN_HIS select * from POS_TAX_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_REC_TRN_HIS select * from POS_REC_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_CARD_TRN_HIS select * from POS_CARD_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert into POS_KDS_ORDER_HIS select * from POS_KDS_Order";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();


                cmd.CommandText = "truncate Table POS_ITEM_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_ORDER_TRN";
                cmd.Transaction = trans;
                cmd.Connection = globalclass.conn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_BILL_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_TAX_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_REC_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_CARD_TRN";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "truncate Table POS_KDS_ORDER";
                cmd.Connection = globalclass.conn;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                trans.Commit();
                ResetSeries();

            }
            catch (Exception ex)
            {
                // As in frmchangedate: before the commit the day end is undone and the failure
                // passes on, so the date is not moved.
                if (trans.Connection != null) { trans.Rollback(); throw; }
                MessageBox.Show(ex.Message.ToString());
            }
        }
        private void ResetSeries()
        {
            string refno = "";
            DataSet tr = globalclass.GetDataset("select Series_On from POS_Config", "tbl");
            foreach (DataRow dr in tr.Tables[0].Rows)
            {
                refno = dr[0].ToString();
            }
            DataSet ot = globalclass.GetDataset("select * from POS_OrderBill", "tbl");
            foreach (DataRow dr in ot.Tables[0].Rows)
            {
                if (Convert.ToBoolean(dr["Reset_Daily"]) == true)
                {
                    int num;
                    int indx = 0;
                    string ch = "";
                    string ordno = dr["ORD"].ToString();
                    for (int i = 0; i <= ordno.Length - 1; i++)
                    {
                        if (int.TryParse(ordno.Substring(i, 1), out num))
                        {
                            indx = i;
                            break;
                        }
                    }
                    if (indx > 0)
                    {
                        ch = ordno.Substring(0, indx);
                    }
                    string zeros = "";
                    for (int i = indx; i <= ordno.Length; i++)
                    {
                        zeros = zeros + "0";
                    }

                    string firstNumber = "1";

                    if (zeros.Length > firstNumber.Length) { firstNumber = firstNumber.PadLeft((zeros.Length - 1), '0'); }
                    ch = ch + firstNumber;
                    if (refno == "G")
                        globalclass.ExecuteNon("update POS_OrderBill set ORD='" + ch + "'" + " where POSID='" + dr["POSID"].ToString() + "' and ORD='" + dr["ORD"].ToString() + "' and GRPID='" + dr["GRPID"].ToString() + "'");
                    else if (refno == "P")
                        globalclass.ExecuteNon("update POS_OrderBill set ORD='" + ch + "'" + " where POSID='" + dr["POSID"].ToString() + "' and ORD='" + dr["ORD"].ToString() + "' ");
                    else
                        globalclass.ExecuteNon("update POS_OrderBill set ORD='" + ch + "'" + " where  ORD='" + dr["ORD"].ToString() + "' ");
                }
            }
        }
        private void UpdateNullConfiguratorPOS()
        {
            System.Data.SqlClient.SqlCommand scmd = new System.Data.SqlClient.SqlCommand();
            scmd.CommandText = "select * from POS_Config";
            scmd.Connection = globalclass.conn;
            System.Data.SqlClient.SqlDataReader chk = scmd.ExecuteReader();
            if (chk.Read())
            {
            }
            else
            {
                chk.Dispose();
                scmd.Dispose();
                scmd.CommandText = "Insert into POS_Config(DAY_REFNO) values('D000001')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
            }
            chk.Dispose();
            scmd.Dispose();

            scmd.CommandText = "update POS_Config set TAX1='CGST',TAX2='SGST',TAX3='VAT',Tax4='SC' where TAX1 is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Property_ID='" + Main.objmain.propertyID.ToString() + "'";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Item_Discount=0 where Item_Discount is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Bill_Print=0 where Bill_Print is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();

            scmd.CommandText = "update POS_Config set DAY_REFNO='D000001' where DAY_REFNO is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set REC_REFNO='R000001' where REC_REFNO is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();

            scmd.CommandText = "update POS_Config set stw_man=0 where stw_man is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();


            scmd.CommandText = "update POS_Config set CVR_man=0 where CVR_man is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();

            scmd.CommandText = "update POS_Config set ACT_SHIFT=0 where ACT_SHIFT is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Date_Change=0 where Date_Change is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();


            scmd.CommandText = "update POS_Config set GRD_BACKCOLOR=0 where GRD_BACKCOLOR is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();

            scmd.CommandText = "update POS_Config set Auto_DateChange=0 where Auto_DateChange is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Loyality_Active=0 where Loyality_Active is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set ACT_SMSBillingGuest=0 where ACT_SMSBillingGuest is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set ACT_SMSBillingManagement=0 where ACT_SMSBillingManagement is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set ACT_SMSReportManagement=0 where ACT_SMSReportManagement is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Round_DBL=1 where Round_DBL is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Round_BY='B' where Round_BY is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();

            scmd.CommandText = "update POS_Config set ACT_SMS=0 where ACT_SMS is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Update_Bill=0 where Update_Bill is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Act_Shift=0 where Act_Shift is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Act_Email=0 where Act_Email is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set ACT_EmailGuest=0 where ACT_EmailGuest is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set ACT_EmailManagement=0 where ACT_EmailManagement is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set ACT_EmailDayEnd=0 where ACT_EmailDayEnd is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Bill_Settlement=0 where Bill_Settlement is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set CODE_PU=0 where CODE_PU is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set POSTPHY_CON=0 where POSTPHY_CON is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Receipt_Rate='C' where Receipt_Rate is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Report_Date=0 where Report_Date is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Series_on='P' where Series_on is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Card_Rec_RefNo='R00001' where Card_Rec_RefNo is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Card_Pay_RefNo='P00001' where Card_Pay_RefNo is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Card_New_Format='1' where Card_New_Format is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Card_Rec_Format='1' where Card_Rec_Format is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Card_Ref_Format='1' where Card_Ref_Format is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "update POS_Config set Apply_LastPurchase='0' where Apply_LastPurchase is null";
            scmd.Connection = globalclass.conn;
            scmd.ExecuteNonQuery();
            scmd.CommandText = "Select * from POS_UOM_MST";
            scmd.Connection = globalclass.conn;
            chk = scmd.ExecuteReader();
            if (chk.Read())
            {
                chk.Dispose();
                scmd.Dispose();
            }
            else
            {
                chk.Dispose();
                scmd.Dispose();
                scmd.CommandText = "Insert into POS_UOM_MST(UOM_DESC,Status,UPD_DATE) values('KG','A','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
                scmd.CommandText = "Insert into POS_UOM_MST(UOM_DESC,Status,UPD_DATE) values('GM','A','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
                scmd.CommandText = "Insert into POS_UOM_MST(UOM_DESC,Status,UPD_DATE) values('LTR','A','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
                scmd.CommandText = "Insert into POS_UOM_MST(UOM_DESC,Status,UPD_DATE) values('ML','A','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
                scmd.CommandText = "Insert into POS_UOM_MST(UOM_DESC,Status,UPD_DATE) values('PCS','A','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
                scmd.CommandText = "Insert into POS_UOM_MST(UOM_DESC,Status,UPD_DATE) values('PKT','A','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
                scmd.CommandText = "Insert into POS_CUR_CONVERSION(FROM_CUR,TO_CUR,From_R,To_R,Flag,UPD_DATE) values(1,2,1,1000,'U','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
                scmd.CommandText = "Insert into POS_CUR_CONVERSION(FROM_CUR,TO_CUR,From_R,To_R,Flag,UPD_DATE) values(2,1,1000,1,'U','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
                scmd.CommandText = "Insert into POS_CUR_CONVERSION(FROM_CUR,TO_CUR,From_R,To_R,Flag,UPD_DATE) values(3,4,1,1000,'U','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();
                scmd.CommandText = "Insert into POS_CUR_CONVERSION(FROM_CUR,TO_CUR,From_R,To_R,Flag,UPD_DATE) values(4,3,1000,1,'U','" + DateTime.Now.ToString("yyyy/MM/dd") + "')";
                scmd.Connection = globalclass.conn;
                scmd.ExecuteNonQuery();

                if (Main.objmain.OperationType == "P")
                {
                    scmd.CommandText = "Insert into POS_UOM_MST(UOM_DESC,Status) values('STRP','A')";
                    scmd.Connection = globalclass.conn;
                    scmd.ExecuteNonQuery();
                    scmd.CommandText = "Insert into POS_UOM_MST(UOM_DESC,Status) values('TAB','A')";
                    scmd.Connection = globalclass.conn;
                    scmd.ExecuteNonQuery();
                    scmd.CommandText = "Insert into POS_UOM_MST(UOM_DESC,Status) values('INJ','A')";
                    scmd.Connection = globalclass.conn;
                    scmd.ExecuteNonQuery();
                }

            }
            
        }

        private void frmWelcome_Deactivate(object sender, EventArgs e)
        {
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWelcome));
            this.SuspendLayout();
            // 
            // frmWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(341, 303);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmWelcome";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Deactivate += new System.EventHandler(this.frmWelcome_Deactivate);
            this.Load += new System.EventHandler(this.frmWelcome_Load);
            this.ResumeLayout(false);

        }
    }
}
