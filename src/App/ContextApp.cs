/*
 * Holds the state shared by the entry point, the forms and the background work: the debug flag,
 * the action endpoint, the last result and the callback used to show progress text.
 */
using Lorberen.DeviceManager.App.Entities;

namespace Lorberen.DeviceManager.App;

public class ContextApp
{
    public required bool IsDebug { get; set; }
    public required string ActionArgsEndpoint { get; set; }
    public DeviceManagerResult? DeviceManagerResult { get; set; }
    public AppendResultInfoDelegate? AppendResultInfo { get; set; }

    public string GetTechnicalSupportUrl()
    {
        // Falls back to a fixed support page until a result carries a TechicalSupportUrl.
        return this.DeviceManagerResult?.DeviceManagerParameters?.TechicalSupportUrl  ?? "https://support.example/device-manager";
    }
}
