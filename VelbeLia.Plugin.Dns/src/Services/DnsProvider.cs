/*
 * Names the two DNS providers and converts them to and from storage keys and display names. It
 * also defines the provider-neutral domain and record shapes that gateways fill. Parse accepts
 * three aliases for Aliyun and maps anything else, including null or blank, to Tencent. So
 * ToStorageKey followed by Parse round-trips for both values.
 */
using System;

namespace VelbeLia.Services
{
    public enum DnsProvider
    {
        Tencent,
        Aliyun,
    }

    public static class DnsProviderExtensions
    {
        /// <summary>
        /// An unknown value falls back to the Tencent key, the same default that Parse uses.
        /// </summary>
        public static string ToStorageKey(this DnsProvider provider) =>
            provider switch
            {
                DnsProvider.Tencent => "tencent",
                DnsProvider.Aliyun => "aliyun",
                _ => "tencent",
            };

        public static string ToDisplayName(this DnsProvider provider) =>
            provider switch
            {
                DnsProvider.Tencent => "腾讯云 DNSPod",
                DnsProvider.Aliyun => "阿里云 DNS",
                _ => provider.ToString(),
            };

        /// <summary>
        /// Example: "  AliDNS " trims and lowercases to "alidns", which gives Aliyun. "" or
        /// "cloudflare" gives Tencent.
        /// </summary>
        public static DnsProvider Parse(string? key)
        {
            var k = (key ?? "").Trim().ToLowerInvariant();
            return k is "aliyun" or "aliyundns" or "alidns"
                ? DnsProvider.Aliyun
                : DnsProvider.Tencent;
        }
    }

    /// <summary>
    /// A domain row shared by gateways. Fields a provider does not supply stay null, as the Aliyun
    /// gateway does with Ttl.
    /// </summary>
    public sealed class DnsDomainItem
    {
        public string Name { get; set; } = "";
        public string DomainId { get; set; } = "";
        public string? Status { get; set; }
        public long? Ttl { get; set; }
        public long? RecordCount { get; set; }
        public string? Remark { get; set; }
    }

    public sealed class DnsRecordItem
    {
        public string RecordId { get; set; } = "";
        public string Host { get; set; } = "";
        public string Type { get; set; } = "";
        /// <summary>线路代码（腾讯为中文线路名）</summary>
        public string Line { get; set; } = "";
        public string Value { get; set; } = "";
        public long? Ttl { get; set; }
        /// <summary>
        /// MX priority; the Aliyun gateway fills it from the record's Priority.
        /// </summary>
        public long? Mx { get; set; }
        public string? Status { get; set; }
        public long? Weight { get; set; }
    }
}
