/*
 * Maps the log level between an int and three radio buttons in one group box, and maps the maximum
 * log size to a numeric control. Both properties act on the controls directly and keep no separate
 * state. Callers set them before showing the dialog and read them after it closes with OK.
 */
using System;
using System.Windows.Forms;

namespace WelveVik
{
    /// <summary>
    /// Edits the revocation checker's log level and maximum log size. The level values match the
    /// checker library's log: 0 = full, 1 = minimum, 2 = none.
    /// </summary>
    public class LoggingSettingsForm : Form
    {
        private const int LOG_LEVEL_FULL = 0;
        private const int LOG_LEVEL_MIN = 1;
        private const int LOG_LEVEL_NONE = 2;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox logLevelGroupBox;
        private System.Windows.Forms.RadioButton fullRadioButton;
        private System.Windows.Forms.RadioButton minimumRadioButton;
        private System.Windows.Forms.RadioButton noneRadioButton;
        private System.Windows.Forms.Label logSizeLabel;
        private System.Windows.Forms.NumericUpDown logSizeNumeric;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public LoggingSettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any value other than minimum or none is shown as full.
        /// </summary>
        public int LogLevel
        {
            // Checks none, then minimum, and otherwise falls back to full. If the setter was never
            // called, the designer default (Full checked) returns 0.
            get
            {
                if (noneRadioButton.Checked)
                {
                    return LOG_LEVEL_NONE;
                }
                if (minimumRadioButton.Checked)
                {
                    return LOG_LEVEL_MIN;
                }
                return LOG_LEVEL_FULL;
            }
            // Checking one radio button unchecks the others in the same group box, so a single
            // assignment is enough to switch the level.
            set
            {
                if (value == LOG_LEVEL_NONE)
                {
                    noneRadioButton.Checked = true;
                }
                else if (value == LOG_LEVEL_MIN)
                {
                    minimumRadioButton.Checked = true;
                }
                else
                {
                    fullRadioButton.Checked = true;
                }
            }
        }

        public int LogSizeMb
        {
            get { return (int)logSizeNumeric.Value; }
            // The control accepts 1 to 1000 and starts at 10. NumericUpDown throws
            // ArgumentOutOfRangeException for 0 or for anything above 1000.
            set { logSizeNumeric.Value = value; }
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

        /// <summary>
        /// The radio buttons are added to the group box rather than to the form, and that grouping
        /// is what makes them mutually exclusive.
        /// </summary>
        private void InitializeComponent()
        {
            logLevelGroupBox = new GroupBox();
            fullRadioButton = new RadioButton();
            minimumRadioButton = new RadioButton();
            noneRadioButton = new RadioButton();
            logSizeLabel = new Label();
            logSizeNumeric = new NumericUpDown();
            okButton = new Button();
            cancelButton = new Button();
            logLevelGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)logSizeNumeric).BeginInit();
            SuspendLayout();
            // 
            // logLevelGroupBox
            // 
            logLevelGroupBox.Controls.Add(noneRadioButton);
            logLevelGroupBox.Controls.Add(minimumRadioButton);
            logLevelGroupBox.Controls.Add(fullRadioButton);
            logLevelGroupBox.Location = new System.Drawing.Point(12, 12);
            logLevelGroupBox.Name = "logLevelGroupBox";
            logLevelGroupBox.Size = new System.Drawing.Size(250, 95);
            logLevelGroupBox.TabIndex = 0;
            logLevelGroupBox.TabStop = false;
            logLevelGroupBox.Text = "Log level";
            // 
            // fullRadioButton
            // 
            fullRadioButton.AutoSize = true;
            fullRadioButton.Checked = true;
            fullRadioButton.Location = new System.Drawing.Point(15, 20);
            fullRadioButton.Name = "fullRadioButton";
            fullRadioButton.Size = new System.Drawing.Size(41, 17);
            fullRadioButton.TabIndex = 0;
            fullRadioButton.TabStop = true;
            fullRadioButton.Text = "Full";
            fullRadioButton.UseVisualStyleBackColor = true;
            // 
            // minimumRadioButton
            // 
            minimumRadioButton.AutoSize = true;
            minimumRadioButton.Location = new System.Drawing.Point(15, 43);
            minimumRadioButton.Name = "minimumRadioButton";
            minimumRadioButton.Size = new System.Drawing.Size(66, 17);
            minimumRadioButton.TabIndex = 1;
            minimumRadioButton.Text = "Minimum";
            minimumRadioButton.UseVisualStyleBackColor = true;
            // 
            // noneRadioButton
            // 
            noneRadioButton.AutoSize = true;
            noneRadioButton.Location = new System.Drawing.Point(15, 66);
            noneRadioButton.Name = "noneRadioButton";
            noneRadioButton.Size = new System.Drawing.Size(51, 17);
            noneRadioButton.TabIndex = 2;
            noneRadioButton.Text = "None";
            noneRadioButton.UseVisualStyleBackColor = true;
            // 
            // logSizeLabel
            // 
            logSizeLabel.AutoSize = true;
            logSizeLabel.Location = new System.Drawing.Point(12, 121);
            logSizeLabel.Name = "logSizeLabel";
            logSizeLabel.Size = new System.Drawing.Size(122, 13);
            logSizeLabel.TabIndex = 1;
            logSizeLabel.Text = "Maximum log size (MB):";
            // 
            // logSizeNumeric
            // 
            logSizeNumeric.Location = new System.Drawing.Point(162, 119);
            logSizeNumeric.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            logSizeNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            logSizeNumeric.Name = "logSizeNumeric";
            logSizeNumeric.Size = new System.Drawing.Size(100, 20);
            logSizeNumeric.TabIndex = 2;
            logSizeNumeric.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(106, 153);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 3;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(187, 153);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 4;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // LoggingSettingsForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(274, 188);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(logSizeNumeric);
            Controls.Add(logSizeLabel);
            Controls.Add(logLevelGroupBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LoggingSettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Logging Settings";
            logLevelGroupBox.ResumeLayout(false);
            logLevelGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)logSizeNumeric).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
