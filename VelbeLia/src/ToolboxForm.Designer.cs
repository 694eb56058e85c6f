namespace VelbeLia;

partial class ToolboxForm
{
    private System.ComponentModel.IContainer? components = null;

    private System.Windows.Forms.Panel _headerPanel;
    private System.Windows.Forms.Label _lblTitle;
    private System.Windows.Forms.Label _lblSearch;
    private System.Windows.Forms.TextBox _txtSearch;
    private System.Windows.Forms.Label _lblResultHint;
    private System.Windows.Forms.Button _btnCheckUpdate;
    private System.Windows.Forms.Panel _scrollHost;
    private System.Windows.Forms.FlowLayoutPanel _flpTools;
    private System.Windows.Forms.StatusStrip _status;
    private System.Windows.Forms.ToolStripStatusLabel _statusLabel;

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
        System.ComponentModel.ComponentResourceManager resources = new(typeof(ToolboxForm));
        this._headerPanel = new System.Windows.Forms.Panel();
        this._lblTitle = new System.Windows.Forms.Label();
        this._lblSearch = new System.Windows.Forms.Label();
        this._txtSearch = new System.Windows.Forms.TextBox();
        this._lblResultHint = new System.Windows.Forms.Label();
        this._btnCheckUpdate = new System.Windows.Forms.Button();
        this._scrollHost = new System.Windows.Forms.Panel();
        this._flpTools = new System.Windows.Forms.FlowLayoutPanel();
        this._status = new System.Windows.Forms.StatusStrip();
        this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this._headerPanel.SuspendLayout();
        this._scrollHost.SuspendLayout();
        this._status.SuspendLayout();
        this.SuspendLayout();

        this._headerPanel.Controls.Add(this._lblTitle);
        this._headerPanel.Controls.Add(this._lblSearch);
        this._headerPanel.Controls.Add(this._txtSearch);
        this._headerPanel.Controls.Add(this._lblResultHint);
        this._headerPanel.Controls.Add(this._btnCheckUpdate);
        this._headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this._headerPanel.Location = new System.Drawing.Point(0, 0);
        this._headerPanel.Name = "_headerPanel";
        this._headerPanel.Padding = new System.Windows.Forms.Padding(16, 12, 16, 8);
        this._headerPanel.Size = new System.Drawing.Size(873, 88);
        this._headerPanel.TabIndex = 1;

        this._lblTitle.AutoSize = true;
        this._lblTitle.Font = new System.Drawing.Font("Microsoft YaHei UI", 14F, System.Drawing.FontStyle.Bold);
        this._lblTitle.Location = new System.Drawing.Point(16, 12);
        this._lblTitle.Name = "_lblTitle";
        this._lblTitle.Size = new System.Drawing.Size(107, 26);
        this._lblTitle.TabIndex = 0;
        this._lblTitle.Text = "运维工具箱";

        this._lblSearch.AutoSize = true;
        this._lblSearch.Location = new System.Drawing.Point(16, 48);
        this._lblSearch.Name = "_lblSearch";
        this._lblSearch.Size = new System.Drawing.Size(32, 17);
        this._lblSearch.TabIndex = 1;
        this._lblSearch.Text = "检索";

        this._txtSearch.Location = new System.Drawing.Point(56, 44);
        this._txtSearch.Name = "_txtSearch";
        this._toolTip.SetToolTip(this._txtSearch, "按名称、说明、分类、Id 过滤…");
        this._txtSearch.Size = new System.Drawing.Size(255, 23);
        this._txtSearch.TabIndex = 0;

        this._lblResultHint.AutoSize = true;
        this._lblResultHint.ForeColor = System.Drawing.SystemColors.GrayText;
        this._lblResultHint.Location = new System.Drawing.Point(317, 48);
        this._lblResultHint.Name = "_lblResultHint";
        this._lblResultHint.Size = new System.Drawing.Size(0, 17);
        this._lblResultHint.TabIndex = 2;

        this._btnCheckUpdate.Anchor = System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right;
        this._btnCheckUpdate.Location = new System.Drawing.Point(747, 11);
        this._btnCheckUpdate.Name = "_btnCheckUpdate";
        this._btnCheckUpdate.Size = new System.Drawing.Size(110, 28);
        this._btnCheckUpdate.TabIndex = 1;
        this._btnCheckUpdate.Text = "检查更新";
        this._btnCheckUpdate.UseVisualStyleBackColor = true;
        this._btnCheckUpdate.Click += new System.EventHandler(this.BtnCheckUpdate_Click);

        this._scrollHost.AutoScroll = true;
        this._scrollHost.Controls.Add(this._flpTools);
        this._scrollHost.Dock = System.Windows.Forms.DockStyle.Fill;
        this._scrollHost.Location = new System.Drawing.Point(0, 88);
        this._scrollHost.Name = "_scrollHost";
        this._scrollHost.Padding = new System.Windows.Forms.Padding(8);
        this._scrollHost.Size = new System.Drawing.Size(873, 636);
        this._scrollHost.TabIndex = 0;

        this._flpTools.AutoSize = true;
        this._flpTools.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this._flpTools.Dock = System.Windows.Forms.DockStyle.Top;
        this._flpTools.Location = new System.Drawing.Point(8, 8);
        this._flpTools.Name = "_flpTools";
        this._flpTools.Padding = new System.Windows.Forms.Padding(4);
        this._flpTools.Size = new System.Drawing.Size(857, 8);
        this._flpTools.TabIndex = 0;

        this._status.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
        {
            this._statusLabel,
        });
        this._status.Location = new System.Drawing.Point(0, 724);
        this._status.Name = "_status";
        this._status.Size = new System.Drawing.Size(873, 22);
        this._status.TabIndex = 2;

        this._statusLabel.Name = "_statusLabel";
        this._statusLabel.Size = new System.Drawing.Size(858, 17);
        this._statusLabel.Spring = true;
        this._statusLabel.Text = "就绪";
        this._statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(873, 746);
        this.Controls.Add(this._scrollHost);
        this.Controls.Add(this._headerPanel);
        this.Controls.Add(this._status);
        if (resources.GetObject("$this.Icon") is System.Drawing.Icon icon)
        {
            this.Icon = icon;
        }

        this.MinimumSize = new System.Drawing.Size(720, 480);
        this.Name = "ToolboxForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "运维工具箱";
        this._headerPanel.ResumeLayout(false);
        this._headerPanel.PerformLayout();
        this._scrollHost.ResumeLayout(false);
        this._scrollHost.PerformLayout();
        this._status.ResumeLayout(false);
        this._status.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
