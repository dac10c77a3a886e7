/*
 * A dialog whose two text boxes are the only storage for its values: AppPath and AppParams read
 * and write the boxes directly, so a caller sets them before showing the form and reads them after
 * it closes. OK and Cancel close it through their DialogResult values with no handler, so the form
 * never validates or copies anything and keeping the values is left to whoever checks the result.
 */
using System;
using System.Windows.Forms;

namespace WelveVik
{
    /// <summary>
    /// Edits the program or script run when a test fails, and its parameters.
    /// </summary>
    public class AppCallSettingsForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label appPathLabel;
        private System.Windows.Forms.TextBox appPathTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Label appParamsLabel;
        private System.Windows.Forms.TextBox appParamsTextBox;
        private System.Windows.Forms.Label substitutionLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public AppCallSettingsForm()
        {
            InitializeComponent();
        }

        public string AppPath
        {
            get { return appPathTextBox.Text; }
            set { appPathTextBox.Text = value; }
        }

        public string AppParams
        {
            get { return appParamsTextBox.Text; }
            set { appParamsTextBox.Text = value; }
        }

        /// <summary>
        /// The chosen file's full path replaces the box text only when the dialog returns OK;
        /// cancelling leaves what was typed untouched.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = "Choose program or script";
                ofd.Filter = "All Files|*.*";
                ofd.CheckFileExists = true;

                if (DialogResult.OK == ofd.ShowDialog(this))
                {
                    appPathTextBox.Text = ofd.FileName;
                }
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
            appPathLabel = new Label();
            appPathTextBox = new TextBox();
            browseButton = new Button();
            appParamsLabel = new Label();
            appParamsTextBox = new TextBox();
            substitutionLabel = new Label();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // appPathLabel
            // 
            appPathLabel.AutoSize = true;
            appPathLabel.Location = new System.Drawing.Point(12, 15);
            appPathLabel.Name = "appPathLabel";
            appPathLabel.Size = new System.Drawing.Size(97, 13);
            appPathLabel.TabIndex = 0;
            appPathLabel.Text = "Program or script:";
            // 
            // appPathTextBox
            // 
            appPathTextBox.Location = new System.Drawing.Point(120, 12);
            appPathTextBox.Name = "appPathTextBox";
            appPathTextBox.Size = new System.Drawing.Size(251, 20);
            appPathTextBox.TabIndex = 1;
            // 
            // browseButton
            // 
            browseButton.Location = new System.Drawing.Point(377, 10);
            browseButton.Name = "browseButton";
            browseButton.Size = new System.Drawing.Size(75, 23);
            browseButton.TabIndex = 2;
            browseButton.Text = "Browse...";
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += browseButton_Click;
            // 
            // appParamsLabel
            // 
            appParamsLabel.AutoSize = true;
            appParamsLabel.Location = new System.Drawing.Point(12, 41);
            appParamsLabel.Name = "appParamsLabel";
            appParamsLabel.Size = new System.Drawing.Size(63, 13);
            appParamsLabel.TabIndex = 3;
            appParamsLabel.Text = "Parameters:";
            // 
            // appParamsTextBox
            // 
            appParamsTextBox.Location = new System.Drawing.Point(120, 38);
            appParamsTextBox.Name = "appParamsTextBox";
            appParamsTextBox.Size = new System.Drawing.Size(332, 20);
            appParamsTextBox.TabIndex = 4;
            // 
            // substitutionLabel
            // 
            substitutionLabel.Location = new System.Drawing.Point(120, 64);
            substitutionLabel.Name = "substitutionLabel";
            substitutionLabel.Size = new System.Drawing.Size(332, 30);
            substitutionLabel.TabIndex = 5;
            substitutionLabel.Text = "%TESTCASE%, %URL% and %ERROR% in the parameters are replaced with the test case name, its URL and the error.";
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(296, 105);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 6;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(377, 105);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 7;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // AppCallSettingsForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(464, 140);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(substitutionLabel);
            Controls.Add(appParamsTextBox);
            Controls.Add(appParamsLabel);
            Controls.Add(browseButton);
            Controls.Add(appPathTextBox);
            Controls.Add(appPathLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AppCallSettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Run Program Settings";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
