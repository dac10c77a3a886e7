/*
 * Fills the controls from a MailServerSettings object each time the Settings property is assigned,
 * and writes the controls back into that same object on OK. The object is edited in place, so the
 * caller sees the changes through its own reference, and Cancel leaves it as it was. If no object
 * is ever assigned, the form shows the designer defaults and OK stores nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OCSPMonDataLib.Config;

namespace WelveVik
{
    /// <summary>
    /// Edits the mail server settings. The values are copied into the Settings object only when
    /// OK is pressed.
    /// </summary>
    public class EmailSettingsForm : Form
    {
        private MailServerSettings m_settings = null;

        public EmailSettingsForm()
        {
            InitializeComponent();
        }

        public MailServerSettings Settings
        {
            get { return m_settings; }
            // The setter refreshes the controls on every assignment, even after the form is shown;
            // assigning null leaves them showing the previous values.
            set
            {
                m_settings = value;
                showSettings();
            }
        }

        private void showSettings()
        {
            if (m_settings == null)
            {
                return;
            }

            mailServerTextBox.Text = m_settings.MailServer;
            // The designer limits the control to 0..65535, so assigning a stored port outside that
            // range throws ArgumentOutOfRangeException.
            portNumeric.Value = m_settings.MailServerPort;
            fromAddressTextBox.Text = m_settings.FromEmailAddress;
            useSslCheckBox.Checked = m_settings.UseSsl;
            credentialsRequiredCheckBox.Checked = m_settings.CredentialsRequired;
            usernameTextBox.Text = m_settings.Username;
            passwordTextBox.Text = m_settings.Password;
            failedSubjectTextBox.Text = m_settings.FailedEmailSubject;
            failedTextTextBox.Text = m_settings.FailedEmailText;
            successSubjectTextBox.Text = m_settings.SuccessEmailSubject;
            successTextTextBox.Text = m_settings.SuccessEmailText;
        }

        private void saveSettings()
        {
            if (m_settings == null)
            {
                return;
            }

            m_settings.MailServer = mailServerTextBox.Text;
            // Any fraction is dropped by the cast, and the 0..65535 range keeps the result well
            // within int.
            m_settings.MailServerPort = (int)portNumeric.Value;
            m_settings.FromEmailAddress = fromAddressTextBox.Text;
            m_settings.UseSsl = useSslCheckBox.Checked;
            // The username and password are saved whether or not this box is checked; nothing here
            // enables or disables them.
            m_settings.CredentialsRequired = credentialsRequiredCheckBox.Checked;
            m_settings.Username = usernameTextBox.Text;
            m_settings.Password = passwordTextBox.Text;
            m_settings.FailedEmailSubject = failedSubjectTextBox.Text;
            m_settings.FailedEmailText = failedTextTextBox.Text;
            m_settings.SuccessEmailSubject = successSubjectTextBox.Text;
            m_settings.SuccessEmailText = successTextTextBox.Text;
        }

        /// <summary>
        /// okButton has no DialogResult set, so this handler both saves and closes; Enter reaches
        /// it through AcceptButton.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            saveSettings();
            DialogResult = DialogResult.OK;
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
            mailServerLabel = new Label();
            mailServerTextBox = new TextBox();
            portLabel = new Label();
            portNumeric = new NumericUpDown();
            fromAddressLabel = new Label();
            fromAddressTextBox = new TextBox();
            useSslCheckBox = new CheckBox();
            credentialsRequiredCheckBox = new CheckBox();
            usernameLabel = new Label();
            usernameTextBox = new TextBox();
            passwordLabel = new Label();
            passwordTextBox = new TextBox();
            failedSubjectLabel = new Label();
            failedSubjectTextBox = new TextBox();
            failedTextLabel = new Label();
            failedTextTextBox = new TextBox();
            successSubjectLabel = new Label();
            successSubjectTextBox = new TextBox();
            successTextLabel = new Label();
            successTextTextBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)portNumeric).BeginInit();
            SuspendLayout();
            // 
            // mailServerLabel
            // 
            mailServerLabel.AutoSize = true;
            mailServerLabel.Location = new System.Drawing.Point(12, 15);
            mailServerLabel.Name = "mailServerLabel";
            mailServerLabel.Size = new System.Drawing.Size(63, 13);
            mailServerLabel.TabIndex = 0;
            mailServerLabel.Text = "Mail server:";
            // 
            // mailServerTextBox
            // 
            mailServerTextBox.Location = new System.Drawing.Point(130, 12);
            mailServerTextBox.Name = "mailServerTextBox";
            mailServerTextBox.Size = new System.Drawing.Size(200, 20);
            mailServerTextBox.TabIndex = 1;
            // 
            // portLabel
            // 
            portLabel.AutoSize = true;
            portLabel.Location = new System.Drawing.Point(340, 15);
            portLabel.Name = "portLabel";
            portLabel.Size = new System.Drawing.Size(29, 13);
            portLabel.TabIndex = 2;
            portLabel.Text = "Port:";
            // 
            // portNumeric
            // 
            portNumeric.Location = new System.Drawing.Point(375, 12);
            portNumeric.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            portNumeric.Name = "portNumeric";
            portNumeric.Size = new System.Drawing.Size(70, 20);
            portNumeric.TabIndex = 3;
            portNumeric.Value = new decimal(new int[] { 25, 0, 0, 0 });
            // 
            // fromAddressLabel
            // 
            fromAddressLabel.AutoSize = true;
            fromAddressLabel.Location = new System.Drawing.Point(12, 41);
            fromAddressLabel.Name = "fromAddressLabel";
            fromAddressLabel.Size = new System.Drawing.Size(72, 13);
            fromAddressLabel.TabIndex = 4;
            fromAddressLabel.Text = "From address:";
            // 
            // fromAddressTextBox
            // 
            fromAddressTextBox.Location = new System.Drawing.Point(130, 38);
            fromAddressTextBox.Name = "fromAddressTextBox";
            fromAddressTextBox.Size = new System.Drawing.Size(315, 20);
            fromAddressTextBox.TabIndex = 5;
            // 
            // useSslCheckBox
            // 
            useSslCheckBox.AutoSize = true;
            useSslCheckBox.Location = new System.Drawing.Point(130, 64);
            useSslCheckBox.Name = "useSslCheckBox";
            useSslCheckBox.Size = new System.Drawing.Size(68, 17);
            useSslCheckBox.TabIndex = 6;
            useSslCheckBox.Text = "Use SSL";
            useSslCheckBox.UseVisualStyleBackColor = true;
            // 
            // credentialsRequiredCheckBox
            // 
            credentialsRequiredCheckBox.AutoSize = true;
            credentialsRequiredCheckBox.Location = new System.Drawing.Point(130, 87);
            credentialsRequiredCheckBox.Name = "credentialsRequiredCheckBox";
            credentialsRequiredCheckBox.Size = new System.Drawing.Size(124, 17);
            credentialsRequiredCheckBox.TabIndex = 7;
            credentialsRequiredCheckBox.Text = "Credentials required";
            credentialsRequiredCheckBox.UseVisualStyleBackColor = true;
            // 
            // usernameLabel
            // 
            usernameLabel.AutoSize = true;
            usernameLabel.Location = new System.Drawing.Point(12, 113);
            usernameLabel.Name = "usernameLabel";
            usernameLabel.Size = new System.Drawing.Size(58, 13);
            usernameLabel.TabIndex = 8;
            usernameLabel.Text = "Username:";
            // 
            // usernameTextBox
            // 
            usernameTextBox.Location = new System.Drawing.Point(130, 110);
            usernameTextBox.Name = "usernameTextBox";
            usernameTextBox.Size = new System.Drawing.Size(200, 20);
            usernameTextBox.TabIndex = 9;
            // 
            // passwordLabel
            // 
            passwordLabel.AutoSize = true;
            passwordLabel.Location = new System.Drawing.Point(12, 139);
            passwordLabel.Name = "passwordLabel";
            passwordLabel.Size = new System.Drawing.Size(56, 13);
            passwordLabel.TabIndex = 10;
            passwordLabel.Text = "Password:";
            // 
            // passwordTextBox
            // 
            passwordTextBox.Location = new System.Drawing.Point(130, 136);
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.PasswordChar = '*';
            passwordTextBox.Size = new System.Drawing.Size(200, 20);
            passwordTextBox.TabIndex = 11;
            // 
            // failedSubjectLabel
            // 
            failedSubjectLabel.AutoSize = true;
            failedSubjectLabel.Location = new System.Drawing.Point(12, 172);
            failedSubjectLabel.Name = "failedSubjectLabel";
            failedSubjectLabel.Size = new System.Drawing.Size(105, 13);
            failedSubjectLabel.TabIndex = 12;
            failedSubjectLabel.Text = "Failed email subject:";
            // 
            // failedSubjectTextBox
            // 
            failedSubjectTextBox.Location = new System.Drawing.Point(130, 169);
            failedSubjectTextBox.Name = "failedSubjectTextBox";
            failedSubjectTextBox.Size = new System.Drawing.Size(315, 20);
            failedSubjectTextBox.TabIndex = 13;
            // 
            // failedTextLabel
            // 
            failedTextLabel.AutoSize = true;
            failedTextLabel.Location = new System.Drawing.Point(12, 198);
            failedTextLabel.Name = "failedTextLabel";
            failedTextLabel.Size = new System.Drawing.Size(89, 13);
            failedTextLabel.TabIndex = 14;
            failedTextLabel.Text = "Failed email text:";
            // 
            // failedTextTextBox
            // 
            failedTextTextBox.AcceptsReturn = true;
            failedTextTextBox.Location = new System.Drawing.Point(130, 195);
            failedTextTextBox.Multiline = true;
            failedTextTextBox.Name = "failedTextTextBox";
            failedTextTextBox.ScrollBars = ScrollBars.Vertical;
            failedTextTextBox.Size = new System.Drawing.Size(315, 80);
            failedTextTextBox.TabIndex = 15;
            // 
            // successSubjectLabel
            // 
            successSubjectLabel.AutoSize = true;
            successSubjectLabel.Location = new System.Drawing.Point(12, 291);
            successSubjectLabel.Name = "successSubjectLabel";
            successSubjectLabel.Size = new System.Drawing.Size(115, 13);
            successSubjectLabel.TabIndex = 16;
            successSubjectLabel.Text = "Success email subject:";
            // 
            // successSubjectTextBox
            // 
            successSubjectTextBox.Location = new System.Drawing.Point(130, 288);
            successSubjectTextBox.Name = "successSubjectTextBox";
            successSubjectTextBox.Size = new System.Drawing.Size(315, 20);
            successSubjectTextBox.TabIndex = 17;
            // 
            // successTextLabel
            // 
            successTextLabel.AutoSize = true;
            successTextLabel.Location = new System.Drawing.Point(12, 317);
            successTextLabel.Name = "successTextLabel";
            successTextLabel.Size = new System.Drawing.Size(99, 13);
            successTextLabel.TabIndex = 18;
            successTextLabel.Text = "Success email text:";
            // 
            // successTextTextBox
            // 
            successTextTextBox.AcceptsReturn = true;
            successTextTextBox.Location = new System.Drawing.Point(130, 314);
            successTextTextBox.Multiline = true;
            successTextTextBox.Name = "successTextTextBox";
            successTextTextBox.ScrollBars = ScrollBars.Vertical;
            successTextTextBox.Size = new System.Drawing.Size(315, 80);
            successTextTextBox.TabIndex = 19;
            // 
            // okButton
            // 
            okButton.Location = new System.Drawing.Point(289, 410);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 20;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(370, 410);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 21;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // EmailSettingsForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(457, 445);
            Controls.Add(mailServerLabel);
            Controls.Add(mailServerTextBox);
            Controls.Add(portLabel);
            Controls.Add(portNumeric);
            Controls.Add(fromAddressLabel);
            Controls.Add(fromAddressTextBox);
            Controls.Add(useSslCheckBox);
            Controls.Add(credentialsRequiredCheckBox);
            Controls.Add(usernameLabel);
            Controls.Add(usernameTextBox);
            Controls.Add(passwordLabel);
            Controls.Add(passwordTextBox);
            Controls.Add(failedSubjectLabel);
            Controls.Add(failedSubjectTextBox);
            Controls.Add(failedTextLabel);
            Controls.Add(failedTextTextBox);
            Controls.Add(successSubjectLabel);
            Controls.Add(successSubjectTextBox);
            Controls.Add(successTextLabel);
            Controls.Add(successTextTextBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EmailSettingsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Email Server Settings";
            ((System.ComponentModel.ISupportInitialize)portNumeric).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private IContainer components = null;
        private Label mailServerLabel;
        private TextBox mailServerTextBox;
        private Label portLabel;
        private NumericUpDown portNumeric;
        private Label fromAddressLabel;
        private TextBox fromAddressTextBox;
        private CheckBox useSslCheckBox;
        private CheckBox credentialsRequiredCheckBox;
        private Label usernameLabel;
        private TextBox usernameTextBox;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Label failedSubjectLabel;
        private TextBox failedSubjectTextBox;
        private Label failedTextLabel;
        private TextBox failedTextTextBox;
        private Label successSubjectLabel;
        private TextBox successSubjectTextBox;
        private Label successTextLabel;
        private TextBox successTextTextBox;
        private Button okButton;
        private Button cancelButton;
    }
}
