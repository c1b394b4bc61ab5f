namespace Lorberen.DeviceManager.Forms
{
    partial class DebugMainForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtLogInfo = new TextBox();
            this.btnStart = new Button();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // txtLogInfo
            // 
            this.txtLogInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLogInfo.BackColor = SystemColors.Window;
            this.txtLogInfo.Location = new Point(12, 61);
            this.txtLogInfo.Multiline = true;
            this.txtLogInfo.Name = "txtLogInfo";
            this.txtLogInfo.ReadOnly = true;
            this.txtLogInfo.ScrollBars = ScrollBars.Vertical;
            this.txtLogInfo.Size = new Size(863, 451);
            this.txtLogInfo.TabIndex = 0;
            // 
            // btnStart
            // 
            this.btnStart.Location = new Point(12, 14);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(135, 23);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "Start Device Action";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += btnStart_Click;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 43);
            this.label1.Name = "label1";
            this.label1.Size = new Size(66, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Log output";
            // 
            // DebugMainForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(887, 524);
            this.Controls.Add(this.txtLogInfo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnStart);
            this.Margin = new Padding(3, 2, 3, 2);
            this.Name = "DebugMainForm";
            this.Text = "Debug Form (not showed to the user)";
            this.Load += MainForm_Load;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private TextBox txtLogInfo;
        private Button btnStart;
        private Label label2;
        private TextBox txtActionArgsJSON;
        private Label label1;
    }
}
