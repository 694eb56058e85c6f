using System.Collections.Generic;

namespace VelbeLia.Services
{
    /// <summary>One provider's DNS API, as the DNS tool uses it.</summary>
    public interface IDnsGateway
    {
        DnsProvider Provider { get; }

        /// <summary>
        /// The line choices offered in the record dialog for this provider.
        /// </summary>
        IReadOnlyList<DnsLineOption> GetSupportedLines();

        void TestConnection();

        /// <summary>
        /// Callers pass null for no keyword filter.
        /// </summary>
        List<DnsDomainItem> ListDomains(string? keyword);

        List<DnsRecordItem> ListRecords(string domain, string? keyword);

        /// <summary>
        /// Record ids travel as strings. Each gateway converts them to its provider's id type.
        /// </summary>
        string CreateRecord(string domain, string subDomain, string recordType, string recordLine, string value, long? ttl, long? mx);

        void ModifyRecord(string domain, string recordId, string subDomain, string recordType, string recordLine, string value, long? ttl, long? mx);

        void DeleteRecord(string domain, string recordId);
    }
}
