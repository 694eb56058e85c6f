// Stand-in for GZUpdate.Client.Win, the maker's update client, which no registry serves. It only
// compares the running program's version with the newest version listed in a local feed file (one
// version a line) named by VELBELIA_UPDATE_FEED, and says so; it downloads and installs nothing.
using System.Reflection;
using System.Windows.Forms;

namespace GZUpdate.Client.Win;

public enum WinUpdateMode
{
    Interactive,
}

public static class WinUpdateClient
{
    public static void CheckAndUpdate(IWin32Window owner, WinUpdateMode mode)
    {
        var current = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(0, 0);
        var feed = Environment.GetEnvironmentVariable("VELBELIA_UPDATE_FEED");
        string text;
        if (string.IsNullOrEmpty(feed) || !File.Exists(feed))
        {
            text = "未设置更新源（环境变量 VELBELIA_UPDATE_FEED）。";
        }
        else
        {
            var newest = File.ReadAllLines(feed)
                .Select(l => Version.TryParse(l.Trim(), out var v) ? v : null)
                .Where(v => v != null)
                .Max();
            text = newest != null && newest > current
                ? $"发现新版本 {newest}，当前版本 {current}。"
                : $"当前版本 {current} 已是最新。";
        }

        MessageBox.Show(owner, text, "检查更新", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}
