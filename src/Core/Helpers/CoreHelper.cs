namespace Lorberen.DeviceManager.Core.Helpers;

internal class CoreHelper
{
    /// <summary>
    /// The program's folder under the user's local application data
    /// </summary>
    internal static string GetDefaultDataFolder()
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LorberenDeviceManager");
    }

    /// <summary>
    /// Delete the files of a folder older than the given number of days
    /// </summary>
    /// <param name="folder">The folder to clean</param>
    /// <param name="days">Age in days of the files to delete</param>
    internal static void DeleteFiles(string folder, int days)
    {
        foreach (var file in new DirectoryInfo(folder).GetFiles())
        {
            if (file.LastWriteTime < DateTime.Now.AddDays(-days)) file.Delete();
        }
    }
}
