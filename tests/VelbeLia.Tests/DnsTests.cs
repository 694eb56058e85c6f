/*
 * Tests the DNS tool for both providers: the gateways from DnsGatewayFactory, the DnsToolControl
 * window, BatchImportDialog.ParseLines, RecordEditDialog and ProfileRepository. The constructor
 * writes the same two-domain account for each provider into a fresh folder named by
 * VELBELIA_DNS_STUB_DIR, and the gateways the tests build read those files, so every test starts
 * from the same records. UI tests set a WindowsFormsSynchronizationContext, click buttons, and
 * pump messages with TestSupport.WaitFor until the grids reach the expected row counts. Modal
 * dialogs are answered through TestSupport.CloseDialogsDuring.
 */
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using VelbeLia.Data;
using VelbeLia.Infrastructure;
using VelbeLia.Services;
using VelbeLia.Tools.Dns;
using VelbeLia.UI;
using Xunit;

namespace VelbeLia.Tests;

/// <summary>
/// Each test gets account files of both providers under its own VELBELIA_DNS_STUB_DIR; the profile
/// database lies under the XDG_DATA_HOME that the test command sets.
/// </summary>
public class DnsTests : IDisposable
{
    /// <summary>
    /// Written into every account file and used by Gateway; tests that expect a failure pass a
    /// different value, such as "wrong".
    /// </summary>
    private const string Secret = "s3cret";
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder and freshly
    /// written accounts.
    /// </summary>
    private readonly string _stubDir = TestSupport.NewTempDir();

    public DnsTests()
    {
        // The variable must be set before the accounts are written and any gateway is created,
        // because both go through this folder.
        Environment.SetEnvironmentVariable("VELBELIA_DNS_STUB_DIR", _stubDir);
        WriteAccount(DnsProvider.Tencent);
        WriteAccount(DnsProvider.Aliyun);
    }

    public void Dispose() => Environment.SetEnvironmentVariable("VELBELIA_DNS_STUB_DIR", null);

    /// <summary>
    /// The key id also names the account file, so a gateway built with any other id, such as
    /// "nobody", finds no account.
    /// </summary>
    private static string KeyId(DnsProvider provider) => provider == DnsProvider.Aliyun ? "LTAItest" : "AKIDtest";

    /// <summary>
    /// Each provider's own name for the default resolution line; the records use it, and
    /// RecordEditDialog for Tencent reports it as its default line.
    /// </summary>
    private static string DefaultLine(DnsProvider provider) => provider == DnsProvider.Aliyun ? "default" : "默认";

    /// <summary>
    /// Gives &lt;folder&gt;/&lt;provider.ToStorageKey()&gt;/&lt;key id&gt;.json, e.g. LTAItest.json
    /// for Aliyun.
    /// </summary>
    private string AccountPath(DnsProvider provider) =>
        Path.Combine(_stubDir, provider.ToStorageKey(), KeyId(provider) + ".json");

