/*
 * Exercises the monitor end to end against the local PKI, OCSP responder, HTTP, SMTP and FTP
 * servers that TestPki starts on 127.0.0.1. Service tests save settings and start the service
 * subclass, then poll DataLog and the published page until expected output appears; they stop the
 * service in a finally block. Single OCSP runs go through OCSPTester, whose Start has finished the
 * first run when it returns, so LastLogEntry can be read at once. CRL checks go through
 * CRLTester.runCrlTest, which returns on a pass and throws with a message naming the failed check.
 * Tests that call settings.save run inside KeepSettingsFile so the settings file on disk is put
 * back afterwards.
 */
using System;
using System.Collections;
using System.IO;
using ElreRel;
using ElreRel.CRLTestCases;
using ElreRel.OCSPTestCases;
using OCSPMonDataLib.Config;
using OCSPMonDataLib.Log;
using Xunit;

namespace Security.Tests
{
	public class ServiceTests
	{
		/// <summary>The service as mono-service drives it: OnStart, then OnStop.</summary>
		private class MonitorService : TORREVIAMonService
		{
			/// <summary>
			/// Start passes an empty argument array, so the service starts with no arguments.
			/// </summary>
			public void Start() { OnStart(new string[0]); }
			public void Stop() { OnStop(); }
		}

		/// <summary>
		/// Builds an OCSP case that POSTs to the shared openssl responder on a one-day interval;
		/// IssuerCertificate is set to the test CA, which issued Good and Revoked.
		/// </summary>
		private static TestCaseSettings ocspCase(string name, Org.BouncyCastle.X509.X509Certificate cert, ExpectedResults expected)
		{
			TestCaseSettings tc = new TestCaseSettings(name, TestPki.OcspUrl, HttpReqMethod.POST, cert, expected, false, "",
				IntervalType.DAYS, 1, false, 1000, 60, false, false, false, false);
			tc.IssuerCertificate = TestPki.Ca;
			return tc;
		}

		/// <summary>
		/// Starts with the lifetime check off; each test turns on only the checks it asserts on.
		/// </summary>
		private static TestCaseSettings crlCase(string name, string uri)
		{
			TestCaseSettings tc = new TestCaseSettings();
			tc.TestCaseName = name;
			tc.TestCaseType = TestCaseType.CRL;
			tc.CrlUri = uri;
			tc.CrlLifetimeCheck = false;
			return tc;
		}

		/// <summary>
		/// A fresh GUID name gives each CRL its own URL, so CRLs served earlier stay unchanged; the
		/// CRL is signed with the CA key, expires in 7 days and lists only the given certificates,
		/// so no arguments gives an empty CRL.
		/// </summary>
		private static string crlUrl(params Org.BouncyCastle.X509.X509Certificate[] revoked)
		{
			return TestPki.Serve(Guid.NewGuid() + ".crl", TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.CaKey, revoked).GetEncoded());
		}

		/// <summary>
		/// Looks from an hour back to a minute ahead, so an entry stamped just now is not missed;
		/// it returns null when nothing is logged, and otherwise the last item getEntries returned.
		/// </summary>
		private static LogEntry lastEntry(string testCase)
		{
			ArrayList entries = new DataLog().getEntries(testCase, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddMinutes(1));
			return entries.Count == 0 ? null : (LogEntry)entries[entries.Count - 1];
		}

		/// <summary>Starts an OCSPTester on the test case, which runs it once at once, and stops it.</summary>
		private static LogEntry runOnce(TestCaseSettings testCase, ConfigSettings settings)
		{
			// Because Start runs the case once before returning, LastLogEntry holds that run's
			// result; Terminate keeps the tester from running the case again.
			OCSPTester tester = new OCSPTester();
			tester.Settings = settings;
			tester.TestSettings = testCase;
			tester.UniqueId = testCase.TestCaseName;
			tester.Start();
			tester.Terminate = true;
			return testCase.LastLogEntry;
		}

