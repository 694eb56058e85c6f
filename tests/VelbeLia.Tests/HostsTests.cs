/*
 * Tests the hosts tool: the preview in HostsToolControl, HostsFileHelper.OpenInNotepadAsAdmin, and
 * the single-instance rule of the plugin executable. The constructor moves the working folder into
 * a fresh temporary folder, where the hosts path resolves. Dispose restores the working folder and
 * PATH, which one test replaces.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VelbeLia.Tools.Hosts;
using Xunit;

namespace VelbeLia.Tests;

/// <summary>
/// Under Mono the hosts path is drivers/etc/hosts under the working folder, so each test works in a
/// folder of its own.
/// </summary>
public class HostsTests : IDisposable
{
    private readonly string _oldDir = Environment.CurrentDirectory;
    private readonly string _oldPath = Environment.GetEnvironmentVariable("PATH")!;
    private readonly string _dir = TestSupport.NewTempDir();

    public HostsTests() => Environment.CurrentDirectory = _dir;

    public void Dispose()
    {
        Environment.CurrentDirectory = _oldDir;
        Environment.SetEnvironmentVariable("PATH", _oldPath);
    }

    private static void WriteHosts(string text)
    {
        // Creates drivers/etc under the current folder, where FilePath points during these tests.
        Directory.CreateDirectory(Path.Combine("drivers", "etc"));
        File.WriteAllText(HostsFileHelper.FilePath, text);
    }

    [Fact]
    public void Preview_shows_the_file_refreshes_and_falls_back_to_guidance()
    {
        using var control = new HostsToolControl();
        var preview = TestSupport.Find<TextBox>(control, "_txtPreview");
        // Without a hosts file the preview holds the guidance text, drawn in the gray text color.
        Assert.StartsWith("无法读取 hosts 文件", preview.Text);
        Assert.Equal(SystemColors.GrayText, preview.ForeColor);

        WriteHosts("127.0.0.1 example.test");
        TestSupport.Find<Button>(control, "_btnRefresh").PerformClick();
        Assert.Equal("127.0.0.1 example.test", preview.Text);
        Assert.Equal(SystemColors.WindowText, preview.ForeColor);
    }

    [Fact]
    public void Notepad_gets_the_quoted_path_and_failures_surface_as_exceptions()
    {
        // A missing hosts file must surface as FileNotFoundException.
        Assert.Throws<FileNotFoundException>(HostsFileHelper.OpenInNotepadAsAdmin);

        WriteHosts("127.0.0.1 example.test");
        var bin = Directory.CreateDirectory(Path.Combine(_dir, "bin")).FullName;
        Environment.SetEnvironmentVariable("PATH", bin);
        var ex = Assert.Throws<Win32Exception>(HostsFileHelper.OpenInNotepadAsAdmin);
        // PATH now holds only an empty bin folder, so no notepad.exe can be found, and start-up
        // fails with native code 2, file not found.
        Assert.Equal(2, ex.NativeErrorCode);

        var notepad = Path.Combine(bin, "notepad.exe");
        // This shell script stands in the notepad.exe spot and writes its first argument to
        // "opened"; an exact match below shows the path reaches it as a single argument.
        File.WriteAllText(notepad, $"#!/bin/sh\necho \"$1\" > \"{_dir}/opened\"\n");
        Process.Start("/bin/chmod", $"+x \"{notepad}\"")!.WaitForExit();
        HostsFileHelper.OpenInNotepadAsAdmin();
        var opened = Path.Combine(_dir, "opened");
        // Polls for up to five seconds, 50 times 100 ms, for the script to finish.
        for (var i = 0; i < 50 && !File.Exists(opened); i++)
            Thread.Sleep(100);
        Assert.Equal(HostsFileHelper.FilePath, File.ReadAllText(opened).Trim());
    }

    [Fact]
    public void A_second_start_of_the_same_tool_exits_while_the_first_runs()
    {
        var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VelbeLia.Plugin.Hosts.exe");
        using var first = Process.Start("mono", $"\"{exe}\"")!;
        try
        {
            // The first instance must still be running after three seconds.
            Assert.False(first.WaitForExit(3000));
            using var second = Process.Start("mono", $"\"{exe}\"")!;
            // The second instance must exit on its own, with code 0, while the first keeps
            // running.
            Assert.True(second.WaitForExit(15000));
            Assert.Equal(0, second.ExitCode);
            Assert.False(first.HasExited);
        }
        finally
        {
            // Kills the first instance even if an assert fails.
            first.Kill();
        }
    }
}
