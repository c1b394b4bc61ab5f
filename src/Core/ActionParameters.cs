/*
 * Names the device action to run and the patient it concerns.
 */
namespace Lorberen.DeviceManager.Core;

public class ActionParameters
{
    public string DeviceActionType { get; set; } = "";
    public string PatientID { get; set; } = "";
}
