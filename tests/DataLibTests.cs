/*
 * Exercises the data library without any window. It saves and loads a full ConfigSettings file,
 * round-trips a test case's certificates through XmlSerializer, and has DataLog add, read by time
 * range, rename and clear results stored under a test case name. The settings test runs inside
 * TestPki.KeepSettingsFile. The log test uses a GUID-based name and clears its entries at the end,
 * so its files do not mix with other runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using OCSPMonDataLib.Config;
using OCSPMonDataLib.Log;
using Xunit;

namespace Security.Tests
{
	public class DataLibTests
	{
		[Fact]
		public void SettingsSaveAndLoadAgainWithEncryptedPasswords()
		{
			TestPki.KeepSettingsFile(() =>
			{
				ConfigSettings settings = new ConfigSettings();
				string file = settings.getConfigFilename();
				// The long positional overload. The named asserts after loading check the method,
				// expected result, interval and certificate it stored.
				settings.AddTestCase("ocsp case", "http://127.0.0.1:8888", HttpReqMethod.GET, TestPki.Good, ExpectedResults.SUCCESS_REVOKED,
					true, "a@mail.example;b@mail.example", IntervalType.MINUTES, 5, true, 500, 60, true, false, false, true);
				TestCaseSettings crl = new TestCaseSettings();
				crl.TestCaseName = "crl case";
				crl.TestCaseType = TestCaseType.CRL;
				crl.CrlUri = "file:///tmp/ca.crl";
				crl.CrlLifetimeUnits = IntervalType.HOURS;
				crl.CrlIssuerCertificate = TestPki.Ca;
				settings.AddTestCase(crl);
				settings.setProxyDetails("domain", "proxy.example", 3128, true, "proxy user", "proxy secret");
				settings.MailServerSettings.MailServer = "127.0.0.1";
				settings.MailServerSettings.Password = "mail secret";
				settings.AddEmailRecipient("a@mail.example");
				Assert.True(settings.save());
				// The file's second line must be Base64. Decoded, it must not contain the mail
				// password as plain text.
				Assert.DoesNotContain("mail secret", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllLines(file)[1])));

				ConfigSettings loaded = new ConfigSettings();
				Assert.True(loaded.load());
				TestCaseSettings ocsp = loaded.GetTestCase("ocsp case");
				Assert.Equal(HttpReqMethod.GET, ocsp.HttpRequestMethod);
				Assert.Equal(ExpectedResults.SUCCESS_REVOKED, ocsp.ExpectedResult);
				Assert.Equal(IntervalType.MINUTES, ocsp.IntervalType);
				Assert.Equal(TestPki.Good, ocsp.Certificate);
				Assert.Equal(TestCaseType.CRL, loaded.GetTestCase("crl case").TestCaseType);
				Assert.Equal(TestPki.Ca, loaded.GetTestCase("crl case").CrlIssuerCertificate);
				Assert.Equal(IntervalType.HOURS, loaded.GetTestCase("crl case").CrlLifetimeUnits);
				Assert.Equal("proxy.example", loaded.ProxySettings.ProxyServer);
				Assert.Equal("proxy user", loaded.ProxySettings.Username);
				Assert.Equal("proxy secret", loaded.ProxySettings.Password);
				Assert.Equal("mail secret", loaded.MailServerSettings.Password);
				Assert.Equal(new ArrayList { "a@mail.example" }, loaded.EmailRecipients);

				// One extra line makes load return false rather than throw.
				File.AppendAllText(file, "extra line\n");
				Assert.False(new ConfigSettings().load());
			});
		}

		[Fact]
		public void TestCaseCertificatesRoundTripThroughXml()
		{
			TestCaseSettings tc = new TestCaseSettings();
			tc.Certificate = TestPki.Good;
			tc.IssuerCertificate = TestPki.Ca;
			tc.CrlIssuerCertificate = TestPki.Root;
			// All three certificate properties must come back equal after XML serialization and
			// deserialization.
			XmlSerializer xml = new XmlSerializer(typeof(TestCaseSettings));
			StringWriter text = new StringWriter();
			xml.Serialize(text, tc);
			TestCaseSettings read = (TestCaseSettings)xml.Deserialize(new StringReader(text.ToString()));
			Assert.Equal(TestPki.Good, read.Certificate);
			Assert.Equal(TestPki.Ca, read.IssuerCertificate);
			Assert.Equal(TestPki.Root, read.CrlIssuerCertificate);
		}

		[Fact]
		public void DataLogAddsReadsByTimeRenamesAndClears()
		{
			string name = "log" + Guid.NewGuid().ToString("N");
			string renamed = name + "-renamed";
			DataLog log = new DataLog();
			log.addEntry(true, name, "http://127.0.0.1", "Success - Good", "Success - Good", "OK", "");
			// Backdated three hours: outside the one-hour window and inside the four-hour one. The
			// first query therefore finds only the new entry, and the second finds both.
			LogEntry old = new LogEntry(false, name, "http://127.0.0.1", "Success - Good", "Error", "Fail", "timeout");
			old.Time = DateTime.UtcNow.AddHours(-3);
			log.addEntry(old);

			ArrayList recent = log.getEntries(name, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddMinutes(1));
			Assert.Single(recent);
			Assert.True(((LogEntry)recent[0]).TestPassed);
			Assert.Equal(2, log.getEntries(name, DateTime.UtcNow.AddHours(-4), DateTime.UtcNow.AddMinutes(1)).Count);

			// After the rename, nothing is left under the old name and both entries are under the
			// new one.
			log.renameDataLogs(name, renamed);
			Assert.Empty(log.getEntries(name, DateTime.UtcNow.AddHours(-4), DateTime.UtcNow.AddMinutes(1)));
			Assert.Equal(2, log.getEntries(renamed, DateTime.UtcNow.AddHours(-4), DateTime.UtcNow.AddMinutes(1)).Count);

			log.clearDataLogs(renamed);
			Assert.Empty(log.getEntries(renamed, DateTime.UtcNow.AddHours(-4), DateTime.UtcNow.AddMinutes(1)));

			// A results line holding some other type is not turned into an object.
			MemoryStream other = new MemoryStream();
			new BinaryFormatter().Serialize(other, new Version(1, 2));
			// The name is the log directory, then today's UTC date as yyyyMMdd, then the case name
			// and .results, so getEntries for today looks in this file.
			File.WriteAllText(log.AppDirectory + DateTime.UtcNow.ToString("yyyyMMdd") + name + ".results", Convert.ToBase64String(other.ToArray()) + "\n");
			Assert.Empty(log.getEntries(name, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddMinutes(1)));
			log.clearDataLogs(name);
		}
	}
}
