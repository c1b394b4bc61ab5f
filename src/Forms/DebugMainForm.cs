/*
 * Debug window shown only when the debug flag is set: its button starts the action on the main
 * form's worker, and UpdateUI shows the last result as JSON.
 */
using Newtonsoft.Json;
using Lorberen.DeviceManager.App.Helpers;

namespace Lorberen.DeviceManager.Forms;

public partial class DebugMainForm : Form
{
    private App.ContextApp contextApp;
    private UserMainForm parentForm;

    public DebugMainForm(App.ContextApp contextApp, UserMainForm parentForm)
    {
        this.contextApp = contextApp;
        this.parentForm = parentForm;
        InitializeComponent();
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
    }

    private void btnStart_Click(object sender, EventArgs e)
    {
        // The work runs on the parent form, so the result and progress text still go through the
        // shared context.
        parentForm.StartBackgroundWorker();
    }
    public void UpdateUI()
    {
        this.txtLogInfo.Text = JsonConvert.SerializeObject(contextApp.DeviceManagerResult);
    }
}