		[Fact]
		public void ServiceRunsTestCasesPublishesReloadsAndStops()
		{
			TestPki.KeepSettingsFile(() =>
			{
				// The GUID makes every case name unique, so log entries and pages from earlier
				// runs cannot satisfy the waits.
				string id = Guid.NewGuid().ToString("N");
				string page = Path.Combine(TestPki.Dir, "site-" + id, "index.html");
				Directory.CreateDirectory(Path.GetDirectoryName(page));
				ConfigSettings settings = new ConfigSettings();
				settings.WebPageSettings.Publish = true;
				settings.WebPageSettings.FreqInSeconds = 1;
				settings.WebPageSettings.PageTitle = "Monitor " + id;
				settings.WebPageSettings.LocalFilename = page;
				settings.AddTestCase(ocspCase("ocsp-" + id, TestPki.Good, ExpectedResults.SUCCESS_GOOD));
				TestCaseSettings crl = crlCase("crl-" + id, crlUrl());
				// Saved disabled so the first start runs only the OCSP case; enabling it later
				// shows that the service reloads the settings.
				crl.Enabled = false;
				settings.AddTestCase(crl);
				// The service reads the saved settings file when it starts, so this save must come
				// before service.Start.
				settings.save();

				MonitorService service = new MonitorService();
				service.Start();
				try
				{
					// Waits up to 20 seconds for the service's first OCSP run to be logged.
					Assert.True(TestPki.WaitFor(() => lastEntry("ocsp-" + id) != null, 20));
					Assert.True(lastEntry("ocsp-" + id).TestPassed);
					// FreqInSeconds of 1 republishes the page every second; it must list the case,
					// carry the title with "(Running)", and have web20.css copied beside it.
					Assert.True(TestPki.WaitFor(() => File.Exists(page) && File.ReadAllText(page).Contains("ocsp-" + id), 10));
					Assert.Contains("Monitor " + id + " (Running)", File.ReadAllText(page));
					Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(page), "web20.css")));

					// The service notices the change by the file's write time.
					System.Threading.Thread.Sleep(1100);
					settings.GetTestCase("crl-" + id).Enabled = true;
					settings.save();
					// After the reload the newly enabled CRL case must run and pass; its Message
					// is shown if it fails.
					Assert.True(TestPki.WaitFor(() => lastEntry("crl-" + id) != null, 20), "crl entry " + id);
					Assert.True(lastEntry("crl-" + id).TestPassed, lastEntry("crl-" + id).Message);
					// Stopping aborts the tester threads, so the reloaded OCSP case's run is let finish first.
					Assert.True(TestPki.WaitFor(() => new DataLog().getEntries("ocsp-" + id, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddMinutes(1)).Count == 2, 20), "second ocsp " + id);
				}
				finally
				{
					service.Stop();
				}
				// Stopping republishes the page with the "(Stopped!)" status.
				Assert.Contains("Monitor " + id + " (Stopped!)", File.ReadAllText(page));
			});
		}

		[Fact]
		public void SummaryPageIsPublishedOverFtpBesideItsStylesheetAndIcons()
		{
			TestPki.KeepSettingsFile(() =>
			{
				// This folder is the FTP server's root, so uploaded files land here.
				string site = Directory.CreateDirectory(Path.Combine(TestPki.Dir, "ftp-" + Guid.NewGuid().ToString("N"))).FullName;
				ConfigSettings settings = new ConfigSettings();
				settings.WebPageSettings.Publish = true;
				settings.WebPageSettings.FreqInSeconds = 1;
				settings.WebPageSettings.PageTitle = "Ftp monitor";
				settings.WebPageSettings.WebFilesLocation = FilesLocation.FTP;
				// The FTP URL names the page's target file; FtpServer returns the port it is
				// listening on.
				settings.WebPageSettings.FtpServer = "ftp://127.0.0.1:" + TestPki.FtpServer(site) + "/status.html";
				settings.WebPageSettings.FtpUsername = "anonymous";
				settings.WebPageSettings.FtpPassword = "monitor@mail.example";
				settings.save();

				MonitorService service = new MonitorService();
				service.Start();
				try
				{
					// The service's own copies of the page's stylesheet and icons live here; each
					// uploaded copy must match them byte for byte.
					string web = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Teltalin", "OCSPMonitor", "web");
					Assert.True(TestPki.WaitFor(() => File.Exists(Path.Combine(site, "red_cross.png")), 20));
					Assert.Contains("Ftp monitor (Running)", File.ReadAllText(Path.Combine(site, "status.html")));
					foreach (string file in new[] { "web20.css", "green_tick.png", "red_cross.png" })
						Assert.Equal(File.ReadAllBytes(Path.Combine(web, file)), File.ReadAllBytes(Path.Combine(site, file)));
				}
				finally
				{
					service.Stop();
				}
			});
		}

		[Fact]
		public void FailureSendsMailWritesEventLogRunsScriptAndPassSendsRecoveryMail()
		{
			// Not wrapped in KeepSettingsFile because these settings are never saved; they go
			// straight to the tester.
			string id = Guid.NewGuid().ToString("N");
			string eventLogDir = Path.Combine(TestPki.Dir, "eventlog-" + id);
			string scriptOut = Path.Combine(TestPki.Dir, "script-" + id + ".out");
			string script = Path.Combine(TestPki.Dir, "script-" + id + ".sh");
			// The script echoes its arguments into scriptOut, which shows what %TESTCASE% was
			// replaced with.
			File.WriteAllText(script, "echo \"$@\" > " + scriptOut + "\n");
			// Mono's local event log type writes entries as files under this folder, which the
			// test reads back.
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventLogDir);

			ConfigSettings settings = new ConfigSettings();
			settings.MailServerSettings.MailServer = "127.0.0.1";
			settings.MailServerSettings.MailServerPort = TestPki.SmtpPort;
			// Expecting Good for the revoked certificate makes each run fail and sets off every
			// failure action.
			TestCaseSettings testCase = ocspCase("fail-" + id, TestPki.Revoked, ExpectedResults.SUCCESS_GOOD);
			// With the interval of 1 from ocspCase, this reruns the case every second, so the
			// certificate swap below is picked up quickly.
			testCase.IntervalType = IntervalType.SECONDS;
			testCase.EmailOnFail = true;
			// The list ends in empty entries; mail must still reach the one real address.
			testCase.EmailRecipients = "ops@mail.example;;";
			testCase.LogToEventLog = true;
			testCase.EventLogMessage = "Event for %TESTCASE%";
			testCase.RunScriptOnError = true;
			testCase.ScriptPath = "/bin/sh";
			testCase.ScriptParameters = script + " %TESTCASE%";

			OCSPTester tester = new OCSPTester();
			tester.Settings = settings;
			tester.TestSettings = testCase;
			tester.UniqueId = testCase.TestCaseName;
			tester.Start();
			try
			{
				Assert.False(testCase.LastLogEntry.TestPassed);
				Assert.Equal("Fail: Expected 'Success - Good' but received 'Success - Revoked'", testCase.LastLogEntry.Message);
				Assert.False(lastEntry(testCase.TestCaseName).TestPassed);
				// The subject names the responder URL with a "Free Version" prefix; mail is sent
				// asynchronously, hence the wait.
				Assert.True(TestPki.WaitFor(() => TestPki.Mail.Contains("Subject: Free Version: OCSP Error: '" + TestPki.OcspUrl + "'"), 10));
				Assert.Contains("Test Case: fail-" + id, TestPki.Mail);
				// Joins every .log file under the folder; the event text shows %TESTCASE% replaced
				// by the quoted case name.
				Assert.Contains("Event for 'fail-" + id + "'", string.Join("\n", Array.ConvertAll(Directory.GetFiles(eventLogDir, "*.log", SearchOption.AllDirectories), File.ReadAllText)));
				Assert.True(TestPki.WaitFor(() => File.Exists(scriptOut), 10));
				Assert.Contains("fail-" + id, File.ReadAllText(scriptOut));

				// Swapping the certificate on the live case object makes the next run pass, which
				// must send a recovery mail.
				testCase.Certificate = TestPki.Good;
				Assert.True(TestPki.WaitFor(() => TestPki.Mail.Contains("Subject: Free Version: OCSP Success '" + TestPki.OcspUrl + "'"), 10));
				Assert.True(testCase.LastLogEntry.TestPassed);
			}
			finally
			{
				// Ends the tester's repeat loop even when an assertion failed.
				tester.Terminate = true;
			}
		}

		[Fact]
		public void OcspCasePassesOnlyWhenTheReceivedResultIsTheExpectedOne()
		{
			ConfigSettings settings = new ConfigSettings();
			Assert.True(runOnce(ocspCase("rev-" + Guid.NewGuid(), TestPki.Revoked, ExpectedResults.SUCCESS_REVOKED), settings).TestPassed);

			// A good certificate expected to be unknown must fail, and ReceivedResult records what
			// the responder actually said.
			LogEntry unknownExpected = runOnce(ocspCase("unk-" + Guid.NewGuid(), TestPki.Good, ExpectedResults.SUCCESS_UNKNOWN), settings);
			Assert.False(unknownExpected.TestPassed);
			Assert.Equal("Success - Good", unknownExpected.ReceivedResult);

			TestCaseSettings unreachable = ocspCase("down-" + Guid.NewGuid(), TestPki.Good, ExpectedResults.ERROR_TRY_LATER);
			// FreePort releases the port it found, so nothing listens there; the result is
			// "Error", not the expected try-later.
			unreachable.Url = "http://127.0.0.1:" + TestPki.FreePort();
			LogEntry failed = runOnce(unreachable, settings);
			Assert.False(failed.TestPassed);
			Assert.Equal("Error", failed.ReceivedResult);
			Assert.StartsWith("There was an error communicating with the OCSP responder", failed.Error);
		}

		[Fact]
		public void CrlCasePassesItsChecksFromHttpAndFile()
		{
			// The upper-case scheme checks that the HTTP scheme is matched regardless of case;
			// this CRL revokes Revoked.
			TestCaseSettings tc = crlCase("crlok-" + Guid.NewGuid(), crlUrl(TestPki.Revoked).Replace("http://", "HTTP://"));
			tc.CrlVerifySignature = true;
			tc.CrlIssuerCertificate = TestPki.Ca;
			tc.CrlLifetimeCheck = true;
			tc.CrlLifetimeMoreThan = true;
			// The served CRL expires 7 days ahead, more than the 6 days required.
			tc.CrlLifetimeValue = 6;
			tc.CrlLifetimeUnits = IntervalType.DAYS;
			tc.CrlSizeCheck = true;
			tc.CrlSizeKiloBytes = 10;
			tc.CrlCheckCert = true;
			tc.CrlCertificate = TestPki.Revoked;
			tc.CrlCheckCertExpectedStatus = ExpectedResults.SUCCESS_REVOKED;
			// Returning without an exception means every enabled check passed.
			new CRLTester().runCrlTest(tc);

			// The same checks against a file URI; this CRL is empty, so Good is now expected to be
			// good.
			tc.CrlUri = new Uri(TestPki.WriteFile(Guid.NewGuid() + ".crl", TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.CaKey).GetEncoded())).AbsoluteUri;
			tc.CrlCertificate = TestPki.Good;
			tc.CrlCheckCertExpectedStatus = ExpectedResults.SUCCESS_GOOD;
			new CRLTester().runCrlTest(tc);

			// A CRL without nextUpdate never expires, so its lifetime is more than 6 days.
			tc.CrlUri = new Uri(TestPki.WriteFile(Guid.NewGuid() + ".crl", TestPki.Crl(null, TestPki.CaKey).GetEncoded())).AbsoluteUri;
			new CRLTester().runCrlTest(tc);
		}

		[Fact]
		public void CrlCaseFailsEachBrokenCheck()
		{
			// Builds a case on a CRL revoking Revoked, applies one change, and returns the message
			// of the exception runCrlTest must throw.
			Func<Action<TestCaseSettings>, string> failure = change =>
			{
				TestCaseSettings tc = crlCase("crlbad-" + Guid.NewGuid(), crlUrl(TestPki.Revoked));
				change(tc);
				return Assert.ThrowsAny<Exception>(() => new CRLTester().runCrlTest(tc)).Message;
			};

			// With CrlLifetimeMoreThan as crlCase leaves it, the 7-day CRL falls short of 8 days;
			// the next line sets it false, so the same CRL exceeds a 60-minute maximum.
			Assert.StartsWith("CRL lifetime is less than 8 days", failure(tc => { tc.CrlLifetimeCheck = true; tc.CrlLifetimeValue = 8; tc.CrlLifetimeUnits = IntervalType.DAYS; }));
			Assert.StartsWith("CRL lifetime is more than 60 minutes", failure(tc => { tc.CrlLifetimeCheck = true; tc.CrlLifetimeMoreThan = false; tc.CrlLifetimeValue = 60; tc.CrlLifetimeUnits = IntervalType.MINUTES; }));
			Assert.StartsWith("CRL file size is less than 100kb", failure(tc => { tc.CrlSizeCheck = true; tc.CrSizeMoreThan = true; tc.CrlSizeKiloBytes = 100; }));
			// The CRL is signed with the CA key, so verifying it against the root fails.
			Assert.StartsWith("Verification of the CRL failed against the issuer", failure(tc => { tc.CrlVerifySignature = true; tc.CrlIssuerCertificate = TestPki.Root; }));
			Assert.StartsWith("Could not verify CRL signature as the CRL issuer has not been specified", failure(tc => tc.CrlVerifySignature = true));
			Assert.EndsWith("is revoked.  Test case requires that this certificate is good", failure(tc => { tc.CrlCheckCert = true; tc.CrlCertificate = TestPki.Revoked; tc.CrlCheckCertExpectedStatus = ExpectedResults.SUCCESS_GOOD; }));
			Assert.EndsWith("is NOT revoked.  Test case requires that this certificate is revoked", failure(tc => { tc.CrlCheckCert = true; tc.CrlCertificate = TestPki.Good; tc.CrlCheckCertExpectedStatus = ExpectedResults.SUCCESS_REVOKED; }));
			// An ftp CRL URI is rejected before any download.
			Assert.Contains("is not valid", failure(tc => tc.CrlUri = "ftp://127.0.0.1/ca.crl"));
			Assert.StartsWith("Unable to download the CRL referenced by", failure(tc => tc.CrlUri = "file:///nonexistent/" + Guid.NewGuid() + ".crl"));
			// Only the connection is asserted: the fake LDAP server resets after reading the
			// request, so failure sees the exception that follows.
			Assert.True(TestPki.ConnectsToLdapServer(ldap => failure(tc => tc.CrlUri = ldap)));
		}
	}
}
