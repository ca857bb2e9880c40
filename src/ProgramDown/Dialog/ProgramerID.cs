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
        /// The ID is the frame address, 12 decimal digits (padded with '0'), so only decimal digits are typed.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && !char.IsControl(e.KeyChar))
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
