/*
 * Carries the outcome back to the web application: the run's own status and message, the device
 * action's result and the parameters received.
 */
using Lorberen.DeviceManager.Core;

namespace Lorberen.DeviceManager.App.Entities;

public class DeviceManagerResult
{
    public DeviceManagerResultStatusEnum DeviceManagerStatus { get; set; }
    public string DeviceManagerStatusString => this.DeviceManagerStatus.ToString();
    public string? DeviceManagerMessage { get; set; }
    public ActionResult? ActionResult { get; set; }
    public DeviceManagerParameters? DeviceManagerParameters { get; set; }
}
