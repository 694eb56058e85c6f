namespace VelbeLia.Contracts;

/// <summary>
/// One tool found under plugins/: what its plugin.json says, and where its EXE and folder are.
/// </summary>
public sealed class PluginDescriptor
{
    public string Id { get; set; } = "";
    public string Name { get; set; } = "";
    public string Description { get; set; } = "";
    public string? Category { get; set; }
    public string ExecutablePath { get; set; } = "";
    public string PluginDirectory { get; set; } = "";
}
