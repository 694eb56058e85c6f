using VelbeLia.Services;

namespace VelbeLia.Data;

/// <summary>A saved API profile, its secret already decrypted.</summary>
public sealed class ApiProfileRecord
{
    public long Id { get; init; }
    public string DisplayName { get; init; } = "";
    public DnsProvider Provider { get; init; }
    public string SecretId { get; init; } = "";
    public string SecretKey { get; init; } = "";
}
