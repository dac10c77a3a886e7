/*
 * Read-only details view for one logged OCSP check. The caller sets LogData, and optionally
 * TestCase, before showing the form; the Load handler then copies the entry's fields into
 * read-only text boxes in one pass. Nothing refreshes the controls afterwards, so setting either
 * property after the form has loaded changes nothing on screen. Close, Enter and Escape all close
 * the form through closeButton_Click.
 */
using System;
using System.Windows.Forms;
using OCSPMonDataLib.Config;
using OCSPMonDataLib.Log;

namespace WelveVik
{
    /// <summary>
    /// Shows one OCSP result entry read-only. LogData and TestCase are set after construction,
    /// so the controls are filled when the form loads.
    /// </summary>
    public class OcspLogDetailsForm : Form
    {
        /// <summary>
        /// Must be set before the form loads; when it is null, the Load handler returns early and
        /// every box stays empty.
        /// </summary>
        private LogEntry m_logData = null;
        /// <summary>
        /// Read only as a fallback source for the test case name when the entry has none.
        /// </summary>
        private TestCaseSettings m_testCase = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.TextBox timeTextBox;
        private System.Windows.Forms.Label testCaseLabel;
        private System.Windows.Forms.TextBox testCaseTextBox;
        private System.Windows.Forms.Label urlLabel;
        private System.Windows.Forms.TextBox urlTextBox;
        private System.Windows.Forms.Label expectedLabel;
        private System.Windows.Forms.TextBox expectedTextBox;
        private System.Windows.Forms.Label receivedLabel;
        private System.Windows.Forms.TextBox receivedTextBox;
        private System.Windows.Forms.Label resultLabel;
        private System.Windows.Forms.TextBox resultTextBox;
        private System.Windows.Forms.Label errorsLabel;
        private System.Windows.Forms.TextBox errorsTextBox;
        private System.Windows.Forms.Button closeButton;

        public OcspLogDetailsForm()
        {
            InitializeComponent();
        }

        public LogEntry LogData
        {
            get { return m_logData; }
            set { m_logData = value; }
        }

        public TestCaseSettings TestCase
        {
            get { return m_testCase; }
            set { m_testCase = value; }
        }

