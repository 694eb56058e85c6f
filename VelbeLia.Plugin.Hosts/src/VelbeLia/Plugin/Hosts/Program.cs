/*
 * Configures Windows Forms, then hands a new HostsToolControl, the key "hosts" and a title to
 * PluginApp.RunSingleInstance.
 */
using VelbeLia.Contracts;
using VelbeLia.Tools.Hosts;

namespace VelbeLia.Plugin.Hosts;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ApplicationConfiguration.Initialize();
        PluginApp.RunSingleInstance("hosts", new HostsToolControl(), "Hosts 编辑");
    }
}
