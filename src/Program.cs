/*
 * Entry point that runs at most one instance per process name. It takes the launch link from the
 * first command-line argument, removes the scheme prefix and rebuilds the rest as an http or https
 * endpoint. It then shows the main form with the resulting context.
 */
using Lorberen.DeviceManager.App;
using Lorberen.DeviceManager.App.Helpers;
using Lorberen.DeviceManager.Forms;

namespace Lorberen.DeviceManager;

internal static class Program
{
    private const string DEBUG_STRING = "debug=true";

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        // The count includes this process, so two or more means another copy is already running.
        if (IsProcessAlreadyRunning()) return;

        string[] args = Environment.GetCommandLineArgs();
        // Exits quietly when there is no argument, or when it is shorter than the scheme prefix
        // that gets cut off below.
        if (args.Length <= 1 || args[1].Length < "lorberen://".Length) return;

        //Parse action args
        var contextApp = new ContextApp()
        {
            IsDebug = args.Any(s => s.ToLower().Contains(DEBUG_STRING)),
            ActionArgsEndpoint = args[1]["lorberen://".Length..]
        };
        // An endpoint without a scheme gets https, unless its host parses as localhost, which gets
        // plain http. A value that already starts with https is kept as is.
        if(!contextApp.ActionArgsEndpoint.ToLower().StartsWith("https://"))
        {
            string newEndpoint = "https://" + contextApp.ActionArgsEndpoint;
            if(Uri.TryCreate("http://" + contextApp.ActionArgsEndpoint, UriKind.Absolute, out Uri? uri) && uri.Host == "localhost") newEndpoint = "http://" + contextApp.ActionArgsEndpoint;
            contextApp.ActionArgsEndpoint = newEndpoint;
        }
        //Initialize Forms
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        //Run
        Application.Run(new UserMainForm(contextApp));
    }

    internal static bool IsProcessAlreadyRunning()
    {
        var processes = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
        // Two or more processes share this process's name.
        return processes.Length >= 2;
    }
}
