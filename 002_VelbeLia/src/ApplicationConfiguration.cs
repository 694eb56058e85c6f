internal static class ApplicationConfiguration
{
    /// <summary>
    /// Applies visual styles, GDI+ text rendering off and per-monitor DPI; must run before any form
    /// is created.
    /// </summary>
    public static void Initialize()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        System.Windows.Forms.Application.SetHighDpiMode(System.Windows.Forms.HighDpiMode.PerMonitorV2);
    }
}
