/*
 * Stores API credential profiles in a local SQLite file, and each public method opens its own
 * connection and closes it on return. The constructor creates the table and a unique name index if
 * they are absent, then adds the provider column to older tables, so every later query can select
 * it. Secret keys pass through SecretProtector on write and on read, so only the protected bytes
 * reach the disk while callers get plain records. Listing returns rows in sort_order then id
 * order, and Upsert either updates a row by id or appends a new one at the next sort position.
 */
using Microsoft.Data.Sqlite;
using VelbeLia.Infrastructure;
using VelbeLia.Security;
using VelbeLia.Services;

namespace VelbeLia.Data;

public sealed class ProfileRepository
{
    public ProfileRepository()
    {
        // Schema setup runs on every construction, and it can repeat safely because of IF NOT
        // EXISTS and the column check below.
        Initialize();
    }

    private void Initialize()
    {
        using var conn = Open();
        using (var cmd = conn.CreateCommand())
        {
            cmd.CommandText = """
            CREATE TABLE IF NOT EXISTS api_profiles (
              id INTEGER PRIMARY KEY AUTOINCREMENT,
              display_name TEXT NOT NULL,
              secret_id TEXT NOT NULL,
              secret_key_protected BLOB NOT NULL,
              sort_order INTEGER NOT NULL DEFAULT 0
            );
            CREATE UNIQUE INDEX IF NOT EXISTS ix_api_profiles_display_name ON api_profiles(display_name);
            """;
            cmd.ExecuteNonQuery();
        }

        // SQLite's ADD COLUMN has no IF NOT EXISTS form, hence the check. The NOT NULL default
        // fills existing rows with a fixed provider key, so Parse in the readers always receives a
        // value.
        if (!ColumnExists(conn, "api_profiles", "provider"))
        {
            using var cmd = conn.CreateCommand();
            cmd.CommandText = "ALTER TABLE api_profiles ADD COLUMN provider TEXT NOT NULL DEFAULT 'tencent';";
            cmd.ExecuteNonQuery();
        }
    }

    private static bool ColumnExists(SqliteConnection conn, string table, string column)
    {
        using var cmd = conn.CreateCommand();
        cmd.CommandText = $"PRAGMA table_info({table});";
        using var reader = cmd.ExecuteReader();
        var nameOrdinal = reader.GetOrdinal("name");
        while (reader.Read())
        {
            if (string.Equals(reader.GetString(nameOrdinal), column, StringComparison.OrdinalIgnoreCase))
                return true;
        }

        return false;
    }

    private static SqliteConnection Open()
    {
        // Nothing is shared between calls, and each caller must dispose the connection it
        // receives.
        var conn = new SqliteConnection($"Data Source={AppPaths.DatabaseFilePath}");
        conn.Open();
        return conn;
    }

    public IReadOnlyList<ApiProfileRecord> ListProfiles()
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = """
        SELECT id, display_name, provider, secret_id, secret_key_protected
        FROM api_profiles
        ORDER BY sort_order ASC, id ASC
        """;
        using var reader = cmd.ExecuteReader();
        var list = new List<ApiProfileRecord>();
        var oId = reader.GetOrdinal("id");
        var oName = reader.GetOrdinal("display_name");
        var oProv = reader.GetOrdinal("provider");
        var oSid = reader.GetOrdinal("secret_id");
        var oSk = reader.GetOrdinal("secret_key_protected");
        // Rows with the same sort_order, such as two rows holding the column default of 0, fall
        // back to id order.
        while (reader.Read())
        {
            // If Unprotect throws on any row, the whole listing call fails and no partial list is
            // returned.
            var blob = (byte[])reader[oSk];
            list.Add(new ApiProfileRecord
            {
                Id = reader.GetInt64(oId),
                DisplayName = reader.GetString(oName),
                Provider = DnsProviderExtensions.Parse(reader.GetString(oProv)),
                SecretId = reader.GetString(oSid),
                SecretKey = SecretProtector.Unprotect(blob),
            });
        }