        private void OcspLogDetailsForm_Load(object sender, EventArgs e)
        {
            if (m_logData == null)
            {
                return;
            }

            // The entry's name is the one recorded at test time; the current test case only
            // fills in when the entry has none.
            string testCaseName = m_logData.TestCaseName;
            if (string.IsNullOrEmpty(testCaseName) && m_testCase != null)
            {
                testCaseName = m_testCase.TestCaseName;
            }

            // The time is formatted as stored, in 24-hour form with seconds, and the UTC suffix is
            // appended as text without converting the value.
            timeTextBox.Text = m_logData.Time.ToString("yyyy-MM-dd HH:mm:ss") + " UTC";
            testCaseTextBox.Text = testCaseName;
            urlTextBox.Text = m_logData.Url;
            expectedTextBox.Text = m_logData.ExpectedResult;
            receivedTextBox.Text = m_logData.ReceivedResult;
            // With TestPassed true and Message "ok", this shows "Passed - ok"; a null Message
            // leaves "Passed - ".
            resultTextBox.Text = (m_logData.TestPassed ? "Passed" : "Failed") + " - " + m_logData.Message;
            // The errors box is multiline with a vertical scrollbar, so long or multi-line error
            // text can be read in full.
            errorsTextBox.Text = m_logData.Error;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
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
            timeLabel = new Label();
            timeTextBox = new TextBox();
            testCaseLabel = new Label();
            testCaseTextBox = new TextBox();
            urlLabel = new Label();
            urlTextBox = new TextBox();
            expectedLabel = new Label();
            expectedTextBox = new TextBox();
            receivedLabel = new Label();
            receivedTextBox = new TextBox();
            resultLabel = new Label();
            resultTextBox = new TextBox();
            errorsLabel = new Label();
            errorsTextBox = new TextBox();
            closeButton = new Button();
            SuspendLayout();
            // 
            // timeLabel
            // 
            timeLabel.AutoSize = true;
            timeLabel.Location = new System.Drawing.Point(12, 15);
            timeLabel.Name = "timeLabel";
            timeLabel.Size = new System.Drawing.Size(33, 13);
            timeLabel.TabIndex = 0;
            timeLabel.Text = "Time:";
            // 
            // timeTextBox
            // 
            timeTextBox.Location = new System.Drawing.Point(110, 12);
            timeTextBox.Name = "timeTextBox";
            timeTextBox.ReadOnly = true;
            timeTextBox.Size = new System.Drawing.Size(362, 20);
            timeTextBox.TabIndex = 1;
            // 
            // testCaseLabel
            // 
            testCaseLabel.AutoSize = true;
            testCaseLabel.Location = new System.Drawing.Point(12, 41);
            testCaseLabel.Name = "testCaseLabel";
            testCaseLabel.Size = new System.Drawing.Size(57, 13);
            testCaseLabel.TabIndex = 2;
            testCaseLabel.Text = "Test case:";
            // 
            // testCaseTextBox
            // 
            testCaseTextBox.Location = new System.Drawing.Point(110, 38);
            testCaseTextBox.Name = "testCaseTextBox";
            testCaseTextBox.ReadOnly = true;
            testCaseTextBox.Size = new System.Drawing.Size(362, 20);
            testCaseTextBox.TabIndex = 3;
            // 
            // urlLabel
            // 
            urlLabel.AutoSize = true;
            urlLabel.Location = new System.Drawing.Point(12, 67);
            urlLabel.Name = "urlLabel";
            urlLabel.Size = new System.Drawing.Size(32, 13);
            urlLabel.TabIndex = 4;
            urlLabel.Text = "URL:";
            // 
            // urlTextBox
            // 
            urlTextBox.Location = new System.Drawing.Point(110, 64);
            urlTextBox.Name = "urlTextBox";
            urlTextBox.ReadOnly = true;
            urlTextBox.Size = new System.Drawing.Size(362, 20);
            urlTextBox.TabIndex = 5;
            // 
            // expectedLabel
            // 
            expectedLabel.AutoSize = true;
            expectedLabel.Location = new System.Drawing.Point(12, 93);
            expectedLabel.Name = "expectedLabel";
            expectedLabel.Size = new System.Drawing.Size(86, 13);
            expectedLabel.TabIndex = 6;
            expectedLabel.Text = "Expected result:";
            // 
            // expectedTextBox
            // 
            expectedTextBox.Location = new System.Drawing.Point(110, 90);
            expectedTextBox.Name = "expectedTextBox";
            expectedTextBox.ReadOnly = true;
            expectedTextBox.Size = new System.Drawing.Size(362, 20);
            expectedTextBox.TabIndex = 7;
            // 
            // receivedLabel
            // 
            receivedLabel.AutoSize = true;
            receivedLabel.Location = new System.Drawing.Point(12, 119);
            receivedLabel.Name = "receivedLabel";
            receivedLabel.Size = new System.Drawing.Size(87, 13);
            receivedLabel.TabIndex = 8;
            receivedLabel.Text = "Received result:";
            // 
            // receivedTextBox
            // 
            receivedTextBox.Location = new System.Drawing.Point(110, 116);
            receivedTextBox.Name = "receivedTextBox";
            receivedTextBox.ReadOnly = true;
            receivedTextBox.Size = new System.Drawing.Size(362, 20);
            receivedTextBox.TabIndex = 9;
            // 
            // resultLabel
            // 
            resultLabel.AutoSize = true;
            resultLabel.Location = new System.Drawing.Point(12, 145);
            resultLabel.Name = "resultLabel";
            resultLabel.Size = new System.Drawing.Size(40, 13);
            resultLabel.TabIndex = 10;
            resultLabel.Text = "Result:";
            // 
            // resultTextBox
            // 
            resultTextBox.Location = new System.Drawing.Point(110, 142);
            resultTextBox.Name = "resultTextBox";
            resultTextBox.ReadOnly = true;
            resultTextBox.Size = new System.Drawing.Size(362, 20);
            resultTextBox.TabIndex = 11;
            // 
            // errorsLabel
            // 
            errorsLabel.AutoSize = true;
            errorsLabel.Location = new System.Drawing.Point(12, 171);
            errorsLabel.Name = "errorsLabel";
            errorsLabel.Size = new System.Drawing.Size(37, 13);
            errorsLabel.TabIndex = 12;
            errorsLabel.Text = "Errors:";
            // 
            // errorsTextBox
            // 
            errorsTextBox.Location = new System.Drawing.Point(110, 168);
            errorsTextBox.Multiline = true;
            errorsTextBox.Name = "errorsTextBox";
            errorsTextBox.ReadOnly = true;
            errorsTextBox.ScrollBars = ScrollBars.Vertical;
            errorsTextBox.Size = new System.Drawing.Size(362, 100);
            errorsTextBox.TabIndex = 13;
            // 
            // closeButton
            // 
            closeButton.Location = new System.Drawing.Point(397, 280);
            closeButton.Name = "closeButton";
            closeButton.Size = new System.Drawing.Size(75, 23);
            closeButton.TabIndex = 14;
            closeButton.Text = "Close";
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += closeButton_Click;
            // 
            // OcspLogDetailsForm
            // 
            AcceptButton = closeButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            ClientSize = new System.Drawing.Size(484, 315);
            Controls.Add(closeButton);
            Controls.Add(errorsTextBox);
            Controls.Add(errorsLabel);
            Controls.Add(resultTextBox);
            Controls.Add(resultLabel);
            Controls.Add(receivedTextBox);
            Controls.Add(receivedLabel);
            Controls.Add(expectedTextBox);
            Controls.Add(expectedLabel);
            Controls.Add(urlTextBox);
            Controls.Add(urlLabel);
            Controls.Add(testCaseTextBox);
            Controls.Add(testCaseLabel);
            Controls.Add(timeTextBox);
            Controls.Add(timeLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OcspLogDetailsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "OCSP Result Details";
            Load += OcspLogDetailsForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
