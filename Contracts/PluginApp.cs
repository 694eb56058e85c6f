using System.Windows.Forms;

namespace VelbeLia.Contracts;

public static class PluginApp
{
    /// <summary>
    /// Shows the control in its own window, sized to the control, and runs it. A lock on a file named
    /// after the id, held until the process ends, makes a second start with the same id return
    /// without a window.
    /// </summary>
    public static void RunSingleInstance(string id, Control control, string title)
    {
        using var lockFile = new FileStream(Path.Combine(Path.GetTempPath(), $"VelbeLia.{id}.lock"),
            FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
        try
        {
            lockFile.Lock(0, 1);
        }
        catch (IOException)
        {
            return;
        }

        using var form = new Form { Text = title, ClientSize = control.Size, StartPosition = FormStartPosition.CenterScreen };
        form.Controls.Add(control);
        Application.Run(form);
    }
}
