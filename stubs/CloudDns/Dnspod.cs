// Stand-in for the Tencent Cloud DNSPod SDK (TencentCloud.Common, TencentCloud.Dnspod.V20210323): only
// the members the Tencent gateway calls, mapped onto AccountStore, the account file
// tencent/<SecretId>.json.
using CloudDnsStub;

namespace TencentCloud.Common
{
    public class Credential
    {
        public string? SecretId { get; set; }
        public string? SecretKey { get; set; }
    }

    public class TencentCloudSDKException(string message, string errorCode) : Exception(message)
    {
        public string ErrorCode { get; } = errorCode;
    }
}

namespace TencentCloud.Dnspod.V20210323
{
    using TencentCloud.Common;
    using TencentCloud.Dnspod.V20210323.Models;

    /// <summary>The region is taken as the real client takes it; one account file serves them all.</summary>
    public class DnspodClient(Credential credential, string region)
    {
        public Task<DescribeDomainListResponse> DescribeDomainList(DescribeDomainListRequest req) => Call(store =>
        {
            var all = store.Domains(req.Keyword);
            return new DescribeDomainListResponse
            {
                DomainList = AccountStore.Page(all, req.Offset ?? 0, req.Limit ?? 3000).Select(d => new DomainListItem
                {
                    DomainId = ulong.TryParse(d.Id, out var id) ? id : null,
                    Name = d.Name,
                    Status = d.Status,
                    TTL = (ulong?)d.Ttl,
                    Remark = d.Remark,
                    RecordCount = (ulong)d.Records.Count,
                }).ToArray(),
            };
        });

        /// <summary>An empty result is an error here, as DNSPod answers it.</summary>
        public Task<DescribeRecordListResponse> DescribeRecordList(DescribeRecordListRequest req) => Call(store =>
        {
            var all = store.Records(req.Domain, req.Keyword);
            var page = AccountStore.Page(all, (long)(req.Offset ?? 0), (long)(req.Limit ?? 100));
            if (page.Count == 0)
                throw new TencentCloudSDKException("记录列表为空。", "ResourceNotFound.NoDataOfRecord");
            return new DescribeRecordListResponse
            {
                RecordList = page.Select(r => new RecordListItem
                {
                    RecordId = ulong.Parse(r.Id),
                    Name = r.Host,
                    Type = r.Type,
                    Line = r.Line,
                    Value = r.Value,
                    TTL = (ulong)r.Ttl,
                    MX = (ulong?)r.Mx,
                    Weight = (ulong?)r.Weight,
                    Status = r.Status,
                }).ToArray(),
            };
        });

        public Task<CreateRecordResponse> CreateRecord(CreateRecordRequest req) => Call(store =>
            new CreateRecordResponse
            {
                RecordId = ulong.Parse(store.Add(req.Domain,
                    ToStored(req.SubDomain, req.RecordType, req.RecordLine, req.Value, req.TTL, req.MX))),
            });

        public Task<ModifyRecordResponse> ModifyRecord(ModifyRecordRequest req) => Call(store =>
        {
            store.Update(req.Domain, req.RecordId?.ToString(),
                ToStored(req.SubDomain, req.RecordType, req.RecordLine, req.Value, req.TTL, req.MX));
            return new ModifyRecordResponse();
        });

        public Task<DeleteRecordResponse> DeleteRecord(DeleteRecordRequest req) => Call(store =>
        {
            store.Delete(req.Domain, req.RecordId?.ToString());
            return new DeleteRecordResponse();
        });

        /// <summary>
        /// Unlike the DNSPod API, which requires RecordType, RecordLine and Value, this stub fills
        /// in A, 默认 and an empty value when they are missing. SubDomain falls back to @ and TTL to
        /// 600, as the API does.
        /// </summary>
        private static StoredRecord ToStored(string? subDomain, string? type, string? line, string? value, ulong? ttl, ulong? mx) => new()
        {
            Host = string.IsNullOrEmpty(subDomain) ? "@" : subDomain!,
            Type = type ?? "A",
            Line = line ?? "默认",
            Value = value ?? "",
            Ttl = (long)(ttl ?? 600),
            Mx = (long?)mx,
        };

        private Task<T> Call<T>(Func<AccountStore, T> action) => Task.Run(() =>
        {
            try
            {
                return action(AccountStore.Open("tencent", credential.SecretId, credential.SecretKey));
            }
            catch (StoreException ex)
            {
                var code = ex.Error switch
                {
                    StoreError.UnknownKey => "AuthFailure.SecretIdNotFound",
                    StoreError.WrongSecret => "AuthFailure.SignatureFailure",
                    StoreError.UnknownDomain => "InvalidParameterValue.DomainNotExists",
                    _ => "InvalidParameter.RecordIdInvalid",
                };
                throw new TencentCloudSDKException(ex.Message, code);
            }
        });
    }
}

namespace TencentCloud.Dnspod.V20210323.Models
{
    public class DescribeDomainListRequest
    {
        public long? Offset { get; set; }
        public long? Limit { get; set; }
        public string? Keyword { get; set; }
    }

    public class DescribeDomainListResponse
    {
        public DomainListItem[]? DomainList { get; set; }
    }

    public class DomainListItem
    {
        public ulong? DomainId { get; set; }
        public string? Name { get; set; }
        public string? Status { get; set; }
        public ulong? TTL { get; set; }
        public ulong? RecordCount { get; set; }
        public string? Remark { get; set; }
    }

    public class DescribeRecordListRequest
    {
        public string? Domain { get; set; }
        public string? Keyword { get; set; }
        public ulong? Offset { get; set; }
        public ulong? Limit { get; set; }
    }

    public class DescribeRecordListResponse
    {
        public RecordListItem[]? RecordList { get; set; }
    }

    public class RecordListItem
    {
        public ulong? RecordId { get; set; }
        public string? Name { get; set; }
        public string? Type { get; set; }
        public string? Line { get; set; }
        public string? Value { get; set; }
        public ulong? TTL { get; set; }
        public ulong? MX { get; set; }
        public ulong? Weight { get; set; }
        public string? Status { get; set; }
    }

    public class CreateRecordRequest
    {
        public string? Domain { get; set; }
        public string? SubDomain { get; set; }
        public string? RecordType { get; set; }
        public string? RecordLine { get; set; }
        public string? Value { get; set; }
        public ulong? TTL { get; set; }
        public ulong? MX { get; set; }
    }

    public class CreateRecordResponse
    {
        public ulong? RecordId { get; set; }
    }

    public class ModifyRecordRequest
    {
        public string? Domain { get; set; }
        public ulong? RecordId { get; set; }
        public string? SubDomain { get; set; }
        public string? RecordType { get; set; }
        public string? RecordLine { get; set; }
        public string? Value { get; set; }
        public ulong? TTL { get; set; }
        public ulong? MX { get; set; }
    }

    public class ModifyRecordResponse
    {
    }

    public class DeleteRecordRequest
    {
        public string? Domain { get; set; }
        public ulong? RecordId { get; set; }
    }

    public class DeleteRecordResponse
    {
    }
}
