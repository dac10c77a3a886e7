/*
 * Runs one configured CRL test case. It validates the CRL location, fetches the CRL over HTTP(S),
 * LDAP(S) or a file URI into a per-test-case file under the common application data folder, and
 * parses it with BouncyCastle. It then applies the optional signature, lifetime, file-size and
 * certificate-status checks in that order. Each check throws on failure, so the first failing
 * check ends the run and later checks never execute. runCrlTest must be the entry point because it
 * stores the test case in a field that every helper reads, and proxy details come separately
 * through the Proxy setter.
 */
using OCSPMonDataLib.Config;
using System;
using System.IO;
using System.Linq;
using Org.BouncyCastle.OpenSsl;
using System.Security.Cryptography;
using Org.BouncyCastle.X509.Extension;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Tsp;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices;
using System.Diagnostics;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Microsoft.Win32;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.X509;

namespace ElreRel.CRLTestCases
{
    /// <summary>
    /// Holds the state of one run: the test case being executed and the proxy details, both read by
    /// the private helpers rather than passed as arguments.
    /// </summary>
    class CRLTester
    {
        /// <summary>
        /// Assigned at the start of runCrlTest and read by every check, path builder and download
        /// step, so helpers only work after a run has begun.
        /// </summary>
        TestCaseSettings m_testCase;
        /// <summary>
        /// Set through the write-only Proxy property and read only by getProxy; it stays null until
        /// a caller assigns it.
        /// </summary>
        ProxySettings m_proxySettings;

        public CRLTester()
        {
            
        }

        public ProxySettings Proxy
        {
            set { m_proxySettings = value; }
        }
        
        /// <summary>
        /// Drives a whole test case: it builds the local file name, downloads and parses the CRL,
        /// then runs the four checks, logging progress under the test case name. Any failure is
        /// logged with "Test Case Failed" and rethrown to the caller.
        /// </summary>
        public void runCrlTest(TestCaseSettings testCase)
        {
            try
            {
                // Stored first because getLocalCrlFilename and every later step read the test case
                // from this field.
                m_testCase = testCase;
                // Computed before the START marker is logged, so an invalid URI fails here, and
                // the later download relies on its scheme check having passed.
                string crlFilename = getLocalCrlFilename();
                KRevocationChecker.Log.EventLog.WriteLnCached(m_testCase.TestCaseName);
                KRevocationChecker.Log.EventLog.Write(m_testCase.TestCaseName);
                KRevocationChecker.Log.EventLog.Write("--------- START TRANSACTION ---------", m_testCase.TestCaseName);
                KRevocationChecker.Log.EventLog.Write("Revocation Check Mechanism: CRL", m_testCase.TestCaseName);
                KRevocationChecker.Log.EventLog.Write("Downloading CRL from " + m_testCase.CrlUri, m_testCase.TestCaseName);
                Org.BouncyCastle.X509.X509Crl crl = downloadCrl(crlFilename);
                KRevocationChecker.Log.EventLog.Write("CRL downloaded OK", m_testCase.TestCaseName);
                // The checks run in this fixed order; because each throws on failure, for example
                // a bad signature stops the run before lifetime, size or certificate status are
                // examined.
                checkCrlVerifies(crl);
                checkCrlLifetime(crl);
                // Uses the file on disk rather than the parsed CRL, so the size measured is that
                // of the stored bytes.
                checkCrlFileSize(crlFilename);
                checkCrlCertificate(crl);

                KRevocationChecker.Log.EventLog.Write("Test Case Passed", m_testCase.TestCaseName);
            }
            catch (Exception ex)
            {
                KRevocationChecker.Log.EventLog.Write(ex.Message, m_testCase.TestCaseName);
                KRevocationChecker.Log.EventLog.Write("Test Case Failed", m_testCase.TestCaseName);
                throw ex;
            }
            finally
            {
                // Runs on both the passing and the failing path, after the failure messages have
                // been written in the catch block.
                KRevocationChecker.Log.EventLog.Flush(m_testCase.TestCaseName);
            }
            
        }

