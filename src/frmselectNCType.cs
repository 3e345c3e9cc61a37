using System;
using System.Data;
using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// Picks the complimentary (NC) type for a bill from POS_Online_Mst (Flag 'NC'). The choice
    /// goes back through objmain.Set_ReturnValue; closing without one returns "".
    /// </summary>
    public partial class frmselectNCType : Form
    {
        public frmselectNCType()
        {
            InitializeComponent();
        }

        private void frmselectNCType_Load(object sender, EventArgs e)
        {
            global.objmain.Set_ReturnValue("");
            DataSet ds = global.GetDataset("select Description from POS_Online_Mst where Flag='NC' order by Description", "tbl");
            foreach (DataRow dr in ds.Tables[0].Rows)
                lstNCType.Items.Add(dr["Description"].ToString());
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstNCType.SelectedIndex == -1)
            {
                MessageBox.Show("Select NC Type", "NC Type");
                return;
            }
            global.objmain.Set_ReturnValue(lstNCType.Text);
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
