/*
 * Collects pasted DNS records as text and turns each line into a BatchRecordLine. The form holds
 * only a text box and import and cancel buttons. Callers read the result after the dialog closes
 * through GetParsedLines, which parses the text again on every call. A FormatException escapes on
 * the first bad line, so partly valid input returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VelbeLia.UI
{
    public class BatchImportDialog : Form
    {
        private readonly TextBox _txt;

        public BatchImportDialog()
        {
            _txt = new TextBox
            {
                Multiline = true,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9f),
            };
            Text = "批量新增解析";
            AutoScaleMode = AutoScaleMode.Font;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 320);

            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Height = 44,
                Padding = new Padding(8),
                WrapContents = false,
            };
            var ok = new Button { Text = "导入", DialogResult = DialogResult.OK, AutoSize = true };
            var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, AutoSize = true };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);

            var hint = new Label
            {
                Dock = DockStyle.Top,
                Height = 44,
                Padding = new Padding(8),
                Text = "每行一条：主机、类型、线路、值、TTL；MX 类型可在末尾再加 MX 优先级。\n分隔符可为 Tab 或英文逗号。",
            };

            Controls.Add(_txt);
            Controls.Add(buttons);
            Controls.Add(hint);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static List<BatchRecordLine> ParseLines(string text)
        {
            var list = new List<BatchRecordLine>();
            using var reader = new StringReader(text);
            string? inputLine;
            while ((inputLine = reader.ReadLine()) != null)
            {
                var line = inputLine.Trim();
                // After trimming, blank lines and lines starting with '#' are skipped.
                if (line.Length == 0 || line[0] == '#') continue;

                string[] cols = line.Contains('\t')
                    ? line.Split('\t').Select(c => c.Trim()).Where(c => c.Length > 0).ToArray()
                    : line.Split(',').Select(c => c.Trim()).ToArray();

                if (cols.Length < 5)
                    throw new FormatException($"行格式不正确（至少需要 5 列）：{line}");

                string host = cols[0];
                string recordType = cols[1];
                string recordLine = cols[2];
                string value = cols[3];
                // The TTL must be a whole number, and no range check is applied here.
                if (!long.TryParse(cols[4], out long ttl))
                    throw new FormatException($"TTL 无效：{line}");

                long? mx = null;
                // A sixth column is used only if it parses as a number. Anything else there, and
                // any further columns, are ignored without error.
                if (cols.Length >= 6 && long.TryParse(cols[5], out long parsedMx))
                    mx = parsedMx;

                list.Add(new BatchRecordLine(host, recordType, recordLine, value, ttl, mx));
            }
            return list;
        }

        public List<BatchRecordLine> GetParsedLines() => ParseLines(_txt.Text);
    }
}
