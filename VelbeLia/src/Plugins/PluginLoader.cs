using System.Text.Json;
using VelbeLia.Contracts;

namespace VelbeLia.Plugins;

public sealed class PluginLoadResult
{
    public List<PluginDescriptor> Plugins { get; } = [];
    public List<string> Errors { get; } = [];
}

/// <summary>
/// Finds the tools in plugins/&lt;folder&gt;/plugin.json beside VelbeLia.exe.
/// </summary>
public static class PluginLoader
{
    private static readonly JsonSerializerOptions JsonOptions = new() { PropertyNameCaseInsensitive = true };

    public static string PluginsDirectory => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins");

    /// <summary>
    /// A folder that cannot give a tool gives one warning naming the folder and the reason. A missing
    /// plugins folder gives neither tools nor warnings.
    /// </summary>
    public static PluginLoadResult LoadAll()
    {
        var result = new PluginLoadResult();
        if (!Directory.Exists(PluginsDirectory))
            return result;

        foreach (var dir in Directory.GetDirectories(PluginsDirectory).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
        {
            var folder = Path.GetFileName(dir);
            var manifestPath = Path.Combine(dir, "plugin.json");
            if (!File.Exists(manifestPath))
            {
                result.Errors.Add($"{folder}：缺少 plugin.json");
                continue;
            }

            Manifest? manifest;
            try
            {
                manifest = JsonSerializer.Deserialize<Manifest>(File.ReadAllText(manifestPath), JsonOptions);
            }
            catch (Exception ex) when (ex is JsonException or IOException or UnauthorizedAccessException)
            {
                result.Errors.Add($"{folder}：plugin.json 无法读取（{ex.Message}）");
                continue;
            }

            if (string.IsNullOrWhiteSpace(manifest?.Id) || string.IsNullOrWhiteSpace(manifest!.Name) ||
                string.IsNullOrWhiteSpace(manifest.Executable))
            {
                result.Errors.Add($"{folder}：plugin.json 缺少 id、name 或 executable");
                continue;
            }

            var exePath = Path.Combine(dir, manifest.Executable);
            if (!File.Exists(exePath))
            {
                result.Errors.Add($"{folder}：找不到 {manifest.Executable}");
                continue;
            }

            result.Plugins.Add(new PluginDescriptor
            {
                Id = manifest.Id!,
                Name = manifest.Name!,
                Description = manifest.Description ?? "",
                Category = manifest.Category,
                ExecutablePath = exePath,
                PluginDirectory = dir,
            });
        }

        return result;
    }

    private sealed class Manifest
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public string? Category { get; set; }
        public string? Executable { get; set; }
    }
}
