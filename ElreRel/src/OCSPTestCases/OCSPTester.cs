/*
 * Runs one configured monitoring test case on a timer, either an OCSP status query or a CRL check
 * handed to CRLTester, and reacts to the outcome. Start runs the test once at once, then arms a
 * repeating timer whose ticks rerun it unless Terminate is set or a weekend skip applies.
 * processResults keeps state between runs in the test case's LastTestGood flag and uses it to
 * choose between failure emails, recovery emails and plain log lines. Each failure can also
 * trigger an event log entry and an external script. Settings and TestSettings must be assigned
 * before Start, since every run reads both.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;

using KRevocationChecker;
using OCSPMonDataLib.Config;
using OCSPMonDataLib.Log;

using ElreRel.CRLTestCases;
using System.Security.Policy;

namespace ElreRel.OCSPTestCases
{
    public class OCSPTester
    {
        /// <summary>
        /// Repeating timer; with no synchronizing object its Elapsed handler runs on a thread-pool
        /// thread, so every run after the first happens off the caller's thread.
        /// </summary>
        private System.Timers.Timer m_timer = new System.Timers.Timer();
        /// <summary>
        /// Receives one entry per completed run from processResults.
        /// </summary>
        private DataLog m_dataLog = new DataLog();
        /// <summary>
        /// Passed to the OCSP checker as its LogId, so its log output is tagged per tester.
        /// </summary>
        private string m_uniqueId = "";
        private TestCaseSettings m_testCase;
        private ConfigSettings m_settings;
        /// <summary>
        /// Read only at the next timer tick, which then stops and closes the timer; a run already
        /// in progress is not interrupted.
        /// </summary>
        private bool m_terminate;
        /// <summary>
        /// One instance is reused for all CRL runs; its proxy is reassigned before each run.
        /// </summary>
        private CRLTester m_crlTester = new CRLTester();

        public string UniqueId
        {
            get { return m_uniqueId; }
            set { m_uniqueId = value; }
        }

        public bool Terminate
        {
            get { return m_terminate; }
            set { m_terminate = value; }
        }

        public ConfigSettings Settings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }

        public TestCaseSettings TestSettings
        {
            get { return m_testCase; }
            // Assigning a test case marks it as last good, so its first failure sends a failure
            // email and its first pass sends no recovery email.
            set
            {
                m_testCase = value;
                m_testCase.LastTestGood = true;
            }
        }

        /// <summary>
        /// Converts Interval from its IntervalType unit to milliseconds, treating any type other
        /// than days, hours or minutes as seconds; e.g. 2 HOURS gives 2*1000*60*60 = 7,200,000. The
        /// product is an int, so the result must stay below int.MaxValue, about 24.8 days.
        /// </summary>
        private int getIntervalAsMS()
        {
            int total = m_testCase.Interval;
            if (m_testCase.IntervalType == IntervalType.DAYS)
            {
                return total * 1000 * 60 * 60 * 24;
            }
            else if (m_testCase.IntervalType == IntervalType.HOURS)
            {
                return total * 1000 * 60 * 60;
            }
            else if (m_testCase.IntervalType == IntervalType.MINUTES)
            {
                return total * 1000 * 60;
            }
            else
            {
                return total * 1000;
            }
        }

        private string CrlDirectory
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                folder = Path.Combine(folder, "Teltalin\\OCSPMonitor\\CRL\\");

                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                return folder;
            }
        }

        /// <summary>
        /// The first run happens synchronously before the timer is armed, so the interval is
        /// counted from when that run returns.
        /// </summary>
        public void Start()
        {
            ErrorLog.Write("[SVC] Starting test case: " + m_testCase.TestCaseName + " Running every " + m_testCase.Interval + " " + m_testCase.IntervalType);

            runTest();
            // System.Timers.Timer rejects an interval of zero or less, so an Interval of 0 throws
            // here after the first run has already happened.
            m_timer.Interval = getIntervalAsMS();
            m_timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Tick);
            m_timer.Start();
        }

        /// <summary>
        /// Judged by the UTC day, so the skipped period can differ from the local weekend by the
        /// UTC offset.
        /// </summary>
        private bool isWeekend()
        {
            if (DateTime.UtcNow.DayOfWeek == DayOfWeek.Saturday || DateTime.UtcNow.DayOfWeek == DayOfWeek.Sunday)
            {
                return true;
            }
            return false;
        }

        private void timer_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Termination is checked before any run, so the tick that sees the flag runs no test.
            if (m_terminate)
            {
                m_timer.Stop();
                m_timer.Enabled = false;
                m_timer.Close();
                return;
            }

            // skip weekends if configured
            if (m_testCase.DontRunAtWeekends)
            {
                // A tick on a weekend is simply dropped; the next chance to run is a full interval
                // later.
                if (!isWeekend())
                {
                    runTest();
                }
            } 
            else
            {
                runTest();
            }
        }

        /// <summary>
        /// Test types other than OCSP and CRL do nothing. An exception that escapes a run is only
        /// written to ErrorLog, so processResults is not called and LastTestGood, emails and the
        /// data log stay as they were.
        /// </summary>
        private void runTest()
        {
            try
            {
                if (m_testCase.TestCaseType == TestCaseType.OCSP)
                {
                    runOcspTest();
                }
                else if (m_testCase.TestCaseType == TestCaseType.CRL)
                {
                    runCrlTest();
                }
            }
            catch (Exception e)
            {
                ErrorLog.Write("[SVC] There was an error sending the OCSP request:  " + e.Message);
            }
        }

        /// <summary>
        /// A CRL check passes unless CRLTester throws; the exception message becomes the error text
        /// and "CRL" is reported as the received response.
        /// </summary>
        private void runCrlTest()
        {
            bool testPassed = true;
            string errorMsg = "";

            try
            {
                // Copied on every run, so a replaced Settings object takes effect on the next run.
                m_crlTester.Proxy = m_settings.ProxySettings;
                m_crlTester.runCrlTest(m_testCase);
            }
            catch (Exception e)
            {
                testPassed = false;
                errorMsg = e.Message;
            }

            processResults(testPassed, "CRL", errorMsg);
        }

        /// <summary>
        /// Builds a CertStatusCheck from the test case and global settings, calls GetStatus, turns
        /// the outcome into a readable label and passes only when that outcome matches
        /// ExpectedResult.
        /// </summary>
        private void runOcspTest()
        {
            // the cert must be first and the issuer second
            Org.BouncyCastle.X509.X509Certificate[] certArray = new Org.BouncyCastle.X509.X509Certificate[2];
            certArray[0] = m_testCase.Certificate;
            certArray[1] = m_testCase.IssuerCertificate;

            // configure the checker
            CertStatusCheck checker = new CertStatusCheck();
            checker.Mechanism = CheckMechanism.OCSP;
            checker.CertPath = certArray;
            checker.DontCheckOCSPSignerKeyUsage = true;
            checker.IgnoreSSLErrors = true;
            checker.LoggingOn = true;
            checker.LogLevel = m_settings.GlobalSettings.LogLevel;
            checker.LogSizeMb = m_settings.GlobalSettings.LogSizeMb;
            checker.LogId = m_uniqueId;

            checker.OcspUrl = m_testCase.Url;
            // Every value other than GET sends the request by POST.
            checker.HttpReqMethod = (m_testCase.HttpRequestMethod == HttpReqMethod.GET ? "GET" : "POST");
            checker.PermittedTimeSkewInSecs = m_settings.GlobalSettings.PermittedTimeSkew;
            checker.IncludeNonce = m_testCase.SendNonce;

            checker.ResponseReceivedWithinCheck = m_testCase.ResponseReceivedWithinCheck;
            checker.ResponseReceivedWithinMillisecs = m_testCase.ResponseWithinMillisecs;
            checker.ResponseLifetimeCheck = m_testCase.ResponseLifeTimeCheck;
            checker.ResponseLifetimeGreaterThan = m_testCase.ResponseLifetimeMustBeGreaterThan;
            checker.ResponseLifetimeSecs = m_testCase.ResponseLifetimeSecs;
            checker.CertExpiryCheck = m_testCase.CertExpiryCheck;
            checker.CertExpiryDays = m_testCase.CertExpiryDays;

            // proxy settings
            checker.ProxySettings.UseProxy = m_testCase.UseProxy;
            // Whether to use a proxy is decided per test case, but the proxy details come from the
            // global settings; when it is off, the other proxy fields are not set here.
            if (m_testCase.UseProxy)
            {
                checker.ProxySettings.Domain = m_settings.ProxySettings.ProxyDomain;
                checker.ProxySettings.ProxyAddress = m_settings.ProxySettings.ProxyServer;
                checker.ProxySettings.ProxyPort = m_settings.ProxySettings.ProxyPort;
                checker.ProxySettings.Username = m_settings.ProxySettings.Username;
                checker.ProxySettings.Password = m_settings.ProxySettings.Password;
            }

            // perform the test
            string receivedResponse = "None";
            bool testPassed = true;

            // call the check - this will return some information about the check
            CheckResult checkResult = checker.GetStatus();

            // A check that did not succeed fails the test whatever result was expected, and its
            // ErrorMessage is passed on as the other errors.
            if (checkResult.Success)
            {
                // Each case sets a label and fails the test unless ExpectedResult names that same
                // outcome; e.g. TRY_LATER with ExpectedResult SUCCESS_GOOD gives "Error - Try
                // Later" and a failure.
                switch (checkResult.ResponseStatus)
                {
                    case ResponseStatus.INTERNAL_ERROR:
                        receivedResponse = "Error - Internal Error";
                        if (m_testCase.ExpectedResult != ExpectedResults.ERROR_INTERNAL_ERROR)
                        {
                            testPassed = false;
                        }
                        break;

                    case ResponseStatus.MALFORMED_REQUEST:
                        receivedResponse = "Error - Malformed Request";
                        if (m_testCase.ExpectedResult != ExpectedResults.ERROR_MALFORMED_REQUEST)
                        {
                            testPassed = false;
                        }
                        break;

                    case ResponseStatus.SIGNATURE_REQUIRED:
                        receivedResponse = "Error - Signature Required";
                        if (m_testCase.ExpectedResult != ExpectedResults.ERROR_SIGNATURE_REQUIRED)
                        {
                            testPassed = false;
                        }
                        break;
                    case ResponseStatus.TRY_LATER:
                        receivedResponse = "Error - Try Later";
                        if (m_testCase.ExpectedResult != ExpectedResults.ERROR_TRY_LATER)
                        {
                            testPassed = false;
                        }
                        break;
                    case ResponseStatus.UNAUTHORIZED:
                        receivedResponse = "Error - Unauthorized";
                        if (m_testCase.ExpectedResult != ExpectedResults.ERROR_UNAUTHORIZED)
                        {
                            testPassed = false;
                        }
                        break;
                    case ResponseStatus.SUCCESSFUL:
                        // A successful response is split further by the certificate's revocation
                        // status.
                        switch (checkResult.CertificateStatus)
                        {
                            case RevocationStatus.GOOD:
                                receivedResponse = "Success - Good";
                                if (m_testCase.ExpectedResult != ExpectedResults.SUCCESS_GOOD)
                                {
                                    testPassed = false;
                                }
                                break;
                            case RevocationStatus.REVOKED:
                                receivedResponse = "Success - Revoked";
                                if (m_testCase.ExpectedResult != ExpectedResults.SUCCESS_REVOKED)
                                {
                                    testPassed = false;
                                }
                                break;
                            case RevocationStatus.UNKNOWN:
                                receivedResponse = "Success - Unknown";
                                if (m_testCase.ExpectedResult != ExpectedResults.SUCCESS_UNKNOWN)
                                {
                                    testPassed = false;
                                }
                                break;
                        }
                        break;
                }
            } else
            {
                testPassed = false;
                receivedResponse = "Error";
            }

            processResults(testPassed, receivedResponse, checkResult.ErrorMessage);
        }

        /// <summary>
        /// Writes one Error entry to the Application log under a fixed source; the text is the test
        /// case's message with placeholders replaced, then a line break and the error text.
        /// Creating the source can fail without enough rights, and any failure is written to
        /// ErrorLog rather than thrown.
        /// </summary>
        private void logToEventLog(string errorMsg)
        {
            if (!m_testCase.LogToEventLog)
            {
                return;
            }

            try
            {
                string eventLogSource = "Teltalin CRL OCSP Monitor";
                string eventLogName = "Application";
                string eventLogMessage = substituteStrings(m_testCase.EventLogMessage);
                eventLogMessage += "\r\n" + errorMsg;
 
                if (!EventLog.SourceExists(eventLogSource))
                {
                    // create event source on first error
                    EventLog.CreateEventSource(eventLogSource, eventLogName);
                }

                // The event id is the value entered by the user
                EventLog.WriteEntry(eventLogSource, eventLogMessage, System.Diagnostics.EventLogEntryType.Error, m_testCase.EventLogId);
            }
            catch (Exception e)
            {
                ErrorLog.Write("[SVC] Failed to log to windows event log for test case " + m_testCase.TestCaseName + ".  Error: " + e.Message);
            }
        }

        /// <summary>
        /// Replaces every double quote, single quote, ampersand, pipe, angle bracket, caret,
        /// percent sign, CR and LF with a space, so the error text placed between single quotes in
        /// the script arguments contains none of them; e.g. a&amp;b becomes "a b". Null becomes an
        /// empty string.
        /// </summary>
        private static string sanitizeArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value ?? "";
            }

            StringBuilder sanitized = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                sanitized.Append("\"'&|<>^%\r\n".IndexOf(ch) < 0 ? ch : ' ');
            }
            return sanitized.ToString();
        }

        /// <summary>
        /// Starts the configured script only when the test case asks for it. Its arguments are
        /// ScriptParameters with %TESTCASE% and %URL% replaced, then %ERROR% replaced by the
        /// cleaned error text in single quotes.
        /// </summary>
        private void runScript(string errorMsg)
        {
            if (!m_testCase.RunScriptOnError)
            {
                return;
            }

            try
            {
                ProcessStartInfo processInfo = new ProcessStartInfo();
                processInfo.FileName = m_testCase.ScriptPath;
                string processParameters = substituteStrings(m_testCase.ScriptParameters);
                processParameters = processParameters.Replace("%ERROR%", "'" + sanitizeArgument(errorMsg) + "'");
                processInfo.Arguments = processParameters;
                // The process is started without waiting, so its exit code and output are never
                // read.
                Process.Start(processInfo);
            }
            catch (Exception e)
            {
                ErrorLog.Write("[SVC] Failed to execute script " + m_testCase.ScriptPath + " with parameters: " + m_testCase.ScriptParameters + " for test case " + m_testCase.TestCaseName + ".  Error: " + e.Message);
            }
        }

        /// <summary>
        /// Turns one run's outcome into status text, notifications and a log entry, using
        /// LastTestGood as the previous run's result. A failure after a pass sends the failure
        /// email, a failure after a failure emails only with SendEmailEveryError, a pass after a
        /// failure sends the recovery email, and a pass after a pass only logs a line.
        /// </summary>
        private void processResults(bool testPassed, string receivedResponse, string errorMessage)
        {
            string status = "OK";

            if (!testPassed)
            {
                if (m_testCase.TestCaseType == TestCaseType.OCSP)
                {
                    // OCSP failures are described by expected versus received response; CRL
                    // failures only by the exception message.
                    status = "Fail: " + "Expected '" + m_testCase.ExpectedResultAsString + "' but received '" + receivedResponse + "'";
                }
                else
                {
                    status = "Fail: " + errorMessage;
                }


                // send failed email (if not already failed)
                if (m_testCase.LastTestGood || m_testCase.SendEmailEveryError)
                {
                    string emailMessage = m_settings.MailServerSettings.FailedEmailText + "\r\n\r\n";
                    // Date and time are both UTC, as in the data log.
                    emailMessage += "Time: " + DateTime.UtcNow.ToLongDateString() + DateTime.UtcNow.ToString(" HH:mm:ss") + "\r\n";
                    emailMessage += "Test Case: " + m_testCase.TestCaseName + "\r\n";

                    if (m_testCase.TestCaseType == TestCaseType.OCSP)
                    {
                        emailMessage += "OCSP Server: " + m_testCase.Url + "\r\nExpected Response: " + m_testCase.ExpectedResultAsString + "\r\nReceived Response: " + receivedResponse + "\r\nOther Errors: " + errorMessage;
                    }
                    else
                    {
                        emailMessage += ". CRL Location: " + m_testCase.CrlUri + "\r\nError: " +  errorMessage;
                    }
                    sendEmails(emailMessage, m_settings.MailServerSettings.FailedEmailSubject);
                }

                // Updated only after the email decision above, which has to read the previous
                // run's value.
                m_testCase.LastTestGood = false;
                ErrorLog.Write("[SVC] Test case " + m_testCase.TestCaseName + " failed.");

                // run actions for 'on error'
                string errorDescript = "";
                // Event log and script actions run on every failure, not only the first, and get
                // this shorter text instead of the email body.
                if (m_testCase.TestCaseType == TestCaseType.OCSP)
                {
                    errorDescript = "Expected Response: " + m_testCase.ExpectedResultAsString + "\r\nReceived Response: " + receivedResponse + "\r\nOther Errors: " + errorMessage;
                }
                else
                {
                    errorDescript = "Error: " + errorMessage;
                }

                logToEventLog(errorDescript);
                runScript(errorDescript);
            }
            else
            {
                if (!m_testCase.LastTestGood)
                {
                    // send the pass email as it has previously failed
                    ErrorLog.Write("[SVC] Test case " + m_testCase.TestCaseName + " has now passed (previously failed).");

                    string emailMessage = m_settings.MailServerSettings.SuccessEmailText + "\r\n\r\n";
                    emailMessage += "Time: " + DateTime.UtcNow.ToLongDateString() + DateTime.UtcNow.ToString(" HH:mm:ss") + "\r\n";
                    emailMessage += "Test Case: " + m_testCase.TestCaseName + "\r\n";

                    if (m_testCase.TestCaseType == TestCaseType.OCSP)
                    {
                        emailMessage += "OCSP Server: " + m_testCase.Url + "\r\nExpected Response: " + m_testCase.ExpectedResultAsString + "\r\nReceived Response: " + receivedResponse + "\r\nTest Case Passed.";
                    } 
                    else
                    {
                        emailMessage += ". CRL Location: " + m_testCase.CrlUri + "\r\nTest Case Passed.";
                    }
                    sendEmails(emailMessage, m_settings.MailServerSettings.SuccessEmailSubject);
                }
                else
                {
                    // no change in status
                    ErrorLog.Write("[SVC] Test case " + m_testCase.TestCaseName + " passed.");
                }
                // Set after the recovery check for the same reason as on failure, so the next run
                // sees this one.
                m_testCase.LastTestGood = true;
            }

            // Every run that reaches here, pass or fail, adds one entry whose location is the OCSP
            // URL or the CRL URI depending on the type; it is also kept on the test case as
            // LastLogEntry.
            LogEntry entry = new LogEntry(
                testPassed,
                m_testCase.TestCaseName,
                m_testCase.TestCaseType == TestCaseType.OCSP ? m_testCase.Url : m_testCase.CrlUri,
                m_testCase.ExpectedResultAsString, 
                receivedResponse, 
                status, 
                errorMessage);

            m_dataLog.addEntry(entry);
            m_testCase.LastLogEntry = entry;
        }

        /// <summary>
        /// Replaces %TESTCASE% with the test case name and %URL% with the OCSP URL or the CRL URI,
        /// each in single quotes; e.g. "Check %TESTCASE%" for a test case named Main gives "Check
        /// 'Main'". A null msg throws here, and the callers catch that.
        /// </summary>
        private string substituteStrings(string msg)
        {
            string subMessage = msg.Replace("%TESTCASE%", "'" + m_testCase.TestCaseName + "'");
            if (m_testCase.TestCaseType == TestCaseType.OCSP)
            {
                subMessage = subMessage.Replace("%URL%", "'" + m_testCase.Url + "'");
            }
            else
            {
                subMessage = subMessage.Replace("%URL%", "'" + m_testCase.CrlUri + "'");
            }

            return subMessage;
        }

        /// <summary>
        /// EmailOnFail also governs recovery emails, so with it off no mail is sent at all.
        /// </summary>
        private void sendEmails(string message, string subject)
        {
            if (!m_testCase.EmailOnFail)
            {
                return;
            }

            try
            {
                subject = substituteStrings(subject);
                // The free-version flag prefixes both the subject and the body.
                if (TORREVIAMonService.FREE_VERSION)
                {
                    subject = "Free Version: " + subject;
                }

                message = substituteStrings(message);
                if (TORREVIAMonService.FREE_VERSION)
                {
                    message = "This message was sent from the free version of the OCSP/CRL Monitor" + "\r\n\r\n" + message;
                }

                // mail
                System.Net.Mail.MailMessage email = new System.Net.Mail.MailMessage();
                email.From = new System.Net.Mail.MailAddress(m_settings.MailServerSettings.FromEmailAddress);
                // Recipients are a semicolon-separated list with empty entries dropped; e.g.
                // "a;;b;" yields the two recipients a and b.
                foreach (string str in m_testCase.EmailRecipients.Split(';'))
                {
                    if (str != null && str.Length > 0)
                    {
                        email.To.Add(str);
                    }
                }
                email.Subject = subject;
                email.Body = message;

                // A new client is made for each send from the mail server settings. Any failure,
                // from parsing an address to sending, is caught and logged, so processResults
                // still goes on to update LastTestGood and the data log.
                System.Net.Mail.SmtpClient s = new System.Net.Mail.SmtpClient(
                    m_settings.MailServerSettings.MailServer,
                    m_settings.MailServerSettings.MailServerPort);
                s.Credentials = new System.Net.NetworkCredential(
                    m_settings.MailServerSettings.Username,
                    m_settings.MailServerSettings.Password);
                s.EnableSsl = m_settings.MailServerSettings.UseSsl;
             
                s.Send(email);
            }
            catch (Exception e)
            {
                ErrorLog.Write("[SVC] There was an error whilst attempting to send the email. " + e.Message);
            }
        }
    }
}
