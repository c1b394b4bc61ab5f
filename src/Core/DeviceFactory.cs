using System.Configuration;
using System.Diagnostics;

namespace Lorberen.DeviceManager.Core;

/// <summary>
/// Run the device actions on the device's own application, set per DeviceActionType in the appSettings
/// </summary>
public class DeviceFactory
{
    /// <summary>
    /// Run the device action for the patient, and wait for the device application to exit
    /// </summary>
    /// <param name="actionParameters">The action to run</param>
    public static ActionResult RunAction(ActionParameters actionParameters)
    {
        string applicationPath = GetDeviceApplicationPath(actionParameters.DeviceActionType);
        if (GetDeviceApplicationProcesses(applicationPath).Length > 0) return new ActionResult() { ActionStatus = ActionResultStatusEnum.DeviceWarning };

        using var process = Process.Start(new ProcessStartInfo(applicationPath, actionParameters.PatientID) { UseShellExecute = false });
        process.WaitForExit();
        return new ActionResult() { ActionStatus = process.ExitCode == 0 ? ActionResultStatusEnum.Success : ActionResultStatusEnum.DeviceError };
    }

    /// <summary>
    /// Stop the running device application of the action
    /// </summary>
    /// <param name="actionParameters">The action whose application to stop</param>
    public static void CloseDeviceApplication(ActionParameters actionParameters)
    {
        foreach (var process in GetDeviceApplicationProcesses(GetDeviceApplicationPath(actionParameters.DeviceActionType)))
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    private static Process[] GetDeviceApplicationProcesses(string applicationPath)
    {
        return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(applicationPath));
    }

    private static string GetDeviceApplicationPath(string deviceActionType)
    {
        string? applicationPath = ConfigurationManager.AppSettings[deviceActionType];
        if (applicationPath is null) throw new NotSupportedException("No device application is set for the device action " + deviceActionType);
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, applicationPath);
    }
}
