/*
 * Lets the user pick a certificate file when the issuer is missing. Browse opens a file dialog,
 * and loadCertificate parses the chosen file with the BouncyCastle parser. The result is stored in
 * m_issuerCertificate, which IssuerCertificate exposes. OK starts disabled, and every load turns
 * it on or off, so the dialog can only close with OK while a parsed certificate is held. Callers
 * read IssuerCertificate after an OK result.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace WelveVik
{
    /// <summary>
    /// Asks the user for the issuer certificate file when the issuer could not be found. OK is
    /// enabled only once a file holding a valid certificate (DER or PEM) has been chosen.
    /// </summary>
    public class GetIssuerCertForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Null until a file parses. A later failed load sets it back to null, so it never holds a
        /// certificate the dialog no longer shows.
        /// </summary>
        private X509Certificate m_issuerCertificate = null;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label subjectLabel;
        private System.Windows.Forms.TextBox subjectTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public GetIssuerCertForm()
        {
            InitializeComponent();
        }

        public X509Certificate IssuerCertificate
        {
            get { return m_issuerCertificate; }
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Choose issuer certificate file";
                dialog.Filter = "Certificate Files|*.cer;*.crt;*.pem|All Files|*.*";
                // Cancelling the file dialog skips the load and leaves the earlier certificate,
                // subject text and OK state as they were.
                if (DialogResult.OK == dialog.ShowDialog(this))
                {
                    loadCertificate(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Reads the certificate in filename and shows its subject DN. A file that cannot be read
        /// or holds no certificate clears any earlier choice and shows the error on the dialog.
        /// </summary>
        private bool loadCertificate(string filename)
        {
            X509Certificate cert = null;
            try
            {
                using (FileStream stream = File.OpenRead(filename))
                {
                    // A null result here and an exception from opening or parsing the file both
                    // end with cert null and take the same failure path.
                    cert = new X509CertificateParser().ReadCertificate(stream);
                }
            }
            catch (Exception)
            {
                // Any exception, whether from an unreadable file or a parse error, counts the same
                // as a file holding no certificate.
                cert = null;
            }

            // Assigned before the branch, so a failed load also drops a certificate chosen
            // earlier.
            m_issuerCertificate = cert;
            if (cert == null)
            {
                subjectTextBox.Text = "";
                errorLabel.Text = "The file '" + Path.GetFileName(filename) + "' does not hold a valid certificate.";
                okButton.Enabled = false;
                return false;
            }

            // Passing true writes the DN's attributes in reverse order, using the default
            // attribute symbols for their names.
            subjectTextBox.Text = cert.SubjectDN.ToString(true, X509Name.DefaultSymbols);
            errorLabel.Text = "";
            okButton.Enabled = true;
            return true;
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
            infoLabel = new Label();
            subjectLabel = new Label();
            subjectTextBox = new TextBox();
            browseButton = new Button();
            errorLabel = new Label();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // infoLabel
            // 
            infoLabel.Location = new System.Drawing.Point(12, 12);
            infoLabel.Name = "infoLabel";
            infoLabel.Size = new System.Drawing.Size(400, 30);
            infoLabel.TabIndex = 0;
            infoLabel.Text = "The issuer certificate could not be found. Please choose the file holding the issuer's certificate.";
            // 
            // subjectLabel
            // 
            subjectLabel.AutoSize = true;
            subjectLabel.Location = new System.Drawing.Point(12, 55);
            subjectLabel.Name = "subjectLabel";
            subjectLabel.Size = new System.Drawing.Size(46, 13);
            subjectLabel.TabIndex = 1;
            subjectLabel.Text = "Subject:";
            // 
            // subjectTextBox
            // 
            subjectTextBox.Location = new System.Drawing.Point(64, 52);
            subjectTextBox.Name = "subjectTextBox";
            subjectTextBox.ReadOnly = true;
            subjectTextBox.Size = new System.Drawing.Size(267, 20);
            subjectTextBox.TabIndex = 2;
            // 
            // browseButton
            // 
            browseButton.Location = new System.Drawing.Point(337, 50);
            browseButton.Name = "browseButton";
            browseButton.Size = new System.Drawing.Size(75, 23);
            browseButton.TabIndex = 3;
            browseButton.Text = "Browse...";
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += browseButton_Click;
            // 
            // errorLabel
            // 
            errorLabel.ForeColor = System.Drawing.Color.Red;
            errorLabel.Location = new System.Drawing.Point(12, 80);
            errorLabel.Name = "errorLabel";
            errorLabel.Size = new System.Drawing.Size(400, 30);
            errorLabel.TabIndex = 4;
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Enabled = false;
            okButton.Location = new System.Drawing.Point(256, 116);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 5;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(337, 116);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 6;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // GetIssuerCertForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(424, 151);
            Controls.Add(infoLabel);
            Controls.Add(subjectLabel);
            Controls.Add(subjectTextBox);
            Controls.Add(browseButton);
            Controls.Add(errorLabel);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GetIssuerCertForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Issuer Certificate Not Found";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
