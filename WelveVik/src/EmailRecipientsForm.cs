/*
 * Builds one checked list from two sources and turns the checked set back into a string. The
 * constructor fills the list once from the settings' address collection and the test case's
 * ';'-separated string. Additions go into the list and the settings at once, while only
 * okButton_Click rewrites the test case. Cancel closes through its DialogResult without saving, so
 * check changes are discarded but new addresses stay in the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using OCSPMonDataLib.Config;

namespace WelveVik
{
    /// <summary>
    /// Chooses the email recipients of a test case from the addresses kept in the settings.
    /// The checked addresses are written to the test case, joined by ';', only when OK is
    /// pressed; addresses added here are stored in the settings straight away.
    /// </summary>
    public class EmailRecipientsForm : Form
    {
        private ConfigSettings m_settings;
        private TestCaseSettings m_testCase;

        public EmailRecipientsForm(ConfigSettings settings, TestCaseSettings testCase)
        {
            InitializeComponent();
            m_settings = settings;
            m_testCase = testCase;
            showRecipients();
        }

        /// <summary>
        /// Settings addresses come first, checked when the test case names them; test-case
        /// addresses missing from the settings are then appended checked, so they survive a later
        /// save. Example: " A; B;;A" with settings B and C gives selected [A, B] and the list B
        /// checked, C unchecked, A checked.
        /// </summary>
        private void showRecipients()
        {
            // The test case keeps its recipients as one string, separated by ';'.
            List<string> selected = new List<string>();
            if (m_testCase.EmailRecipients != null)
            {
                foreach (string item in m_testCase.EmailRecipients.Split(';'))
                {
                    string address = item.Trim();
                    // Trimming and the length test drop blanks from stray or doubled separators.
                    // Comparisons are case-sensitive, so "A" and "a" both stay.
                    if (address.Length > 0 && !selected.Contains(address))
                    {
                        selected.Add(address);
                    }
                }
            }

            foreach (object item in m_settings.EmailRecipients)
            {
                if (item == null)
                {
                    continue;
                }
                string address = item.ToString().Trim();
                if (address.Length > 0 && !recipientsCheckedListBox.Items.Contains(address))
                {
                    recipientsCheckedListBox.Items.Add(address, selected.Contains(address));
                }
            }

            foreach (string address in selected)
            {
                if (!recipientsCheckedListBox.Items.Contains(address))
                {
                    recipientsCheckedListBox.Items.Add(address, true);
                }
            }
        }

        /// <summary>
        /// Only checked items are kept, in list order, so the order can differ from the original
        /// string; with nothing checked the test case gets an empty string, not null.
        /// </summary>
        private void saveRecipients()
        {
            List<string> addresses = new List<string>();
            foreach (object item in recipientsCheckedListBox.CheckedItems)
            {
                addresses.Add(item.ToString());
            }
            m_testCase.EmailRecipients = string.Join(";", addresses.ToArray());
        }

        /// <summary>
        /// Whitespace-only input is ignored. An address already listed is only checked again, not
        /// added twice, and the settings receive it only if they lack it.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            string address = addressTextBox.Text.Trim();
            if (address.Length == 0)
            {
                return;
            }

            int index = recipientsCheckedListBox.Items.IndexOf(address);
            if (index < 0)
            {
                index = recipientsCheckedListBox.Items.Add(address);
            }
            recipientsCheckedListBox.SetItemChecked(index, true);

            if (!m_settings.EmailRecipients.Contains(address))
            {
                m_settings.AddEmailRecipient(address);
            }
            addressTextBox.Text = "";
        }

        /// <summary>
        /// okButton has no DialogResult in the designer, so this handler is the only path that
        /// saves; setting DialogResult afterwards closes the dialog with OK.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            saveRecipients();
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
            recipientsLabel = new Label();
            recipientsCheckedListBox = new CheckedListBox();
            addressLabel = new Label();
            addressTextBox = new TextBox();
            addButton = new Button();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // recipientsLabel
            // 
            recipientsLabel.AutoSize = true;
            recipientsLabel.Location = new System.Drawing.Point(12, 9);
            recipientsLabel.Name = "recipientsLabel";
            recipientsLabel.Size = new System.Drawing.Size(170, 13);
            recipientsLabel.TabIndex = 0;
            recipientsLabel.Text = "Send emails for this test case to:";
            // 
            // recipientsCheckedListBox
            // 
            recipientsCheckedListBox.CheckOnClick = true;
            recipientsCheckedListBox.FormattingEnabled = true;
            recipientsCheckedListBox.IntegralHeight = false;
            recipientsCheckedListBox.Location = new System.Drawing.Point(12, 28);
            recipientsCheckedListBox.Name = "recipientsCheckedListBox";
            recipientsCheckedListBox.Size = new System.Drawing.Size(300, 199);
            recipientsCheckedListBox.TabIndex = 1;
            // 
            // addressLabel
            // 
            addressLabel.AutoSize = true;
            addressLabel.Location = new System.Drawing.Point(12, 238);
            addressLabel.Name = "addressLabel";
            addressLabel.Size = new System.Drawing.Size(73, 13);
            addressLabel.TabIndex = 2;
            addressLabel.Text = "New address:";
            // 
            // addressTextBox
            // 
            addressTextBox.Location = new System.Drawing.Point(12, 256);
            addressTextBox.Name = "addressTextBox";
            addressTextBox.Size = new System.Drawing.Size(219, 20);
            addressTextBox.TabIndex = 3;
            // 
            // addButton
            // 
            addButton.Location = new System.Drawing.Point(237, 254);
            addButton.Name = "addButton";
            addButton.Size = new System.Drawing.Size(75, 23);
            addButton.TabIndex = 4;
            addButton.Text = "Add";
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += addButton_Click;
            // 
            // okButton
            // 
            okButton.Location = new System.Drawing.Point(156, 295);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 5;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(237, 295);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 6;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // EmailRecipientsForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(324, 330);
            Controls.Add(recipientsLabel);
            Controls.Add(recipientsCheckedListBox);
            Controls.Add(addressLabel);
            Controls.Add(addressTextBox);
            Controls.Add(addButton);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EmailRecipientsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Email Recipients";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private IContainer components = null;
        private Label recipientsLabel;
        private CheckedListBox recipientsCheckedListBox;
        private Label addressLabel;
        private TextBox addressTextBox;
        private Button addButton;
        private Button okButton;
        private Button cancelButton;
    }
}
