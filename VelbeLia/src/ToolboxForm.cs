/*
 * Shows each plugin found by the loader as a button, filters the buttons by search text, and
 * starts a plugin as its own process, keeping at most one tracked process per plugin id. The
 * constructor builds the controls, hooks events, then loads plugins, and loading ends in
 * ApplyFilter, which rebuilds the button panel. A click runs LaunchPlugin, which records the
 * process in _running until its Exited handler removes it. On closing, CloseRunningPlugins asks
 * each tracked process to close and names those still running after three seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GZUpdate.Client.Win;
using VelbeLia.Contracts;
using VelbeLia.Plugins;

namespace VelbeLia;

public partial class ToolboxForm : Form
{
    /// <summary>
    /// Field initializers run before the constructor body, so this exists when InitializeComponent
    /// attaches the search box tooltip to it.
    /// </summary>
    private readonly ToolTip _toolTip = new();
    private readonly List<PluginDescriptor> _allPlugins = [];
    /// <summary>
    /// Keyed by plugin id, ignoring case, so ids differing only in case share one entry.
    /// </summary>
    private readonly Dictionary<string, Process> _running = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Holds the loader errors joined one per line, or stays empty when there were none.
    /// </summary>
    private string _loadWarnings = "";

    public ToolboxForm()
    {
        InitializeComponent();
        // Handlers are hooked only after InitializeComponent, because they attach to controls it
        // creates.
        WireEvents();
        LoadPlugins();
    }

    private void WireEvents()
    {
        _txtSearch.TextChanged += (_, _) => ApplyFilter();

        // With the designer sizes, a client width of 873 minus 8 + 8 padding gives a panel width
        // of 857; 200 is the floor.
        _scrollHost.Resize += (_, _) => UpdateToolPanelWidth();

        Shown += (_, _) =>
        {
            UpdateToolPanelWidth();
            _txtSearch.Focus();
        };

        // The handler never cancels, so the form closes even when tools are still running; the
        // message only tells the user.
        FormClosing += (_, _) =>
        {
            var slow = CloseRunningPlugins();
            if (slow.Count > 0)
                MessageBox.Show(this, $"以下工具仍在运行：{string.Join("、", slow)}", "运维工具箱",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
        };
    }

    private async void BtnCheckUpdate_Click(object? sender, EventArgs e)
    {
        WinUpdateClient.CheckAndUpdate(this, WinUpdateMode.Interactive);
    }

    private void UpdateToolPanelWidth() =>
        _flpTools.Width = Math.Max(200,
            _scrollHost.ClientSize.Width - _scrollHost.Padding.Horizontal);


    private void LoadPlugins()
    {
        var result = PluginLoader.LoadAll();
        _allPlugins.Clear();
        _allPlugins.AddRange(result.Plugins);

        // Errors go to the status tooltip rather than a dialog, and the status text only counts
        // them.
        _loadWarnings = result.Errors.Count > 0
            ? string.Join(Environment.NewLine, result.Errors)
            : "";

        if (result.Errors.Count > 0)
            _statusLabel.Text = $"已发现 {_allPlugins.Count} 个工具；{result.Errors.Count} 条警告（悬停状态栏查看）";
        else
            _statusLabel.Text = $"已发现 {_allPlugins.Count} 个工具";

        _toolTip.SetToolTip(_status,
            string.IsNullOrEmpty(_loadWarnings)
                ? $"插件目录：{PluginLoader.PluginsDirectory}"
                : $"{_loadWarnings}{Environment.NewLine}{Environment.NewLine}插件目录：{PluginLoader.PluginsDirectory}");

        // The current search text is reapplied after loading.
        ApplyFilter();
    }

    private List<string> CloseRunningPlugins()
    {
        var slow = new List<string>();
        // Entries are removed inside the loop, so it walks a copy; removing from the dictionary
        // while enumerating it would throw.
        var snapshot = _running.ToArray();

        foreach (var kv in snapshot)
        {
            var proc = kv.Value;
            if (proc.HasExited)
            {
                _running.Remove(kv.Key);
                continue;
            }

            proc.CloseMainWindow();
            // Each tool gets up to 3000 ms, so several slow tools delay closing by that much each;
            // tools that miss the deadline are not killed.
            if (!proc.WaitForExit(3000))
            {
                // Falls back to the id when no loaded plugin has that id or its name is blank.
                var name = _allPlugins.FirstOrDefault(x => x.Id.Equals(kv.Key, StringComparison.OrdinalIgnoreCase))?.Name;
                slow.Add(string.IsNullOrWhiteSpace(name) ? kv.Key : name);
            }
        }

        return slow;
    }

    private void ApplyFilter()
    {
        // Whitespace-only input trims to empty and shows the full list.
        var keyword = _txtSearch.Text.Trim();
        IEnumerable<PluginDescriptor> filtered = _allPlugins;

        if (keyword.Length > 0)
        {
            // Category may be null and then never matches; the id is compared ordinally, the text
            // fields by the current culture.
            filtered = _allPlugins.Where(p =>
                p.Name.Contains(keyword, StringComparison.CurrentCultureIgnoreCase) ||
                p.Description.Contains(keyword, StringComparison.CurrentCultureIgnoreCase) ||
                (p.Category?.Contains(keyword, StringComparison.CurrentCultureIgnoreCase) ?? false) ||
                p.Id.Contains(keyword, StringComparison.OrdinalIgnoreCase));
        }

        var list = filtered.ToList();
        RenderToolButtons(list);

        // For example, 3 matches out of 12 plugins reads "匹配 3 / 12 个工具".
        _lblResultHint.Text = keyword.Length == 0
            ? $"共 {_allPlugins.Count} 个工具"
            : $"匹配 {list.Count} / {_allPlugins.Count} 个工具";
    }

    private void RenderToolButtons(IReadOnlyList<PluginDescriptor> plugins)
    {
        _flpTools.SuspendLayout();
        _flpTools.Controls.Clear();

        if (plugins.Count == 0)
        {
            var empty = new Label
            {
                AutoSize = true,
                ForeColor = SystemColors.GrayText,
                Padding = new Padding(12),
                Text = _allPlugins.Count == 0
                    ? "未找到可用插件。请在 plugins 子目录中放置 plugin.json 与对应 EXE。"
                    : "没有匹配的工具，请调整检索关键字。",
            };
            _flpTools.Controls.Add(empty);
            _flpTools.ResumeLayout(true);
            return;
        }

        foreach (var plugin in plugins)
            _flpTools.Controls.Add(CreateToolButton(plugin));

        _flpTools.ResumeLayout(true);
    }

    private Button CreateToolButton(PluginDescriptor plugin)
    {
        // A blank category drops the first line, so the text is either category, name and
        // description, or just name and description.
        var categoryLine = string.IsNullOrWhiteSpace(plugin.Category)
            ? ""
            : $"[{plugin.Category}]\r\n";

        var btn = new Button
        {
            Tag = plugin,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            MinimumSize = new Size(240, 88),
            Margin = new Padding(8),
            TextAlign = ContentAlignment.TopLeft,
            Padding = new Padding(10, 8, 8, 8),
            Text = $"{categoryLine}{plugin.Name}\r\n{plugin.Description}",
            UseVisualStyleBackColor = true,
        };

        btn.Click += (_, _) => LaunchPlugin(plugin);
        return btn;
    }

    private void LaunchPlugin(PluginDescriptor plugin)
    {
        // An entry whose process has already exited falls through and is replaced by the new
        // launch.
        if (_running.TryGetValue(plugin.Id, out var existing) && !existing.HasExited)
        {
            MessageBox.Show(this, $"「{plugin.Name}」已在运行中，请在任务栏切换窗口。",
                "运维工具箱", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        try
        {
            var psi = new ProcessStartInfo
            {
                FileName = plugin.ExecutablePath,
                WorkingDirectory = plugin.PluginDirectory,
                UseShellExecute = true,
            };

            // With shell execution, Start may return null when no new process is started, which is
            // reported here.
            var proc = Process.Start(psi);
            if (proc is null)
            {
                MessageBox.Show(this, "无法启动插件进程。", plugin.Name,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _running[plugin.Id] = proc;
            // Exited is only raised when this is set, on the UI thread; the handler then drops the
            // entry, unless a newer launch has replaced it, so the tool can be launched again.
            proc.SynchronizingObject = this;
            proc.EnableRaisingEvents = true;
            proc.Exited += (_, _) =>
            {
                if (_running.TryGetValue(plugin.Id, out var current) && current == proc)
                    _running.Remove(plugin.Id);
                proc.Dispose();
            };
        }
        catch (Exception ex)
        {
            // A failed start, such as a missing executable, leaves _running unchanged.
            MessageBox.Show(this, ex.Message, $"启动 {plugin.Name} 失败",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
