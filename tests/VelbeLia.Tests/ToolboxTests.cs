/*
 * Tests PluginLoader and ToolboxForm against the real plugins folder. The constructor calls
 * Dispose, so each test starts without a plugins folder, and Dispose deletes it again afterwards.
 * AddHostsTool copies the manifest and executable from the test output folder into plugins/hosts,
 * and AddFolder adds broken folders. The UI tests read the status strip and tool panel, and one
 * test reads the private process table to launch the Hosts tool and stop it again.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using VelbeLia.Plugins;
using Xunit;

namespace VelbeLia.Tests;

public class ToolboxTests : IDisposable
{
    /// <summary>
    /// The test output folder, which must contain VelbeLia.Plugin.Hosts.exe, VelbeLia.Contracts.dll
    /// and hosts/plugin.json.
    /// </summary>
    private static readonly string TestBin = AppDomain.CurrentDomain.BaseDirectory;

    public ToolboxTests() => Dispose();

    public void Dispose()
    {
        if (Directory.Exists(PluginLoader.PluginsDirectory))
            Directory.Delete(PluginLoader.PluginsDirectory, true);
    }

    /// <summary>The Hosts tool as the build lays it out, under plugins/hosts.</summary>
    private static void AddHostsTool()
    {
        var dir = Path.Combine(PluginLoader.PluginsDirectory, "hosts");
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(TestBin, "hosts", "plugin.json"), Path.Combine(dir, "plugin.json"));
        foreach (var file in new[] { "VelbeLia.Plugin.Hosts.exe", "VelbeLia.Contracts.dll" })
            File.Copy(Path.Combine(TestBin, file), Path.Combine(dir, file));
    }

    /// <summary>
    /// A null manifest leaves the folder empty.
    /// </summary>
    private static void AddFolder(string folder, string? manifest)
    {
        var dir = Path.Combine(PluginLoader.PluginsDirectory, folder);
        Directory.CreateDirectory(dir);
        if (manifest != null)
            File.WriteAllText(Path.Combine(dir, "plugin.json"), manifest);
    }

    [Fact]
    public void LoadAll_gives_one_warning_per_folder_that_cannot_give_a_tool()
    {
        AddHostsTool();
        // Four broken folders: no manifest, bad JSON, no executable field, and an executable that
        // is missing; the errors are expected in the a-to-d order of the folder names.
        AddFolder("a-nomanifest", null);
        AddFolder("b-badjson", "{ not json");
        AddFolder("c-noexe-field", """{ "id": "x", "name": "X" }""");
        AddFolder("d-missing-exe", """{ "id": "y", "name": "Y", "executable": "y.exe" }""");

        var result = PluginLoader.LoadAll();

        var tool = Assert.Single(result.Plugins);
        Assert.Equal("hosts", tool.Id);
        Assert.Equal("Hosts 编辑", tool.Name);
        // The executable path is resolved inside the tool's own folder.
        Assert.Equal(Path.Combine(PluginLoader.PluginsDirectory, "hosts", "VelbeLia.Plugin.Hosts.exe"), tool.ExecutablePath);
        Assert.Equal(4, result.Errors.Count);
        Assert.StartsWith("a-nomanifest：", result.Errors[0]);
        Assert.StartsWith("b-badjson：", result.Errors[1]);
        // The first three errors start with the folder name and a full-width colon; the last must
        // name the missing file.
        Assert.StartsWith("c-noexe-field：", result.Errors[2]);
        Assert.Contains("y.exe", result.Errors[3]);
    }

    [Fact]
    public void Without_a_plugins_folder_the_toolbox_shows_the_empty_state_and_no_warning()
    {
        // Built with no plugins folder at all: zero tools, no warning in the status, and one label
        // in the panel.
        using var form = new ToolboxForm();

        var status = TestSupport.Find<StatusStrip>(form, "_status");
        Assert.Equal("已发现 0 个工具", status.Items[0].Text);
        var tools = TestSupport.Find<FlowLayoutPanel>(form, "_flpTools");
        Assert.StartsWith("未找到可用插件", Assert.IsType<Label>(Assert.Single(tools.Controls.Cast<Control>())).Text);
    }

    [Fact]
    public void Toolbox_lists_the_tools_and_the_keyword_filters_them()
    {
        AddHostsTool();
        AddFolder("broken", "{ not json");
        using var form = new ToolboxForm();
        var search = TestSupport.Find<TextBox>(form, "_txtSearch");
        var hint = TestSupport.Find<Label>(form, "_lblResultHint");
        var tools = TestSupport.Find<FlowLayoutPanel>(form, "_flpTools");

        // The broken folder counts as one warning and not as a tool.
        Assert.StartsWith("已发现 1 个工具；1 条警告", TestSupport.Find<StatusStrip>(form, "_status").Items[0].Text);
        Assert.Equal("共 1 个工具", hint.Text);

        // "系统" is not in the name "Hosts 编辑", yet it matches, so the search checks more than the
        // displayed name.
        search.Text = "系统";
        Assert.Equal("匹配 1 / 1 个工具", hint.Text);
        Assert.IsType<Button>(Assert.Single(tools.Controls.Cast<Control>()));

        search.Text = "dns";
        Assert.Equal("匹配 0 / 1 个工具", hint.Text);
        Assert.StartsWith("没有匹配的工具", Assert.Single(tools.Controls.Cast<Control>()).Text);
    }

    [Fact]
    public void A_tool_is_launched_once_and_closing_the_toolbox_ends_it()
    {
        AddHostsTool();
        using var form = new ToolboxForm();
        form.Show();
        var button = Assert.IsType<Button>(TestSupport.Find<FlowLayoutPanel>(form, "_flpTools").Controls[0]);
        // The private _running table, keyed by tool id, is read through reflection to reach the
        // launched process.
        var running = (Dictionary<string, Process>)typeof(ToolboxForm)
            .GetField("_running", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(form)!;

        button.PerformClick();
        var proc = running["hosts"];
        // The toolbox disposes its own handle once the tool has exited, so the test watches another.
        using var tool = Process.GetProcessById(proc.Id);
        try
        {
            Assert.False(tool.WaitForExit(2000));

            // A second click while the tool runs must show one message box titled "运维工具箱" and keep
            // the same process.
            var refused = TestSupport.CloseDialogsDuring(form, button.PerformClick);
            Assert.Equal(["运维工具箱"], refused);
            Assert.Same(proc, running["hosts"]);

            // Closing the toolbox must raise no dialog, and the tool must have exited by the time
            // Close returns.
            Assert.Empty(TestSupport.CloseDialogsDuring(form, form.Close));
            Assert.True(tool.HasExited);
        }
        finally
        {
            // Kills the tool if an assert failed while it was still running.
            if (!tool.HasExited)
                tool.Kill();
        }
    }
}
