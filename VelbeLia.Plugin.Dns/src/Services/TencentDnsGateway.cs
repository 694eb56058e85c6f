using System;
using System.Collections.Generic;
using TencentCloud.Common;
using TencentCloud.Dnspod.V20210323;
using TencentCloud.Dnspod.V20210323.Models;

namespace VelbeLia.Services
{
    /// <summary>腾讯云 DNSPod API 3.0 网关</summary>
    public sealed class TencentDnsGateway : IDnsGateway
    {
        /// <summary>
        /// The SDK error code that ListRecords treats as the end of the list.
        /// </summary>
        private const string NoDataOfRecord = "ResourceNotFound.NoDataOfRecord";
        private readonly DnspodClient _client;

        /// <summary>DNSPod is not regional, so the region is left empty.</summary>
        public TencentDnsGateway(string secretId, string secretKey)
        {
            _client = new DnspodClient(new Credential { SecretId = secretId, SecretKey = secretKey }, "");
        }

        public DnsProvider Provider => DnsProvider.Tencent;

        /// <summary>
        /// DNSPod takes the Chinese line name itself as the line, so code and display are the same.
        /// </summary>
        private static readonly DnsLineOption[] Lines =
        {
            new("默认", "默认"),
            new("电信", "电信"),
            new("联通", "联通"),
            new("移动", "移动"),
            new("铁通", "铁通"),
            new("教育网", "教育网"),
            new("境外", "境外"),
            new("搜索引擎", "搜索引擎"),
        };

        public IReadOnlyList<DnsLineOption> GetSupportedLines() => Lines;

        /// <summary>One domain on one page; a credential or network error surfaces from the SDK.</summary>
        public void TestConnection()
        {
            // Blocks on the SDK task. The control calls every gateway method inside Task.Run, so
            // the UI thread does not wait here.
            _client.DescribeDomainList(new DescribeDomainListRequest { Offset = 0, Limit = 1 }).GetAwaiter().GetResult();
        }

        /// <summary>Pages through all domains 100 at a time until a page comes back short.</summary>
        public List<DnsDomainItem> ListDomains(string? keyword)
        {
            var list = new List<DnsDomainItem>();
            long offset = 0;
            while (true)
            {
                var req = new DescribeDomainListRequest { Offset = offset, Limit = 100 };
                if (!string.IsNullOrWhiteSpace(keyword))
                    req.Keyword = keyword!.Trim();

                // A null response or DomainList counts as an empty page, which ends the loop
                // below.
                var domains = _client.DescribeDomainList(req).GetAwaiter().GetResult()?.DomainList;
                int count = domains?.Length ?? 0;
                if (domains != null)
                {
                    foreach (var d in domains)
                    {
                        list.Add(new DnsDomainItem
                        {
                            Name = d.Name ?? "",
                            DomainId = d.DomainId?.ToString() ?? "",
                            Status = d.Status,
                            Ttl = (long?)d.TTL,
                            RecordCount = (long?)d.RecordCount,
                            Remark = d.Remark,
                        });
                    }
                }

                // Example: 250 domains take requests at offsets 0, 100 and 200, and the last
                // returns 50 and ends the loop. Exactly 200 domains cost one extra empty request.
                if (count < 100) break;
                offset += 100;
            }
            return list;
        }

        /// <summary>
        /// Pages of 500. DNSPod answers an empty page with NoDataOfRecord, which ends the list.
        /// </summary>
        public List<DnsRecordItem> ListRecords(string domain, string? keyword)
        {
            var list = new List<DnsRecordItem>();
            // ulong because the record request's Offset is unsigned, while the domain request's is
            // long.
            ulong offset = 0;
            while (true)
            {
                var req = new DescribeRecordListRequest { Domain = domain, Offset = offset, Limit = 500 };
                if (!string.IsNullOrWhiteSpace(keyword))
                    req.Keyword = keyword!.Trim();

                RecordListItem[]? records;
                try
                {
                    records = _client.DescribeRecordList(req).GetAwaiter().GetResult()?.RecordList;
                }
                catch (TencentCloudSDKException ex) when (ex.ErrorCode == NoDataOfRecord)
                {
                    break;
                }

                int count = records?.Length ?? 0;
                if (records != null)
                {
                    foreach (var r in records)
                    {
                        list.Add(new DnsRecordItem
                        {
                            RecordId = r.RecordId?.ToString() ?? "",
                            Host = r.Name ?? "",
                            Type = r.Type ?? "",
                            Line = r.Line ?? "默认",
                            Value = r.Value ?? "",
                            Ttl = (long?)r.TTL,
                            Mx = (long?)r.MX,
                            Weight = (long?)r.Weight,
                            Status = r.Status,
                        });
                    }
                }

                // Example: 1200 records take offsets 0, 500 and 1000. With exactly 1000, the third
                // request ends through NoDataOfRecord instead of a short page.
                if (count < 500) break;
                offset += 500;
            }
            return list;
        }

        /// <summary>An empty subdomain maps to "@" and an empty line to "默认".</summary>
        public string CreateRecord(string domain, string subDomain, string recordType, string recordLine, string value, long? ttl, long? mx)
        {
            var req = new CreateRecordRequest
            {
                Domain = domain,
                SubDomain = string.IsNullOrWhiteSpace(subDomain) ? "@" : subDomain,
                RecordType = recordType,
                RecordLine = string.IsNullOrWhiteSpace(recordLine) ? "默认" : recordLine,
                Value = value,
                TTL = (ulong?)ttl,
                MX = (ulong?)mx,
            };
            var resp = _client.CreateRecord(req).GetAwaiter().GetResult();
            // Empty when the response carries no record id.
            return resp?.RecordId?.ToString() ?? "";
        }

        public void ModifyRecord(string domain, string recordId, string subDomain, string recordType, string recordLine, string value, long? ttl, long? mx)
        {
            // ulong.Parse throws FormatException or OverflowException for a non-numeric id, before
            // any request is sent.
            var req = new ModifyRecordRequest
            {
                Domain = domain,
                RecordId = ulong.Parse(recordId),
                SubDomain = string.IsNullOrWhiteSpace(subDomain) ? "@" : subDomain,
                RecordType = recordType,
                RecordLine = string.IsNullOrWhiteSpace(recordLine) ? "默认" : recordLine,
                Value = value,
                TTL = (ulong?)ttl,
                MX = (ulong?)mx,
            };
            _client.ModifyRecord(req).GetAwaiter().GetResult();
        }

        public void DeleteRecord(string domain, string recordId)
        {
            // The id is parsed as in ModifyRecord. A bad id throws before the request.
            var req = new DeleteRecordRequest { Domain = domain, RecordId = ulong.Parse(recordId) };
            _client.DeleteRecord(req).GetAwaiter().GetResult();
        }
    }
}