        /// <summary>
        /// Returns the shared CRL folder with a trailing backslash, so callers can append a file
        /// name by plain concatenation. The folder is created on demand each time the property is
        /// read.
        /// </summary>
        private string CrlDirectory
        {
            get
            {
                    string appDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    appDir = Path.Combine(appDir, "Teltalin" +  "\\" + "OCSPMonitor" + "\\" + "CRL" + "\\");
                    
                    if (!Directory.Exists(appDir))
                    {
                        Directory.CreateDirectory(appDir);
                    }

                    return appDir;
            }
        }

        private string getLocalCrlFilename()
        {
            string localCrlFilename;
            try
            {
                // The scheme tests here, below and in downloadCrl ignore case.
                if (!m_testCase.CrlUri.ToLower().StartsWith("http://")
                    && !m_testCase.CrlUri.ToLower().StartsWith("https://")
                    && !m_testCase.CrlUri.ToLower().StartsWith("file://")
                    && !m_testCase.CrlUri.ToLower().StartsWith("ldap://")
                    && !m_testCase.CrlUri.ToLower().StartsWith("ldaps://"))
                {
                    throw new Exception("The CRL URI ("  + m_testCase.CrlUri + ") is not valid.  Ensure the Uri starts with either http://, file:// or ldap:// and it references a valid location");
                }
                
                Uri uri;
                if (!Uri.TryCreate(m_testCase.CrlUri, UriKind.Absolute, out uri))
                {
                    throw new Exception("The CRL URI (" + m_testCase.CrlUri + ") is not valid.  Ensure the Uri starts with either http://, file:// or ldap:// and it references a valid location");
                }
                
                // Takes the last path segment of the URI; for an HTTP or file URI this is the
                // CRL's own file name.
                string crlFilename = System.IO.Path.GetFileName(uri.LocalPath);
                localCrlFilename = CrlDirectory + m_testCase.TestCaseName + "_" + crlFilename;

                if (m_testCase.CrlUri.ToLower().StartsWith("ldap"))
                {
                    localCrlFilename = localCrlFilename.Replace("=", "_");
                    // Cuts the name back to the folder plus the test case name and adds ".crl",
                    // dropping the underscore and the text taken from the URI. For test case "T1"
                    // the result is CrlDirectory + "T1.crl". Replacing "=" does not change the
                    // length, so the cut point is the same.
                    localCrlFilename = localCrlFilename.Substring(0, CrlDirectory.Length + m_testCase.TestCaseName.Length ) + ".crl";
                }

                return localCrlFilename;

            }
            catch (Exception ex)
            {
                // Every failure above, including the explicit scheme checks, leaves with this
                // prefix added in front of its own message.
                throw new Exception("Could not parse the URI provided for the CRL location. " + ex.Message);
            }
            
            
        }

        /// <summary>
        /// Verifies the CRL signature against the public key of the configured issuer certificate,
        /// but only when the test case enables it. A missing issuer is reported before any
        /// verification is tried.
        /// </summary>
        private void checkCrlVerifies(X509Crl crl)
        {
            if (m_testCase.CrlVerifySignature)
            {
                if (m_testCase.CrlIssuerCertificate == null)
                {
                    throw new Exception("Could not verify CRL signature as the CRL issuer has not been specified.  Check that the issuer certificate has been configured correctly");    
                }

                try
                {
                    // BouncyCastle's Verify throws when the signature does not match the key,
                    // which the catch below turns into the test failure message.
                    crl.Verify(m_testCase.CrlIssuerCertificate.GetPublicKey());
                    
                    KRevocationChecker.Log.EventLog.Write("CRL signature verified OK", m_testCase.TestCaseName);
                }
                catch (Exception ex)
                {
                    throw new Exception("Verification of the CRL failed against the issuer.  CRL may be corrupt, incorrectly or maliciously signed (and should not be trusted) or the issuer is not correct.  Check that the issuer is the correct signer. " + ex.Message);
                }
            }
            else
            {
                KRevocationChecker.Log.EventLog.Write("CRL signature verification not configured.  Skipping test", m_testCase.TestCaseName);
            }
        }

