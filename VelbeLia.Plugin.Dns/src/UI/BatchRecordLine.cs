/*
 * Immutable positional record with value equality bundling one batch line's fields.
 */
namespace VelbeLia.UI;

/// <summary>
/// Mx is nullable, so a line may omit it.
/// </summary>
public sealed record BatchRecordLine(string SubDomain, string Type, string Line, string Value, long Ttl, long? Mx);
