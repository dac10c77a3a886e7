/*
 * Modal dialog that collects a name and an OCSP or CRL choice for a new test case. The caller
 * assigns Settings before showing it and, after an OK result, reads TestCaseName and TestCaseType.
 * The OK button has no DialogResult of its own, so the form closes with OK only when
 * okButton_Click sets it after both checks pass. Cancel and Escape close it with Cancel.
 */
using System;
using System.Windows.Forms;
using OCSPMonDataLib.Config;

namespace WelveVik
{
    /// <summary>
    /// Asks for the name and type of a new test case. Names identify test cases, so OK refuses an
    /// empty name or one already used in Settings; the reason is shown on the dialog, which stays open.
    /// </summary>
    public class NewTestCaseForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Used only for the duplicate-name check; while it stays null, any non-blank name is
        /// accepted.
        /// </summary>
        private ConfigSettings m_settings = null;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.GroupBox typeGroupBox;
        private System.Windows.Forms.RadioButton ocspRadioButton;
        private System.Windows.Forms.RadioButton crlRadioButton;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public NewTestCaseForm()
        {
            InitializeComponent();
        }

        public ConfigSettings Settings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }

        public string TestCaseName
        {
            get { return nameTextBox.Text; }
        }

        public TestCaseType TestCaseType
        {
            // OCSP is checked by default, so the result is OCSP unless CRL was picked.
            get { return crlRadioButton.Checked ? TestCaseType.CRL : TestCaseType.OCSP; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string name = nameTextBox.Text;
            // Trim is used only for this test, so a name made only of spaces is refused, but an
            // accepted name is checked and returned with its spaces kept.
            if (name.Trim().Length == 0)
            {
                errorLabel.Text = "Please enter a name for the test case.";
                return;
            }
            if (m_settings != null && m_settings.GetTestCase(name) != null)
            {
                errorLabel.Text = "A test case named '" + name + "' already exists. Please choose another name.";
                return;
            }

            errorLabel.Text = "";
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
            nameLabel = new Label();
            nameTextBox = new TextBox();
            typeGroupBox = new GroupBox();
            ocspRadioButton = new RadioButton();
            crlRadioButton = new RadioButton();
            errorLabel = new Label();
            okButton = new Button();
            cancelButton = new Button();
            typeGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // nameLabel
            // 
            nameLabel.AutoSize = true;
            nameLabel.Location = new System.Drawing.Point(12, 15);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new System.Drawing.Size(89, 13);
            nameLabel.TabIndex = 0;
            nameLabel.Text = "Test Case Name:";
            // 
            // nameTextBox
            // 
            nameTextBox.Location = new System.Drawing.Point(107, 12);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Size = new System.Drawing.Size(205, 20);
            nameTextBox.TabIndex = 1;
            // 
            // typeGroupBox
            // 
            typeGroupBox.Controls.Add(ocspRadioButton);
            typeGroupBox.Controls.Add(crlRadioButton);
            typeGroupBox.Location = new System.Drawing.Point(12, 42);
            typeGroupBox.Name = "typeGroupBox";
            typeGroupBox.Size = new System.Drawing.Size(300, 48);
            typeGroupBox.TabIndex = 2;
            typeGroupBox.TabStop = false;
            typeGroupBox.Text = "Test Case Type";
            // 
            // ocspRadioButton
            // 
            ocspRadioButton.AutoSize = true;
            ocspRadioButton.Checked = true;
            ocspRadioButton.Location = new System.Drawing.Point(15, 20);
            ocspRadioButton.Name = "ocspRadioButton";
            ocspRadioButton.Size = new System.Drawing.Size(54, 17);
            ocspRadioButton.TabIndex = 0;
            ocspRadioButton.TabStop = true;
            ocspRadioButton.Text = "OCSP";
            ocspRadioButton.UseVisualStyleBackColor = true;
            // 
            // crlRadioButton
            // 
            crlRadioButton.AutoSize = true;
            crlRadioButton.Location = new System.Drawing.Point(95, 20);
            crlRadioButton.Name = "crlRadioButton";
            crlRadioButton.Size = new System.Drawing.Size(46, 17);
            crlRadioButton.TabIndex = 1;
            crlRadioButton.Text = "CRL";
            crlRadioButton.UseVisualStyleBackColor = true;
            // 
            // errorLabel
            // 
            errorLabel.ForeColor = System.Drawing.Color.Red;
            errorLabel.Location = new System.Drawing.Point(12, 96);
            errorLabel.Name = "errorLabel";
            errorLabel.Size = new System.Drawing.Size(300, 30);
            errorLabel.TabIndex = 3;
            // 
            // okButton
            // 
            okButton.Location = new System.Drawing.Point(156, 132);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 4;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(237, 132);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 5;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // NewTestCaseForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(324, 167);
            Controls.Add(nameLabel);
            Controls.Add(nameTextBox);
            Controls.Add(typeGroupBox);
            Controls.Add(errorLabel);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "NewTestCaseForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "New Test Case";
            typeGroupBox.ResumeLayout(false);
            typeGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
