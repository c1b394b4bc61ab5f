/*
 * Marks failures that happened while talking to an HTTP endpoint.
 */
namespace Lorberen.DeviceManager.App;

public class EndpointManagerException : Exception
{
    public EndpointManagerException(string message, Exception? innerException) : base(message, innerException) { }
}
