/*
 * Chooses the startup window from the WorkMode value in Config.xml beside the executable. The
 * value "single" opens WinMain(1) directly; anything else first runs the ModeSelect dialog, then
 * opens WinMain(1), WinMain(2) or RemoteFileLocalBurn by its mode field, and any other mode ends
 * the program.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ProgramDown
{
    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            XmlNode workMode = ProgramDown.ClassBase.XMLHelper.GetXmlNodeByXpath(Application.StartupPath + "\\Config.xml", "//config//WorkMode");
            if (workMode.FirstChild.Value == "single")
            {
                Application.Run(new WinMain(1));
                return;
            }

            ProgramDown.Dialog.ModeSelect modeSelect = new ProgramDown.Dialog.ModeSelect();
            // Run blocks until the dialog closes, so mode is read only after the user has chosen.
            Application.Run(modeSelect);
            if (modeSelect.mode == 1)
            {
                Application.Run(new WinMain(1));
                return;
            }
            if (modeSelect.mode == 2)
            {
                Application.Run(new WinMain(2));
                return;
            }
            if (modeSelect.mode == 3)
            {
                Application.Run(new ProgramDown.Dialog.RemoteFileLocalBurn());
            }
        }
    }
}
