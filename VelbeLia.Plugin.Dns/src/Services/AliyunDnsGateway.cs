/*
 * Wraps the AliDNS OpenAPI client behind IDnsGateway. The constructor builds one SDK client from
 * the key pair and endpoint, and every call reuses it. The listing methods page through results
 * until a short page arrives, mapping SDK models to DnsDomainItem and DnsRecordItem and filling
 * gaps with empty strings or defaults. Record writes turn a blank host into "@" and a blank line
 * into "default" before sending. No SDK exception is caught here, so failures reach the caller
 * unchanged.
 */
using System;
using System.Collections.Generic;
using AlibabaCloud.OpenApiClient.Models;
using AlibabaCloud.SDK.Alidns20150109;
using AlibabaCloud.SDK.Alidns20150109.Models;

namespace VelbeLia.Services
{
    /// <summary>阿里云 AliDNS OpenAPI 2.0 网关</summary>
    public sealed class AliyunDnsGateway : IDnsGateway
    {
        /// <summary>
        /// The single SDK client created in the constructor and shared by every request this
        /// gateway makes.
        /// </summary>
        private readonly Client _client;

        public AliyunDnsGateway(string accessKeyId, string accessKeySecret, string endpoint = "alidns.aliyuncs.com")
        {
            var config = new Config
            {
                AccessKeyId = accessKeyId,
                AccessKeySecret = accessKeySecret,
                Endpoint = endpoint,
            };
            _client = new Client(config);
        }

        public DnsProvider Provider => DnsProvider.Aliyun;

        /// <summary>
        /// The fixed line codes and their display names returned by GetSupportedLines, in the order
        /// the line picker will list them.
        /// </summary>
        private static readonly DnsLineOption[] Lines =
        {
            new("default", "默认"),
            new("telecom", "电信"),
            new("unicom", "联通"),
            new("mobile", "移动"),
            new("edu", "教育网"),
            new("oversea", "境外"),
            new("search", "搜索引擎"),
            new("internal", "国内"),
        };

        public IReadOnlyList<DnsLineOption> GetSupportedLines() => Lines;

        /// <summary>
        /// Asks for one domain from the first page only. Success shows the credentials and endpoint
        /// work, and any SDK exception propagates to the caller.
        /// </summary>
        public void TestConnection()
        {
            _client.DescribeDomains(new DescribeDomainsRequest { PageNumber = 1, PageSize = 1 });
        }

        public List<DnsDomainItem> ListDomains(string keyword)
        {
            var list = new List<DnsDomainItem>();
            // Pages are 1-based, and the loop stops once a page returns fewer than 100 domains.
            // Example: 230 domains take pages of 100, 100 and 30, so three calls. Exactly 200
            // domains need a third call that returns 0.
            long pageNumber = 1;
            while (true)
            {
                var req = new DescribeDomainsRequest
                {
                    PageNumber = pageNumber,
                    PageSize = 100,
                };
                if (!string.IsNullOrWhiteSpace(keyword))
                    req.KeyWord = keyword.Trim();

                var resp = _client.DescribeDomains(req);
                // A null at any level of the response counts as an empty page, which also ends the
                // loop.
                var domains = resp?.Body?.Domains?.Domain;
                int count = domains?.Count ?? 0;
                if (domains != null)
                {
                    foreach (var d in domains)
                    {
                        list.Add(new DnsDomainItem
                        {
                            Name = d.DomainName ?? "",
                            DomainId = d.DomainId ?? "",
                            Status = d.AliDomain == true ? "AliDomain" : null,
                            Ttl = null,
                            RecordCount = d.RecordCount,
                            Remark = d.VersionName,
                        });
                    }
                }

                if (count < 100) break;
                pageNumber++;
            }
            return list;
        }

        public List<DnsRecordItem> ListRecords(string domain, string keyword)
        {
            var list = new List<DnsRecordItem>();
            // Same paging as ListDomains, but with 500 records per page.
            long pageNumber = 1;
            while (true)
            {
                var req = new DescribeDomainRecordsRequest
                {
                    DomainName = domain,
                    PageNumber = pageNumber,
                    PageSize = 500,
                };
                if (!string.IsNullOrWhiteSpace(keyword))
                    req.KeyWord = keyword.Trim();

                var resp = _client.DescribeDomainRecords(req);
                var records = resp?.Body?.DomainRecords?.Record;
                int count = records?.Count ?? 0;
                if (records != null)
                {
                    foreach (var r in records)
                    {
                        list.Add(new DnsRecordItem
                        {
                            RecordId = r.RecordId ?? "",
                            Host = r.RR ?? "",
                            Type = r.Type ?? "",
                            Line = r.Line ?? "default",
                            Value = r.Value ?? "",
                            Ttl = r.TTL,
                            Mx = r.Priority,
                            Weight = r.Weight == null ? null : Convert.ToInt64(r.Weight),
                            Status = r.Status,
                        });
                    }
                }

                if (count < 500) break;
                pageNumber++;
            }
            return list;
        }

        public string CreateRecord(string domain, string subDomain, string recordType, string recordLine, string value, long? ttl, long? mx)
        {
            var req = new AddDomainRecordRequest
            {
                DomainName = domain,
                RR = string.IsNullOrWhiteSpace(subDomain) ? "@" : subDomain,
                Type = recordType,
                Value = value,
                Line = string.IsNullOrWhiteSpace(recordLine) ? "default" : recordLine,
                TTL = ttl,
                Priority = mx,
            };
            var resp = _client.AddDomainRecord(req);
            return resp?.Body?.RecordId ?? "";
        }

        /// <summary>
        /// The record is addressed by recordId alone, and every field is sent again. The domain
        /// parameter is accepted but not put into the request.
        /// </summary>
        public void ModifyRecord(string domain, string recordId, string subDomain, string recordType, string recordLine, string value, long? ttl, long? mx)
        {
            var req = new UpdateDomainRecordRequest
            {
                RecordId = recordId,
                RR = string.IsNullOrWhiteSpace(subDomain) ? "@" : subDomain,
                Type = recordType,
                Value = value,
                Line = string.IsNullOrWhiteSpace(recordLine) ? "default" : recordLine,
                TTL = ttl,
                Priority = mx,
            };
            _client.UpdateDomainRecord(req);
        }

        public void DeleteRecord(string domain, string recordId)
        {
            // Only the record id is sent; domain is not used.
            var req = new DeleteDomainRecordRequest { RecordId = recordId };
            _client.DeleteDomainRecord(req);
        }
    }
}
