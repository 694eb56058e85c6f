// Stand-in for the Alibaba Cloud DNS SDK (AlibabaCloud.SDK.Alidns20150109, AlibabaCloud.OpenApiClient
// and Tea's TeaException): only the members AliyunDnsGateway calls, mapped onto AccountStore, the
// account file aliyun/<AccessKeyId>.json.
using CloudDnsStub;

namespace Tea
{
    public class TeaException(string code, string message) : Exception(message)
    {
        public string Code { get; } = code;
    }
}

namespace AlibabaCloud.OpenApiClient.Models
{
    public class Config
    {
        public string? AccessKeyId { get; set; }
        public string? AccessKeySecret { get; set; }
        public string? Endpoint { get; set; }
    }
}

namespace AlibabaCloud.SDK.Alidns20150109
{
    using AlibabaCloud.OpenApiClient.Models;
    using AlibabaCloud.SDK.Alidns20150109.Models;
    using Tea;
    using static AlibabaCloud.SDK.Alidns20150109.Models.DescribeDomainRecordsResponseBody.DescribeDomainRecordsResponseBodyDomainRecords;
    using static AlibabaCloud.SDK.Alidns20150109.Models.DescribeDomainsResponseBody.DescribeDomainsResponseBodyDomains;

    public class Client(Config config)
    {
        public DescribeDomainsResponse DescribeDomains(DescribeDomainsRequest request) => Call(store =>
        {
            var all = store.Domains(request.KeyWord);
            long pageNumber = request.PageNumber ?? 1, pageSize = request.PageSize ?? 20;
            var page = AccountStore.Page(all, (pageNumber - 1) * pageSize, pageSize);
            return new DescribeDomainsResponse
            {
                Body = new DescribeDomainsResponseBody
                {
                    Domains = new DescribeDomainsResponseBody.DescribeDomainsResponseBodyDomains
                    {
                        Domain = page.Select(d => new DescribeDomainsResponseBodyDomainsDomain
                        {
                            DomainId = d.Id,
                            DomainName = d.Name,
                            AliDomain = d.AliDomain,
                            RecordCount = d.Records.Count,
                            VersionName = d.VersionName,
                        }).ToList(),
                    },
                },
            };
        });

        public DescribeDomainRecordsResponse DescribeDomainRecords(DescribeDomainRecordsRequest request) => Call(store =>
        {
            var all = store.Records(request.DomainName, request.KeyWord);
            long pageNumber = request.PageNumber ?? 1, pageSize = request.PageSize ?? 20;
            var page = AccountStore.Page(all, (pageNumber - 1) * pageSize, pageSize);
            return new DescribeDomainRecordsResponse
            {
                Body = new DescribeDomainRecordsResponseBody
                {
                    DomainRecords = new DescribeDomainRecordsResponseBody.DescribeDomainRecordsResponseBodyDomainRecords
                    {
                        Record = page.Select(r => new DescribeDomainRecordsResponseBodyDomainRecordsRecord
                        {
                            RecordId = r.Id,
                            RR = r.Host,
                            Type = r.Type,
                            Line = r.Line,
                            Value = r.Value,
                            TTL = r.Ttl,
                            Priority = r.Mx,
                            Weight = (int?)r.Weight,
                            Status = r.Status,
                        }).ToList(),
                    },
                },
            };
        });

        public AddDomainRecordResponse AddDomainRecord(AddDomainRecordRequest request) => Call(store =>
            new AddDomainRecordResponse
            {
                Body = new AddDomainRecordResponseBody
                {
                    RecordId = store.Add(request.DomainName,
                        ToStored(request.RR, request.Type, request.Line, request.Value, request.TTL, request.Priority)),
                },
            });

        public UpdateDomainRecordResponse UpdateDomainRecord(UpdateDomainRecordRequest request) => Call(store =>
        {
            store.Update(null, request.RecordId,
                ToStored(request.RR, request.Type, request.Line, request.Value, request.TTL, request.Priority));
            return new UpdateDomainRecordResponse();
        });

