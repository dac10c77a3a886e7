/*
 * Shows one log entry in read-only boxes. The LogData and TestCase setters only store their
 * values, and the Load handler copies them into the controls once, so changing either property
 * after the form has loaded does not refresh what is shown. Enter and Escape both reach
 * closeButton, since it serves as AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;
using OCSPMonDataLib.Config;
using OCSPMonDataLib.Log;

namespace WelveVik
{
    /// <summary>
    /// Shows one CRL result entry read-only. LogData and TestCase are set after construction,
    /// so the controls are filled when the form loads. For CRL entries the entry's Url holds the
    /// CRL URI.
    /// </summary>
    public class CrlLogDetailsForm : Form
    {
        private LogEntry m_logData = null;
        private TestCaseSettings m_testCase = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.TextBox timeTextBox;
        private System.Windows.Forms.Label testCaseLabel;
        private System.Windows.Forms.TextBox testCaseTextBox;
        private System.Windows.Forms.Label crlUriLabel;
        private System.Windows.Forms.TextBox crlUriTextBox;
        private System.Windows.Forms.Label resultLabel;
        private System.Windows.Forms.TextBox resultTextBox;
        private System.Windows.Forms.Label errorsLabel;
        private System.Windows.Forms.TextBox errorsTextBox;
        private System.Windows.Forms.Button closeButton;

        public CrlLogDetailsForm()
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

        private void CrlLogDetailsForm_Load(object sender, EventArgs e)
        {
            // With no entry, every box stays empty but the form still opens.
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

            // No time zone conversion is done here; " UTC" is only appended, so the displayed time
            // is correct only if the entry's Time is already in UTC.
            timeTextBox.Text = m_logData.Time.ToString("yyyy-MM-dd HH:mm:ss") + " UTC";
            testCaseTextBox.Text = testCaseName;
            crlUriTextBox.Text = m_logData.Url;
            // For example, TestPassed false with Message "timeout" shows "Failed - timeout"; a
            // null Message gives "Failed - ", because string concatenation treats null as empty.
            resultTextBox.Text = (m_logData.TestPassed ? "Passed" : "Failed") + " - " + m_logData.Message;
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
            crlUriLabel = new Label();
            crlUriTextBox = new TextBox();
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
            // crlUriLabel
            // 
            crlUriLabel.AutoSize = true;
            crlUriLabel.Location = new System.Drawing.Point(12, 67);
            crlUriLabel.Name = "crlUriLabel";
            crlUriLabel.Size = new System.Drawing.Size(54, 13);
            crlUriLabel.TabIndex = 4;
            crlUriLabel.Text = "CRL URI:";
            // 
            // crlUriTextBox
            // 
            crlUriTextBox.Location = new System.Drawing.Point(110, 64);
            crlUriTextBox.Name = "crlUriTextBox";
            crlUriTextBox.ReadOnly = true;
            crlUriTextBox.Size = new System.Drawing.Size(362, 20);
            crlUriTextBox.TabIndex = 5;
            // 
            // resultLabel
            // 
            resultLabel.AutoSize = true;
            resultLabel.Location = new System.Drawing.Point(12, 93);
            resultLabel.Name = "resultLabel";
            resultLabel.Size = new System.Drawing.Size(40, 13);
            resultLabel.TabIndex = 6;
            resultLabel.Text = "Result:";
            // 
            // resultTextBox
            // 
            resultTextBox.Location = new System.Drawing.Point(110, 90);
            resultTextBox.Name = "resultTextBox";
            resultTextBox.ReadOnly = true;
            resultTextBox.Size = new System.Drawing.Size(362, 20);
            resultTextBox.TabIndex = 7;
            // 
            // errorsLabel
            // 
            errorsLabel.AutoSize = true;
            errorsLabel.Location = new System.Drawing.Point(12, 119);
            errorsLabel.Name = "errorsLabel";
            errorsLabel.Size = new System.Drawing.Size(37, 13);
            errorsLabel.TabIndex = 8;
            errorsLabel.Text = "Errors:";
            // 
            // errorsTextBox
            // 
            errorsTextBox.Location = new System.Drawing.Point(110, 116);
            errorsTextBox.Multiline = true;
            errorsTextBox.Name = "errorsTextBox";
            errorsTextBox.ReadOnly = true;
            errorsTextBox.ScrollBars = ScrollBars.Vertical;
            errorsTextBox.Size = new System.Drawing.Size(362, 100);
            errorsTextBox.TabIndex = 9;
            // 
            // closeButton
            // 
            closeButton.Location = new System.Drawing.Point(397, 228);
            closeButton.Name = "closeButton";
            closeButton.Size = new System.Drawing.Size(75, 23);
            closeButton.TabIndex = 10;
            closeButton.Text = "Close";
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += closeButton_Click;
            // 
            // CrlLogDetailsForm
            // 
            AcceptButton = closeButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            ClientSize = new System.Drawing.Size(484, 263);
            Controls.Add(closeButton);
            Controls.Add(errorsTextBox);
            Controls.Add(errorsLabel);
            Controls.Add(resultTextBox);
            Controls.Add(resultLabel);
            Controls.Add(crlUriTextBox);
            Controls.Add(crlUriLabel);
            Controls.Add(testCaseTextBox);
            Controls.Add(testCaseLabel);
            Controls.Add(timeTextBox);
            Controls.Add(timeLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CrlLogDetailsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "CRL Result Details";
            Load += CrlLogDetailsForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
