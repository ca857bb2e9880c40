/*
 * Shows the product name and version in a fixed dialog, in English or Chinese depending on which
 * window's language setting applies.
 */
using System;
using System.Windows.Forms;

namespace ProgramDown.Dialog
{
    /// <summary>
    /// 关于：程序名称及版本
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
            // Shown from WinMain or from the relay window; each keeps its own language.
            int language = WinMain.Language;
            // The relay window's language wins only when it is the first open form. A value of 0
            // selects English; any other value keeps the Chinese text from the designer.
            if (Application.OpenForms.Count > 0 && Application.OpenForms[0] is RemoteFileLocalBurn)
            {
                language = RemoteFileLocalBurn.Language;
            }
            label1.Text = Application.ProductName;
            if (language == 0)
            {
                this.Text = "About";
                label2.Text = "Version: " + Application.ProductVersion;
                button1.Text = "OK";
            }
            else
            {
                label2.Text = "版本：" + Application.ProductVersion;
            }
        }
    }
}
