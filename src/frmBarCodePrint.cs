using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Bar-code labels for the items of POS_ITEM_MST given a quantity: each label holds the item
    /// name, its rate and its item code as a CODE128 bar code, sent as ESC/POS to this machine's
    /// 'B' printers.
    /// </summary>
    public partial class frmBarCodePrint : Form
    {
        public frmBarCodePrint()
        {
            InitializeComponent();
        }

        private void frmBarCodePrint_Load(object sender, EventArgs e)
        {
            DataTable dt = global.GetDataset("select ID,Item_Code as Code,Item_Desc as Item,Rate from POS_ITEM_MST where Status='A' order by Item_Desc", "tbl").Tables[0];
            dt.Columns.Add("Qty", typeof(int));
            grdItems.DataSource = dt;
            grdItems.Columns["ID"].Visible = false;
            grdItems.Columns["Code"].ReadOnly = true;
            grdItems.Columns["Item"].ReadOnly = true;
            grdItems.Columns["Rate"].ReadOnly = true;
        }

        /// <summary>
        /// One label per unit of each row's quantity, or null when no row has a quantity. GS h
        /// sets the bar height, GS w the bar width, GS H 2 prints the code under the bars, and
        /// GS k 73 prints the CODE128 bar code ("{B" selects its character set B).
        /// </summary>
        private byte[] LabelBytes()
        {
            string esc = Convert.ToChar(27).ToString();
            string gs = Convert.ToChar(29).ToString();
            string doc = esc + "@" + esc + "a" + Convert.ToChar(1);
            int labels = 0;
            foreach (DataRow dr in ((DataTable)grdItems.DataSource).Rows)
            {
                if (dr["Qty"].ToString() == "")
                    continue;
                string code = "{B" + dr["Code"].ToString();
                for (int i = 0; i < Convert.ToInt32(dr["Qty"]); i++)
                {
                    doc = doc + dr["Item"].ToString() + "\n" + "Rs. " + Convert.ToDouble(dr["Rate"]).ToString("0.00") + "\n";
                    doc = doc + gs + "h" + Convert.ToChar(60) + gs + "w" + Convert.ToChar(2) + gs + "H" + Convert.ToChar(2);
                    doc = doc + gs + "k" + Convert.ToChar(73) + Convert.ToChar(code.Length) + code + "\n\n";
                    labels++;
                }
            }
            if (labels == 0)
            {
                MessageBox.Show("Enter Quantity", "Bar Code Print");
                return null;
            }
            return System.Text.Encoding.UTF8.GetBytes(doc + "\n\n\n" + esc + "i");
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            grdItems.EndEdit();
            byte[] doc = LabelBytes();
            if (doc == null)
                return;
            try
            {
                SqlDataAdapter da = new SqlDataAdapter("select Printer from POS_Printer where Flag='B' and MachineName=@machinename", global.conn);
                da.SelectCommand.Parameters.AddWithValue("@machinename", global.objmain.Get_MachineName());
                DataTable dt = new DataTable();
                da.Fill(dt);
                foreach (DataRow dr in dt.Rows)
                {
                    BillPrint.Print(dr["Printer"].ToString(), doc);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Print Error");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
