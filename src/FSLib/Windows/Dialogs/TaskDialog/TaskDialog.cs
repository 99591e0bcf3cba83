/*
 * Shows a message through MessageBox, with or without an owner window, and passes title as the
 * caption and content as the text.
 */
using System.Windows.Forms;

namespace FSLib.Windows.Dialogs.TaskDialog
{
    /// <summary>
    /// 消息对话框，通过 MessageBox 显示：content 为正文，title 为标题
    /// </summary>
    public static class TaskDialog
    {
        public static DialogResult Show(IWin32Window owner, string title, string content, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // MessageBox takes the text before the caption, so content is passed ahead of title.
            return MessageBox.Show(owner, content, title, buttons, icon);
        }

        public static DialogResult Show(string title, string content, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(content, title, buttons, icon);
        }
    }
}
