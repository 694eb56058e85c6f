using System.Windows.Forms;

namespace VelbeLia;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ApplicationConfiguration.Initialize();
        Application.Run(new ToolboxForm());
    }
}
