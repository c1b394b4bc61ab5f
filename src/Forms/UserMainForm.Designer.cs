using System.Resources;

namespace Lorberen.DeviceManager.Forms;

partial class UserMainForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserMainForm));
            this.imgLogoLorberen = new PictureBox();
            this.lblCopyright = new LinkLabel();
            this.lblTechnicalSupport = new LinkLabel();
            this.lblResult = new TextBox();
            this.lblAbort = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoLorberen)).BeginInit();
            this.SuspendLayout();
            // 
            // imgLogoLorberen
            // 
            this.imgLogoLorberen.Cursor = Cursors.Hand;
            this.imgLogoLorberen.Image = global::Lorberen.DeviceManager.Properties.Resources.Lorberen_Logo;
            resources.ApplyResources(this.imgLogoLorberen, "imgLogoLorberen");
            this.imgLogoLorberen.InitialImage = global::Lorberen.DeviceManager.Properties.Resources.Lorberen_Logo;
            this.imgLogoLorberen.Name = "imgLogoLorberen";
            this.imgLogoLorberen.TabStop = false;
            // 
            // lblCopyright
            // 
            resources.ApplyResources(this.lblCopyright, "lblCopyright");
            this.lblCopyright.LinkColor = Color.White;
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.TabStop = true;
            this.lblCopyright.LinkClicked += lblCopyright_LinkClicked;
            // 
            // lblTechnicalSupport
            // 
            resources.ApplyResources(this.lblTechnicalSupport, "lblTechnicalSupport");
            this.lblTechnicalSupport.LinkColor = Color.White;
            this.lblTechnicalSupport.Name = "lblTechnicalSupport";
            this.lblTechnicalSupport.TabStop = true;
            this.lblTechnicalSupport.LinkClicked += lblTechnicalSupport_LinkClicked;
            // 
            // lblResult
            // 
            resources.ApplyResources(this.lblResult, "lblResult");
            this.lblResult.BackColor = Color.FromArgb(70, 133, 197);
            this.lblResult.BorderStyle = BorderStyle.None;
            this.lblResult.ForeColor = Color.White;
            this.lblResult.Name = "lblResult";
            // 
            // lblAbort
            // 
            resources.ApplyResources(this.lblAbort, "lblAbort");
            this.lblAbort.LinkColor = Color.White;
            this.lblAbort.Name = "lblAbort";
            this.lblAbort.TabStop = true;
            this.lblAbort.LinkClicked += lblAbort_LinkClicked;
            // 
            // UserMainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(70, 133, 197);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.lblAbort);
            this.Controls.Add(this.lblTechnicalSupport);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.imgLogoLorberen);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "UserMainForm";
            this.Load += UserMainForm_Load;
            this.Shown += UserMainForm_Shown;
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoLorberen)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private PictureBox imgLogoLorberen;
    private LinkLabel lblCopyright;
    private LinkLabel lblTechnicalSupport;
    private TextBox lblResult;
    private LinkLabel lblAbort;
}
