/*
 * Serializable settings for the mail server and notification emails, with plain properties,
 * default subjects and bodies, and a password kept only in encrypted form. The Password property
 * runs through ConfigSettings.Encrypt when set and Decrypt when read, so the serialized object
 * carries only the encrypted string. The username is stored as plain text.
 */
using System;

namespace OCSPMonDataLib.Config
{
    [Serializable]
	public class MailServerSettings
	{
        private string m_mailServer = "";
        private int m_mailServerPort = 25;
        /// <summary>
        /// The subject and body templates contain %URL% and %TESTCASE% placeholders, which this
        /// class does not replace.
        /// </summary>
        private string m_failedEmailSubject = "OCSP Error: %URL%";
        private string m_successEmailSubject = "OCSP Success %URL%";
        private string m_failedEmailText = "The following error was encountered for test case %TESTCASE%.  Please notify the relevant support personnel to rectify.";
        private string m_successEmailText = "The issue has been resolved for test case %TESTCASE%.";
        private string m_fromEmailAddress = "ocspmonitor@mail.example";
        private string m_username = "";
        /// <summary>
        /// Holds Encrypt output, not the password itself. "" decrypts to "", so a password that was
        /// never set reads back as empty.
        /// </summary>
        private string m_encryptedPassword = "";
        private bool m_credentialsRequired;
        private bool m_useSsl;

        public bool UseSsl
        {
            get { return m_useSsl; }
            set { m_useSsl = value; }
        }

        public bool CredentialsRequired {
            get { return m_credentialsRequired; }
            set { m_credentialsRequired = value; }
        }

        public string Username {
            get { return m_username; }
            set { m_username = value; }
        }

        public string Password {
            // Decrypts again on every read. A decryption failure also reads back as "".
            get {return ConfigSettings.Decrypt (m_encryptedPassword);}
            set { m_encryptedPassword = ConfigSettings.Encrypt (value); }
        }

        public string MailServer {
            get { return m_mailServer; }
            set { m_mailServer = value; }
        }

        public int MailServerPort {
            get { return m_mailServerPort; }
            set { m_mailServerPort = value;}
        }
        public string FailedEmailSubject {
            get { return m_failedEmailSubject; }
            set { m_failedEmailSubject = value; }
        }
        public string SuccessEmailSubject {
            get { return m_successEmailSubject; }
            set { m_successEmailSubject = value; }
        }
        public string FailedEmailText {
            get { return m_failedEmailText;   }
            set { m_failedEmailText = value;  }
        }
        public string SuccessEmailText {
            get { return m_successEmailText;   }
            set { m_successEmailText = value;  }
        }
        public string FromEmailAddress {
            get { return m_fromEmailAddress;   }
            set { m_fromEmailAddress = value;  }
        }
        /// <summary>
        /// Sets only the failed-email subject and text. The success subject and text and the
        /// credential fields keep their current values.
        /// </summary>
        public void setMailServerSettings(string mailServer, int mailServerPort, string fromEmailAddress, 
            string emailSubject, string emailText) {
            m_mailServer        = mailServer;
            m_mailServerPort    = mailServerPort;
            m_fromEmailAddress  = fromEmailAddress;
            m_failedEmailSubject     = emailSubject;
            m_failedEmailText        = emailText;
        }
    }
}
