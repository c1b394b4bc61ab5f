/*
 * Unit tests for the minimum version check and for the removal of old files.
 */
using Lorberen.DeviceManager.App.Helpers;
using Lorberen.DeviceManager.Core.Helpers;
using Xunit;

namespace Lorberen.DeviceManager.Tests;

public class HelperTests
{
    /// <summary>
    /// As these cases expect, versions compare part by part as numbers and missing parts count as
    /// lower: 1.2 is below 1.10 because 2 &lt; 10, and 1.2 is below 1.2.0.1.
    /// </summary>
    [Theory]
    [InlineData("1.2.0.0", "1.1.9", true)]
    [InlineData("1.2.0.0", "1.2", true)]
    [InlineData("1.2.0.0", "1.10", false)]
    [InlineData("1.2", "1.2.0.1", false)]
    public void ChecksTheApplicationMinimumVersion(string currentVersion, string minimumVersion, bool isMet)
    {
        Assert.Equal(isMet, DeviceManagerHelper.CheckApplicationMinimumRequirement(currentVersion, minimumVersion));
    }

    [Fact]
    public void DeletesTheFilesOlderThanTheGivenDays()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        string oldFile = Path.Combine(folder, "old.log"), recentFile = Path.Combine(folder, "recent.log");
        File.WriteAllText(oldFile, "");
        File.WriteAllText(recentFile, "");
        // Eleven days is past the 10-day cutoff; the recent file keeps its current write time and
        // stays.
        File.SetLastWriteTime(oldFile, DateTime.Now.AddDays(-11));

        CoreHelper.DeleteFiles(folder, 10);

        Assert.Equal(new[] { recentFile }, Directory.GetFiles(folder));
        Directory.Delete(folder, true);
    }
}
