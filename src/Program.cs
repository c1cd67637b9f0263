/*
 * Opens a window with a read-only log box and, once the form is shown, writes whether the update
 * check found and downloaded a newer version.
 */
namespace melvonia.record
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var log = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill };
            var form = new Form { Text = "melvonia.record" };
            form.Controls.Add(log);
            // The check runs only after the window is visible, and the awaited result is appended
            // from this handler.
            form.Shown += async (sender, e) =>
            {
                log.AppendLine(await UpdateCheck.IsNeedUpdateAsync() ? "发现新版本，更新文件已下载" : "当前已是最新版本");
            };
            Application.Run(form);
        }
    }
}
