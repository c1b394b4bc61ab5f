using Lorberen.DeviceManager.Core;

namespace Lorberen.DeviceManager.App.Entities;

/// <summary>
/// Parameters of the action, as the web application sends them
/// </summary>
public class DeviceManagerParameters
{
    public ActionParameters ActionParameters { get; set; } = new ActionParameters();
    public string? ActivityEndpoint { get; set; }
    public int ActivityTimeoutSecond { get; set; }
    public string MinimumVersion { get; set; } = "";
    public string ResultEndpoint { get; set; } = "";
    public string? ErrorEndpoint { get; set; }
    public string? TechicalSupportUrl { get; set; }
}
