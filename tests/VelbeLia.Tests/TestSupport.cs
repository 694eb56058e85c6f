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
    /// Runs the action (which opens a modal message box) while a timer closes every other open form,
    /// or hands it to answer, which closes it; returns the captions of the forms it met.
    /// </summary>
    public static List<string> CloseDialogsDuring(Form owner, Action action, Action<Form>? answer = null)
    {
        var captions = new List<string>();
        using var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (_, _) =>
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f != owner).ToList())
            {
                captions.Add(form.Text);
                (answer ?? (f => f.Close()))(form);
            }
        };
        timer.Start();
        action();
        timer.Stop();
        return captions;
    }

    /// <summary>Pumps the message loop until the condition holds or ten seconds have passed.</summary>
    public static void WaitFor(Func<bool> condition)
    {
        for (var i = 0; i < 500 && !condition(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }
}
