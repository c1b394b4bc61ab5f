/*
 * Main window that runs one device action in the background and shows its progress. The
 * constructor picks the UI culture and loads localized strings, then installs AppendResultInfo_Do
 * as the context's progress callback. On load, non-debug runs start the BackgroundWorker at once,
 * and debug runs wait for the debug form's button. When the worker finishes, the form exits on
 * success. Otherwise it shows the error, lets the user retry when the device reports a warning, or
 * closes itself after ten seconds.
 */
using Lorberen.DeviceManager.App;
using Lorberen.DeviceManager.App.Entities;
using Lorberen.DeviceManager.App.Helpers;
using Lorberen.DeviceManager.Core;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace Lorberen.DeviceManager.Forms;

public partial class UserMainForm : Form
{
    private ContextApp contextApp;
    private DebugMainForm? debugForm = null;
    private ResourceManager resources;

    public UserMainForm(ContextApp contextApp)
    {
        this.contextApp = contextApp;
        if(contextApp.IsDebug)
        {
            this.debugForm = new DebugMainForm(contextApp, this);
        }
        // Any culture whose name contains "fr-" uses fr-CA strings, and every other culture falls
        // back to en-CA. This is set before InitializeComponent so the designer resources load in
        // that language.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentUICulture.Name.Contains("fr-") ? "fr-CA" : "en-CA");
        resources = new ResourceManager("Lorberen.DeviceManager.Forms.UserMainForm", typeof(UserMainForm).Assembly);
        contextApp.AppendResultInfo = AppendResultInfo_Do;
        InitializeComponent();
    }

    /// <summary>
    /// ProcessAction calls this from the worker thread, so the update is queued onto the UI thread.
    /// A key with no string adds nothing. Otherwise the format arguments fill the string's
    /// placeholders and a new line is appended.
    /// </summary>
    public void AppendResultInfo_Do(string testStringRessource, params string[] formatArg)
    {
        this.BeginInvoke(new MethodInvoker(() =>
        {
            var newInfo = resources.GetString(testStringRessource);
            if (string.IsNullOrEmpty(newInfo)) return;
            this.lblResult.Text += string.Format(newInfo, formatArg) + "\r\n";
            this.Update();
        }));
    }

    private void UserMainForm_Load(object sender, EventArgs e)
    {
        this.UpdateUI();
        if(contextApp.IsDebug)
        {
            debugForm?.Show();
        }
        else
        {
            // In debug mode the action waits for the debug form's Start button instead.
            this.StartBackgroundWorker();
        }
    }
    public void UpdateUI()
    {
        this.lblTechnicalSupport.Text = string.Format(resources.GetString("lblTechnicalSupport.Text")!, contextApp.GetTechnicalSupportUrl());
        this.lblCopyright.Text = string.Format(resources.GetString("lblCopyright.Text")!, DateTime.Now.Year, Assembly.GetExecutingAssembly()?.GetName()?.Version?.ToString());
        this.lblAbort.Text = resources.GetString("lblAbort.Text");
    }

    public void StartBackgroundWorker()
    {
        var backgroundWorker = new System.ComponentModel.BackgroundWorker();
        backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker_DoWork);
        backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
        backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
        backgroundWorker.WorkerReportsProgress = true;
        backgroundWorker.WorkerSupportsCancellation = true;
        // This runs on the UI thread, and progress lines arrive through BeginInvoke, which cannot
        // run until this method returns. Clearing the text after starting the worker therefore
        // does not lose those lines.
        backgroundWorker.RunWorkerAsync(contextApp);
        lblResult.Text = "";
        contextApp.AppendResultInfo?.Invoke(lblResult.Text);
    }

    private void backgroundWorker_DoWork(object? sender, System.ComponentModel.DoWorkEventArgs e)
    {
        // ProcessAction catches its own failures, so the outcome is read from DeviceManagerResult,
        // not from the event's Error.
        contextApp.DeviceManagerResult = ActionProcessManager.ProcessAction(
            contextApp.ActionArgsEndpoint, 
            contextApp.AppendResultInfo
        );
    }

    private void backgroundWorker_ProgressChanged(object? sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
    }

    private void backgroundWorker_RunWorkerCompleted(object? sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
        this.debugForm?.UpdateUI();

        //If is in debug mode, donot close the app
        if (contextApp.IsDebug) return;

        //Close APP if action completed with success
        if (contextApp?.DeviceManagerResult?.DeviceManagerStatus == DeviceManagerResultStatusEnum.Completed &&
            contextApp?.DeviceManagerResult?.ActionResult?.ActionStatus == ActionResultStatusEnum.Success)
        {
            Application.Exit();
            return;
        }

        //On complete with error or critical error
        AppendResultInfo_Do("Action.CompletedWithError", contextApp?.DeviceManagerResult?.DeviceManagerStatusString??"", contextApp?.DeviceManagerResult?.ActionResult?.ActionStatusString??"");

        //On device warning (device is already done)
        if (contextApp?.DeviceManagerResult?.ActionResult?.ActionStatus is not null &&
            contextApp.DeviceManagerResult.ActionResult.ActionStatus == ActionResultStatusEnum.DeviceWarning)
        {
            AppendResultInfo_Do("ActionResult.DeviceTestAlreadyStarted");
            // Asks the user whether to close the device's running application and try again; the
            // action type fills the message.
            var dialogResult = MessageBox.Show(string.Format(resources.GetString("ActionResult.DeviceTestAlreadyStarted.MessageBox")!, contextApp.DeviceManagerResult?.DeviceManagerParameters?.ActionParameters.DeviceActionType), "LORBEREN", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            if (dialogResult == DialogResult.Yes)
            {
                DeviceFactory.CloseDeviceApplication(contextApp.DeviceManagerResult.DeviceManagerParameters.ActionParameters);
                // The retry reuses the same context and endpoint, and this handler runs again when
                // it finishes.
                StartBackgroundWorker();
                return;
            }
            else Application.Exit();
        }

        //Auto exit after 10sec
        Task.Run(() =>
        {
            Task.Delay(10000).Wait();
            Application.Exit();
        });
    }

    private void UserMainForm_Shown(object? sender, EventArgs e)
    {
        var screen = Screen.FromControl(this);
        // Centers the form horizontally and puts its middle at a quarter of the working-area
        // height. Example: working area top 0, height 1080 and form height 200 give y = 270 - 100
        // = 170.
        int x = screen.WorkingArea.Left + (screen.WorkingArea.Width - this.Width) / 2;
        int y = screen.WorkingArea.Top + (screen.WorkingArea.Height / 4) - (this.Height / 2);
        this.Location = new Point(x, y);
    }

    private void lblCopyright_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
    {
        DeviceManagerHelper.NavigateToUrl("https://www.vendor.example");
    }

    private void lblTechnicalSupport_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
    {
        DeviceManagerHelper.NavigateToUrl(contextApp.GetTechnicalSupportUrl());
    }

    private void lblAbort_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
    {
        var dialogResult = MessageBox.Show(resources.GetString("MessageBox.Abort"), "LORBEREN", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        if (dialogResult == DialogResult.Yes)
        {
            Application.Exit();
        }
    }
}
