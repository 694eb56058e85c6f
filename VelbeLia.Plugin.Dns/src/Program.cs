using VelbeLia.Contracts;
using VelbeLia.Tools.Dns;

namespace VelbeLia.Plugin.Dns;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        // Runs first because constructing the control below already creates WinForms controls.
        ApplicationConfiguration.Initialize();
        PluginApp.RunSingleInstance("dns", new DnsToolControl(), "DNS 解析管理");
    }
}
