using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ProgramDown.Dialog
{
    /// <summary>
    /// 芯片选择：列出数据库中的芯片，确定后设置芯片名称、特征码及FLASH信息
    /// </summary>
    public partial class MCUSelect : Form
    {
        private Dictionary<string, string> mcuNum = new Dictionary<string, string>();       //McuName -> MNum
        private Dictionary<string, string> mcuFlashInf = new Dictionary<string, string>();  //McuName -> FLASH_INF

        public MCUSelect()
        {
            InitializeComponent();
            if (WinMain.Language == 0)
            {
                this.Text = "Select MCU";
                label1.Text = "MCU:";
                button1.Text = "OK";
                button2.Text = "Cancel";
            }
            // Both tables are read whole and matched by name here, so the SQL holds no values.
            OleDbDataReader odr = WinMain.AccessHelper.GetOdr("select McuName,MNum from Tree2");
            while (odr.Read())
            {
                string name = odr[0].ToString();
                if (!mcuNum.ContainsKey(name))
                {
                    mcuNum.Add(name, odr[1].ToString());
                    listBox1.Items.Add(name);
                }
            }
            odr.Close();
            odr = WinMain.AccessHelper.GetOdr("select McuName,FLASH_INF from McuFlashInfo");
            while (odr.Read())
            {
                mcuFlashInf[odr[0].ToString()] = odr[1].ToString();
            }
            odr.Close();
            int index = listBox1.Items.IndexOf(WinMain.strMCUName);
            if (index >= 0)
            {
                listBox1.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Sets the chip name, its feature code (MNum) and its flash information (FLASH_INF split
        /// on spaces, as after connecting); a chip without flash information leaves it null.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0)
            {
                return;
            }
            string name = listBox1.SelectedItem.ToString();
            WinMain.strMCUName = name;
            WinMain.StrMcuFeatureCode = mcuNum[name];
            if (mcuFlashInf.ContainsKey(name))
            {
                WinMain.strArrayFlashInf = mcuFlashInf[name].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                WinMain.strArrayFlashInf = null;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
