/*
 * Shows a fixed-size dialog that edits an event ID and a message. The EventId and EventMsg
 * properties read and write the controls directly, so a caller sets them before showing the dialog
 * and checks the DialogResult before keeping what it reads back.
 */
using System;
using System.Windows.Forms;

namespace WelveVik
{
    /// <summary>
    /// Edits the event ID and message written to the event log when a test fails.
    /// </summary>
    public class EventLogSettingsForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label eventIdLabel;
        private System.Windows.Forms.NumericUpDown eventIdNumeric;
        private System.Windows.Forms.Label eventMsgLabel;
        private System.Windows.Forms.TextBox eventMsgTextBox;
        private System.Windows.Forms.Label substitutionLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public EventLogSettingsForm()
        {
            InitializeComponent();
        }

        public int EventId
        {
            get { return (int)eventIdNumeric.Value; }
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside 0 to 65535
            // instead of clamping it.
            set { eventIdNumeric.Value = value; }
        }

        public string EventMsg
        {
            get { return eventMsgTextBox.Text; }
            set { eventMsgTextBox.Text = value; }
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
        /// OK and Cancel carry DialogResult values and are set as AcceptButton and CancelButton, so
        /// Enter and Escape close the dialog without any click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            eventIdLabel = new Label();
            eventIdNumeric = new NumericUpDown();
            eventMsgLabel = new Label();
            eventMsgTextBox = new TextBox();
            substitutionLabel = new Label();
            okButton = new Button();
            cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)eventIdNumeric).BeginInit();
            SuspendLayout();
            // 
            // eventIdLabel
            // 
            eventIdLabel.AutoSize = true;
            eventIdLabel.Location = new System.Drawing.Point(12, 14);
            eventIdLabel.Name = "eventIdLabel";
            eventIdLabel.Size = new System.Drawing.Size(52, 13);
            eventIdLabel.TabIndex = 0;
            eventIdLabel.Text = "Event ID:";
            // 
            // eventIdNumeric
            // 
            eventIdNumeric.Location = new System.Drawing.Point(100, 12);
            eventIdNumeric.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            eventIdNumeric.Name = "eventIdNumeric";
            eventIdNumeric.Size = new System.Drawing.Size(80, 20);
            eventIdNumeric.TabIndex = 1;
            // 
            // eventMsgLabel
            // 
            eventMsgLabel.AutoSize = true;
            eventMsgLabel.Location = new System.Drawing.Point(12, 41);
            eventMsgLabel.Name = "eventMsgLabel";
            eventMsgLabel.Size = new System.Drawing.Size(53, 13);
            eventMsgLabel.TabIndex = 2;
            eventMsgLabel.Text = "Message:";
            // 
            // eventMsgTextBox
            // 
            eventMsgTextBox.AcceptsReturn = true;
            eventMsgTextBox.Location = new System.Drawing.Point(100, 38);
            eventMsgTextBox.Multiline = true;
            eventMsgTextBox.Name = "eventMsgTextBox";
            eventMsgTextBox.ScrollBars = ScrollBars.Vertical;
            eventMsgTextBox.Size = new System.Drawing.Size(272, 90);
            eventMsgTextBox.TabIndex = 3;
            // 
            // substitutionLabel
            // 
            substitutionLabel.Location = new System.Drawing.Point(100, 134);
            substitutionLabel.Name = "substitutionLabel";
            substitutionLabel.Size = new System.Drawing.Size(272, 30);
            substitutionLabel.TabIndex = 4;
            substitutionLabel.Text = "%TESTCASE% and %URL% in the message are replaced with the test case name and its URL.";
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(216, 172);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 5;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(297, 172);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 6;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // EventLogSettingsForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(384, 207);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(substitutionLabel);
            Controls.Add(eventMsgTextBox);
            Controls.Add(eventMsgLabel);
            Controls.Add(eventIdNumeric);
            Controls.Add(eventIdLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EventLogSettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Event Log Settings";
            ((System.ComponentModel.ISupportInitialize)eventIdNumeric).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
