/*
 * Possible outcomes a device action reports after it runs.
 */
namespace Lorberen.DeviceManager.Core;

public enum ActionResultStatusEnum
{
    Success,
    DeviceWarning,
    DeviceError
}
