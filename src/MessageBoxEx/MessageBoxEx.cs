/*
 * Wraps the standard message box so each prompt is owned by the currently active form and appears
 * above that window.
 */
using System.Windows.Forms;

namespace MessageBoxEx
{
    /// <summary>
    /// 程序的消息框入口，显示在当前活动窗口之上
    /// </summary>
    public class MessageBoxEx
    {
        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(Form.ActiveForm, text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(Form.ActiveForm, text, caption, buttons, icon);
        }
    }
}