        public DeleteDomainRecordResponse DeleteDomainRecord(DeleteDomainRecordRequest request) => Call(store =>
        {
            store.Delete(null, request.RecordId);
            return new DeleteDomainRecordResponse();
        });

        private static StoredRecord ToStored(string? rr, string? type, string? line, string? value, long? ttl, long? priority) => new()
        {
            Host = rr ?? "@",
            Type = type ?? "A",
            Line = line ?? "default",
            Value = value ?? "",
            Ttl = ttl ?? 600,
            Mx = priority,
        };

        private T Call<T>(Func<AccountStore, T> action)
        {
            try
            {
                return action(AccountStore.Open("aliyun", config.AccessKeyId, config.AccessKeySecret));
            }
            catch (StoreException ex)
            {
                var code = ex.Error switch
                {
                    StoreError.UnknownKey => "InvalidAccessKeyId.NotFound",
                    StoreError.WrongSecret => "SignatureDoesNotMatch",
                    StoreError.UnknownDomain => "InvalidDomainName.NoExist",
                    _ => "DomainRecordNotBelongToUser",
                };
                throw new TeaException(code, ex.Message);
            }
        }
    }
}

namespace AlibabaCloud.SDK.Alidns20150109.Models
{
    public class DescribeDomainsRequest
    {
        public long? PageNumber { get; set; }
        public long? PageSize { get; set; }
        public string? KeyWord { get; set; }
    }

    public class DescribeDomainsResponse
    {
        public DescribeDomainsResponseBody? Body { get; set; }
    }

    public class DescribeDomainsResponseBody
    {
        public DescribeDomainsResponseBodyDomains? Domains { get; set; }

        public class DescribeDomainsResponseBodyDomains
        {
            public List<DescribeDomainsResponseBodyDomainsDomain>? Domain { get; set; }

            public class DescribeDomainsResponseBodyDomainsDomain
            {
                public string? DomainId { get; set; }
                public string? DomainName { get; set; }
                public bool? AliDomain { get; set; }
                public long? RecordCount { get; set; }
                public string? VersionName { get; set; }
            }
        }
    }

    public class DescribeDomainRecordsRequest
    {
        public string? DomainName { get; set; }
        public long? PageNumber { get; set; }
        public long? PageSize { get; set; }
        public string? KeyWord { get; set; }
    }

    public class DescribeDomainRecordsResponse
    {
        public DescribeDomainRecordsResponseBody? Body { get; set; }
    }

    public class DescribeDomainRecordsResponseBody
    {
        public DescribeDomainRecordsResponseBodyDomainRecords? DomainRecords { get; set; }

        public class DescribeDomainRecordsResponseBodyDomainRecords
        {
            public List<DescribeDomainRecordsResponseBodyDomainRecordsRecord>? Record { get; set; }

            public class DescribeDomainRecordsResponseBodyDomainRecordsRecord
            {
                public string? RecordId { get; set; }
                public string? RR { get; set; }
                public string? Type { get; set; }
                public string? Line { get; set; }
                public string? Value { get; set; }
                public long? TTL { get; set; }
                public long? Priority { get; set; }
                public int? Weight { get; set; }
                public string? Status { get; set; }
            }
        }
    }

    public class AddDomainRecordRequest
    {
        public string? DomainName { get; set; }
        public string? RR { get; set; }
        public string? Type { get; set; }
        public string? Value { get; set; }
        public string? Line { get; set; }
        public long? TTL { get; set; }
        public long? Priority { get; set; }
    }

    public class AddDomainRecordResponse
    {
        public AddDomainRecordResponseBody? Body { get; set; }
    }

    public class AddDomainRecordResponseBody
    {
        public string? RecordId { get; set; }
    }

    public class UpdateDomainRecordRequest
    {
        public string? RecordId { get; set; }
        public string? RR { get; set; }
        public string? Type { get; set; }
        public string? Value { get; set; }
        public string? Line { get; set; }
        public long? TTL { get; set; }
        public long? Priority { get; set; }
    }

    public class UpdateDomainRecordResponse
    {
    }

    public class DeleteDomainRecordRequest
    {
        public string? RecordId { get; set; }
    }

    public class DeleteDomainRecordResponse
    {
    }
}
