/*
 * Finds the hosts file under the Windows system folder and reads it for a preview, turning any
 * read failure into null. It also launches Notepad elevated so the file can be edited.
 */
using System.Diagnostics;
using System.IO;

namespace VelbeLia.Tools.Hosts;

/// <summary>
/// Windows 系统 hosts 文件路径与只读预览读取。
/// </summary>
internal static class HostsFileHelper
{
    /// <summary>系统目录下的 drivers\etc\hosts。</summary>
    public static string FilePath =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "drivers", "etc", "hosts");

    /// <returns>读取成功返回全文；失败返回 null（无权限、锁定等）。</returns>
    public static string? TryReadText()
    {
        try
        {
            return File.ReadAllText(FilePath);
        }
        catch
        {
            // Every exception becomes null, so callers cannot tell a permission error from a lock
            // or a missing file.
            return null;
        }
    }

    /// <summary>Process.Start 失败时直接向上抛出（含 UAC 取消时的 Win32 异常）。</summary>
    public static void OpenInNotepadAsAdmin()
    {
        var path = FilePath;
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("未找到 hosts 文件。", path);
        }

        // The runas verb only works with UseShellExecute set to true, and it brings up the UAC
        // prompt. The path is quoted so spaces in it survive as one argument.
        Process.Start(new ProcessStartInfo
        {
            FileName = "notepad.exe",
            Arguments = $"\"{path}\"",
            UseShellExecute = true,
            Verb = "runas",
        });
    }
}
