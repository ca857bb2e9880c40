using System;
using System.Windows.Forms;

namespace ProgramDown.Dialog
{
    /// <summary>
    /// 输入远程编程器的设备ID
    /// </summary>
    public partial class ProgramerID : Form
    {
        public ProgramerID()
        {
            InitializeComponent();
            textBox1.Text = WinMain.strDeviceID;
            if (WinMain.Language == 0)
            {
                this.Text = "Remote Programmer";
                label1.Text = "Device ID:";
                button1.Text = "OK";
                button2.Text = "Cancel";
            }
        }

        /// <summary>
        /// The ID is the 12-digit frame address (sent as hex), so only hex digits are typed.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Uri.IsHexDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// OK keeps the ID; Cancel or closing the window sets it to null, so the caller does not connect.
        /// </summary>
        private void ProgramerID_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                WinMain.strDeviceID = textBox1.Text;
            }
            else
            {
                WinMain.strDeviceID = null;
            }
        }
    }
}
