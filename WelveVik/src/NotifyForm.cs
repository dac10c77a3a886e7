/*
 * Shows a fixed-size modal message box through the static ShowMessage. That method builds the
 * form, fills in the title and text, hides Cancel for plain notices, and maps whatever ShowDialog
 * returns to OK or Cancel.
 */
using System;
using System.Windows.Forms;

namespace WelveVik
{
    /// <summary>
    /// Small modal message dialog. With askConfirm it offers OK and Cancel, otherwise only OK.
    /// </summary>
    public class NotifyForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public NotifyForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns OK or Cancel when askConfirm is set; without askConfirm the dialog only informs,
        /// so OK is returned however it was closed.
        /// </summary>
        public static DialogResult ShowMessage(string title, string message, bool askConfirm)
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // releases it once the result has been read.
            using (NotifyForm form = new NotifyForm())
            {
                form.Text = title;
                form.messageLabel.Text = message;
                if (!askConfirm)
                {
                    // The lone OK button takes the Cancel button's place, and Escape closes with OK.
                    form.cancelButton.Visible = false;
                    form.okButton.Location = form.cancelButton.Location;
                    form.CancelButton = form.okButton;
                }

                // The label has a fixed size of 360 by 90, so a long message wraps inside it and
                // does not enlarge the dialog.
                DialogResult result = form.ShowDialog();
                if (!askConfirm)
                {
                    return DialogResult.OK;
                }
                // Any other result, such as Cancel from Escape or from closing through the title
                // bar, is reported as Cancel.
                return (DialogResult.OK == result) ? DialogResult.OK : DialogResult.Cancel;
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
            messageLabel = new Label();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // messageLabel
            // 
            messageLabel.Location = new System.Drawing.Point(12, 12);
            messageLabel.Name = "messageLabel";
            messageLabel.Size = new System.Drawing.Size(360, 90);
            messageLabel.TabIndex = 0;
            messageLabel.Text = "message";
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(216, 112);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(297, 112);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // NotifyForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(384, 147);
            Controls.Add(messageLabel);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "NotifyForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "NotifyForm";
            ResumeLayout(false);
        }
        #endregion
    }
}
