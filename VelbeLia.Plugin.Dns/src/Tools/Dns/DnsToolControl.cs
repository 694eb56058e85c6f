/*
 * Provides a two-tab panel for storing DNS provider API credentials and for browsing and editing
 * the DNS records of a chosen domain. Profile rows come from ProfileRepository into a combo box;
 * picking one fills the credential fields, and every remote call builds a fresh IDnsGateway from
 * whatever the fields hold at that moment, not from the stored row. Picking a domain row loads its
 * records into the lower grid, and each add, edit, delete or import ends by reloading that grid.
 * Two boolean flags mute the provider-combo and domain-grid handlers while code changes those
 * controls itself, so that programmatic changes don't clear grids or start record loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VelbeLia.Data;
using VelbeLia.Services;
using VelbeLia.UI;

namespace VelbeLia.Tools.Dns
{
    /// <summary>
    /// 域名解析管理页：API 配置 + 解析管理（腾讯云 DNSPod / 阿里云 Alidns）。
    /// </summary>
    public partial class DnsToolControl : UserControl
    {
        /// <summary>
        /// Used as the caption of the warning, question and information message boxes; error boxes
        /// use their own captions.
        /// </summary>
        private const string ToolTitle = "DNS 解析管理";
        private readonly ProfileRepository _repository = new ProfileRepository();
        /// <summary>
        /// Id of the profile the fields belong to; null means the fields describe a profile not yet
        /// saved. SaveProfileAsync passes it to Upsert, DeleteProfileAsync requires it, and
        /// ReloadProfileComboAsync uses it to reselect the same entry.
        /// </summary>
        private long? _currentProfileId;
        /// <summary>
        /// Set while OnProfilePicked or StartNewProfile move the provider combo, so its
        /// SelectedIndexChanged handler does not clear the grids a second time or overwrite labels
        /// being set explicitly.
        /// </summary>
        private bool _suppressProviderChanged;
        /// <summary>
        /// Set while ClearDnsGrids unbinds the grids, so any SelectionChanged raised by the
        /// unbinding does not start a record load.
        /// </summary>
        private bool _suppressGridSelection;

        public DnsToolControl()
        {
            // The designer call must come first because the next two steps use the controls it
            // creates.
            InitializeComponent();
            // Runs before WireEvents, so setting the provider index here does not reach the
            // provider handler and clears nothing.
            InitializeProviderCombo();
            WireEvents();
        }

        private void InitializeProviderCombo()
        {
            // Fills the provider list with two entries, Tencent first, so index 0 and the Tencent
            // labels agree at start-up.
            _comboProvider.Items.Clear();
            _comboProvider.Items.Add(new ProviderPickItem(DnsProvider.Tencent));
            _comboProvider.Items.Add(new ProviderPickItem(DnsProvider.Aliyun));
            _comboProvider.SelectedIndex = 0;
            UpdateSecretLabels(DnsProvider.Tencent);
        }

        private void WireEvents()
        {
            // The profile list is filled only once the control loads, and silently, so no count
            // message replaces the default status text.
            Load += async (_, _) => await ReloadProfileComboAsync(silent: true);

            _comboProfiles.SelectedIndexChanged += (_, _) => OnProfilePicked();
            // A user change of provider makes any loaded domains and records stale, because the
            // next gateway will be built for the other provider.
            _comboProvider.SelectedIndexChanged += (_, _) =>
            {
                if (_suppressProviderChanged)
                {
                    return;
                }

                UpdateSecretLabels(GetSelectedProvider());
                ClearDnsGrids();
            };

            _btnNewProfile.Click += (_, _) => StartNewProfile();
            _btnSaveProfile.Click += async (_, _) => await SaveProfileAsync();
            _btnDeleteProfile.Click += async (_, _) => await DeleteProfileAsync();
            _btnTestApi.Click += async (_, _) => await TestApiAsync();

            _btnRefreshDomains.Click += async (_, _) => await RefreshDomainsAsync();
            // Any row change in the domain grid reloads records; this includes changes caused by
            // rebinding the grid in RefreshDomainsAsync, which are not suppressed.
            _gridDomains.SelectionChanged += (_, _) =>
            {
                if (_suppressGridSelection)
                {
                    return;
                }

                // Not awaited; RefreshRecordsAsync catches its own gateway errors, and its
                // stale-result check keeps a slow load for an earlier domain from overwriting a
                // newer one.
                _ = RefreshRecordsAsync();
            };
            _btnRefreshRecords.Click += async (_, _) => await RefreshRecordsAsync();
            _btnAddRecord.Click += async (_, _) => await AddRecordAsync();
            _btnEditRecord.Click += async (_, _) => await EditRecordAsync();
            // The same method serves both buttons: false deletes only the current row, true
            // deletes every selected row.
            _btnDeleteRecord.Click += async (_, _) => await DeleteRecordsAsync(false);
            _btnBatchDelete.Click += async (_, _) => await DeleteRecordsAsync(true);
            _btnBatchImport.Click += async (_, _) => await BatchImportAsync();
        }

        private void SetStatus(string text)
        {
            _statusLabel.Text = text;
        }

        private DnsProvider GetSelectedProvider()
        {
            // Falls back to Tencent when nothing is selected, matching the default chosen in
            // InitializeProviderCombo.
            return _comboProvider.SelectedItem is ProviderPickItem item
                ? item.Provider
                : DnsProvider.Tencent;
        }

        private void UpdateSecretLabels(DnsProvider provider)
        {
            // Only Aliyun gets its own captions; any other provider value shows the Tencent field
            // names.
            if (provider == DnsProvider.Aliyun)
            {
                _lblSecretId.Text = "AccessKeyId";
                _lblSecretKey.Text = "AccessKeySecret";
            }
            else
            {
                _lblSecretId.Text = "SecretId";
                _lblSecretKey.Text = "SecretKey";
            }
        }

        private void SelectProviderInCombo(DnsProvider provider)
        {
            // Matches by the wrapped provider value rather than by item instance; if no item
            // matches, the current selection is left as it is.
            for (var i = 0; i < _comboProvider.Items.Count; i++)
            {
                if (_comboProvider.Items[i] is ProviderPickItem item && item.Provider == provider)
                {
                    _comboProvider.SelectedIndex = i;
                    return;
                }
            }
        }

        private IDnsGateway BuildGatewayFromForm()
        {
            // Reads the text boxes, so unsaved edits are used for tests and record calls; both
            // values are trimmed, so surrounding spaces never reach the provider.
            var id = _txtSecretId.Text.Trim();
            var key = _txtSecretKey.Text.Trim();
            if (id.Length == 0 || key.Length == 0)
            {
                // Callers show this message as a warning; TestApiAsync, AddRecordAsync and
                // EditRecordAsync catch it before their remote call, while the refresh, delete and
                // import paths catch it in the same handler as remote errors.
                throw new InvalidOperationException("请先填写 SecretId/AccessKeyId 与 SecretKey/AccessKeySecret。");
            }

            return DnsGatewayFactory.Create(GetSelectedProvider(), id, key);
        }

        private void OnProfilePicked()
        {
            if (_comboProfiles.SelectedItem is not ProfilePickItem item)
            {
                return;
            }

            // Reads the row again by id instead of using the combo item, so the fields reflect the
            // stored values even after a save changed them.
            var row = _repository.GetById(item.Id);
            if (row == null)
            {
                return;
            }

            _currentProfileId = row.Id;
            // Clearing happens before the provider changes so that grids from the previous profile
            // never stay visible under the new credentials.
            ClearDnsGrids();

            _suppressProviderChanged = true;
            try
            {
                _txtProfileName.Text = row.DisplayName;
                SelectProviderInCombo(row.Provider);
                // Called explicitly because the suppressed provider handler will not update the
                // captions itself.
                UpdateSecretLabels(row.Provider);
                _txtSecretId.Text = row.SecretId;
                _txtSecretKey.Text = row.SecretKey;
            }
            finally
            {
                _suppressProviderChanged = false;
            }

            _lblActiveProfile.Text = $"当前配置：{row.DisplayName}（{row.Provider.ToDisplayName()}）";
        }

        private void StartNewProfile()
        {
            _currentProfileId = null;
            ClearDnsGrids();

            _suppressProviderChanged = true;
            try
            {
                // Setting -1 raises SelectedIndexChanged on the profile combo, but OnProfilePicked
                // returns at once since no item is selected.
                _comboProfiles.SelectedIndex = -1;
                _txtProfileName.Clear();
                _txtSecretId.Clear();
                _txtSecretKey.Clear();
                SelectProviderInCombo(DnsProvider.Tencent);
                UpdateSecretLabels(DnsProvider.Tencent);
            }
            finally
            {
                _suppressProviderChanged = false;
            }

            _lblActiveProfile.Text = "当前配置：未保存的新配置";
            _txtProfileName.Focus();
            SetStatus("正在新建配置，请填写信息后点击「保存配置」。");
        }

        private void ClearDnsGrids()
        {
            _suppressGridSelection = true;
            try
            {
                // Records are unbound before domains so that no record list stays bound to a
                // domain that is no longer listed.
                _gridRecords.DataSource = null;
                _gridDomains.DataSource = null;
            }
            finally
            {
                _suppressGridSelection = false;
            }
        }

        private async System.Threading.Tasks.Task ReloadProfileComboAsync(bool silent)
        {
            try
            {
                // The id is saved first because adding items may trigger selection handlers; the
                // loop below looks it up again after the list is rebuilt.
                var keepId = _currentProfileId;
                _comboProfiles.Items.Clear();
                foreach (var row in _repository.ListProfiles())
                {
                    // Caption example: an Aliyun row named "prod" is shown as "[阿里云] prod", via
                    // ShortProviderTag.
                    var caption = $"[{ShortProviderTag(row.Provider)}] {row.DisplayName}";
                    _comboProfiles.Items.Add(new ProfilePickItem(row.Id, caption, row.Provider));
                }

                // With no profiles the fields and active label are reset, but the provider combo
                // and grids keep their current state.
                if (_comboProfiles.Items.Count == 0)
                {
                    _currentProfileId = null;
                    _txtProfileName.Clear();
                    _txtSecretId.Clear();
                    _txtSecretKey.Clear();
                    _lblActiveProfile.Text = "当前配置：未选择";
                    SetStatus("请新建并保存 API 配置。");
                    return;
                }

                var index = -1;
                if (keepId is { } id)
                {
                    for (var i = 0; i < _comboProfiles.Items.Count; i++)
                    {
                        if (((ProfilePickItem)_comboProfiles.Items[i]).Id == id)
                        {
                            index = i;
                            break;
                        }
                    }
                }

                // Falls back to the first item when the kept id was null or is no longer listed,
                // for example after a delete; the new index raises SelectedIndexChanged, so
                // OnProfilePicked fills the fields.
                _comboProfiles.SelectedIndex = index >= 0 ? index : 0;
                if (!silent)
                {
                    SetStatus($"已加载 {_comboProfiles.Items.Count} 套配置。");
                }
            }
            catch (Exception ex)
            {
                // Repository failures are shown but not rethrown, so callers such as
                // SaveProfileAsync continue and report success for their own step.
                MessageBox.Show(this, ex.Message, "加载配置失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // All work above is synchronous; this await only keeps the method's Task signature so
            // callers can await it.
            await System.Threading.Tasks.Task.CompletedTask;
        }

        private static string ShortProviderTag(DnsProvider provider)
        {
            // Any provider other than Aliyun is tagged as Tencent, in line with
            // UpdateSecretLabels.
            return provider == DnsProvider.Aliyun ? "阿里云" : "腾讯云";
        }

        private async System.Threading.Tasks.Task SaveProfileAsync()
        {
            // Name and both credential values must be non-empty after trimming before anything is
            // written.
            var name = _txtProfileName.Text.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show(this, "请填写配置名称。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var sid = _txtSecretId.Text.Trim();
            var sk = _txtSecretKey.Text.Trim();
            if (sid.Length == 0 || sk.Length == 0)
            {
                MessageBox.Show(this, "请填写密钥两项内容。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var provider = GetSelectedProvider();
            try
            {
                SetStatus("正在保存…");
                await System.Threading.Tasks.Task.Run(() =>
                {
                    // The returned id becomes the current profile id, so the reload below
                    // reselects the saved entry; a null id is passed as-is to Upsert.
                    _currentProfileId = _repository.Upsert(name, provider, sid, sk, _currentProfileId);
                });

                // Reloading rebuilds the captions, which matters when the name or provider was
                // changed, and reruns OnProfilePicked for the saved row.
                await ReloadProfileComboAsync(silent: true);
                SetStatus("配置已保存。");
                MessageBox.Show(this, "保存成功。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                SetStatus("保存失败。");
                MessageBox.Show(this, ex.Message, "保存失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async System.Threading.Tasks.Task DeleteProfileAsync()
        {
            if (_currentProfileId is not { } id)
            {
                MessageBox.Show(this, "没有选中的配置。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show(this, "确定删除当前选中的 API 配置？", ToolTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                SetStatus("正在删除配置…");
                await System.Threading.Tasks.Task.Run(() => _repository.Delete(id));
                // Cleared before reloading so ReloadProfileComboAsync cannot look for the deleted
                // id and instead selects the first remaining profile, or resets the form if none
                // remain.
                _currentProfileId = null;
                await ReloadProfileComboAsync(silent: true);
                SetStatus("配置已删除。");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "删除失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async System.Threading.Tasks.Task TestApiAsync()
        {
            IDnsGateway gateway;
            string providerName;
            // Missing credentials are reported as a warning with the raw message, separately from
            // connection errors, which go through FormatError.
            try
            {
                gateway = BuildGatewayFromForm();
                providerName = GetSelectedProvider().ToDisplayName();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                SetStatus("正在测试连接…");
                // The call runs on a worker thread so the UI stays responsive; status and message
                // boxes are updated after the await, back on the UI thread.
                await System.Threading.Tasks.Task.Run(() => gateway.TestConnection());
                SetStatus("连接成功。");
                MessageBox.Show(this, $"连接 {providerName} 成功。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                SetStatus("连接失败。");
                MessageBox.Show(this, DnsGatewayFactory.FormatError(ex), "连接失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async System.Threading.Tasks.Task RefreshDomainsAsync()
        {
            try
            {
                SetStatus("正在加载域名列表…");
                var gateway = BuildGatewayFromForm();
                // An empty filter is passed as null, so the gateway receives either a real keyword
                // or nothing.
                var keyword = _txtDomainFilter.Text.Trim();

                var list = await System.Threading.Tasks.Task.Run(() =>
                    gateway.ListDomains(keyword.Length == 0 ? null : keyword));

                // Projects each domain into an anonymous row; GetSelectedDomainName later reads
                // its Name member through dynamic, so renaming that member would break the lookup
                // at run time.
                _gridDomains.DataSource = list.Select(d => new
                {
                    d.Name,
                    d.DomainId,
                    d.Status,
                    d.Ttl,
                    d.RecordCount,
                    d.Remark
                }).ToList();
                SetStatus($"域名 {list.Count} 个。");
            }
            catch (Exception ex)
            {
                SetStatus("加载域名失败。");
                MessageBox.Show(this, DnsGatewayFactory.FormatError(ex), "加载域名失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string? GetSelectedDomainName()
        {
            // Reads Name from the anonymous row bound in RefreshDomainsAsync; returns null when no
            // row is current or the grid is unbound.
            return _gridDomains.CurrentRow?.DataBoundItem is not null
                ? (string?)((dynamic)_gridDomains.CurrentRow.DataBoundItem).Name
                : null;
        }

        private async System.Threading.Tasks.Task RefreshRecordsAsync()
        {
            // Captured before the await so it can be compared with the selection when the result
            // arrives.
            var domain = GetSelectedDomainName();
            if (string.IsNullOrEmpty(domain))
            {
                // With no domain selected the records grid is simply emptied, with no message.
                _gridRecords.DataSource = null;
                return;
            }

            try
            {
                SetStatus($"正在加载解析：{domain} …");
                var gateway = BuildGatewayFromForm();
                var keyword = _txtRecordFilter.Text.Trim();

                var list = await System.Threading.Tasks.Task.Run(() =>
                    gateway.ListRecords(domain, keyword.Length == 0 ? null : keyword));

                // Another domain was picked while this load ran; the newer load fills the grid.
                if (GetSelectedDomainName() != domain)
                {
                    return;
                }

                // RecordId must stay in this projection because the edit and delete paths read it
                // back from the bound rows.
                _gridRecords.DataSource = list.Select(r => new
                {
                    r.RecordId,
                    r.Host,
                    r.Type,
                    r.Line,
                    r.Value,
                    r.Ttl,
                    r.Mx,
                    r.Status,
                    r.Weight
                }).ToList();

                SetStatus($"域名 {domain}，解析 {list.Count} 条。");
            }
            catch (Exception ex)
            {
                SetStatus("加载解析失败。");
                MessageBox.Show(this, DnsGatewayFactory.FormatError(ex), "加载解析失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string? GetSelectedRecordIdSingle()
        {
            // Uses the current row, not the selection, so with several rows selected only the
            // focused one is edited or deleted.
            return _gridRecords.CurrentRow?.DataBoundItem is not null
                ? Convert.ToString(((dynamic)_gridRecords.CurrentRow.DataBoundItem).RecordId)
                : null;
        }

        private List<string> GetSelectedRecordIds()
        {
            var ids = new List<string>();
            // The records grid allows multiple selection, so this collects every selected row;
            // rows whose id converts to null or empty are skipped.
            foreach (DataGridViewRow row in _gridRecords.SelectedRows)
            {
                if (row.DataBoundItem is null)
                {
                    continue;
                }

                var id = Convert.ToString(((dynamic)row.DataBoundItem!).RecordId);
                if (!string.IsNullOrEmpty(id))
                {
                    ids.Add(id);
                }
            }

            return ids;
        }

        private DnsRecordItem? FindRecordInGrid(string recordId)
        {
            // Rebuilds the record from the grid row instead of asking the provider; Status and
            // Weight are not copied, and Ttl or Mx become null unless the bound value converts to
            // long?.
            foreach (DataGridViewRow row in _gridRecords.Rows)
            {
                if (row.DataBoundItem is null)
                {
                    continue;
                }

                var rid = Convert.ToString(((dynamic)row.DataBoundItem!).RecordId);
                if (rid == recordId)
                {
                    return new DnsRecordItem
                    {
                        RecordId = recordId,
                        Host = (string)((dynamic)row.DataBoundItem!).Host ?? "",
                        Type = (string)((dynamic)row.DataBoundItem!).Type ?? "",
                        Line = (string)((dynamic)row.DataBoundItem!).Line ?? "",
                        Value = (string)((dynamic)row.DataBoundItem!).Value ?? "",
                        Ttl = ((dynamic)row.DataBoundItem!).Ttl as long?,
                        Mx = ((dynamic)row.DataBoundItem!).Mx as long?,
                    };
                }
            }

            return null;
        }

        private async System.Threading.Tasks.Task AddRecordAsync()
        {
            var domain = GetSelectedDomainName();
            if (string.IsNullOrEmpty(domain))
            {
                MessageBox.Show(this, "请先在上方选择一个域名。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            IDnsGateway gateway;
            try
            {
                gateway = BuildGatewayFromForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Passing null as the record opens the dialog for a new entry; the line list and
            // provider come from the gateway just built from the form.
            using var dlg = new RecordEditDialog(domain, null, gateway.GetSupportedLines(), gateway.Provider);
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            try
            {
                SetStatus("正在新增解析…");
                await System.Threading.Tasks.Task.Run(() => gateway.CreateRecord(
                    domain,
                    dlg.SubDomain,
                    dlg.RecordType,
                    dlg.RecordLine,
                    dlg.Value,
                    dlg.Ttl,
                    dlg.Mx));

                SetStatus("新增成功。");
                await RefreshRecordsAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, DnsGatewayFactory.FormatError(ex), "新增失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async System.Threading.Tasks.Task EditRecordAsync()
        {
            var domain = GetSelectedDomainName();
            if (string.IsNullOrEmpty(domain))
            {
                MessageBox.Show(this, "请先选择一个域名。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The id is taken before the dialog opens and is the one sent to ModifyRecord,
            // whatever the user changes in the dialog.
            var recordId = GetSelectedRecordIdSingle();
            if (string.IsNullOrEmpty(recordId))
            {
                MessageBox.Show(this, "请选择一条解析记录。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var current = FindRecordInGrid(recordId);
            if (current is null)
            {
                MessageBox.Show(this, "无法读取所选行数据。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            IDnsGateway gateway;
            try
            {
                gateway = BuildGatewayFromForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using var dlg = new RecordEditDialog(domain, current, gateway.GetSupportedLines(), gateway.Provider);
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            try
            {
                SetStatus("正在修改解析…");
                await System.Threading.Tasks.Task.Run(() => gateway.ModifyRecord(
                    domain,
                    recordId,
                    dlg.SubDomain,
                    dlg.RecordType,
                    dlg.RecordLine,
                    dlg.Value,
                    dlg.Ttl,
                    dlg.Mx));

                SetStatus("修改成功。");
                await RefreshRecordsAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, DnsGatewayFactory.FormatError(ex), "修改失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async System.Threading.Tasks.Task DeleteRecordsAsync(bool batch)
        {
            var domain = GetSelectedDomainName();
            if (string.IsNullOrEmpty(domain))
            {
                MessageBox.Show(this, "请先选择一个域名。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Single mode yields a one-element list only when the current row has a non-empty id,
            // otherwise an empty list, which leads to the warning below.
            var ids = batch
                ? GetSelectedRecordIds()
                : (GetSelectedRecordIdSingle() is { Length: > 0 } id ? new List<string> { id } : new List<string>());

            if (ids.Count == 0)
            {
                MessageBox.Show(this, batch ? "请勾选要删除的解析记录。" : "请选择一条解析记录。",
                    ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var confirm = batch
                ? $"确定删除选中的 {ids.Count} 条解析？"
                : "确定删除这条解析？";

            if (MessageBox.Show(this, confirm, ToolTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                var gateway = BuildGatewayFromForm();
                await System.Threading.Tasks.Task.Run(() =>
                {
                    // Deletes run one at a time; if one throws, earlier deletions remain, later
                    // ids are not tried, and the grid is not refreshed because control jumps to
                    // the catch.
                    foreach (var recordId in ids)
                    {
                        gateway.DeleteRecord(domain, recordId);
                    }
                });

                SetStatus(batch ? $"已批量删除 {ids.Count} 条。" : "已删除。");
                await RefreshRecordsAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, DnsGatewayFactory.FormatError(ex), "删除失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async System.Threading.Tasks.Task BatchImportAsync()
        {
            var domain = GetSelectedDomainName();
            if (string.IsNullOrEmpty(domain))
            {
                MessageBox.Show(this, "请先选择一个域名。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using var dlg = new BatchImportDialog();
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            List<BatchRecordLine> lines;
            try
            {
                // Only FormatException is caught here, so parse problems appear as format warnings
                // before any gateway is built or any record is sent.
                lines = dlg.GetParsedLines();
            }
            catch (FormatException ex)
            {
                MessageBox.Show(this, ex.Message, "格式错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (lines.Count == 0)
            {
                MessageBox.Show(this, "没有可导入的行。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                SetStatus("正在批量导入…");
                var gateway = BuildGatewayFromForm();

                await System.Threading.Tasks.Task.Run(() =>
                {
                    // Rows are created in the order parsed; a failure stops the loop, leaving rows
                    // created so far and skipping the success message and refresh.
                    foreach (var row in lines)
                    {
                        gateway.CreateRecord(
                            domain,
                            row.SubDomain,
                            row.Type,
                            row.Line,
                            row.Value,
                            row.Ttl,
                            row.Type.Equals("MX", StringComparison.OrdinalIgnoreCase) ? (row.Mx ?? 5) : null);
                    }
                });

                SetStatus($"已导入 {lines.Count} 条。");
                await RefreshRecordsAsync();
                MessageBox.Show(this, $"成功导入 {lines.Count} 条解析。", ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, DnsGatewayFactory.FormatError(ex), "批量导入失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Entry of the saved-profile combo; the combo shows ToString, so the caption is what the
        /// user sees, while Id links back to the repository row.
        /// </summary>
        private sealed class ProfilePickItem
        {
            public ProfilePickItem(long id, string caption, DnsProvider provider)
            {
                Id = id;
                _caption = caption;
                Provider = provider;
            }

            public long Id { get; }
            public DnsProvider Provider { get; }
            private readonly string _caption;

            public override string ToString() => _caption;
        }

        /// <summary>
        /// Entry of the provider combo; its displayed text comes from the provider's display name,
        /// and GetSelectedProvider reads Provider back from it.
        /// </summary>
        private sealed class ProviderPickItem
        {
            public ProviderPickItem(DnsProvider provider)
            {
                Provider = provider;
            }

            public DnsProvider Provider { get; }

            public override string ToString() => Provider.ToDisplayName();
        }
    }
}
