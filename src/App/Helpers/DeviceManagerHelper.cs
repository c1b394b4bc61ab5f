/*
 * Small static helpers for opening web links, creating directory trees and comparing dotted
 * version strings.
 */
using System.Diagnostics;

namespace Lorberen.DeviceManager.App.Helpers;

internal class DeviceManagerHelper
{
    /// <summary>
    /// Genereate a process to open the given URL
    /// </summary>
    /// <param name="url">The url to open</param>
    internal static void NavigateToUrl(string url)
    {
        if (string.IsNullOrEmpty(url)) return;
        // Only absolute http or https addresses are opened, through the shell with
        // UseShellExecute. Anything else is silently ignored.
        if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uri)) return;
        if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return;
        Process.Start(new ProcessStartInfo
        {
            FileName = uri.AbsoluteUri,
            UseShellExecute = true,
            CreateNoWindow = true
        });
    }

    /// <summary>
    /// Create a directory, and parent directory recursively
    /// </summary>
    /// <param name="path">Path to create</param>
    internal static void CreateDirectoryRecursive(string? path)
    {
        var parentPath = Path.GetDirectoryName(path);
        // A path with no parent, such as a root or a bare relative name, returns without creating
        // anything.
        if(string.IsNullOrEmpty(parentPath)) return;
        if (!Directory.Exists(parentPath))
            CreateDirectoryRecursive(parentPath);
        Directory.CreateDirectory(path);
    }

    internal static bool CheckApplicationMinimumRequirement(string currentApplicationVersion, string minimumRequirementVersion)
    {
        var currentVersionParts = currentApplicationVersion.Split('.');
        var minimumVersionParts = minimumRequirementVersion.Split('.');

        for (int i = 0; i < Math.Max(currentVersionParts.Length, minimumVersionParts.Length); i++)
        {
            var minimumVersionPart = i < minimumVersionParts.Length ? int.Parse(minimumVersionParts[i]) : 0;
            var actualVersionPart = i < currentVersionParts.Length ? int.Parse(currentVersionParts[i]) : 0;

            if (minimumVersionPart < actualVersionPart)
            {
                return true;
            }
            else if (minimumVersionPart > actualVersionPart)
            {
                return false;
            }
        }
        return true;
    }
}
