/*
 * Immutable value pairing an internal line code with its display text.
 */
namespace VelbeLia.Services;

/// <summary>解析线路下拉的一项（内部线路代码 + 展示文本）。</summary>
public sealed record DnsLineOption(string Code, string Display)
{
    /// <summary>
    /// String conversion yields only Display, hiding Code from rendered text.
    /// </summary>
    public override string ToString() => Display;
}
