using System;
using System.Windows.Forms;

namespace WelveVik
{
    /// <summary>
    /// Modal "please wait" window. Form1 keeps one instance, shows it with ShowDialog and ends
    /// it with Hide, so it is reused rather than disposed; it has no close box or buttons.
    /// </summary>
    public class WaitForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label messageLabel;

        public WaitForm()
        {
            InitializeComponent();
        }

        public string DisplayMessage
        {
            get { return messageLabel.Text; }
            set { messageLabel.Text = value; }
        }

        /// <summary>
        /// Hiding a modal window ends its ShowDialog on Windows but not under Mono, so the hidden
        /// window ends it through its DialogResult.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible && Modal)
            {
                DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            messageLabel = new Label();
            SuspendLayout();
            // 
            // messageLabel
            // 
            messageLabel.Location = new System.Drawing.Point(12, 12);
            messageLabel.Name = "messageLabel";
            messageLabel.Size = new System.Drawing.Size(300, 50);
            messageLabel.TabIndex = 0;
            messageLabel.Text = "Please wait...";
            messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(324, 74);
            ControlBox = false;
            Controls.Add(messageLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WaitForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Please Wait";
            ResumeLayout(false);
        }
        #endregion
    }
}
