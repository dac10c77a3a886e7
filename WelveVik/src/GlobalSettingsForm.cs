/*
 * Edits the permitted time skew of a GlobalSettings object. Assigning Settings copies its value
 * into the numeric control, and the OK click handler copies the control back before the dialog
 * closes. If Settings is never assigned, OK changes nothing.
 */
using System;
using System.Windows.Forms;
using OCSPMonDataLib.Config;

namespace WelveVik
{
    /// <summary>
    /// Edits the settings shared by all test cases. The value is shown when Settings is set and
    /// written back into that same object only when OK is pressed.
    /// </summary>
    public class GlobalSettingsForm : Form
    {
        private GlobalSettings m_settings = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label timeSkewLabel;
        private System.Windows.Forms.NumericUpDown timeSkewNumeric;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public GlobalSettingsForm()
        {
            InitializeComponent();
        }

        public GlobalSettings Settings
        {
            get { return m_settings; }
            set
            {
                m_settings = value;
                if (m_settings != null)
                {
                    // NumericUpDown throws if PermittedTimeSkew lies outside 0 to 86400, so the
                    // stored value must already be in that range.
                    timeSkewNumeric.Value = m_settings.PermittedTimeSkew;
                }
            }
        }

        /// <summary>
        /// Runs on the OK click before the form closes with DialogResult.OK. Cancel has no handler,
        /// so the object keeps its old value.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (m_settings != null)
            {
                m_settings.PermittedTimeSkew = (int)timeSkewNumeric.Value;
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
            timeSkewLabel = new Label();
            timeSkewNumeric = new NumericUpDown();
            okButton = new Button();
            cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)timeSkewNumeric).BeginInit();
            SuspendLayout();
            // 
            // timeSkewLabel
            // 
            timeSkewLabel.AutoSize = true;
            timeSkewLabel.Location = new System.Drawing.Point(12, 14);
            timeSkewLabel.Name = "timeSkewLabel";
            timeSkewLabel.Size = new System.Drawing.Size(157, 13);
            timeSkewLabel.TabIndex = 0;
            timeSkewLabel.Text = "Permitted time skew (seconds):";
            // 
            // timeSkewNumeric
            // 
            timeSkewNumeric.Location = new System.Drawing.Point(190, 12);
            timeSkewNumeric.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            timeSkewNumeric.Name = "timeSkewNumeric";
            timeSkewNumeric.Size = new System.Drawing.Size(100, 20);
            timeSkewNumeric.TabIndex = 1;
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(134, 51);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(215, 51);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // GlobalSettingsForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(302, 86);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(timeSkewNumeric);
            Controls.Add(timeSkewLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GlobalSettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Global Settings";
            ((System.ComponentModel.ISupportInitialize)timeSkewNumeric).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
