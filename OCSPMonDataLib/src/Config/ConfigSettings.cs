/*
 * Holds the whole monitor configuration (proxy, mail server, email recipients, test cases, web
 * page summary and global settings) and keeps it on disk as settings.dat in the folder given by
 * SerialBase.AppDirectory. trySave writes one base64 line per object in a fixed order, and tryLoad
 * reads them back by position in that same order, so the two must stay in step. save and load wrap
 * them in retry loops that log each failed attempt. Encrypt and Decrypt are static helpers the
 * other settings classes use to keep secrets encrypted: Rijndael in CBC mode with a
 * password-derived key, then DPAPI at machine scope, then base64.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using OCSPMonDataLib;

namespace OCSPMonDataLib.Config
{
    /// <summary>
    /// Inherits AppDirectory and the one-object-per-line serializeObject/deserializeObject helpers
    /// from SerialBase.
    /// </summary>
    public class ConfigSettings : SerialBase
    {
        // Note - testCaseName is used as an identifier, it MUST be unique
        public void AddTestCase(string testCaseName, string url, HttpReqMethod httpReqMethod, 
            Org.BouncyCastle.X509.X509Certificate cert, 
            ExpectedResults expectedResult, bool emailOnFail, string emailRecipients, IntervalType intervalType, 
            int interval, bool sendNonce, long responseWithinMillisecs, long responseLifetimeSecs, 
            bool responseLifetimeMustBeGreaterThan, bool responseLifetimeMustBeLessThan,
            bool runScriptOnError, bool logToEventLog)
        {
            // Nothing checks whether a test case with this name already exists. GetTestCase
            // returns the first match, so a second case with the same name could not be reached by
            // name.
            TestCaseSettings tcs = new TestCaseSettings(testCaseName, url, httpReqMethod, cert, 
                expectedResult, emailOnFail, emailRecipients, intervalType, interval, sendNonce, 
                responseWithinMillisecs, responseLifetimeSecs, responseLifetimeMustBeGreaterThan, responseLifetimeMustBeLessThan,
                runScriptOnError, logToEventLog);
            m_testCases.Add(tcs);
        }
        #region Encryption

        /// <summary>
        /// Both Encrypt and Decrypt use this fixed IV. If it, KEYSIZE or EPWD changes, secrets
        /// stored earlier no longer decrypt to their original text.
        /// </summary>
        public static byte[] INITVECTORBYTES = { 23, 166, 63, 212, 168, 166, 63, 212, 199, 251, 239, 116, 154, 166, 91, 64 };
        /// <summary>
        /// Key size in bits. Dividing by 8 asks PasswordDeriveBytes for 32 key bytes.
        /// </summary>
        public static int KEYSIZE = 256;
        /// <summary>
        /// Used in two places: as the password the key is derived from, and, as ASCII bytes, as the
        /// optional entropy passed to ProtectedData.
        /// </summary>
        public static string EPWD = "<ENCRYPTION_PASSWORD>";

        /// <summary>
        /// Returns "" for null or empty input and also when anything fails. A caller therefore
        /// cannot tell an empty secret from a failed encryption.
        /// </summary>
        public static string Encrypt (string plainText)
        {
            if (plainText == null || plainText.Length == 0) {
                return "";
            }

            try {
                // convert the text to encrypt into UTF8 Bytes
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

                // Generate key from password
                using (PasswordDeriveBytes password = new PasswordDeriveBytes(EPWD, null)) {
                    // There is no salt, so the same password always gives the same 32-byte key.
                    // That is what lets Decrypt rebuild the key by itself.
                    byte[] keyBytes = password.GetBytes(KEYSIZE / 8);

                    using (RijndaelManaged symmetricKey = new RijndaelManaged()) {
                        symmetricKey.Mode = CipherMode.CBC;

                        using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, INITVECTORBYTES)) {

                            using (MemoryStream stream = new MemoryStream()) {
                                using (CryptoStream crypto = new CryptoStream(stream, encryptor, CryptoStreamMode.Write)) {
                                    crypto.Write(plainTextBytes, 0, plainTextBytes.Length);
                                    // Writes the last padded block into the memory stream. Without
                                    // this call, stream.ToArray() would lack the final block.
                                    crypto.FlushFinalBlock();

                                    // DPAPI at LocalMachine scope wraps the ciphertext again, so
                                    // only this machine can unwrap it. The bytes are then
                                    // base64-encoded so they fit in a string field.
                                    return Convert.ToBase64String(ProtectedData.Protect(stream.ToArray(),
                                        Encoding.ASCII.GetBytes(EPWD), DataProtectionScope.LocalMachine));
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                // The error is logged and not rethrown, and the caller gets "".
                OCSPMonDataLib.Log.ErrorLog.Write("There was an error encrypting. " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Undoes Encrypt in reverse order: base64 decode, DPAPI unprotect with the same entropy,
        /// then Rijndael decrypt with the same derived key and IV.
        /// </summary>
        public static string Decrypt(string encryptedData) {
            if (encryptedData == null || encryptedData.Length == 0) {
                return "";
            }

            try {
                byte[] encryptedText = Convert.FromBase64String(encryptedData);
                // Throws if the data was protected on another machine or with other entropy. The
                // catch below turns that into "".
                encryptedText = ProtectedData.Unprotect(encryptedText, Encoding.ASCII.GetBytes(EPWD), DataProtectionScope.LocalMachine);
                // Generate key from password
                using (PasswordDeriveBytes password = new PasswordDeriveBytes(EPWD, null)) {
                    byte[] keyBytes = password.GetBytes(KEYSIZE / 8);

                    using (RijndaelManaged symmetricKey = new RijndaelManaged()) {
                        symmetricKey.Mode = CipherMode.CBC;

                        using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, INITVECTORBYTES)) {

                            using (MemoryStream stream = new MemoryStream(encryptedText)) {
                                using (CryptoStream crypto = new CryptoStream(stream, decryptor, CryptoStreamMode.Read)) {

                                    // The plaintext is never longer than the ciphertext, so a
                                    // buffer of the ciphertext's length is big enough. Only
                                    // totalBytesRead bytes of it are decoded as UTF-8.
                                    byte[] plainTextBytes = new byte[encryptedText.Length];
                                    int totalBytesRead = crypto.Read(plainTextBytes, 0, plainTextBytes.Length);

                                    return Encoding.UTF8.GetString(plainTextBytes, 0, totalBytesRead);
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                // As in Encrypt, any failure here (bad base64, DPAPI error, padding error) is
                // logged and yields "".
                OCSPMonDataLib.Log.ErrorLog.Write("There was an error decrypting. " + ex.Message);
                return "";
            }
        }
        #endregion

        #region Global Settings
        private GlobalSettings m_globalSettings = new GlobalSettings();
        public GlobalSettings GlobalSettings {
            get { return m_globalSettings; }
            set { m_globalSettings = value;  }
        }
        #endregion

        #region ProxySettings
        private ProxySettings m_proxySettings = new ProxySettings();
        public ProxySettings ProxySettings {
            get { return m_proxySettings; }
            set { m_proxySettings = value; }
        }
        #endregion

        #region WebPageSettings
        private WebPageSummarySettings m_webPageSettings = new WebPageSummarySettings();
        public WebPageSummarySettings WebPageSettings {
            get { return m_webPageSettings; }
            set { m_webPageSettings = value; }
        }
        #endregion

        #region Test Cases
        // Note - testCaseName is used as an identifier, it must be unique
        private ArrayList m_testCases = new ArrayList();
        public  ArrayList TestCases {
            get { return m_testCases; }
            set { m_testCases = value; }
        }
        #endregion

        #region MailServerSettings        
        private MailServerSettings m_mailServerSettings = new MailServerSettings();
        public MailServerSettings MailServerSettings {
            get { return m_mailServerSettings; }
            set { m_mailServerSettings = value; }
        }
        #endregion

        #region GetTestCase
        /// <summary>
        /// Scans the list in order, comparing names with String.CompareTo, which is culture-aware
        /// and case-sensitive. Returns the first match, or null when no test case has that name.
        /// </summary>
        public TestCaseSettings GetTestCase(string testCaseName)
        {
            foreach (TestCaseSettings tc in m_testCases)
            {
                if (tc.TestCaseName.CompareTo(testCaseName) == 0)
                {
                    return tc;
                }
            }
            return null;
        }
        #endregion

        #region Email Recipients
        private ArrayList m_emailRecipients = new ArrayList();
        public ArrayList EmailRecipients {
            get {return m_emailRecipients;}
            set {m_emailRecipients = value;}
        }
        /// <summary>
        /// Duplicates are allowed. RemoveEmailRecipient removes only the first equal entry and does
        /// nothing if the address is not in the list.
        /// </summary>
        public void AddEmailRecipient(string emailAddress) {
            m_emailRecipients.Add (emailAddress);
        }
        public void RemoveEmailRecipient(string emailAddress) {
            m_emailRecipients.Remove(emailAddress);
        }
        #endregion

        #region AddTestCase
        /// <summary>
        /// Like the other overload, this adds the test case without checking that its name is
        /// unique.
        /// </summary>
        public void AddTestCase (TestCaseSettings testCase) {
            m_testCases.Add (testCase);
        }
        #endregion

        #region setProxyDetails
        /// <summary>
        /// Forwards to the ProxySettings object held right now. That object encrypts the username
        /// and password itself.
        /// </summary>
        public void setProxyDetails (string domain, string server, int port, 
            bool authenticationRequired, string username, string password) {
            m_proxySettings.setProxyDetails(domain, server, port, authenticationRequired, username, password);
        }
        #endregion

        #region setMailServerSettings
        public void setMailServerSettings(string mailServer, int mailServerPort, string fromEmailAddress, 
            string emailSubject, string emailText) {
            m_mailServerSettings.setMailServerSettings(mailServer, mailServerPort, fromEmailAddress, emailSubject, emailText);
        }
        #endregion

        #region Save to Disk
        /// <summary>
        /// Calls trySave up to 10 times, waiting 1 to 19 ms between attempts. Returns true on the
        /// first success, or false once failCount reaches 10.
        /// </summary>
        public bool save () {
            
            bool present = false;
            int failCount = 0;
            while (!present && failCount < 10)
            {
                try
                {
                    trySave();
                    return true;
                }
                catch (Exception ex)
                {
                    failCount++;
                    OCSPMonDataLib.Log.ErrorLog.Write("Could not save settings. " + ex.Message + ".  Trying again...");
                    // The random 1 to 19 ms wait spreads out retries, so two processes retrying at
                    // once are less likely to clash again on the same file.
                    System.Threading.Thread.Sleep(new System.Random().Next(1, 20));
                }
            }
            return false;
        }

        /// <summary>
        /// Overwrites settings.dat with six base64 lines in exactly this order. tryLoad reads them
        /// back by position, so adding, removing or reordering a line here must be matched there,
        /// including its six-line check.
        /// </summary>
        private void trySave()
        {
            // If the file cannot be opened, this throws and save retries. serializeObject logs and
            // skips any object it cannot serialize, which leaves fewer than six lines, so the next
            // load is rejected.
            StreamWriter sw = new StreamWriter(AppDirectory + "settings.dat");
            serializeObject(sw, m_proxySettings);
            serializeObject(sw, m_mailServerSettings);
            serializeObject(sw, m_emailRecipients);
            serializeObject(sw, m_testCases);
            serializeObject(sw, m_webPageSettings);
            serializeObject(sw, m_globalSettings);
            sw.Close();
        }
        #endregion

        #region getConfigFilename
        /// <summary>
        /// Returns the same path that trySave and tryLoad use.
        /// </summary>
        public string getConfigFilename ()
        {
            return (AppDirectory + "settings.dat");
        }
        #endregion

        #region Open from Disk
        /// <summary>
        /// Uses the same retry pattern as save, with at most 5 attempts. A failed attempt may
        /// already have cleared or replaced some fields before load returns false.
        /// </summary>
        public bool load () {
            bool present = false;
            int failCount = 0;
            while (!present && failCount < 5)
            {
                try
                {
                    tryLoad();
                    return true;
                }
                catch (Exception ex)
                {
                    failCount++;
                    OCSPMonDataLib.Log.ErrorLog.Write("Could not open settings. " + ex.Message + ".  Trying again...");
                    System.Threading.Thread.Sleep(new System.Random().Next(1, 20));
                }
            }
            return false;
        }

        private void tryLoad()
        {
            // A missing file throws, so load retries five times and then returns false. load
            // cannot succeed until save has written the file at least once.
            if (!File.Exists(AppDirectory + "settings.dat"))
            {
                throw new Exception("Settings File: " + AppDirectory + "settings.dat does not exist.");
            }
            // Check to ensure that the file opens and has the correct number of lines in it.
            string[] readLines = File.ReadAllLines(AppDirectory + "settings.dat");
            int numLines = readLines.Length;
            // Rejects a file with any other line count before any field is touched, for example a
            // file written after serializeObject skipped an object.
            if (numLines != 6)
            {
                throw new Exception("Expected six lines in file.  There were " + numLines + ".  Aborting load.");
            }

            // Empties the current list object before it is replaced. Callers that kept a reference
            // from TestCases see it become empty too.
            m_testCases.Clear();
            using (StreamReader sr = new StreamReader(AppDirectory + "settings.dat"))
            {
                // deserializeObject returns null rather than throwing on a bad line, so a field
                // can end up null here. Each cast must match the type trySave wrote at that
                // position.
                m_proxySettings = (ProxySettings)deserializeObject(sr);
                m_mailServerSettings = (MailServerSettings)deserializeObject(sr);
                m_emailRecipients = (ArrayList)deserializeObject(sr);
                m_testCases = (ArrayList)deserializeObject(sr);
                m_webPageSettings = (WebPageSummarySettings)deserializeObject(sr);
                m_globalSettings = (GlobalSettings)deserializeObject(sr);


                // Runs setupListView on every loaded test case. If the test case list came back
                // null, this loop throws, and load counts that as a failed attempt.
                foreach (TestCaseSettings tc in m_testCases)
                {
                    tc.setupListView();
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// All fields keep their initial values. Nothing is read from settings.dat until load is
        /// called.
        /// </summary>
        public ConfigSettings() {
        }
        #endregion
    }
}
