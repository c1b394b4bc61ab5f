/*
 * Runs ProcessAction end to end against a local TestEndpoint and checks the status it returns, the
 * posts it makes to the result, activity and error endpoints, and the error log it writes. Each
 * test builds its own endpoint, whose /action answer gives the action type and patient, then
 * inspects what that endpoint recorded.
 */
using System.Configuration;
using System.Diagnostics;
using Lorberen.DeviceManager.App;
using Lorberen.DeviceManager.App.Entities;
using Lorberen.DeviceManager.Core;
using Lorberen.DeviceManager.Core.Helpers;
using Xunit;

namespace Lorberen.DeviceManager.Tests;

public class ActionProcessManagerTests
{
    /// <summary>
    /// appSettings key whose value is the device application path, which DeviceFactory resolves
    /// against the program folder.
    /// </summary>
    private const string StandInType = "StandInTest";

    /// <summary>
    /// Cases: a normal run, a run the device application fails, and a run whose activity posts get
    /// HTTP 500 yet still succeeds.
    /// </summary>
    [Theory]
    [InlineData("P-run", null, ActionResultStatusEnum.Success)]
    [InlineData("", null, ActionResultStatusEnum.DeviceError)]
    [InlineData("P-run", "activity", ActionResultStatusEnum.Success)]
    public void RunsTheDeviceActionForThePatientAndPostsItsResult(string patientID, string? failingPath, ActionResultStatusEnum expected)
    {
        //The device application exits non-zero without a patient; failed activity posts don't fail the action
        using var endpoint = new TestEndpoint(StandInType, patientID) { FailingPath = failingPath };
        var result = ActionProcessManager.ProcessAction(endpoint.Url + "action", null);

        Assert.Equal(DeviceManagerResultStatusEnum.Completed, result.DeviceManagerStatus);
        Assert.Equal(expected, result.ActionResult!.ActionStatus);
        // The result endpoint gets exactly one post, whose JSON carries the status as text, such
        // as "ActionStatusString":"Success".
        Assert.Contains("\"ActionStatusString\":\"" + expected + "\"", endpoint.PostsTo("result").Single());
        Assert.NotEmpty(endpoint.PostsTo("activity"));
    }

    [Fact]
    public void WarnsWhenTheDeviceApplicationRunsAlreadyAndClosesIt()
    {
        // Same path resolution as DeviceFactory, so the process started here is the one it looks
        // for by name.
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[StandInType]);
        using var running = Process.Start(path, "P-running 60");
        try
        {
            using var endpoint = new TestEndpoint(StandInType, "P-warn");
            var result = ActionProcessManager.ProcessAction(endpoint.Url + "action", null);

            Assert.Equal(ActionResultStatusEnum.DeviceWarning, result.ActionResult!.ActionStatus);
            // Only the process started here is running, so ProcessAction returned the warning
            // without launching a second copy.
            Assert.Single(Process.GetProcessesByName(Path.GetFileName(path)));
            DeviceFactory.CloseDeviceApplication(result.DeviceManagerParameters!.ActionParameters);
            Assert.True(running.HasExited);
        }
        finally
        {
            // Kills the process if an assertion failed before CloseDeviceApplication could stop
            // it.
            if (!running.HasExited) running.Kill();
        }
    }

    /// <summary>
    /// Version 9.0 stops at the version check, a failing result post gives an endpoint error, and
    /// an action type missing from appSettings makes DeviceFactory throw NotSupportedException.
    /// </summary>
    [Theory]
    [InlineData(StandInType, "9.0", null, DeviceManagerResultStatusEnum.ApplicationMinimumVersionNotMet)]
    [InlineData(StandInType, "1.0", "result", DeviceManagerResultStatusEnum.EndpointException)]
    [InlineData("NoDeviceApplication", "1.0", null, DeviceManagerResultStatusEnum.UnexceptedException)]
    public void EveryWayOutStopsTheActivityAndReportsItsOwnStatus(string deviceActionType, string minimumVersion, string? failingPath, DeviceManagerResultStatusEnum expected)
    {
        using var endpoint = new TestEndpoint(deviceActionType, "P-out", minimumVersion) { FailingPath = failingPath };
        var result = ActionProcessManager.ProcessAction(endpoint.Url + "action", null);

        Assert.Equal(expected, result.DeviceManagerStatus);
        // Every status but the version check posts one error report; the version check posts none
        // and leaves no action result.
        Assert.Equal(expected != DeviceManagerResultStatusEnum.ApplicationMinimumVersionNotMet, endpoint.PostsTo("error").Length == 1);
        if (expected == DeviceManagerResultStatusEnum.ApplicationMinimumVersionNotMet) Assert.Null(result.ActionResult);
        // Waits for posts already in flight, then checks that no activity post arrives over the
        // next 2.5 seconds, so each way out has stopped the activity posts.
        Thread.Sleep(500);
        int activityPosts = endpoint.PostsTo("activity").Length;
        Thread.Sleep(2500);
        Assert.Equal(activityPosts, endpoint.PostsTo("activity").Length);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ReportsErrorsToTheErrorEndpointAndTheErrorLog(bool isEndpointAnswering)
    {
        using var endpoint = new TestEndpoint("ActionNotSupported", "P-unsupported");
        string actionEndpoint = endpoint.Url + "action";
        // Closing the listener first makes the action endpoint unreachable, so neither parameters
        // nor an error endpoint are known.
        if (!isEndpointAnswering) endpoint.Dispose();
        var result = ActionProcessManager.ProcessAction(actionEndpoint, null);

        Assert.Equal(isEndpointAnswering ? DeviceManagerResultStatusEnum.UnexceptedException : DeviceManagerResultStatusEnum.EndpointException, result.DeviceManagerStatus);
        Assert.Equal(isEndpointAnswering ? 1 : 0, endpoint.PostsTo("error").Length);
        string newestLog = new DirectoryInfo(Path.Combine(CoreHelper.GetDefaultDataFolder(), "Log")).GetFiles().OrderBy(f => f.LastWriteTime).Last().FullName;
        // With parameters the log includes the patient ID; without them it names the action
        // endpoint that could not be reached.
        Assert.Contains(isEndpointAnswering ? "P-unsupported" : actionEndpoint, File.ReadAllText(newestLog));
    }
}
