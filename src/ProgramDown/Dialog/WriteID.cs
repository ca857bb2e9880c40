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
        /// The ID is sent as the 12 decimal digits of the frame address (padded with '0'), so only
        /// decimal digits are typed.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && !char.IsControl(e.KeyChar))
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
