/*
 * Drives UserMainForm and DebugMainForm in-process: one test checks the localized texts, the other
 * clicks the debug form's start button and waits for the run's result.
 */
using System.Globalization;
using System.Windows.Forms;
using Lorberen.DeviceManager.App;
using Lorberen.DeviceManager.App.Entities;
using Lorberen.DeviceManager.Forms;
using Xunit;

namespace Lorberen.DeviceManager.Tests;

/// <summary>
/// The windows, on the display that xvfb-run gives
/// </summary>
public class UserMainFormTests
{
    [Theory]
    [InlineData("en-US", null, "Technical support: https://support.example/device-manager", "Running the device action for patient P1...")]
    [InlineData("fr-FR", "https://help.example/", "Soutien technique : https://help.example/", "Exécution de l'action de l'appareil pour le patient P1...")]
    public void ShowsTheTextsInTheUserLanguage(string uiCulture, string? techicalSupportUrl, string technicalSupportText, string progressLine)
    {
        // Resource lookups follow the UI culture, so it is set before the form is built.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(uiCulture);
        var contextApp = new ContextApp() { IsDebug = false, ActionArgsEndpoint = "" };
        using var form = new UserMainForm(contextApp);
        // Reading Handle creates the window handle without showing the form.
        _ = form.Handle;
        contextApp.DeviceManagerResult = new DeviceManagerResult() { DeviceManagerParameters = new DeviceManagerParameters() { TechicalSupportUrl = techicalSupportUrl } };

        form.UpdateUI();
        // The form has set this delegate on the context; it formats the Action.RunAction resource
        // with P1.
        contextApp.AppendResultInfo!("Action.RunAction", "P1");
        // Processes pending window messages so the label updates are applied before they are read.
        Application.DoEvents();

        Assert.Equal(technicalSupportText, form.Controls["lblTechnicalSupport"].Text);
        // Each appended line ends with \r\n.
        Assert.Equal(progressLine + "\r\n", form.Controls["lblResult"].Text);
        // Resets the culture so later tests on this thread are unaffected.
        Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
    }

    [Fact]
    public void DebugModeRunsTheActionFromItsButtonAndShowsTheResult()
    {
        // Minimum version 9.0 makes the run end with ApplicationMinimumVersionNotMet.
        using var endpoint = new TestEndpoint("StandInTest", "P-debug", "9.0");
        var contextApp = new ContextApp() { IsDebug = true, ActionArgsEndpoint = endpoint.Url + "action" };
        using var form = new UserMainForm(contextApp);
        form.Show();
        var debugForm = Application.OpenForms.OfType<DebugMainForm>().Single();
        // Showing the form in debug mode opens the debug form but runs nothing until Start is
        // clicked.
        Assert.Empty(endpoint.Posts);

        ((Button)debugForm.Controls["btnStart"]).PerformClick();
        var logInfo = debugForm.Controls["txtLogInfo"];
        // Polls up to 300 times 100 ms, about 30 seconds, pumping messages until the log box gets
        // text.
        for (int i = 0; i < 300 && logInfo.Text == ""; i++)
        {
            Application.DoEvents();
            Thread.Sleep(100);
        }

        Assert.Contains("\"DeviceManagerStatusString\":\"ApplicationMinimumVersionNotMet\"", logInfo.Text);
        Assert.True(form.Visible && debugForm.Visible);
        debugForm.Close();
    }
}
