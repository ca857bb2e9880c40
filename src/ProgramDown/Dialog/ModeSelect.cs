/*
 * Asks for the work mode before the main window opens. Each button stores its number in mode and
 * closes the form, and the caller reads mode once the dialog has closed.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ProgramDown.Dialog
{
    /// <summary>
    /// 工作模式选择：1 本地编程，2 远程编程，3 远程中转
    /// </summary>
    public partial class ModeSelect : Form
    {
        public int mode = 0;    //关闭窗口未选择时为0，程序退出

        public ModeSelect()
        {
            InitializeComponent();
            // WinMain has not read the language yet, so it is read here the same way.
            XmlNode language = ProgramDown.ClassBase.XMLHelper.GetXmlNodeByXpath(Application.StartupPath + "\\Config.xml", "//config//language");
            if (language.FirstChild.Value == "english")
            {
                this.Text = "Work Mode";
                label1.Text = "Pls select work mode:";
                button1.Text = "Local: programmer on this PC";
                button2.Text = "Remote: programmer on another PC";
                button3.Text = "Relay: offer this PC's programmer";
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            mode = 1;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            mode = 2;
            this.Close();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            mode = 3;
            this.Close();
        }
    }
}
