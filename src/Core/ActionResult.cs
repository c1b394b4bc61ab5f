/*
 * Outcome of one device action, with its status also exposed as text.
 */
namespace Lorberen.DeviceManager.Core;

public class ActionResult
{
    public ActionResultStatusEnum ActionStatus { get; set; }
    public string ActionStatusString => this.ActionStatus.ToString();
}
