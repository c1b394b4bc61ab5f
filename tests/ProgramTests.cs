using System.Diagnostics;
using Lorberen.DeviceManager.Core.Helpers;
using Xunit;

namespace Lorberen.DeviceManager.Tests;

public class ProgramTests
{
    [Fact]
    public void StartsFromALinkRunsTheActionAndClosesOnSuccess()
    {
        using var endpoint = new TestEndpoint("StandInTest", "P-link");
        string link = "lorberen://" + endpoint.Url.Substring("http://".Length) + "action";

        Assert.True(RunProgram(link));
        // Apart from activity posts, the program asks for its parameters and then posts the
        // result, in that order.
        Assert.Equal(new[] { "action", "result" }, endpoint.Posts.Select(p => p.Path).Where(p => p != "activity"));
        Assert.Contains("\"ActionStatusString\":\"Success\"", endpoint.PostsTo("result").Single());
    }

    [Fact]
    public void KeepsHttpsForAHostThatOnlyStartsWithLocalhost()
    {
        //The error log names the endpoint that could not be reached
        Assert.True(RunProgram("lorberen://localhost.invalid/action"));
        string newestLog = new DirectoryInfo(Path.Combine(CoreHelper.GetDefaultDataFolder(), "Log")).GetFiles().OrderBy(f => f.LastWriteTime).Last().FullName;
        // The logged target keeps https for localhost.invalid.
        Assert.Contains("to https://localhost.invalid/action", File.ReadAllText(newestLog));
    }

    private static bool RunProgram(string link)
    {
        using var program = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LorberenDeviceManager.exe") + "\" " + link) { UseShellExecute = false });
        // Gives the program 60 seconds; true means it exited by itself.
        bool hasExited = program.WaitForExit(60000);
        if (!hasExited) program.Kill();
        return hasExited;
    }
}
