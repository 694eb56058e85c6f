using System.Security.Cryptography;
using System.Text;

namespace VelbeLia.Security;

/// <summary>DPAPI for the current user: only this user on this machine can read the secret back.</summary>
public static class SecretProtector
{
    public static byte[] Protect(string secret) =>
        ProtectedData.Protect(Encoding.UTF8.GetBytes(secret), null, DataProtectionScope.CurrentUser);

    public static string Unprotect(byte[] blob) =>
        Encoding.UTF8.GetString(ProtectedData.Unprotect(blob, null, DataProtectionScope.CurrentUser));
}
