/*
 * Runs one device action from start to finish and turns every outcome into a DeviceManagerResult
 * instead of letting an exception escape. ProcessAction fetches its parameters by POSTing to the
 * action endpoint. It then starts a background loop that keeps reporting activity, checks the
 * minimum application version, runs the action through DeviceFactory and POSTs the outcome to the
 * result endpoint. The local flag isActivityToShow is shared with the loop, and clearing it ends
 * the loop. Failures are reported through HandleException, which sends an error report and also
 * writes it to a local log file.
 */
using Lorberen.DeviceManager.App.Entities;
using Lorberen.DeviceManager.App.Helpers;
using Lorberen.DeviceManager.Core;
using Lorberen.DeviceManager.Core.Helpers;
using System.Diagnostics;
using System.Reflection;

namespace Lorberen.DeviceManager.App;

internal class ActionProcessManager
{
    /// <summary>
    /// Error endpoint used when the parameters were never retrieved, so there is no ErrorEndpoint
    /// to read.
    /// </summary>
    const string DEFAULT_ERROR_ENDPOINT = "http://localhost:5000/api/Error";

    /// <summary>
    /// Each path returns a result: Completed, ApplicationMinimumVersionNotMet, EndpointException
    /// for endpoint failures, or UnexceptedException for anything else. updateInfo receives
    /// resource keys plus format arguments.
    /// </summary>
    public static DeviceManagerResult ProcessAction(string actionArgsEndpoint, AppendResultInfoDelegate? updateInfo)
    {
        // Declared outside the try so the catch blocks can put in the error report whatever was
        // obtained before the failure; both stay null if the first request fails.
        DeviceManagerParameters? deviceManagerParameters = null;
        ActionResult? actionResult = null;
        bool isActivityToShow = false;
        try
        {
            updateInfo?.Invoke("Action.RetreiveInfo");
            // A null body sends an empty POST, and the response JSON is the whole parameter set.
            deviceManagerParameters = EndpointManager.PostToEndpoint<DeviceManagerParameters>(actionArgsEndpoint, null);

            //Check if action is supported
            if (deviceManagerParameters.ActionParameters.DeviceActionType == "ActionNotSupported")
            {
                updateInfo?.Invoke("Action.ActionNotSupported");
                // This lands in the general catch below, so an unsupported action reports
                // UnexceptedException with the message "ActionNotSupported".
                throw new Exception("ActionNotSupported");
            }

            //Run activity monitoring
            isActivityToShow = !string.IsNullOrWhiteSpace(deviceManagerParameters.ActivityEndpoint);
            // With a blank ActivityEndpoint the flag is false, so the loop body never runs and the
            // task ends at once.
            Task task = Task.Run(() =>
            {
                while (isActivityToShow)
                {
                    //A failed activity post neither stops the monitoring nor fails the action
                    try
                    {
                        EndpointManager.PostToEndpoint(deviceManagerParameters.ActivityEndpoint, new { });
                    }
                    catch (EndpointManagerException) { }
                    // The interval is given in seconds, so a value of 30 sleeps 30000 ms. The flag
                    // is only checked after the sleep, so clearing it can take up to one interval
                    // to end the loop.
                    Thread.Sleep(deviceManagerParameters.ActivityTimeoutSecond * 1000);
                }
                Console.WriteLine("Activity monitoring stopped");
            });

            //Check version
            string? actualVersion = Assembly.GetExecutingAssembly()?.GetName()?.Version?.ToString();
            // A null assembly version counts as not meeting the minimum. A non-numeric version
            // part makes int.Parse throw, which ends in the general catch.
            if (actualVersion is null || !DeviceManagerHelper.CheckApplicationMinimumRequirement(actualVersion, deviceManagerParameters.MinimumVersion))
            {
                updateInfo?.Invoke("Action.ApplicationMinimumVersionNotMet", actualVersion??"", deviceManagerParameters.MinimumVersion);
                // This early return does not wait for the monitoring task; the finally block
                // clears the flag so the loop still ends.
                return new DeviceManagerResult()
                {
                    DeviceManagerStatus = DeviceManagerResultStatusEnum.ApplicationMinimumVersionNotMet,
                    DeviceManagerMessage = "The LorberenDeviceManager is outdated, currentVersion=" + actualVersion + ", MinimumVersion=" + deviceManagerParameters.MinimumVersion,
                    DeviceManagerParameters = deviceManagerParameters
                };
            }

            //Run the action
            updateInfo?.Invoke("Action.RunAction", deviceManagerParameters.ActionParameters.PatientID);
            // If the result POST on the next line fails, the EndpointException path runs with
            // actionResult already set, so the error report includes the device outcome.
            actionResult = DeviceFactory.RunAction(deviceManagerParameters.ActionParameters);
            EndpointManager.PostToEndpoint(deviceManagerParameters.ResultEndpoint, actionResult);

            //Action completed
            isActivityToShow = false;
            // Blocks until the loop notices the cleared flag, which can take up to one
            // ActivityTimeoutSecond.
            task.Wait();
            return new DeviceManagerResult()
            {
                DeviceManagerStatus = DeviceManagerResultStatusEnum.Completed,
                DeviceManagerMessage = "Action completed",
                ActionResult = actionResult,
                DeviceManagerParameters = deviceManagerParameters
            };
        }
        catch (EndpointManagerException emEx)
        {
            // The report is sent and logged before the user sees the message, using the
            // parameters, possibly null, gathered so far.
            HandleException(deviceManagerParameters, actionResult, emEx);
            updateInfo?.Invoke("Action.ErrorCommunication", deviceManagerParameters?.ActionParameters?.PatientID??"");
            return new DeviceManagerResult()
            {
                DeviceManagerStatus = DeviceManagerResultStatusEnum.EndpointException,
                DeviceManagerMessage = emEx.Message,
                DeviceManagerParameters = deviceManagerParameters
            };
        }
        catch (Exception ex)
        {
            HandleException(deviceManagerParameters, actionResult, ex);
            updateInfo?.Invoke("Action.Error", deviceManagerParameters?.ActionParameters?.PatientID ?? "");
            return new DeviceManagerResult()
            {
                DeviceManagerStatus = DeviceManagerResultStatusEnum.UnexceptedException,
                DeviceManagerMessage = ex.Message,
                DeviceManagerParameters = deviceManagerParameters
            };
        }
        finally
        {
            //Stop activity monitoring on every way out
            isActivityToShow = false;
        }
    }

    /// <summary>
    /// Any failure to send the report is swallowed, so the local log is still written. Exceptions
    /// from the file steps are not caught here and leave the calling catch block.
    /// </summary>
    private static void HandleException(DeviceManagerParameters? deviceManagerParameters, ActionResult? actionResult, Exception exception)
    {
        var errorReport = ErrorHelper.CreateErrorReport(deviceManagerParameters, actionResult, exception);
        try
        { 
            EndpointManager.PostToEndpoint(deviceManagerParameters?.ErrorEndpoint ?? DEFAULT_ERROR_ENDPOINT, errorReport);
        }
        catch { }
        string logDirectory = Path.Combine(CoreHelper.GetDefaultDataFolder(), "Log");
        DeviceManagerHelper.CreateDirectoryRecursive(logDirectory);
        // Runs before the new log is written, so the file created below is not part of this call.
        CoreHelper.DeleteFiles(logDirectory, 10);
        var jsonErrorReport = Newtonsoft.Json.JsonConvert.SerializeObject(errorReport);
        // The file name is stamped to the second, so two errors in the same second target the same
        // file and the later one replaces it.
        File.WriteAllText(Path.Combine(logDirectory, "LorberenDeviceManager-Error-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".log"), jsonErrorReport);
    }
}
