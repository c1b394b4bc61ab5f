using System.Diagnostics;
using Xunit;

namespace Lorberen.DeviceManager.Tests;

public class ProgramTests
{
    [Fact]
    public void StartsFromALinkRunsTheActionAndClosesOnSuccess()
    {
        using var endpoint = new TestEndpoint("StandInTest", "P-link");
        string link = "lorberen://" + endpoint.Url.Substring("http://".Length) + "action";
        using var program = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LorberenDeviceManager.exe") + "\" " + link) { UseShellExecute = false });

        bool hasExited = program.WaitForExit(60000);
        if (!hasExited) program.Kill();

        Assert.True(hasExited);
        Assert.Equal(new[] { "action", "result" }, endpoint.Posts.Select(p => p.Path).Where(p => p != "activity"));
        Assert.Contains("\"ActionStatusString\":\"Success\"", endpoint.PostsTo("result").Single());
    }
}
