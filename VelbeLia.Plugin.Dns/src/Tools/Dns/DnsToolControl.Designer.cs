using System.Windows.Forms;
namespace VelbeLia.Tools.Dns
{
    partial class DnsToolControl
    {
        private System.ComponentModel.IContainer components = null;
        private TabControl _tabs;
        private TabPage _pageApi;
        private TabPage _pageDns;
        private Label _lblProfiles;
        private Label _lblProvider;
        private Label _lblProfileName;
        private Label _lblSecretId;
        private Label _lblSecretKey;
        private Label _lblApiHint;
        private ComboBox _comboProfiles;
        private ComboBox _comboProvider;
        private TextBox _txtProfileName;
        private TextBox _txtSecretId;
        private TextBox _txtSecretKey;
        private Button _btnNewProfile;
        private Button _btnSaveProfile;
        private Button _btnDeleteProfile;
        private Button _btnTestApi;
        private SplitContainer _splitDns;
        private Panel _domainPanel;
        private FlowLayoutPanel _domainToolbar;
        private Label _lblActiveProfile;
        private Label _lblDomainFilter;
        private TextBox _txtDomainFilter;
        private Button _btnRefreshDomains;
        private DataGridView _gridDomains;
        private Panel _recordPanel;
        private FlowLayoutPanel _recordToolbar;
        private Label _lblRecordFilter;
        private TextBox _txtRecordFilter;
        private Button _btnRefreshRecords;
        private Button _btnAddRecord;
        private Button _btnEditRecord;
        private Button _btnDeleteRecord;
        private Button _btnBatchDelete;
        private Button _btnBatchImport;
        private DataGridView _gridRecords;
        private StatusStrip _status;
        private ToolStripStatusLabel _statusLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _tabs = new TabControl();
            _pageApi = new TabPage();
            _lblProfiles = new Label();
            _comboProfiles = new ComboBox();
            _lblProvider = new Label();
            _comboProvider = new ComboBox();
            _lblProfileName = new Label();
            _txtProfileName = new TextBox();
            _lblSecretId = new Label();
            _txtSecretId = new TextBox();
            _lblSecretKey = new Label();
            _txtSecretKey = new TextBox();
            _btnNewProfile = new Button();
            _btnSaveProfile = new Button();
            _btnDeleteProfile = new Button();
            _btnTestApi = new Button();
            _lblApiHint = new Label();
            _pageDns = new TabPage();
            _splitDns = new SplitContainer();
            _domainPanel = new Panel();
            _gridDomains = new DataGridView();
            _domainToolbar = new FlowLayoutPanel();
            _lblActiveProfile = new Label();
            _lblDomainFilter = new Label();
            _txtDomainFilter = new TextBox();
            _btnRefreshDomains = new Button();
            _recordPanel = new Panel();
            _gridRecords = new DataGridView();
            _recordToolbar = new FlowLayoutPanel();
            _lblRecordFilter = new Label();
            _txtRecordFilter = new TextBox();
            _btnRefreshRecords = new Button();
            _btnAddRecord = new Button();
            _btnEditRecord = new Button();
            _btnDeleteRecord = new Button();
            _btnBatchDelete = new Button();
            _btnBatchImport = new Button();
            _status = new StatusStrip();
            _statusLabel = new ToolStripStatusLabel();
            _tabs.SuspendLayout();
            _pageApi.SuspendLayout();
            _pageDns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_splitDns).BeginInit();
            _splitDns.Panel1.SuspendLayout();
            _splitDns.Panel2.SuspendLayout();
            _splitDns.SuspendLayout();
            _domainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_gridDomains).BeginInit();
            _domainToolbar.SuspendLayout();
            _recordPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_gridRecords).BeginInit();
            _recordToolbar.SuspendLayout();
            _status.SuspendLayout();
            SuspendLayout();
            // 
            // _tabs
            // 
            _tabs.Controls.Add(_pageApi);
            _tabs.Controls.Add(_pageDns);
            _tabs.Dock = DockStyle.Fill;
            _tabs.Location = new System.Drawing.Point(0, 0);
            _tabs.Name = "_tabs";
            _tabs.SelectedIndex = 0;
            _tabs.Size = new System.Drawing.Size(1080, 698);
            _tabs.TabIndex = 0;
            // 
            // _pageApi
            // 
            _pageApi.Controls.Add(_lblProfiles);
            _pageApi.Controls.Add(_comboProfiles);
            _pageApi.Controls.Add(_lblProvider);
            _pageApi.Controls.Add(_comboProvider);
            _pageApi.Controls.Add(_lblProfileName);
            _pageApi.Controls.Add(_txtProfileName);
            _pageApi.Controls.Add(_lblSecretId);
            _pageApi.Controls.Add(_txtSecretId);
            _pageApi.Controls.Add(_lblSecretKey);
            _pageApi.Controls.Add(_txtSecretKey);
            _pageApi.Controls.Add(_btnNewProfile);
            _pageApi.Controls.Add(_btnSaveProfile);
            _pageApi.Controls.Add(_btnDeleteProfile);
            _pageApi.Controls.Add(_btnTestApi);
            _pageApi.Controls.Add(_lblApiHint);
            _pageApi.Location = new System.Drawing.Point(4, 26);
            _pageApi.Name = "_pageApi";
            _pageApi.Padding = new Padding(8);
            _pageApi.Size = new System.Drawing.Size(1072, 668);
            _pageApi.TabIndex = 0;
            _pageApi.Text = "API 配置";
            // 
            // _lblProfiles
            // 
            _lblProfiles.AutoSize = true;
            _lblProfiles.Location = new System.Drawing.Point(20, 24);
            _lblProfiles.Name = "_lblProfiles";
            _lblProfiles.Size = new System.Drawing.Size(56, 17);
            _lblProfiles.TabIndex = 0;
            _lblProfiles.Text = "已存配置";
            // 
            // _comboProfiles
            // 
            _comboProfiles.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboProfiles.Location = new System.Drawing.Point(120, 20);
            _comboProfiles.Name = "_comboProfiles";
            _comboProfiles.Size = new System.Drawing.Size(226, 25);
            _comboProfiles.TabIndex = 1;
            // 
            // _lblProvider
            // 
            _lblProvider.AutoSize = true;
            _lblProvider.Location = new System.Drawing.Point(20, 60);
            _lblProvider.Name = "_lblProvider";
            _lblProvider.Size = new System.Drawing.Size(44, 17);
            _lblProvider.TabIndex = 2;
            _lblProvider.Text = "云厂商";
            // 
            // _comboProvider
            // 
            _comboProvider.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboProvider.Location = new System.Drawing.Point(120, 56);
            _comboProvider.Name = "_comboProvider";
            _comboProvider.Size = new System.Drawing.Size(328, 25);
            _comboProvider.TabIndex = 3;
            // 
            // _lblProfileName
            // 
            _lblProfileName.AutoSize = true;
            _lblProfileName.Location = new System.Drawing.Point(20, 96);
            _lblProfileName.Name = "_lblProfileName";
            _lblProfileName.Size = new System.Drawing.Size(56, 17);
            _lblProfileName.TabIndex = 4;
            _lblProfileName.Text = "配置名称";
            // 
            // _txtProfileName
            // 
            _txtProfileName.Location = new System.Drawing.Point(120, 92);
            _txtProfileName.Name = "_txtProfileName";
            _txtProfileName.Size = new System.Drawing.Size(328, 23);
            _txtProfileName.TabIndex = 5;
            // 
            // _lblSecretId
            // 
            _lblSecretId.AutoSize = true;
            _lblSecretId.Location = new System.Drawing.Point(20, 132);
            _lblSecretId.Name = "_lblSecretId";
            _lblSecretId.Size = new System.Drawing.Size(56, 17);
            _lblSecretId.TabIndex = 6;
            _lblSecretId.Text = "SecretId";
            // 
            // _txtSecretId
            // 
            _txtSecretId.Location = new System.Drawing.Point(120, 128);
            _txtSecretId.Name = "_txtSecretId";
            _txtSecretId.Size = new System.Drawing.Size(328, 23);
            _txtSecretId.TabIndex = 7;
            // 
            // _lblSecretKey
            // 
            _lblSecretKey.AutoSize = true;
            _lblSecretKey.Location = new System.Drawing.Point(20, 168);
            _lblSecretKey.Name = "_lblSecretKey";
            _lblSecretKey.Size = new System.Drawing.Size(65, 17);
            _lblSecretKey.TabIndex = 8;
            _lblSecretKey.Text = "SecretKey";
            // 
            // _txtSecretKey
            // 
            _txtSecretKey.Location = new System.Drawing.Point(120, 164);
            _txtSecretKey.Name = "_txtSecretKey";
            _txtSecretKey.Size = new System.Drawing.Size(328, 23);
            _txtSecretKey.TabIndex = 9;
            _txtSecretKey.UseSystemPasswordChar = true;
            // 
            // _btnNewProfile
            // 
            _btnNewProfile.Location = new System.Drawing.Point(352, 17);
            _btnNewProfile.Name = "_btnNewProfile";
            _btnNewProfile.Size = new System.Drawing.Size(96, 30);
            _btnNewProfile.TabIndex = 10;
            _btnNewProfile.Text = "新建配置";
            // 
            // _btnSaveProfile
            // 
            _btnSaveProfile.Location = new System.Drawing.Point(120, 202);
            _btnSaveProfile.Name = "_btnSaveProfile";
            _btnSaveProfile.Size = new System.Drawing.Size(96, 30);
            _btnSaveProfile.TabIndex = 11;
            _btnSaveProfile.Text = "保存配置";
            // 
            // _btnDeleteProfile
            // 
            _btnDeleteProfile.Location = new System.Drawing.Point(224, 202);
            _btnDeleteProfile.Name = "_btnDeleteProfile";
            _btnDeleteProfile.Size = new System.Drawing.Size(120, 30);
            _btnDeleteProfile.TabIndex = 12;
            _btnDeleteProfile.Text = "删除所选配置";
            // 
            // _btnTestApi
            // 
            _btnTestApi.Location = new System.Drawing.Point(352, 202);
            _btnTestApi.Name = "_btnTestApi";
            _btnTestApi.Size = new System.Drawing.Size(96, 30);
            _btnTestApi.TabIndex = 13;
            _btnTestApi.Text = "测试连接";
            // 
            // _lblApiHint
            // 
            _lblApiHint.ForeColor = System.Drawing.SystemColors.GrayText;
            _lblApiHint.Location = new System.Drawing.Point(20, 250);
            _lblApiHint.Name = "_lblApiHint";
            _lblApiHint.Size = new System.Drawing.Size(914, 60);
            _lblApiHint.TabIndex = 13;
            _lblApiHint.Text = "密钥使用当前 Windows 用户 DPAPI 加密后存入本地 SQLite（仅本机当前用户可解密）。\r\n腾讯云请填写 SecretId / SecretKey；阿里云请填写 AccessKeyId / AccessKeySecret。";
            // 
            // _pageDns
            // 
            _pageDns.Controls.Add(_splitDns);
            _pageDns.Location = new System.Drawing.Point(4, 26);
            _pageDns.Name = "_pageDns";
            _pageDns.Padding = new Padding(4);
            _pageDns.Size = new System.Drawing.Size(1072, 668);
            _pageDns.TabIndex = 1;
            _pageDns.Text = "解析管理";
            // 
            // _splitDns
            // 
            _splitDns.Dock = DockStyle.Fill;
            _splitDns.Location = new System.Drawing.Point(4, 4);
            _splitDns.Name = "_splitDns";
            _splitDns.Orientation = Orientation.Horizontal;
            _splitDns.Panel1.Controls.Add(_domainPanel);
            _splitDns.Panel2.Controls.Add(_recordPanel);
            _splitDns.Size = new System.Drawing.Size(1064, 660);
            _splitDns.SplitterDistance = 250;
            _splitDns.TabIndex = 0;
            // 
            // _domainPanel
            // 
            _domainPanel.Controls.Add(_gridDomains);
            _domainPanel.Controls.Add(_domainToolbar);
            _domainPanel.Dock = DockStyle.Fill;
            _domainPanel.Location = new System.Drawing.Point(0, 0);
            _domainPanel.Name = "_domainPanel";
            _domainPanel.Padding = new Padding(4);
            _domainPanel.Size = new System.Drawing.Size(1064, 250);
            _domainPanel.TabIndex = 0;
            // 
            // _gridDomains
            // 
            _gridDomains.AllowUserToAddRows = false;
            _gridDomains.AllowUserToDeleteRows = false;
            _gridDomains.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _gridDomains.Dock = DockStyle.Fill;
            _gridDomains.Location = new System.Drawing.Point(4, 37);
            _gridDomains.MultiSelect = false;
            _gridDomains.Name = "_gridDomains";
            _gridDomains.ReadOnly = true;
            _gridDomains.RowHeadersVisible = false;
            _gridDomains.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _gridDomains.Size = new System.Drawing.Size(1056, 209);
            _gridDomains.TabIndex = 0;
            // 
            // _domainToolbar
            // 
            _domainToolbar.AutoSize = true;
            _domainToolbar.Controls.Add(_lblActiveProfile);
            _domainToolbar.Controls.Add(_lblDomainFilter);
            _domainToolbar.Controls.Add(_txtDomainFilter);
            _domainToolbar.Controls.Add(_btnRefreshDomains);
            _domainToolbar.Dock = DockStyle.Top;
            _domainToolbar.Location = new System.Drawing.Point(4, 4);
            _domainToolbar.Name = "_domainToolbar";
            _domainToolbar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _domainToolbar.Size = new System.Drawing.Size(1056, 33);
            _domainToolbar.TabIndex = 1;
            _domainToolbar.WrapContents = true;
            // 
            // _lblActiveProfile
            // 
            _lblActiveProfile.AutoSize = true;
            _lblActiveProfile.ForeColor = System.Drawing.SystemColors.GrayText;
            _lblActiveProfile.Location = new System.Drawing.Point(3, 0);
            _lblActiveProfile.Name = "_lblActiveProfile";
            _lblActiveProfile.Padding = new Padding(0, 8, 12, 0);
            _lblActiveProfile.Size = new System.Drawing.Size(116, 25);
            _lblActiveProfile.TabIndex = 0;
            _lblActiveProfile.Text = "当前配置：未选择";
            // 
            // _lblDomainFilter
            // 
            _lblDomainFilter.AutoSize = true;
            _lblDomainFilter.Location = new System.Drawing.Point(125, 0);
            _lblDomainFilter.Name = "_lblDomainFilter";
            _lblDomainFilter.Padding = new Padding(0, 8, 4, 0);
            _lblDomainFilter.Size = new System.Drawing.Size(60, 25);
            _lblDomainFilter.TabIndex = 1;
            _lblDomainFilter.Text = "域名筛选";
            // 
            // _txtDomainFilter
            // 
            _txtDomainFilter.Location = new System.Drawing.Point(191, 3);
            _txtDomainFilter.Name = "_txtDomainFilter";
            _txtDomainFilter.Size = new System.Drawing.Size(200, 23);
            _txtDomainFilter.TabIndex = 2;
            // 
            // _btnRefreshDomains
            // 
            _btnRefreshDomains.AutoSize = true;
            _btnRefreshDomains.Location = new System.Drawing.Point(397, 3);
            _btnRefreshDomains.Name = "_btnRefreshDomains";
            _btnRefreshDomains.Size = new System.Drawing.Size(90, 27);
            _btnRefreshDomains.TabIndex = 3;
            _btnRefreshDomains.Text = "刷新域名列表";
            // 
            // _recordPanel
            // 
            _recordPanel.Controls.Add(_gridRecords);
            _recordPanel.Controls.Add(_recordToolbar);
            _recordPanel.Dock = DockStyle.Fill;
            _recordPanel.Location = new System.Drawing.Point(0, 0);
            _recordPanel.Name = "_recordPanel";
            _recordPanel.Padding = new Padding(4);
            _recordPanel.Size = new System.Drawing.Size(1064, 406);
            _recordPanel.TabIndex = 0;
            // 
            // _gridRecords
            // 
            _gridRecords.AllowUserToAddRows = false;
            _gridRecords.AllowUserToDeleteRows = false;
            _gridRecords.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _gridRecords.Dock = DockStyle.Fill;
            _gridRecords.Location = new System.Drawing.Point(4, 44);
            _gridRecords.Name = "_gridRecords";
            _gridRecords.ReadOnly = true;
            _gridRecords.RowHeadersVisible = false;
            _gridRecords.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _gridRecords.Size = new System.Drawing.Size(1056, 358);
            _gridRecords.TabIndex = 0;
            // 
            // _recordToolbar
            // 
            _recordToolbar.Controls.Add(_lblRecordFilter);
            _recordToolbar.Controls.Add(_txtRecordFilter);
            _recordToolbar.Controls.Add(_btnRefreshRecords);
            _recordToolbar.Controls.Add(_btnAddRecord);
            _recordToolbar.Controls.Add(_btnEditRecord);
            _recordToolbar.Controls.Add(_btnDeleteRecord);
            _recordToolbar.Controls.Add(_btnBatchDelete);
            _recordToolbar.Controls.Add(_btnBatchImport);
            _recordToolbar.Dock = DockStyle.Top;
            _recordToolbar.Location = new System.Drawing.Point(4, 4);
            _recordToolbar.Name = "_recordToolbar";
            _recordToolbar.AutoSize = true;
            _recordToolbar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _recordToolbar.Size = new System.Drawing.Size(1056, 40);
            _recordToolbar.TabIndex = 1;
            _recordToolbar.WrapContents = true;
            // 
            // _lblRecordFilter
            // 
            _lblRecordFilter.AutoSize = true;
            _lblRecordFilter.Location = new System.Drawing.Point(3, 0);
            _lblRecordFilter.Name = "_lblRecordFilter";
            _lblRecordFilter.Padding = new Padding(0, 8, 4, 0);
            _lblRecordFilter.Size = new System.Drawing.Size(72, 25);
            _lblRecordFilter.TabIndex = 0;
            _lblRecordFilter.Text = "解析关键字";
            // 
            // _txtRecordFilter
            // 
            _txtRecordFilter.Location = new System.Drawing.Point(81, 3);
            _txtRecordFilter.Name = "_txtRecordFilter";
            _txtRecordFilter.Size = new System.Drawing.Size(160, 23);
            _txtRecordFilter.TabIndex = 1;
            // 
            // _btnRefreshRecords
            // 
            _btnRefreshRecords.AutoSize = true;
            _btnRefreshRecords.Location = new System.Drawing.Point(247, 3);
            _btnRefreshRecords.Name = "_btnRefreshRecords";
            _btnRefreshRecords.Size = new System.Drawing.Size(75, 27);
            _btnRefreshRecords.TabIndex = 2;
            _btnRefreshRecords.Text = "刷新解析";
            // 
            // _btnAddRecord
            // 
            _btnAddRecord.AutoSize = true;
            _btnAddRecord.Location = new System.Drawing.Point(328, 3);
            _btnAddRecord.Name = "_btnAddRecord";
            _btnAddRecord.Size = new System.Drawing.Size(75, 27);
            _btnAddRecord.TabIndex = 3;
            _btnAddRecord.Text = "新增";
            // 
            // _btnEditRecord
            // 
            _btnEditRecord.AutoSize = true;
            _btnEditRecord.Location = new System.Drawing.Point(409, 3);
            _btnEditRecord.Name = "_btnEditRecord";
            _btnEditRecord.Size = new System.Drawing.Size(75, 27);
            _btnEditRecord.TabIndex = 4;
            _btnEditRecord.Text = "修改";
            // 
            // _btnDeleteRecord
            // 
            _btnDeleteRecord.AutoSize = true;
            _btnDeleteRecord.Location = new System.Drawing.Point(490, 3);
            _btnDeleteRecord.Name = "_btnDeleteRecord";
            _btnDeleteRecord.Size = new System.Drawing.Size(75, 27);
            _btnDeleteRecord.TabIndex = 5;
            _btnDeleteRecord.Text = "删除";
            // 
            // _btnBatchDelete
            // 
            _btnBatchDelete.AutoSize = true;
            _btnBatchDelete.Location = new System.Drawing.Point(571, 3);
            _btnBatchDelete.Name = "_btnBatchDelete";
            _btnBatchDelete.Size = new System.Drawing.Size(90, 27);
            _btnBatchDelete.TabIndex = 6;
            _btnBatchDelete.Text = "批量删除所选";
            // 
            // _btnBatchImport
            // 
            _btnBatchImport.AutoSize = true;
            _btnBatchImport.Location = new System.Drawing.Point(667, 3);
            _btnBatchImport.Name = "_btnBatchImport";
            _btnBatchImport.Size = new System.Drawing.Size(75, 27);
            _btnBatchImport.TabIndex = 7;
            _btnBatchImport.Text = "批量导入";
            // 
            // _status
            // 
            _status.Items.AddRange(new ToolStripItem[] { _statusLabel });
            _status.Name = "_status";
            _status.TabIndex = 1;
            // 
            // _statusLabel
            // 
            _statusLabel.Name = "_statusLabel";
            _statusLabel.Size = new System.Drawing.Size(1065, 17);
            _statusLabel.Spring = true;
            _statusLabel.Text = "就绪";
            _statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DnsToolControl
            // 
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(_tabs);
            Controls.Add(_status);
            Dock = DockStyle.Fill;
            Name = "DnsToolControl";
            Size = new System.Drawing.Size(1080, 720);
            _status.Dock = DockStyle.Bottom;
            _tabs.ResumeLayout(false);
            _pageApi.ResumeLayout(false);
            _pageApi.PerformLayout();
            _pageDns.ResumeLayout(false);
            _splitDns.Panel1.ResumeLayout(false);
            _splitDns.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_splitDns).EndInit();
            _splitDns.ResumeLayout(false);
            _domainPanel.ResumeLayout(false);
            _domainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_gridDomains).EndInit();
            _domainToolbar.ResumeLayout(false);
            _domainToolbar.PerformLayout();
            _recordPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_gridRecords).EndInit();
            _recordToolbar.ResumeLayout(false);
            _recordToolbar.PerformLayout();
            _status.ResumeLayout(false);
            _status.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
