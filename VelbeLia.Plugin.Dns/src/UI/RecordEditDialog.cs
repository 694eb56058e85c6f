/*
 * A modal form for adding or editing one DNS record. The constructor fills the type and line
 * choices from the provider and the supplied line list, then preloads fields from an existing
 * record when one is given. It lays the editors out in a two-column table. Pressing OK runs
 * ValidateFields and cancels the close if a field is missing. After an OK result, the caller reads
 * the typed properties at the bottom, which trim text and supply defaults for missing selections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VelbeLia.Services;

namespace VelbeLia.UI
{
    public class RecordEditDialog : Form
    {
        private readonly IReadOnlyList<DnsLineOption> _lines;
        private readonly TextBox _txtSub = new() { Anchor = AnchorStyles.Left | AnchorStyles.Right };
        private readonly ComboBox _cmbType = new() { DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Left };
        private readonly ComboBox _cmbLine = new() { DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Left, Width = 200 };
        private readonly TextBox _txtValue = new() { Anchor = AnchorStyles.Left | AnchorStyles.Right };
        /// <summary>
        /// TTL is bounded to 1..604800, with 600 as the new-record default. MX is bounded to 1..50
        /// and stays disabled until the MX type is chosen.
        /// </summary>
        private readonly NumericUpDown _numTtl = new() { Minimum = 1, Maximum = 604800, Value = 600, Anchor = AnchorStyles.Left };
        private readonly NumericUpDown _numMx = new() { Minimum = 1, Maximum = 50, Value = 5, Enabled = false, Anchor = AnchorStyles.Left };
        private readonly Button _btnOk = new() { Text = "确定", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
        private readonly Button _btnCancel = new() { Text = "取消", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };

        public RecordEditDialog(
            string domain,
            DnsRecordItem? existing,
            IReadOnlyList<DnsLineOption> lines,
            DnsProvider provider)
        {
            _lines = lines;
            Text = existing == null ? $"新增解析 — {domain}" : $"修改解析 — {domain}";
            AutoScaleMode = AutoScaleMode.Font;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(440, 280);
            AcceptButton = _btnOk;
            CancelButton = _btnCancel;

            // Aliyun gets REDIRECT_URL and FORWARD_URL, while every other provider gets PTR and
            // URL in those places.
            string[] types = provider switch
            {
                DnsProvider.Aliyun => new[] { "A", "AAAA", "CNAME", "MX", "TXT", "NS", "SRV", "CAA", "REDIRECT_URL", "FORWARD_URL" },
                _ => new[] { "A", "AAAA", "CNAME", "MX", "TXT", "NS", "SRV", "CAA", "PTR", "URL" },
            };
            _cmbType.Items.AddRange(types);
            // The DnsLineOption objects themselves are the items. The combo shows whatever their
            // ToString returns, and RecordLine reads Code back from the selected item.
            foreach (var line in lines)
                _cmbLine.Items.Add(line);

            if (existing != null)
            {
                _txtSub.Text = existing.Host;
                // The type is matched to this provider's list ignoring case; a type not in the list
                // is added to it, so editing such a record keeps its type.
                var type = string.IsNullOrEmpty(existing.Type)
                    ? types[0]
                    : System.Linq.Enumerable.FirstOrDefault(types, t => string.Equals(t, existing.Type, StringComparison.OrdinalIgnoreCase))
                        ?? existing.Type;
                if (!_cmbType.Items.Contains(type))
                    _cmbType.Items.Add(type);
                _cmbType.SelectedItem = type;
                SelectLineByCode(existing.Line);
                _txtValue.Text = existing.Value;
                // Stored values are clamped into the control's range rather than rejected: a TTL
                // of 1209600 shows as 604800, and an MX of 100 shows as 50. Zero or missing values
                // keep the defaults.
                if (existing.Ttl is > 0)
                    _numTtl.Value = Math.Min(Math.Max(existing.Ttl.Value, _numTtl.Minimum), _numTtl.Maximum);
                if (existing.Mx is > 0)
                {
                    _numMx.Value = Math.Min(Math.Max(existing.Mx.Value, _numMx.Minimum), _numMx.Maximum);
                    // The MX box is enabled only when the record's type is MX. A priority on
                    // another type is loaded but disabled, so Mx returns null for it.
                    _numMx.Enabled = string.Equals(existing.Type, "MX", StringComparison.OrdinalIgnoreCase);
                }
            }
            else
            {
                // New records start on the first type, and on the first line when any line exists.
                _cmbType.SelectedIndex = 0;
                if (_cmbLine.Items.Count > 0)
                    _cmbLine.SelectedIndex = 0;
            }

            // This is registered after the preload, so selecting the initial type does not fire
            // it. The preload sets Enabled directly instead.
            _cmbType.SelectedIndexChanged += (_, _) =>
            {
                _numMx.Enabled = string.Equals(_cmbType.SelectedItem as string, "MX", StringComparison.OrdinalIgnoreCase);
            };

            var table = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 2,
                RowCount = 6,
                Padding = new Padding(8),
            };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 72));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            AddRow(0, "主机", _txtSub);
            AddRow(1, "类型", _cmbType);
            AddRow(2, "线路", _cmbLine);
            AddRow(3, "记录值", _txtValue);
            AddRow(4, "TTL", _numTtl);
            AddRow(5, "MX", _numMx);
            new ToolTip().SetToolTip(_txtSub, "如 www 或 @");

            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Height = 40,
                Padding = new Padding(8),
            };
            buttons.Controls.Add(_btnCancel);
            buttons.Controls.Add(_btnOk);

            Controls.Add(table);
            Controls.Add(buttons);

            // Setting DialogResult to None keeps the form open, overriding the OK result that the
            // button assigns.
            _btnOk.Click += (_, _) =>
            {
                if (!ValidateFields())
                    DialogResult = DialogResult.None;
            };

            // A local function that captures table and puts the label in column 0 and the editor
            // in column 1.
            void AddRow(int row, string label, Control c)
            {
                table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
                table.Controls.Add(c, 1, row);
            }
        }

        /// <summary>
        /// Matches the stored line against each option's code or display name, ignoring case,
        /// because Tencent records carry display-style line names. An empty code or no match
        /// selects the first option.
        /// </summary>
        private void SelectLineByCode(string code)
        {
            if (_cmbLine.Items.Count == 0) return;
            if (string.IsNullOrEmpty(code))
            {
                _cmbLine.SelectedIndex = 0;
                return;
            }
            for (int i = 0; i < _cmbLine.Items.Count; i++)
            {
                if (_cmbLine.Items[i] is DnsLineOption line &&
                    (string.Equals(line.Code, code, StringComparison.OrdinalIgnoreCase) ||
                     string.Equals(line.Display, code, StringComparison.OrdinalIgnoreCase)))
                {
                    _cmbLine.SelectedIndex = i;
                    return;
                }
            }
            _cmbLine.SelectedIndex = 0;
        }

        /// <summary>
        /// Checks run in field order and stop at the first gap, showing a single warning. No line
        /// can be selected only when the supplied line list was empty, since both preload paths
        /// select index 0 whenever options exist.
        /// </summary>
        private bool ValidateFields()
        {
            if (string.IsNullOrWhiteSpace(_txtSub.Text))
            {
                MessageBox.Show(this, "请填写主机记录。", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_txtValue.Text))
            {
                MessageBox.Show(this, "请填写记录值。", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (_cmbLine.SelectedItem == null)
            {
                MessageBox.Show(this, "请选择线路。", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        public string SubDomain => _txtSub.Text.Trim();
        /// <summary>
        /// These fallbacks cover a missing selection. Mx is null whenever the MX box is disabled,
        /// whatever value it holds.
        /// </summary>
        public string RecordType => _cmbType.SelectedItem as string ?? "A";
        public string RecordLine => (_cmbLine.SelectedItem as DnsLineOption)?.Code ?? "default";
        public string Value => _txtValue.Text.Trim();
        public long Ttl => (long)_numTtl.Value;
        public long? Mx => _numMx.Enabled ? (long)_numMx.Value : null;
    }
}
