/*
 * Statuses of the run itself, kept apart from the device action's outcome.
 */
namespace Lorberen.DeviceManager.App.Entities;

public enum DeviceManagerResultStatusEnum
{
    Completed,
    ApplicationMinimumVersionNotMet,
    EndpointException,
    UnexceptedException
}