        /// <summary>
        /// Returns the name of the first domain listed in the current Active Directory forest.
        /// Failures, including a machine that is not in a domain, are rethrown with the "Unable to
        /// get local domain." prefix.
        /// </summary>
        public string getLocalDomainName()
        {
            try
            {
                DomainCollection domainCollection = Forest.GetCurrentForest().Domains;
                if (domainCollection != null)
                {
                    // Indexing an empty collection throws, and that exception is caught and
                    // wrapped by the handler below.
                    Domain currentDomain = domainCollection[0];
                    if (currentDomain != null)
                    {
                        return currentDomain.Name;
                    }
                    else
                    {
                        throw new Exception("If you are attempting to access a remote domain (or this machine is not domain connected), use ldap://[ldapserver] (two slashes) for the URI");
                    }
                }
                else
                {
                    throw new Exception("If you are attempting to access a remote domain (or this machine is not domain connected), use ldap://[ldapserver] (two slashes) for the URI");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to get local domain. " + ex.Message);
            }
        }

        private string getAbsoluteLdapUri()
        {
            string retVal;
            
            if (m_testCase.CrlUri.ToUpper().StartsWith("LDAP:///"))
            {
                try
                {
                    Uri ldapUri = new Uri(m_testCase.CrlUri);
                    retVal = "LDAP://" + getLocalDomainName() + ldapUri.AbsolutePath;
                    // Uri escapes spaces in the path as %20, and this turns them back into literal
                    // spaces so a distinguished name with spaces reaches DirectoryEntry as
                    // written. Other escapes are left as they are.
                    retVal = retVal.Replace("%20", " ");

                }
                catch (Exception e)
                {
                    throw new Exception("Unable to create a valid CRL URI from the provided URI: " + m_testCase.CrlUri + " - " + e.Message);
                }
            }
            else
            {
                try
                {
                    Uri ldapUri = new Uri(m_testCase.CrlUri);
                    // Authority keeps the server name and any port, for example "dc1:389", and the
                    // path is appended unchanged.
                    retVal = "LDAP://" + ldapUri.Authority + ldapUri.AbsolutePath;
                    retVal = retVal.Replace("%20", " ");
                }
                catch (Exception e)
                {
                    throw new Exception("Unable to create a valid CRL URI from the provided URI: " + m_testCase.CrlUri + " - " + e.Message);
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Checks whether the configured certificate appears on the CRL and compares the result
        /// with the expected status. Only SUCCESS_GOOD and SUCCESS_REVOKED impose a requirement;
        /// any other expected value passes and simply logs the actual status.
        /// </summary>
        private void checkCrlCertificate(X509Crl crl)
        {
            if (m_testCase.CrlCheckCert)
            {
                X509Certificate cert = m_testCase.CrlCertificate;

                if (cert == null)
                {
                    throw new Exception("Could not obtain configured certificate data to check revocation against the CRL.  Check that a certificate has been configured correctly");
                }

                try
                {
                    // Only the CRL entries are consulted, so a certificate that is absent from
                    // this CRL counts as not revoked.
                    bool revoked = crl.IsRevoked(cert);
                    string certInfo = cert.SubjectDN.ToString(true, X509Name.DefaultSymbols);

                    // The exceptions thrown here are caught just below, so their text reaches the
                    // log after the generic prefix.
                    if (m_testCase.CrlCheckCertExpectedStatus == ExpectedResults.SUCCESS_GOOD && revoked)
                    {
                        throw new Exception("Certificate " + certInfo + " is revoked.  Test case requires that this certificate is good");
                    }

                    if (m_testCase.CrlCheckCertExpectedStatus == ExpectedResults.SUCCESS_REVOKED && !revoked)
                    {
                        throw new Exception("Certificate " + certInfo + " is NOT revoked.  Test case requires that this certificate is revoked");
                    }

                    KRevocationChecker.Log.EventLog.Write("Certificate check OK.  Expected certificate to be " + ((revoked) ? "revoked" : "good") + " and it is", m_testCase.TestCaseName);
                }
                catch (Exception ex)
                {
                    throw new Exception("There was an error whilst attempting to check the revocation status of the certificate against the CRL. " + ex.Message);
                }
            }
            else
            {
                KRevocationChecker.Log.EventLog.Write("Check specific certificate staus option not configured.  Skipping test", m_testCase.TestCaseName);
            }
        }

        /// <summary>
        /// Builds a WebProxy from the stored settings and attaches credentials only when a
        /// non-empty user name is set. The password and domain are passed exactly as stored.
        /// </summary>
        public System.Net.WebProxy getProxy()
        {
            System.Net.WebProxy proxy = null;

            // Reached only when a test case asks for a proxy, so missing settings are reported as
            // a configuration error rather than as a silent direct connection.
            if (m_proxySettings == null)
            {
                throw new Exception("The 'use proxy' option was set but no proxy server details have been set.  Configure the proxy server details via the console or uncheck the 'use proxy' option for the test case");
            }

            proxy = new System.Net.WebProxy(m_proxySettings.ProxyServer, m_proxySettings.ProxyPort);
                       
            if (m_proxySettings.Username != null && m_proxySettings.Username.Length > 0)
            {
                proxy.Credentials = new System.Net.NetworkCredential(m_proxySettings.Username, m_proxySettings.Password, m_proxySettings.ProxyDomain);
            }

            return proxy;
        }

        /// <summary>
        /// Copies the CRL into crlFilename using the transport named by the URI scheme, times the
        /// transfer, and returns the parsed CRL read back from that file. Every failure, including
        /// a parse failure in readCrl, is rethrown with the download prefix.
        /// </summary>
        private Org.BouncyCastle.X509.X509Crl downloadCrl(string crlFilename)
        {
            try
            {
                // The timer covers only the transfer below, including any LDAP lookup or file
                // copy; parsing in readCrl happens after the elapsed time is read.
                Stopwatch crlDownloadTimer = Stopwatch.StartNew();

                // Matches both http and https, and the ldap and file branches below match ldaps
                // and file; getLocalCrlFilename has already limited the URI to these schemes.
                if (m_testCase.CrlUri.ToLower().StartsWith("http"))
                {
                    System.Net.WebClient webClient = new System.Net.WebClient();

                    if (m_testCase.CrlUseProxy)
                    {
                        webClient.Proxy = getProxy();
                    }

                    // DownloadFile writes straight to the local path, replacing a file left by an
                    // earlier run.
                    webClient.DownloadFile(m_testCase.CrlUri, crlFilename);
                }
                else if (m_testCase.CrlUri.ToLower().StartsWith("ldap"))
                {
                    // A copy from an earlier run must not stand in when the entry holds no CRL.
                    File.Delete(crlFilename);
                    // Builds the directory path from the URI, substituting the local domain when
                    // the URI names no server.
                    DirectoryEntry entry = new DirectoryEntry(getAbsoluteLdapUri());
                    PropertyValueCollection propertyValueCollection = entry.Properties["certificateRevocationList"];
                    // Only the first non-null value of the attribute is saved. If the attribute
                    // holds no value, nothing is written, and readCrl then fails to open the
                    // deleted file.
                    foreach (Object asnObject in propertyValueCollection)
                    {
                        if (asnObject != null)
                        {
                            saveCrlDataToFile((byte[])asnObject, crlFilename);
                            break;
                        }
                    }

                    entry.Close();
                    entry.Dispose();
                }
                else if (m_testCase.CrlUri.ToLower().StartsWith("file"))
                {
                    string localpath = new Uri(m_testCase.CrlUri).LocalPath;
                    if (!File.Exists(localpath))
                    {
                        throw new Exception("The file referenced by " + m_testCase.CrlUri + " does not exist.  Check this location is valid for the CRL");
                    }
                    else
                    {
                        // The true argument allows an existing copy from an earlier run to be
                        // overwritten.
                        System.IO.File.Copy(localpath, crlFilename, true);
                   
                    }
                }

                long duration = crlDownloadTimer.ElapsedMilliseconds;

                // Only a duration strictly above the limit fails. With a 500 ms limit, a 500 ms
                // transfer passes and a 501 ms transfer fails.
                if (m_testCase.CrlDownloadedWithinCheck && (duration > m_testCase.CrlDownloadedMilliSecs))
                {
                    throw new Exception("The CRL did not download in the required time.  CRL downloaded in " +
                        duration + "ms.  Test case requires that the CRL is downloaded in " + m_testCase.CrlDownloadedMilliSecs + "ms");
                }

                return readCrl(crlFilename);
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to download the CRL referenced by: " + m_testCase.CrlUri + " Check this is a valid CRL location. " + ex.Message);

            }
        }

        /// <summary>
        /// Compares the stored CRL size, in whole kilobytes, against the configured threshold in
        /// the direction chosen by the test case.
        /// </summary>
        private void checkCrlFileSize(string crlFilename)
        {
            if (m_testCase.CrlSizeCheck)
            {
                FileInfo info = new FileInfo(crlFilename);
                // Integer division truncates, so 2047 bytes count as 1 KB. With a "more than 2"
                // test that file fails, while 2048 bytes gives 2 and passes, because equality
                // satisfies either direction.
                long fileSize = info.Length / 1024;

                if (m_testCase.CrSizeMoreThan == true)
                {
                    if (fileSize < m_testCase.CrlSizeKiloBytes)
                    {
                        throw new Exception("CRL file size is less than " + m_testCase.CrlSizeKiloBytes + "kb" + " . Test case requires that the size is more than " + m_testCase.CrlSizeKiloBytes
                                    + "kb");
                    }
                }
                else
                {
                    if (fileSize > m_testCase.CrlSizeKiloBytes)
                    {
                        throw new Exception("CRL file size is more than " + m_testCase.CrlSizeKiloBytes + "kb" + " . Test case requires that the size is less than " + m_testCase.CrlSizeKiloBytes
                                     + "kb");
                    }
                }

                KRevocationChecker.Log.EventLog.Write("CRL size OK.  CRL is " + fileSize + "kb", m_testCase.TestCaseName);
            }
            else
            {
                KRevocationChecker.Log.EventLog.Write("CRL size checking not configured.  Skipping test", m_testCase.TestCaseName);
            }
        }

        /// <summary>
        /// Converts the configured lifetime to seconds and compares it with the time remaining
        /// until the CRL's next update. A "more than" test fails when less time remains, and a
        /// "less than" test fails when more remains.
        /// </summary>
        private void checkCrlLifetime(X509Crl crl)
        {
            if (m_testCase.CrlLifetimeCheck)
            {
                // Stays 0 if the unit matches none of the cases below, which makes the comparison
                // a test against no remaining time.
                long testSeconds = 0;

                switch (m_testCase.CrlLifetimeUnits)
                {
                    case IntervalType.DAYS:
                        {
                            // The L suffix carries the multiplication in 64-bit arithmetic, so a
                            // large day count does not wrap. For example, 2 days gives 2 × 86400 =
                            // 172800 seconds.
                            testSeconds = m_testCase.CrlLifetimeValue * 24L * 60 * 60;

                            break;
                        }
                    case IntervalType.HOURS:
                        {
                            testSeconds = m_testCase.CrlLifetimeValue * 60L * 60;

                            break;
                        }
                    case IntervalType.MINUTES:
                        {
                            testSeconds = m_testCase.CrlLifetimeValue * 60L;

                            break;
                        }
                    case IntervalType.SECONDS:
                        {
                            testSeconds = m_testCase.CrlLifetimeValue;

                            break;
                        }
                }

                // This is the time left until the CRL's next update. Once that time has passed it
                // is negative, so a "more than" test fails. A CRL with no next-update field never
                // expires.
                DateTime nextUpdate = crl.NextUpdate == null ? DateTime.MaxValue : crl.NextUpdate.Value;
                // The remaining time is measured from the current UTC time. For example, with 2
                // HOURS (7200 s) configured and 3 hours left (about 10800 s), a "more than" test
                // passes and a "less than" test fails.
                double seconds = nextUpdate.Subtract(DateTime.UtcNow).TotalSeconds;

                if (m_testCase.CrlLifetimeMoreThan)
                {
                    if (seconds < testSeconds)
                    {
                        throw new Exception("CRL lifetime is less than " + m_testCase.CrlLifetimeValue + " " + getIntervalName(m_testCase.CrlLifetimeUnits)  + ". Test case requires that the lifetime is more than " +
                            m_testCase.CrlLifetimeValue + " " + getIntervalName(m_testCase.CrlLifetimeUnits) + ". CRL is expiring on " + nextUpdate.ToLongDateString() + " " + nextUpdate.ToLongTimeString());
                    }
                }
                else
                {
                    if (seconds > testSeconds)
                    {
                        throw new Exception("CRL lifetime is more than " + m_testCase.CrlLifetimeValue + " " + getIntervalName(m_testCase.CrlLifetimeUnits) + ". Test case requires that the lifetime is less than " +
                            m_testCase.CrlLifetimeValue + " " + getIntervalName(m_testCase.CrlLifetimeUnits) + ". CRL is expiring on " + nextUpdate.ToLongDateString() + " " + nextUpdate.ToLongTimeString());
                    }
                }

                KRevocationChecker.Log.EventLog.Write("CRL lifetime check OK.  CRL expiring on " + nextUpdate.ToLongDateString() + " " + nextUpdate.ToLongTimeString(), m_testCase.TestCaseName);
            }
            else
            {
                KRevocationChecker.Log.EventLog.Write("CRL lifetime checking not configured.  Skipping test", m_testCase.TestCaseName);
            }
        }

        /// <summary>
        /// Supplies the unit word for the lifetime failure messages, falling back to "unknown
        /// interval" for any value not listed.
        /// </summary>
        private string getIntervalName(IntervalType intervalType)
        {
            switch (intervalType)
            {
                case IntervalType.DAYS:
                    {
                        return "days";
                    }
                case IntervalType.HOURS:
                    {
                        return "hours";
                    }
                case IntervalType.MINUTES:
                    {
                        return "minutes";
                    }
                case IntervalType.SECONDS:
                    {
                        return "seconds";
                    }
                default:
                    {
                        return "unknown interval";
                    }
            }        
        }

        /// <summary>
        /// FileMode.Create replaces any existing file of the same name, so the stored copy holds
        /// only the bytes just fetched from the directory.
        /// </summary>
        private void saveCrlDataToFile(byte[] crlData, string crlFilename)
        {
            FileStream fs = new FileStream(crlFilename, FileMode.Create, FileAccess.Write);
            fs.Write(crlData, 0, crlData.Length);
            fs.Close();
        }

        /// <summary>
        /// Loads the whole file into memory and hands the bytes to BouncyCastle's CRL parser. Both
        /// a null result and any read or parse error leave with the "could not be read" prefix.
        /// </summary>
        private X509Crl readCrl(string fileName)
        {
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // The length is cast to int because the buffer and Read take int sizes.
                int fileSize = (int)fs.Length;

                byte[] buffer = new Byte[fileSize];
                fileSize = fs.Read(buffer, 0, fileSize);
                fs.Close();

                X509CrlParser parser = new X509CrlParser();
                X509Crl returnCrl = parser.ReadCrl(buffer);

                // The parser returns null rather than throwing when it finds no CRL in the data,
                // so that case is turned into an explicit error here.
                if (returnCrl == null)
                {
                    throw new Exception("The CRL data was loaded OK but did not contain valid CRL data. The CRL may be corrupt, incomplete, not a valid CRL file or the location may not be correct.");
                }
                else
                {
                    return returnCrl;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("A CRL could not be read from the CRL data downloaded.  The CRL may be corrupt, incomplete, not a valid CRL file or the location may not be correct. " + ex.Message);
            }
        }
    }


}
