using System;
using Tea;
using TencentCloud.Common;

namespace VelbeLia.Services
{
    public static class DnsGatewayFactory
    {
        public static IDnsGateway Create(DnsProvider provider, string secretId, string secretKey) =>
            provider == DnsProvider.Aliyun
                ? new AliyunDnsGateway(secretId, secretKey)
                : new TencentDnsGateway(secretId, secretKey);

        /// <summary>
        /// The text for the error boxes: the provider's error code in brackets where the SDK's
        /// exception carries one, then the message.
        /// </summary>
        public static string FormatError(Exception ex) =>
            ex switch
            {
                TencentCloudSDKException t => $"[{t.ErrorCode}] {t.Message}",
                TeaException a => $"[{a.Code}] {a.Message}",
                _ => ex.Message,
            };
    }
}
