/*
 * Shows the hosts file path and a read-only monospaced preview of its text. Two buttons open the
 * file in elevated Notepad and reload the preview. The preview is read in the constructor, again
 * on Load and on each refresh click. Edits happen only in Notepad, so the preview stays stale
 * until it is refreshed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelbeLia.Tools.Hosts;

public class HostsToolControl : UserControl
{
    private const string ToolTitle = "Hosts 编辑";

    private IContainer? components;
    private Label _lblTitle = null!;
    private Label _lblPathCaption = null!;
    private Label _lblPath = null!;
    private Button _btnOpenNotepad = null!;
    private Button _btnRefresh = null!;
    private Label _lblPreviewCaption = null!;
    private TextBox _txtPreview = null!;

    public HostsToolControl()
    {
        InitializeComponent();
        WireEvents();
        RefreshPreview();
    }

    private void WireEvents()
    {
        // Reloading on Load picks up changes made between construction and first display.
        Load += (_, _) => RefreshPreview();
        _btnOpenNotepad.Click += (_, _) => OpenNotepad();
        _btnRefresh.Click += (_, _) => RefreshPreview();
    }

    private void RefreshPreview()
    {
        _lblPath.Text = HostsFileHelper.FilePath;

        var text = HostsFileHelper.TryReadText();
        if (text == null)
        {
            _txtPreview.Text =
                "无法读取 hosts 文件（可能无权限）。可直接点击「以管理员身份用记事本打开」进行编辑。";
            // Gray text marks the placeholder as a message rather than file content.
            _txtPreview.ForeColor = SystemColors.GrayText;
        }
        else
        {
            _txtPreview.Text = text;
            _txtPreview.ForeColor = SystemColors.WindowText;
        }
    }

    private void OpenNotepad()
    {
        try
        {
            // Native error 1223 means the user declined the UAC prompt and is ignored silently.
            // Any other failure, including the FileNotFoundException from the helper, is shown in
            // a message box.
            HostsFileHelper.OpenInNotepadAsAdmin();
        }
        catch (Win32Exception ex) when (ex.NativeErrorCode == 1223)
        {
            // 用户取消 UAC
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ex.Message, ToolTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components is not null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        _lblTitle = new Label();
        _lblPathCaption = new Label();
        _lblPath = new Label();
        _btnOpenNotepad = new Button();
        _btnRefresh = new Button();
        _lblPreviewCaption = new Label();
        _txtPreview = new TextBox();
        SuspendLayout();

        _lblTitle.AutoSize = true;
        _lblTitle.Font = new Font(_lblTitle.Font.FontFamily, 11F, FontStyle.Bold);
        _lblTitle.Location = new Point(20, 16);
        _lblTitle.Name = "_lblTitle";
        _lblTitle.Text = "Windows Hosts 文件";

        _lblPathCaption.AutoSize = true;
        _lblPathCaption.Location = new Point(20, 52);
        _lblPathCaption.Name = "_lblPathCaption";
        _lblPathCaption.Text = "文件路径";

        _lblPath.AutoSize = false;
        _lblPath.Location = new Point(100, 48);
        _lblPath.Name = "_lblPath";
        _lblPath.Size = new Size(720, 23);
        _lblPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _lblPath.Text = HostsFileHelper.FilePath;
        _lblPath.ForeColor = SystemColors.GrayText;

        _btnOpenNotepad.Location = new Point(20, 88);
        _btnOpenNotepad.Name = "_btnOpenNotepad";
        _btnOpenNotepad.Size = new Size(220, 32);
        _btnOpenNotepad.Text = "以管理员身份用记事本打开";
        _btnOpenNotepad.UseVisualStyleBackColor = true;

        _btnRefresh.Location = new Point(248, 88);
        _btnRefresh.Name = "_btnRefresh";
        _btnRefresh.Size = new Size(96, 32);
        _btnRefresh.Text = "刷新预览";
        _btnRefresh.UseVisualStyleBackColor = true;

        _lblPreviewCaption.AutoSize = true;
        _lblPreviewCaption.Location = new Point(20, 136);
        _lblPreviewCaption.Name = "_lblPreviewCaption";
        _lblPreviewCaption.Text = "文件预览（只读，保存请使用记事本）";

        _txtPreview.Location = new Point(20, 160);
        _txtPreview.Name = "_txtPreview";
        _txtPreview.Multiline = true;
        _txtPreview.ReadOnly = true;
        _txtPreview.ScrollBars = ScrollBars.Both;
        _txtPreview.Font = new Font(FontFamily.GenericMonospace, 9.5F);
        _txtPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _txtPreview.Size = new Size(800, 400);

        Controls.Add(_lblTitle);
        Controls.Add(_lblPathCaption);
        Controls.Add(_lblPath);
        Controls.Add(_btnOpenNotepad);
        Controls.Add(_btnRefresh);
        Controls.Add(_lblPreviewCaption);
        Controls.Add(_txtPreview);

        AutoScaleMode = AutoScaleMode.Dpi;
        Dock = DockStyle.Fill;
        Name = "HostsToolControl";
        Padding = new Padding(8);
        Size = new Size(860, 580);
        ResumeLayout(false);
        PerformLayout();
    }
}
