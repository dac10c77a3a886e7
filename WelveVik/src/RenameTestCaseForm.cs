/*
 * Lets a user rename a test case in a modal dialog. The caller sets TcName and Settings before
 * showing it, then reads TcName back once ShowDialog returns OK. Setting TcName also fills the
 * text box. Only okButton_Click copies the text into m_tcName, so Cancel closes through the
 * button's DialogResult and leaves the old name in place.
 */
using System;
using System.Windows.Forms;
using OCSPMonDataLib.Config;

namespace WelveVik
{
    /// <summary>
    /// Asks for a new name for a test case. TcName starts as the current name and holds the new
    /// name only after OK. OK refuses an empty name or one already used in Settings; the reason is
    /// shown on the dialog, which stays open.
    /// </summary>
    public class RenameTestCaseForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private string m_tcName = "";
        private ConfigSettings m_settings = null;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public RenameTestCaseForm()
        {
            InitializeComponent();
        }

        public string TcName
        {
            get { return m_tcName; }
            set
            {
                m_tcName = value;
                // Edits in the box do not flow back here; the field changes again only in
                // okButton_Click.
                nameTextBox.Text = value;
            }
        }

        public ConfigSettings Settings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string name = nameTextBox.Text;
            // A name of only spaces counts as empty, but an accepted name is stored untrimmed, so
            // " a " keeps its spaces.
            if (name.Trim().Length == 0)
            {
                errorLabel.Text = "Please enter a name for the test case.";
                return;
            }
            // With Settings unset, the lookup is skipped and any non-blank name passes.
            if (m_settings != null && m_settings.GetTestCase(name) != null)
            {
                errorLabel.Text = "A test case named '" + name + "' already exists. Please choose another name.";
                return;
            }

            errorLabel.Text = "";
            m_tcName = name;
            // Setting DialogResult closes the modal dialog; the early returns above leave it
            // unset, so the form stays open.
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
            errorLabel = new Label();
            okButton = new Button();
            cancelButton = new Button();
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
            // errorLabel
            // 
            errorLabel.ForeColor = System.Drawing.Color.Red;
            errorLabel.Location = new System.Drawing.Point(12, 40);
            errorLabel.Name = "errorLabel";
            errorLabel.Size = new System.Drawing.Size(300, 30);
            errorLabel.TabIndex = 2;
            // 
            // okButton
            // 
            okButton.Location = new System.Drawing.Point(156, 76);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 3;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(237, 76);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 4;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // RenameTestCaseForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(324, 111);
            Controls.Add(nameLabel);
            Controls.Add(nameTextBox);
            Controls.Add(errorLabel);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RenameTestCaseForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Rename Test Case";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
