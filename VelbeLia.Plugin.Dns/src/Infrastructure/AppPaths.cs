namespace VelbeLia.Infrastructure;

public static class AppPaths
{
    /// <summary>The profile database under the user's local application data, its folder created.</summary>
    public static string DatabaseFilePath
    {
        get
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelbeLia");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "velbelia.db");
        }
    }
}