    private void WriteAccount(DnsProvider provider)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(AccountPath(provider))!);
        // Account: example.com with A record www (id 11) and MX record @ (id 12, priority 5), plus
        // an empty example.org; with $$ a single brace stays literal JSON and only {{...}}
        // interpolates.
        File.WriteAllText(AccountPath(provider), $$"""
            { "secret": "{{Secret}}", "domains": [
              { "id": "1", "name": "example.com", "records": [
                { "id": "11", "host": "www", "type": "A", "line": "{{DefaultLine(provider)}}", "value": "203.0.113.10", "ttl": 600 },
                { "id": "12", "host": "@", "type": "MX", "line": "{{DefaultLine(provider)}}", "value": "mail.example.com", "ttl": 600, "mx": 5 } ] },
              { "id": "2", "name": "example.org", "records": [] } ] }
            """);
    }

    /// <summary>
    /// Gateway with the matching key id and secret, so its calls should succeed.
    /// </summary>
    private static IDnsGateway Gateway(DnsProvider provider) => DnsGatewayFactory.Create(provider, KeyId(provider), Secret);

    /// <summary>The DNS tool in a shown window, with the provider and its key entered and 解析管理 open.</summary>
    private static Form OpenToolOnRecordsTab(DnsProvider provider)
    {
        // The context must be set before the control is created, so background loads post their
        // results back to this thread, where WaitFor and DoEvents deliver them.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        var form = new Form();
        form.Controls.Add(new DnsToolControl { Dock = DockStyle.Fill });
        form.Show();
        // Index 0 is Tencent and 1 is Aliyun, the same mapping the relabel test relies on.
        TestSupport.Find<ComboBox>(form, "_comboProvider").SelectedIndex = provider == DnsProvider.Aliyun ? 1 : 0;
        TestSupport.Find<TextBox>(form, "_txtSecretId").Text = KeyId(provider);
        TestSupport.Find<TextBox>(form, "_txtSecretKey").Text = Secret;
        TestSupport.Find<TabControl>(form, "_tabs").SelectedIndex = 1;
        return form;
    }

    [Theory]
    [InlineData(DnsProvider.Tencent, "[AuthFailure.SignatureFailure]", "[AuthFailure.SecretIdNotFound]")]
    [InlineData(DnsProvider.Aliyun, "[SignatureDoesNotMatch]", "[InvalidAccessKeyId.NotFound]")]
    public void Test_connection_succeeds_with_the_right_key_and_fails_with_the_providers_code(
        DnsProvider provider, string wrongSecretCode, string unknownKeyCode)
    {
        // The right key must not throw; a wrong secret and an unknown key id must each fail, and
        // FormatError must start its text with the provider's bracketed code.
        Gateway(provider).TestConnection();

        var wrong = Record.Exception(() => DnsGatewayFactory.Create(provider, KeyId(provider), "wrong").TestConnection());
        Assert.StartsWith(wrongSecretCode, DnsGatewayFactory.FormatError(wrong));
        var unknown = Record.Exception(() => DnsGatewayFactory.Create(provider, "nobody", Secret).TestConnection());
        Assert.StartsWith(unknownKeyCode, DnsGatewayFactory.FormatError(unknown));
    }

    [Theory]
    [InlineData(DnsProvider.Tencent)]
    [InlineData(DnsProvider.Aliyun)]
    public void Domains_are_listed_and_filtered(DnsProvider provider)
    {
        var gateway = Gateway(provider);

        // A null filter lists both domains in file order; "ORG" still finds example.org, so the
        // filter ignores case and matches part of the name.
        Assert.Equal(["example.com", "example.org"], gateway.ListDomains(null).Select(d => d.Name));
        var org = Assert.Single(gateway.ListDomains("ORG"));
        Assert.Equal("example.org", org.Name);
        Assert.Equal(0, org.RecordCount);
    }

    [Theory]
    [InlineData(DnsProvider.Tencent)]
    [InlineData(DnsProvider.Aliyun)]
    public void Records_of_a_domain_are_listed_and_filtered(DnsProvider provider)
    {
        var gateway = Gateway(provider);

        var all = gateway.ListRecords("example.com", null);
        // Records come back in file order, and Mx holds the priority 5 of the @ record.
        Assert.Equal(["www", "@"], all.Select(r => r.Host));
        Assert.Equal(5, all[1].Mx);
        Assert.Equal(DefaultLine(provider), all[0].Line);
        // "203.0.113" matches only www's value, so the record filter also looks at values, by
        // part.
        Assert.Equal("11", Assert.Single(gateway.ListRecords("example.com", "203.0.113")).RecordId);
        Assert.Empty(gateway.ListRecords("example.com", "nothing-matches"));
        Assert.Empty(gateway.ListRecords("example.org", null));
    }

    [Theory]
    [InlineData(DnsProvider.Tencent)]
    [InlineData(DnsProvider.Aliyun)]
    public void Records_are_added_edited_and_deleted(DnsProvider provider)
    {
        var gateway = Gateway(provider);
        // Takes the second supported line, so each provider must offer at least two lines.
        var line = gateway.GetSupportedLines()[1].Code;

        // TTL 300 and no MX priority; the returned id is what the edit and the deletes use.
        var id = gateway.CreateRecord("example.com", "api", "A", line, "192.0.2.1", 300, null);
        gateway.ModifyRecord("example.com", id, "api", "A", line, "192.0.2.2", 120, null);
        var edited = Assert.Single(gateway.ListRecords("example.com", "api"));
        // The filter "api" must find only the new record; the tuple checks value, TTL and line in
        // one comparison.
        Assert.Equal(("192.0.2.2", 120L, line), (edited.Value, edited.Ttl!.Value, edited.Line));

        gateway.DeleteRecord("example.com", id);
        Assert.Equal(["www", "@"], gateway.ListRecords("example.com", null).Select(r => r.Host));

        // A second delete of the same id must fail rather than pass quietly.
        Assert.NotNull(Record.Exception(() => gateway.DeleteRecord("example.com", id)));
    }

    [Theory]
    [InlineData(DnsProvider.Tencent)]
    [InlineData(DnsProvider.Aliyun)]
    public void The_tool_batch_imports_into_the_picked_domain_and_batch_deletes_the_selected_rows(DnsProvider provider)
    {
        using var form = OpenToolOnRecordsTab(provider);
        var records = TestSupport.Find<DataGridView>(form, "_gridRecords");
        var line = DefaultLine(provider);

        // Loading the domains picks the first, example.com, and lists its two records.
        TestSupport.Find<Button>(form, "_btnRefreshDomains").PerformClick();
        // WaitFor gives up after ten seconds without failing, so a load that never arrives only
        // shows up in the asserts that follow.
        TestSupport.WaitFor(() => records.Rows.Count == 2);

        // Set only when a dialog other than the import dialog appears, i.e. the confirmation after
        // the import; the action pumps messages until then.
        var answered = false;
        TestSupport.CloseDialogsDuring(form, () =>
        {
            TestSupport.Find<Button>(form, "_btnBatchImport").PerformClick();
            TestSupport.WaitFor(() => answered);
        }, dialog =>
        {
            if (dialog is BatchImportDialog)
            {
                // One comma line and one tab line; the MX line gives no priority, yet the listing
                // below expects priority 5 for it.
                dialog.Controls.OfType<TextBox>().Single().Text = $"imp,A,{line},192.0.2.7,600\nmx\tMX\t{line}\tmx2.example.com\t600";
                dialog.DialogResult = DialogResult.OK;
                return;
            }

            answered = true;
            dialog.DialogResult = DialogResult.Yes;
        });
        var gateway = Gateway(provider);
        // Imported records are appended after the existing two, in input order.
        Assert.Equal([("www", null), ("@", 5L), ("imp", null), ("mx", 5L)],
            gateway.ListRecords("example.com", null).Select(r => (r.Host, r.Mx)));

        // The grid must refresh to four rows before rows can be selected.
        TestSupport.WaitFor(() => records.Rows.Count == 4);
        records.ClearSelection();
        // Rows 0 and 2 are www and imp, so the batch delete with Yes must leave @ and mx.
        records.Rows[0].Selected = true;
        records.Rows[2].Selected = true;
        TestSupport.CloseDialogsDuring(form, () =>
        {
            TestSupport.Find<Button>(form, "_btnBatchDelete").PerformClick();
            TestSupport.WaitFor(() => records.Rows.Count == 2);
        }, dialog => dialog.DialogResult = DialogResult.Yes);
        Assert.Equal(["@", "mx"], gateway.ListRecords("example.com", null).Select(r => r.Host));
    }

    [Fact]
    public void The_tool_keeps_the_records_of_the_last_picked_domain_when_an_earlier_load_ends_later()
    {
        // big.example's 2500 records take five pages, so its load ends after example.com's one page.
        var bigRecords = string.Join(",", Enumerable.Range(100, 2500).Select(i =>
            $$"""{ "id": "{{i}}", "host": "h{{i}}", "type": "A", "line": "默认", "value": "198.51.100.1", "ttl": 600 }"""));
        // Ids run from 100 to 2599; big.example comes first, so it is the domain picked when the
        // list loads.
        File.WriteAllText(AccountPath(DnsProvider.Tencent), $$"""
            { "secret": "{{Secret}}", "domains": [
              { "id": "3", "name": "big.example", "records": [ {{bigRecords}} ] },
              { "id": "1", "name": "example.com", "records": [
                { "id": "11", "host": "www", "type": "A", "line": "默认", "value": "203.0.113.10", "ttl": 600 } ] } ] }
            """);
        using var form = OpenToolOnRecordsTab(DnsProvider.Tencent);
        var domains = TestSupport.Find<DataGridView>(form, "_gridDomains");
        var records = TestSupport.Find<DataGridView>(form, "_gridRecords");

        // Listing the domains starts big.example's load; example.com is picked while it runs.
        TestSupport.Find<Button>(form, "_btnRefreshDomains").PerformClick();
        TestSupport.WaitFor(() => domains.Rows.Count == 2);
        // Picks example.com while big.example's load is still running.
        domains.CurrentCell = domains.Rows[1].Cells[0];
        TestSupport.WaitFor(() => records.Rows.Count == 1);
        // The same listing here lets big.example's load end before the grid is read again.
        Gateway(DnsProvider.Tencent).ListRecords("big.example", null);
        Application.DoEvents();

        // One www row means the late big.example result did not replace the grid.
        Assert.Equal("www", Assert.Single(records.Rows.Cast<DataGridViewRow>()).Cells["Host"].Value);
    }

    [Fact]
    public void ParseLines_skips_comments_trims_fields_and_refuses_bad_lines()
    {
        // The comment line and the blank line are skipped and fields are trimmed; the doubled tab
        // adds no column; on the last line "abc" is not a number, so the priority becomes null and
        // the line is still kept.
        var rows = BatchImportDialog.ParseLines(
            "# comment\n\n www , A , default , 192.0.2.1 , 600 \nmx\t\tMX\tdefault\tmx.example.com\t 300 \t10\nx,MX,default,v,60,abc");

        Assert.Equal(
            [
                new BatchRecordLine("www", "A", "default", "192.0.2.1", 600, null),
                new BatchRecordLine("mx", "MX", "default", "mx.example.com", 300, 10),
                new BatchRecordLine("x", "MX", "default", "v", 60, null),
            ],
            rows);
        // Comma columns are not dropped when blank, so an empty host still counts as a column.
        Assert.Equal("", Assert.Single(BatchImportDialog.ParseLines(",A,default,v,60")).SubDomain);
        // Blank tab columns are dropped, so the second line keeps only four fields and is refused;
        // one bad line fails the whole call even though the first line is valid.
        Assert.Throws<FormatException>(() => BatchImportDialog.ParseLines("ok,A,default,v,60\nbad\t\tA\tdefault\t60"));
        // A TTL that is not a number is refused.
        Assert.Throws<FormatException>(() => BatchImportDialog.ParseLines("www,A,default,v,ten"));
    }

    [Fact]
    public void Profiles_are_saved_updated_and_deleted_with_the_secret_protected()
    {
        var repository = new ProfileRepository();
        // The database under XDG_DATA_HOME outlives a single test, so a unique name avoids
        // clashing with earlier rows.
        var name = "profile-" + Guid.NewGuid().ToString("N");

        // The last argument null inserts; the name and key id must come back trimmed.
        var id = repository.Upsert($"  {name}  ", DnsProvider.Tencent, " AKIDtest ", "secret-key", null);
        var saved = repository.GetById(id)!;
        Assert.Equal((name, DnsProvider.Tencent, "AKIDtest", "secret-key"), (saved.DisplayName, saved.Provider, saved.SecretId, saved.SecretKey));
        using (var conn = new SqliteConnection($"Data Source={AppPaths.DatabaseFilePath}"))
        {
            conn.Open();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT secret_key_protected FROM api_profiles WHERE id = $id";
            cmd.Parameters.AddWithValue("$id", id);
            // The stored column is read as raw bytes, and the plain key must not appear in them as
            // UTF-8.
            Assert.DoesNotContain("secret-key", System.Text.Encoding.UTF8.GetString((byte[])cmd.ExecuteScalar()!));
        }

        // Passing the id updates that row in place and returns the same id.
        Assert.Equal(id, repository.Upsert(name, DnsProvider.Aliyun, "LTAItest", "other", id));
        Assert.Equal(DnsProvider.Aliyun, repository.ListProfiles().Single(p => p.Id == id).Provider);
        // The same display name for a new row must fail inside SQLite, so names are unique in the
        // table.
        Assert.Throws<SqliteException>(() => repository.Upsert(name, DnsProvider.Tencent, "x", "y", null));
        // An update of an id with no row, such as id + 1000, must fail.
        Assert.Throws<InvalidOperationException>(() => repository.Upsert(name, DnsProvider.Tencent, "x", "y", id + 1000));

        repository.Delete(id);
        Assert.Null(repository.GetById(id));
        // Deleting an id that no longer exists must not throw.
        repository.Delete(id);
    }

    [Fact]
    public void Switching_the_provider_relabels_the_key_fields()
    {
        using var control = new DnsToolControl();
        var provider = TestSupport.Find<ComboBox>(control, "_comboProvider");

        // Index 1 (Aliyun) relabels both fields; going back to 0 restores the SecretId label.
        provider.SelectedIndex = 1;
        Assert.Equal(("AccessKeyId", "AccessKeySecret"),
            (TestSupport.Find<Label>(control, "_lblSecretId").Text, TestSupport.Find<Label>(control, "_lblSecretKey").Text));
        provider.SelectedIndex = 0;
        Assert.Equal("SecretId", TestSupport.Find<Label>(control, "_lblSecretId").Text);
    }

    [Fact]
    public void The_record_dialog_refuses_an_empty_host()
    {
        var gateway = Gateway(DnsProvider.Tencent);
        // A null record opens the dialog for a new record.
        using var dialog = new RecordEditDialog("example.com", null, gateway.GetSupportedLines(), gateway.Provider);
        dialog.Show();
        var ok = dialog.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "确定");
        // Cell (1,0) of the layout holds the host field and (1,3) the value field.
        var host = dialog.Controls.OfType<TableLayoutPanel>().Single().GetControlFromPosition(1, 0)!;
        var value = dialog.Controls.OfType<TableLayoutPanel>().Single().GetControlFromPosition(1, 3)!;

        value.Text = "192.0.2.1";
        // With a value but no host, OK shows exactly one message box titled like the dialog
        // itself, and DialogResult stays None, so the dialog stays open.
        Assert.Equal([dialog.Text], TestSupport.CloseDialogsDuring(dialog, ok.PerformClick));
        Assert.Equal(DialogResult.None, dialog.DialogResult);

        host.Text = "www";
        ok.PerformClick();
        Assert.Equal(DialogResult.OK, dialog.DialogResult);
        // A new Tencent record defaults to the line "默认" and, if it is not MX, has no priority.
        Assert.Equal(("www", "默认", (long?)null), (dialog.SubDomain, dialog.RecordLine, dialog.Mx));
    }

    [Theory]
    [InlineData("mx", "MX")]
    [InlineData("SPF", "SPF")]
    public void The_record_dialog_keeps_the_type_of_the_record_it_edits(string type, string kept)
    {
        var gateway = Gateway(DnsProvider.Tencent);
        // For the "mx" row the dialog must report "MX", while "SPF" must be kept as given.
        var record = new DnsRecordItem { RecordId = "12", Host = "@", Type = type, Line = "默认", Value = "v", Ttl = 600 };

        using var dialog = new RecordEditDialog("example.com", record, gateway.GetSupportedLines(), gateway.Provider);

        Assert.Equal(kept, dialog.RecordType);
    }
}
