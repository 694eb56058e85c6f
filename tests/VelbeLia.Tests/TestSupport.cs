using System.Windows.Forms;
using Xunit;

// WinForms under Mono wants one thread at a time, and several tests change the working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelbeLia.Tests;

internal static class TestSupport
{
    public static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true)[0];

    public static string NewTempDir()
    {
        var dir = Path.Combine(Path.GetTempPath(), "velbelia-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Runs the action (which opens a modal message box) while a timer closes every other open form;
    /// returns the captions of the forms it closed.
    /// </summary>
    public static List<string> CloseDialogsDuring(Form owner, Action action)
    {
        var captions = new List<string>();
        using var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (_, _) =>
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f != owner).ToList())
            {
                captions.Add(form.Text);
                form.Close();
            }
        };
        timer.Start();
        action();
        timer.Stop();
        return captions;
    }
}
