using System;
using System.Windows.Forms;

namespace ProgramDown.Dialog
{
    /// <summary>
    /// 输入要写入编程器的新设备ID
    /// </summary>
    public partial class WriteID : Form
    {
        public WriteID()
        {
            InitializeComponent();
            if (WinMain.Language == 0)
            {
                this.Text = "Write Device ID";
                label1.Text = "New ID:";
                button1.Text = "OK";
                button2.Text = "Cancel";
            }
        }

        /// <summary>
        /// The ID is sent as 12 hex digits (padded with '0'), so only hex digits are typed.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Uri.IsHexDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void WriteID_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                WinMain.strWriteID = textBox1.Text;
            }
        }
    }
}
