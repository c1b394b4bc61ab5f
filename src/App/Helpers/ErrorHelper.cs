using Lorberen.DeviceManager.App.Entities;
using Lorberen.DeviceManager.Core;
using System.Reflection;

namespace Lorberen.DeviceManager.App.Helpers;

internal class ErrorHelper
{
    /// <summary>
    /// Create the error report sent to the error endpoint and written to the error log
    /// </summary>
    internal static object CreateErrorReport(DeviceManagerParameters? deviceManagerParameters, ActionResult? actionResult, Exception exception)
    {
        return new
        {
            DeviceManagerParameters = deviceManagerParameters,
            ActionResult = actionResult,
            ErrorMessage = exception.Message,
            Exception = exception.ToString(),
            Version = Assembly.GetExecutingAssembly().GetName().Version?.ToString(),
            Time = DateTime.Now
        };
    }
}
