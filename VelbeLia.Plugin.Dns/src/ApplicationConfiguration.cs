internal static class ApplicationConfiguration
{
    /// <summary>
    /// Applies visual styles and GDI+ text rendering off (net48 has no per-monitor DPI call); must run
    /// before any form is created.
    /// </summary>
    public static void Initialize()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
    }
}
