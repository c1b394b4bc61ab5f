namespace Lorberen.DeviceManager.App.Entities;

/// <summary>
/// Append the text of a string resource, formatted with the given arguments, to the result info
/// </summary>
public delegate void AppendResultInfoDelegate(string testStringRessource, params string[] formatArg);