        return list;
    }

    public ApiProfileRecord? GetById(long id)
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = """
        SELECT id, display_name, provider, secret_id, secret_key_protected
        FROM api_profiles WHERE id = $id
        """;
        cmd.Parameters.AddWithValue("$id", id);
        using var reader = cmd.ExecuteReader();
        // id is the primary key, so at most one row comes back. Ordinals are looked up only after
        // a row is known to exist.
        if (!reader.Read())
            return null;

        var oId = reader.GetOrdinal("id");
        var oName = reader.GetOrdinal("display_name");
        var oProv = reader.GetOrdinal("provider");
        var oSid = reader.GetOrdinal("secret_id");
        var oSk = reader.GetOrdinal("secret_key_protected");
        var blob = (byte[])reader[oSk];
        return new ApiProfileRecord
        {
            Id = reader.GetInt64(oId),
            DisplayName = reader.GetString(oName),
            Provider = DnsProviderExtensions.Parse(reader.GetString(oProv)),
            SecretId = reader.GetString(oSid),
            SecretKey = SecretProtector.Unprotect(blob),
        };
    }

    public long Upsert(string displayName, DnsProvider provider, string secretId, string secretKey, long? existingId)
    {
        // The key is protected before the transaction opens, so the connection is not held during
        // that work.
        var protectedBlob = SecretProtector.Protect(secretKey);
        using var conn = Open();
        using var tx = conn.BeginTransaction();
        if (existingId is { } id)
        {
            using var cmd = conn.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = """
            UPDATE api_profiles
            SET display_name = $name,
                provider = $provider,
                secret_id = $sid,
                secret_key_protected = $sk
            WHERE id = $id
            """;
            // Names and secret ids are trimmed before they are stored. Because display_name has a
            // unique index, " A" and "A" collide, and a duplicate name makes the statement throw.
            cmd.Parameters.AddWithValue("$name", displayName.Trim());
            cmd.Parameters.AddWithValue("$provider", provider.ToStorageKey());
            cmd.Parameters.AddWithValue("$sid", secretId.Trim());
            cmd.Parameters.AddWithValue("$sk", protectedBlob);
            cmd.Parameters.AddWithValue("$id", id);
            // A count of zero means the id no longer exists. Throwing before Commit lets the
            // transaction's disposal roll the update back.
            if (cmd.ExecuteNonQuery() != 1)
                throw new InvalidOperationException("更新配置失败：记录不存在。");
            tx.Commit();
            return id;
        }

        using (var cmd = conn.CreateCommand())
        {
            cmd.Transaction = tx;
            cmd.CommandText = """
            INSERT INTO api_profiles (display_name, provider, secret_id, secret_key_protected, sort_order)
            VALUES ($name, $provider, $sid, $sk, (SELECT IFNULL(MAX(sort_order), 0) + 1 FROM api_profiles))
            """;
            cmd.Parameters.AddWithValue("$name", displayName.Trim());
            cmd.Parameters.AddWithValue("$provider", provider.ToStorageKey());
            cmd.Parameters.AddWithValue("$sid", secretId.Trim());
            cmd.Parameters.AddWithValue("$sk", protectedBlob);
            cmd.ExecuteNonQuery();
        }

        using (var idCmd = conn.CreateCommand())
        {
            idCmd.Transaction = tx;
            // last_insert_rowid is tracked per connection, so it must run on the insert's
            // connection, inside the same transaction and before the commit.
            idCmd.CommandText = "SELECT last_insert_rowid();";
            var newId = (long)idCmd.ExecuteScalar()!;
            tx.Commit();
            return newId;
        }
    }

    public void Delete(long id)
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "DELETE FROM api_profiles WHERE id = $id";
        cmd.Parameters.AddWithValue("$id", id);
        // An id that does not exist deletes nothing and raises no error.
        cmd.ExecuteNonQuery();
    }
}
