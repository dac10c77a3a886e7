/*
 * Dialog that edits a ProxySettings object in place. Assigning Settings copies its values into the
 * controls at once. Pressing OK writes every control back into that same object and closes with
 * OK, while Cancel or Escape closes without writing anything. The username and password boxes are
 * enabled only while Authentication required is checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OCSPMonDataLib.Config;

namespace WelveVik
{
    /// <summary>
    /// Edits the proxy settings. The values are copied into the Settings object only when OK is
    /// pressed.
    /// </summary>
    public class ProxySettingsForm : Form
    {
        private ProxySettings m_settings = null;

        public ProxySettingsForm()
        {
            InitializeComponent();
        }

        public ProxySettings Settings
        {
            get { return m_settings; }
            set
            {
                m_settings = value;
                // The controls are filled on assignment rather than on Load, so the property can
                // be set before or after the form is shown.
                showSettings();
            }
        }

        private void showSettings()
        {
            if (m_settings == null)
            {
                return;
            }

            proxyServerTextBox.Text = m_settings.ProxyServer;
            // NumericUpDown here accepts only 0 to 65535, so a stored port outside that range
            // makes this assignment throw.
            proxyPortNumeric.Value = m_settings.ProxyPort;
            proxyDomainTextBox.Text = m_settings.ProxyDomain;
            authenticationRequiredCheckBox.Checked = m_settings.AuthenticationRequired;
            usernameTextBox.Text = m_settings.Username;
            passwordTextBox.Text = m_settings.Password;
            // Setting Checked raises CheckedChanged only when the value changes, so this call
            // keeps the boxes' enabled state correct when the value stays the same.
            updateAuthenticationControls();
        }

        private void saveSettings()
        {
            if (m_settings == null)
            {
                return;
            }

            m_settings.ProxyServer = proxyServerTextBox.Text;
            m_settings.ProxyPort = (int)proxyPortNumeric.Value;
            m_settings.ProxyDomain = proxyDomainTextBox.Text;
            m_settings.AuthenticationRequired = authenticationRequiredCheckBox.Checked;
            // Username and password are saved even when authentication is unchecked, because
            // disabled boxes keep their text.
            m_settings.Username = usernameTextBox.Text;
            m_settings.Password = passwordTextBox.Text;
        }

        private void updateAuthenticationControls()
        {
            usernameTextBox.Enabled = authenticationRequiredCheckBox.Checked;
            passwordTextBox.Enabled = authenticationRequiredCheckBox.Checked;
        }

        private void authenticationRequiredCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            updateAuthenticationControls();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            saveSettings();
            // okButton has no DialogResult of its own, so this line is what closes the dialog, and
            // it runs only after the values are saved.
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
            proxyServerLabel = new Label();
            proxyServerTextBox = new TextBox();
            proxyPortLabel = new Label();
            proxyPortNumeric = new NumericUpDown();
            proxyDomainLabel = new Label();
            proxyDomainTextBox = new TextBox();
            authenticationRequiredCheckBox = new CheckBox();
            usernameLabel = new Label();
            usernameTextBox = new TextBox();
            passwordLabel = new Label();
            passwordTextBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)proxyPortNumeric).BeginInit();
            SuspendLayout();
            // 
            // proxyServerLabel
            // 
            proxyServerLabel.AutoSize = true;
            proxyServerLabel.Location = new System.Drawing.Point(12, 15);
            proxyServerLabel.Name = "proxyServerLabel";
            proxyServerLabel.Size = new System.Drawing.Size(70, 13);
            proxyServerLabel.TabIndex = 0;
            proxyServerLabel.Text = "Proxy server:";
            // 
            // proxyServerTextBox
            // 
            proxyServerTextBox.Location = new System.Drawing.Point(100, 12);
            proxyServerTextBox.Name = "proxyServerTextBox";
            proxyServerTextBox.Size = new System.Drawing.Size(200, 20);
            proxyServerTextBox.TabIndex = 1;
            // 
            // proxyPortLabel
            // 
            proxyPortLabel.AutoSize = true;
            proxyPortLabel.Location = new System.Drawing.Point(310, 15);
            proxyPortLabel.Name = "proxyPortLabel";
            proxyPortLabel.Size = new System.Drawing.Size(29, 13);
            proxyPortLabel.TabIndex = 2;
            proxyPortLabel.Text = "Port:";
            // 
            // proxyPortNumeric
            // 
            proxyPortNumeric.Location = new System.Drawing.Point(345, 12);
            proxyPortNumeric.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            proxyPortNumeric.Name = "proxyPortNumeric";
            proxyPortNumeric.Size = new System.Drawing.Size(70, 20);
            proxyPortNumeric.TabIndex = 3;
            proxyPortNumeric.Value = new decimal(new int[] { 1234, 0, 0, 0 });
            // 
            // proxyDomainLabel
            // 
            proxyDomainLabel.AutoSize = true;
            proxyDomainLabel.Location = new System.Drawing.Point(12, 41);
            proxyDomainLabel.Name = "proxyDomainLabel";
            proxyDomainLabel.Size = new System.Drawing.Size(46, 13);
            proxyDomainLabel.TabIndex = 4;
            proxyDomainLabel.Text = "Domain:";
            // 
            // proxyDomainTextBox
            // 
            proxyDomainTextBox.Location = new System.Drawing.Point(100, 38);
            proxyDomainTextBox.Name = "proxyDomainTextBox";
            proxyDomainTextBox.Size = new System.Drawing.Size(200, 20);
            proxyDomainTextBox.TabIndex = 5;
            // 
            // authenticationRequiredCheckBox
            // 
            authenticationRequiredCheckBox.AutoSize = true;
            authenticationRequiredCheckBox.Location = new System.Drawing.Point(100, 64);
            authenticationRequiredCheckBox.Name = "authenticationRequiredCheckBox";
            authenticationRequiredCheckBox.Size = new System.Drawing.Size(140, 17);
            authenticationRequiredCheckBox.TabIndex = 6;
            authenticationRequiredCheckBox.Text = "Authentication required";
            authenticationRequiredCheckBox.UseVisualStyleBackColor = true;
            authenticationRequiredCheckBox.CheckedChanged += authenticationRequiredCheckBox_CheckedChanged;
            // 
            // usernameLabel
            // 
            usernameLabel.AutoSize = true;
            usernameLabel.Location = new System.Drawing.Point(12, 90);
            usernameLabel.Name = "usernameLabel";
            usernameLabel.Size = new System.Drawing.Size(58, 13);
            usernameLabel.TabIndex = 7;
            usernameLabel.Text = "Username:";
            // 
            // usernameTextBox
            // 
            usernameTextBox.Enabled = false;
            usernameTextBox.Location = new System.Drawing.Point(100, 87);
            usernameTextBox.Name = "usernameTextBox";
            usernameTextBox.Size = new System.Drawing.Size(200, 20);
            usernameTextBox.TabIndex = 8;
            // 
            // passwordLabel
            // 
            passwordLabel.AutoSize = true;
            passwordLabel.Location = new System.Drawing.Point(12, 116);
            passwordLabel.Name = "passwordLabel";
            passwordLabel.Size = new System.Drawing.Size(56, 13);
            passwordLabel.TabIndex = 9;
            passwordLabel.Text = "Password:";
            // 
            // passwordTextBox
            // 
            passwordTextBox.Enabled = false;
            passwordTextBox.Location = new System.Drawing.Point(100, 113);
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.PasswordChar = '*';
            passwordTextBox.Size = new System.Drawing.Size(200, 20);
            passwordTextBox.TabIndex = 10;
            // 
            // okButton
            // 
            okButton.Location = new System.Drawing.Point(259, 152);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 11;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(340, 152);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 12;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // ProxySettingsForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(427, 187);
            Controls.Add(proxyServerLabel);
            Controls.Add(proxyServerTextBox);
            Controls.Add(proxyPortLabel);
            Controls.Add(proxyPortNumeric);
            Controls.Add(proxyDomainLabel);
            Controls.Add(proxyDomainTextBox);
            Controls.Add(authenticationRequiredCheckBox);
            Controls.Add(usernameLabel);
            Controls.Add(usernameTextBox);
            Controls.Add(passwordLabel);
            Controls.Add(passwordTextBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProxySettingsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Proxy Settings";
            ((System.ComponentModel.ISupportInitialize)proxyPortNumeric).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private IContainer components = null;
        private Label proxyServerLabel;
        private TextBox proxyServerTextBox;
        private Label proxyPortLabel;
        private NumericUpDown proxyPortNumeric;
        private Label proxyDomainLabel;
        private TextBox proxyDomainTextBox;
        private CheckBox authenticationRequiredCheckBox;
        private Label usernameLabel;
        private TextBox usernameTextBox;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Button okButton;
        private Button cancelButton;
    }
}
