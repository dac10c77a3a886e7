/*
 * Shows the web page summary settings in a dialog and writes them back on OK. Assigning
 * WebSettings loads every value into the controls through showSettings. The two location radio
 * buttons call updateLocationControls, so only the chosen location's fields are enabled.
 * okButton_Click runs saveSettings, which writes into the object the caller passed in, or into a
 * new one if none was given, so the caller reads the result through WebSettings. Cancel closes
 * through its DialogResult without touching the object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OCSPMonDataLib.Config;

namespace WelveVik
{
    /// <summary>
    /// Edits the web page summary settings. The values are copied into the WebSettings object
    /// only when OK is pressed.
    /// </summary>
    public class WebPageSettingsForm : Form
    {
        /// <summary>
        /// Null until the caller assigns it; showSettings then does nothing and the controls keep
        /// their designer defaults, such as 60 seconds and Local file.
        /// </summary>
        private WebPageSummarySettings m_webSettings = null;

        public WebPageSettingsForm()
        {
            InitializeComponent();
        }

        public WebPageSummarySettings WebSettings
        {
            get { return m_webSettings; }
            set
            {
                m_webSettings = value;
                showSettings();
            }
        }

        private void showSettings()
        {
            if (m_webSettings == null)
            {
                return;
            }

            publishCheckBox.Checked = m_webSettings.Publish;
            // Value accepts only 1 to 100000000, the designer's Minimum and Maximum; a
            // FreqInSeconds of 0, for example, makes this assignment throw
            // ArgumentOutOfRangeException.
            freqNumeric.Value = m_webSettings.FreqInSeconds;
            pageTitleTextBox.Text = m_webSettings.PageTitle ?? "";
            // Any location other than FTP is shown as the local file choice.
            if (m_webSettings.WebFilesLocation == FilesLocation.FTP)
            {
                ftpRadioButton.Checked = true;
            }
            else
            {
                localRadioButton.Checked = true;
            }
            localFilenameTextBox.Text = m_webSettings.LocalFilename ?? "";
            ftpServerTextBox.Text = m_webSettings.FtpServer ?? "";
            ftpUsernameTextBox.Text = m_webSettings.FtpUsername ?? "";
            ftpPasswordTextBox.Text = m_webSettings.FtpPassword ?? "";
            // Called directly because setting Checked raises CheckedChanged only when the value
            // changes; with Local already checked by default, no event would refresh the enabled
            // state.
            updateLocationControls();
        }

        private void saveSettings()
        {
            if (m_webSettings == null)
            {
                m_webSettings = new WebPageSummarySettings();
            }

            m_webSettings.Publish = publishCheckBox.Checked;
            // The box's range fits in an int, so the cast cannot overflow.
            m_webSettings.FreqInSeconds = (int)freqNumeric.Value;
            m_webSettings.PageTitle = pageTitleTextBox.Text;
            m_webSettings.WebFilesLocation = ftpRadioButton.Checked ? FilesLocation.FTP : FilesLocation.LOCAL;
            m_webSettings.LocalFilename = localFilenameTextBox.Text;
            m_webSettings.FtpServer = ftpServerTextBox.Text;
            m_webSettings.FtpUsername = ftpUsernameTextBox.Text;
            // Fields in disabled boxes are saved too, so choosing the local file keeps the FTP
            // entries stored.
            m_webSettings.FtpPassword = ftpPasswordTextBox.Text;
        }

        private void updateLocationControls()
        {
            bool local = localRadioButton.Checked;
            bool ftp = ftpRadioButton.Checked;

            localFilenameTextBox.Enabled = local;
            browseButton.Enabled = local;
            ftpServerLabel.Enabled = ftp;
            ftpServerTextBox.Enabled = ftp;
            ftpUsernameLabel.Enabled = ftp;
            ftpUsernameTextBox.Enabled = ftp;
            ftpPasswordLabel.Enabled = ftp;
            ftpPasswordTextBox.Enabled = ftp;
        }

        /// <summary>
        /// Wired to both radio buttons, so it runs for the one being checked and for the one being
        /// unchecked.
        /// </summary>
        private void locationRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            updateLocationControls();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "HTML Files|*.html;*.htm|All Files|*.*";
                // The dialog opens on the current path, and the box changes only when the user
                // confirms.
                dialog.FileName = localFilenameTextBox.Text;
                if (DialogResult.OK == dialog.ShowDialog(this))
                {
                    localFilenameTextBox.Text = dialog.FileName;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            saveSettings();
            // Setting DialogResult closes the dialog after the object has already been updated.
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
            publishCheckBox = new CheckBox();
            freqLabel = new Label();
            freqNumeric = new NumericUpDown();
            secondsLabel = new Label();
            pageTitleLabel = new Label();
            pageTitleTextBox = new TextBox();
            locationGroupBox = new GroupBox();
            localRadioButton = new RadioButton();
            localFilenameTextBox = new TextBox();
            browseButton = new Button();
            ftpRadioButton = new RadioButton();
            ftpServerLabel = new Label();
            ftpServerTextBox = new TextBox();
            ftpUsernameLabel = new Label();
            ftpUsernameTextBox = new TextBox();
            ftpPasswordLabel = new Label();
            ftpPasswordTextBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)freqNumeric).BeginInit();
            locationGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // publishCheckBox
            // 
            publishCheckBox.AutoSize = true;
            publishCheckBox.Location = new System.Drawing.Point(15, 12);
            publishCheckBox.Name = "publishCheckBox";
            publishCheckBox.Size = new System.Drawing.Size(150, 17);
            publishCheckBox.TabIndex = 0;
            publishCheckBox.Text = "Publish web page summary";
            publishCheckBox.UseVisualStyleBackColor = true;
            // 
            // freqLabel
            // 
            freqLabel.AutoSize = true;
            freqLabel.Location = new System.Drawing.Point(12, 41);
            freqLabel.Name = "freqLabel";
            freqLabel.Size = new System.Drawing.Size(71, 13);
            freqLabel.TabIndex = 1;
            freqLabel.Text = "Update every:";
            // 
            // freqNumeric
            // 
            freqNumeric.Location = new System.Drawing.Point(100, 39);
            freqNumeric.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            freqNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            freqNumeric.Name = "freqNumeric";
            freqNumeric.Size = new System.Drawing.Size(80, 20);
            freqNumeric.TabIndex = 2;
            freqNumeric.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // secondsLabel
            // 
            secondsLabel.AutoSize = true;
            secondsLabel.Location = new System.Drawing.Point(186, 41);
            secondsLabel.Name = "secondsLabel";
            secondsLabel.Size = new System.Drawing.Size(47, 13);
            secondsLabel.TabIndex = 3;
            secondsLabel.Text = "seconds";
            // 
            // pageTitleLabel
            // 
            pageTitleLabel.AutoSize = true;
            pageTitleLabel.Location = new System.Drawing.Point(12, 67);
            pageTitleLabel.Name = "pageTitleLabel";
            pageTitleLabel.Size = new System.Drawing.Size(56, 13);
            pageTitleLabel.TabIndex = 4;
            pageTitleLabel.Text = "Page title:";
            // 
            // pageTitleTextBox
            // 
            pageTitleTextBox.Location = new System.Drawing.Point(100, 64);
            pageTitleTextBox.Name = "pageTitleTextBox";
            pageTitleTextBox.Size = new System.Drawing.Size(315, 20);
            pageTitleTextBox.TabIndex = 5;
            // 
            // locationGroupBox
            // 
            locationGroupBox.Controls.Add(localRadioButton);
            locationGroupBox.Controls.Add(localFilenameTextBox);
            locationGroupBox.Controls.Add(browseButton);
            locationGroupBox.Controls.Add(ftpRadioButton);
            locationGroupBox.Controls.Add(ftpServerLabel);
            locationGroupBox.Controls.Add(ftpServerTextBox);
            locationGroupBox.Controls.Add(ftpUsernameLabel);
            locationGroupBox.Controls.Add(ftpUsernameTextBox);
            locationGroupBox.Controls.Add(ftpPasswordLabel);
            locationGroupBox.Controls.Add(ftpPasswordTextBox);
            locationGroupBox.Location = new System.Drawing.Point(12, 96);
            locationGroupBox.Name = "locationGroupBox";
            locationGroupBox.Size = new System.Drawing.Size(403, 182);
            locationGroupBox.TabIndex = 6;
            locationGroupBox.TabStop = false;
            locationGroupBox.Text = "Web files location";
            // 
            // localRadioButton
            // 
            localRadioButton.AutoSize = true;
            localRadioButton.Checked = true;
            localRadioButton.Location = new System.Drawing.Point(10, 20);
            localRadioButton.Name = "localRadioButton";
            localRadioButton.Size = new System.Drawing.Size(67, 17);
            localRadioButton.TabIndex = 0;
            localRadioButton.TabStop = true;
            localRadioButton.Text = "Local file";
            localRadioButton.UseVisualStyleBackColor = true;
            localRadioButton.CheckedChanged += locationRadioButton_CheckedChanged;
            // 
            // localFilenameTextBox
            // 
            localFilenameTextBox.Location = new System.Drawing.Point(30, 43);
            localFilenameTextBox.Name = "localFilenameTextBox";
            localFilenameTextBox.Size = new System.Drawing.Size(280, 20);
            localFilenameTextBox.TabIndex = 1;
            // 
            // browseButton
            // 
            browseButton.Location = new System.Drawing.Point(316, 41);
            browseButton.Name = "browseButton";
            browseButton.Size = new System.Drawing.Size(75, 23);
            browseButton.TabIndex = 2;
            browseButton.Text = "Browse...";
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += browseButton_Click;
            // 
            // ftpRadioButton
            // 
            ftpRadioButton.AutoSize = true;
            ftpRadioButton.Location = new System.Drawing.Point(10, 74);
            ftpRadioButton.Name = "ftpRadioButton";
            ftpRadioButton.Size = new System.Drawing.Size(77, 17);
            ftpRadioButton.TabIndex = 3;
            ftpRadioButton.Text = "FTP server";
            ftpRadioButton.UseVisualStyleBackColor = true;
            ftpRadioButton.CheckedChanged += locationRadioButton_CheckedChanged;
            // 
            // ftpServerLabel
            // 
            ftpServerLabel.AutoSize = true;
            ftpServerLabel.Enabled = false;
            ftpServerLabel.Location = new System.Drawing.Point(27, 100);
            ftpServerLabel.Name = "ftpServerLabel";
            ftpServerLabel.Size = new System.Drawing.Size(41, 13);
            ftpServerLabel.TabIndex = 4;
            ftpServerLabel.Text = "Server:";
            // 
            // ftpServerTextBox
            // 
            ftpServerTextBox.Enabled = false;
            ftpServerTextBox.Location = new System.Drawing.Point(100, 97);
            ftpServerTextBox.Name = "ftpServerTextBox";
            ftpServerTextBox.Size = new System.Drawing.Size(210, 20);
            ftpServerTextBox.TabIndex = 5;
            // 
            // ftpUsernameLabel
            // 
            ftpUsernameLabel.AutoSize = true;
            ftpUsernameLabel.Enabled = false;
            ftpUsernameLabel.Location = new System.Drawing.Point(27, 126);
            ftpUsernameLabel.Name = "ftpUsernameLabel";
            ftpUsernameLabel.Size = new System.Drawing.Size(58, 13);
            ftpUsernameLabel.TabIndex = 6;
            ftpUsernameLabel.Text = "Username:";
            // 
            // ftpUsernameTextBox
            // 
            ftpUsernameTextBox.Enabled = false;
            ftpUsernameTextBox.Location = new System.Drawing.Point(100, 123);
            ftpUsernameTextBox.Name = "ftpUsernameTextBox";
            ftpUsernameTextBox.Size = new System.Drawing.Size(210, 20);
            ftpUsernameTextBox.TabIndex = 7;
            // 
            // ftpPasswordLabel
            // 
            ftpPasswordLabel.AutoSize = true;
            ftpPasswordLabel.Enabled = false;
            ftpPasswordLabel.Location = new System.Drawing.Point(27, 152);
            ftpPasswordLabel.Name = "ftpPasswordLabel";
            ftpPasswordLabel.Size = new System.Drawing.Size(56, 13);
            ftpPasswordLabel.TabIndex = 8;
            ftpPasswordLabel.Text = "Password:";
            // 
            // ftpPasswordTextBox
            // 
            ftpPasswordTextBox.Enabled = false;
            ftpPasswordTextBox.Location = new System.Drawing.Point(100, 149);
            ftpPasswordTextBox.Name = "ftpPasswordTextBox";
            ftpPasswordTextBox.PasswordChar = '*';
            ftpPasswordTextBox.Size = new System.Drawing.Size(210, 20);
            ftpPasswordTextBox.TabIndex = 9;
            // 
            // okButton
            // 
            okButton.Location = new System.Drawing.Point(259, 292);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 7;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(340, 292);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 8;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // WebPageSettingsForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(427, 327);
            Controls.Add(publishCheckBox);
            Controls.Add(freqLabel);
            Controls.Add(freqNumeric);
            Controls.Add(secondsLabel);
            Controls.Add(pageTitleLabel);
            Controls.Add(pageTitleTextBox);
            Controls.Add(locationGroupBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WebPageSettingsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Web Page Summary Settings";
            ((System.ComponentModel.ISupportInitialize)freqNumeric).EndInit();
            locationGroupBox.ResumeLayout(false);
            locationGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private IContainer components = null;
        private CheckBox publishCheckBox;
        private Label freqLabel;
        private NumericUpDown freqNumeric;
        private Label secondsLabel;
        private Label pageTitleLabel;
        private TextBox pageTitleTextBox;
        private GroupBox locationGroupBox;
        private RadioButton localRadioButton;
        private TextBox localFilenameTextBox;
        private Button browseButton;
        private RadioButton ftpRadioButton;
        private Label ftpServerLabel;
        private TextBox ftpServerTextBox;
        private Label ftpUsernameLabel;
        private TextBox ftpUsernameTextBox;
        private Label ftpPasswordLabel;
        private TextBox ftpPasswordTextBox;
        private Button okButton;
        private Button cancelButton;
    }
}
