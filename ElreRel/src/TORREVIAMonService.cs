/*
 * Runs a set of configured OCSP and CRL test cases, one thread each, and publishes their latest
 * results as an HTML status page. OnStart backs up old logs, loads the configuration and starts
 * two timers. One timer polls the config file every five seconds and, if its timestamps change,
 * tears down every tester thread and rebuilds them from the new settings. The other timer renders
 * a table from each test case's LastLogEntry and writes the page either to a local folder or over
 * FTP. m_settings and the two tester lists are shared by both timers and are replaced whole on
 * each reload; readConfig must run before anything reads m_settings.
 */
using System;
using System.Collections;
using System.IO;
using System.Timers;
using System.ServiceProcess;
using ElreRel.OCSPTestCases;
using System.Threading;
using System.Xml;
using OCSPMonDataLib.Config;
using OCSPMonDataLib.Log;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ElreRel
{
	public class TORREVIAMonService : ServiceBase
	{
		private	System.Timers.Timer m_settingsTimer = new System.Timers.Timer();
		/// <summary>
		/// Its interval is read from the config only in OnStart, so a reload changes the page
		/// refresh rate but not how often the page is written.
		/// </summary>
		private	System.Timers.Timer m_webSummaryTimer = new System.Timers.Timer();

		/// <summary>
		/// Briefly null while readConfig runs, and left null if the ConfigSettings constructor
		/// throws, which makes the timer handlers log errors instead of working.
		/// </summary>
		private ConfigSettings m_settings;

		/// <summary>
		/// Kept in step with m_ocspTestCaseThreads: createTests adds a tester and its thread
		/// together, and killAllTests clears both.
		/// </summary>
		private	ArrayList m_ocspTestCases = new ArrayList();
		private	ArrayList m_ocspTestCaseThreads = new ArrayList();
		/// <summary>
		/// Recorded before the config is loaded and compared on each settings tick; any difference
		/// triggers a full reload.
		/// </summary>
		private	DateTime m_lastWriteTime;
		private	DateTime m_creationTime;

		public TORREVIAMonService()
		{
			InitializeComponent();
		}

		private void checkLicense()
		{
		}

		protected override void OnStart(String[] args)
		{
			// backup log files
			clearLogFiles();

			readConfig();

			// add a new thread which checks the settings file for updates 
			m_settingsTimer.Interval = 5000;
			m_settingsTimer.Elapsed += new ElapsedEventHandler(settingsTimer_Tick);
			m_settingsTimer.Enabled = true;
			m_settingsTimer.Start();

			// Seconds to milliseconds, e.g. 60 gives 60000. The same value is the page's meta
			// refresh, so a browser reloads about as often as the page is rewritten.
			m_webSummaryTimer.Interval = m_settings.WebPageSettings.FreqInSeconds * 1000;
			m_webSummaryTimer.Elapsed += new ElapsedEventHandler(webSummaryTimer_Tick);
			m_settingsTimer.Enabled = true;
			m_webSummaryTimer.Start();
		}

		protected override void OnStop()
		{
			// Tests are stopped first so the final page reflects the last results; it is written
			// with running false, so its caption reads Stopped.
			killAllTests();

			// Turn off the timers.
			m_settingsTimer.Stop();
			m_settingsTimer.Enabled = false;
			m_webSummaryTimer.Stop();

			generateWebSummary(false);
		}

		// backup log files by renaming them. 
		private	 void clearLogFiles()
		{
			try
			{
				// Log files live in the Teltalin\OCSPMonitor folder under CommonApplicationData.
				String logFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
				logFolder = Path.Combine(logFolder, @"Teltalin\OCSPMonitor\");

				String[] filenames = Directory.GetFiles(logFolder, "KRCLog*");
				foreach (String filename in filenames)
				{
					// A 14-digit UTC stamp is put in front of the name, so a backed-up file no
					// longer starts with KRCLog and is not renamed again on the next start.
					String newName = DateTime.UtcNow.ToString("yyyyMMddHHmmss") + Path.GetFileName(filename);
					File.Move(filename, logFolder + newName);
				}
			}
			catch (Exception)
			{ }
		}

		//readConfig method reads config from the config file
		private void readConfig()
		{
			try
			{
				m_settings = null;
				// Old testers hold the old settings object, so they are stopped before new
				// settings are built.
				killAllTests();

				// reload configuration
				m_settings = new ConfigSettings();
				FileInfo fi = new FileInfo(m_settings.getConfigFilename());

				// Timestamps are taken before load, so an edit made during loading still differs
				// on the next tick and causes a second reload.
				m_creationTime = fi.CreationTime;
				m_lastWriteTime = fi.LastWriteTime;

				m_settings.load();

				// Reached only if load succeeds; a failed load leaves no tests running until the
				// file changes again.
				createTests();
			}
			catch (Exception ex)
			{
				ErrorLog.Write("[SVC] There was an error reading the config.  " + ex.Message);
			}
		}

		private	void killAllTests()
		{
			try
			{
				// kill any existing threads
				foreach (OCSPTester tester in m_ocspTestCases)
				{
					// Each tester is first asked to stop through its flag; the Abort and Join
					// below then force and wait for every thread, so no old tester overlaps the
					// new ones.
					tester.Terminate = true;
				}
				m_ocspTestCases.Clear();

				foreach (Thread thread in m_ocspTestCaseThreads)
				{
					thread.Abort();
					thread.Join();
				}
				m_ocspTestCaseThreads.Clear();

				// force garbage collection of reporting object
				GC.Collect();
			}
			catch (Exception ex)
			{
				ErrorLog.Write("[SVC] There was an error terminating the tests.  " + ex.Message);
			}
		}

		// create a tester thread for each enabled test case

		private	void createTests()
		{
			try
			{
				foreach (TestCaseSettings testcase in m_settings.TestCases)
				{
					// Disabled test cases get no thread and are also left out of the web page.
					if (testcase.Enabled)
					{
						OCSPTester tester = new OCSPTester();
						tester.Settings = m_settings;
						tester.TestSettings = testcase;
						tester.UniqueId = testcase.TestCaseName;

						// The thread runs tester.Start and is named after the test case, which
						// also serves as the tester's UniqueId.
						Thread ocspThread = new Thread(new ThreadStart(tester.Start));
						ocspThread.Name = testcase.TestCaseName;

						m_ocspTestCaseThreads.Add(ocspThread);
						m_ocspTestCases.Add(tester);

						ocspThread.Start();
					}
				}
			}
			catch (Exception ex)
			{
				ErrorLog.Write("[SVC] There was an error creating the tests.  " + ex.Message);
			}
		}

		/// <summary>
		/// System.Timers.Timer raises Elapsed on the thread pool, so a slow reload can run into the
		/// next 5-second tick, which waits for it.
		/// </summary>
		private void settingsTimer_Tick(object sender, ElapsedEventArgs e)
		{
			checkLicense();

			// Ticks run one at a time, so a slow reload is not overlapped by another one.
			lock (m_settingsTimer)
			{
				try
				{
					// create a FileInfo object to check for settings XML changes
					FileInfo fi = new FileInfo(m_settings.getConfigFilename());

					// if lastwrite or created date has changed on settings XML
					if (fi.LastWriteTime != m_lastWriteTime || fi.CreationTime != m_creationTime)
					{
						// refresh settings
						readConfig();
					}
				}
				catch (Exception ex)
				{
					ErrorLog.Write("[SVC] There was an error checking the config file status.  " + ex.Message);
				}
			}
		}

		private void webSummaryTimer_Tick(object sender, ElapsedEventArgs e)
		{
			// The page shows Running until OnStop writes the final Stopped version.
			generateWebSummary(true);
		}

		private String getHeader(Boolean running)
		{
			string htmlStr =
				"<!DOCTYPE HTML PUBLIC ' -//W3C//DTD HTML 4.01//EN' 'http://www.w3.org/TR/html4/strict.dtd'>\r\n" +
				"<head>\r\n" +
				"\t<meta http-equiv='Content-Type' content='text/html; charset=UTF-8'>\r\n" +
				"\t<meta http-equiv='refresh' content='" + m_settings.WebPageSettings.FreqInSeconds + "'>\r\n" +
				"\t<title>Teltalin CRL OCSP Monitor</title>\r\n" +
				"\t<link rel='StyleSheet' href='web20.css' type='text/css'>\r\n" +
				"</head>\r\n" +
				"<body id='home'>\r\n" +
				"\t<div id='boundary'>\r\n" +
				"\t\t<div id='header'>\r\n" +
				"\t\t\t<div id='itsthetable'>\r\n" +
				"\t\t\t\t<table>\r\n" +
				"\t\t\t\t\t<caption>\r\n";
			if (running)
			{
				// FREE_VERSION adds a prefix to the caption in both states.
				htmlStr += "\t\t\t\t\t\t<span lang='en-gb'>" + (FREE_VERSION ? "Free Version: " : "") + m_settings.WebPageSettings.PageTitle + " (Running)</span>\r\n";
			}
			else
			{
				htmlStr += "\t\t\t\t\t\t<span lang='en-gb'>" + (FREE_VERSION ? "Free Version: " : "") + m_settings.WebPageSettings.PageTitle + " (Stopped!)</span>\r\n";
			}
			htmlStr +=
				"\t\t\t\t\t</caption>\r\n" +
				"\t\t\t\t\t<thead>\r\n" +
				"\t\t\t\t\t\t<tr>\r\n" +
				"\t\t\t\t\t\t\t<th scope='col'>Status</th>\r\n" +
				"\t\t\t\t\t\t\t<th scope='col'>Test Case</th>\r\n" +
				"\t\t\t\t\t\t\t<th scope='col'>URL</th>\r\n" +
				"\t\t\t\t\t\t\t<th scope='col'>Last Test</th>\r\n" +
				"\t\t\t\t\t\t\t<th scope='col'>Result</th>\r\n" +
				"\t\t\t\t\t\t</tr>\r\n" +
				"\t\t\t\t\t</thead>\r\n" +
				"\t\t\t\t\t<tbody>\r\n";

			return htmlStr;
		}

		private String getFooter(Int32 goodTestCases, Int32 failedTestCases)
		{
			return
				"\t\t\t\t\t</tbody>\r\n" +
				"\t\t\t\t\t<tfoot>\r\n" +
				"\t\t\t\t\t\t<tr>\r\n" +
				"\t\t\t\t\t\t\t<th scope='row'>Total</th>\r\n" +
				"\t\t\t\t\t\t\t<td colspan='5'>" + goodTestCases.ToString() + " Test Cases OK, " + failedTestCases.ToString() + " Test Cases Failed. " + DateTime.UtcNow.ToLongDateString() + " " + DateTime.UtcNow.ToLongTimeString() + "</td>\r\n" +
				"\t\t\t\t\t\t</tr>\r\n" +
				"\t\t\t\t\t</tfoot>\r\n" +
				"\t\t\t\t</table>\r\n" +
				"\t\t\t</div>\r\n" +
				"\t\t</div>\r\n" +
				"\t</body>\r\n" +
				"</html>\r\n";
		}

		//generateWebSummary generates a summary of all tests on the web
		private void generateWebSummary(Boolean running)
		{
			try
			{
				// With Publish off nothing is written, including the final page on stop.
				if (m_settings.WebPageSettings.Publish)
				{
					String htmlStrHeader = getHeader(running);
					Int32 goodTestCases = 0;
					Int32 failedTestCases = 0;
					Int32 numTests = 0;
					String htmlBody = "";

					foreach (TestCaseSettings testcase in m_settings.TestCases)
					{
						// Test cases without a result yet are skipped and counted neither good nor
						// failed.
						if (testcase.Enabled && testcase.LastLogEntry != null)
						{
							{
								// numTests counts rows written, so the first, third and later
								// odd-numbered rows are plain and the others get the odd class.
								if (numTests % 2 == 0)
								{
									htmlBody += "<tr>\r\n";
								}
								else
								{
									htmlBody += "<tr class='odd'>\r\n";
								}
								numTests++;

								// icon
								if (testcase.LastLogEntry.TestPassed)
								{
									htmlBody += "<td><img src='green_tick.png' height='24' width='24'></td>\r\n";
									goodTestCases++;
								}
								else
								{
									htmlBody += "<td><img src='red_cross.png' height='24' width='24'></td>\r\n";
									failedTestCases++;
								}

								htmlBody += "<td>" + testcase.LastLogEntry.TestCaseName + "</td>\r\n";
								htmlBody += "<td>" + (testcase.TestCaseType == TestCaseType.CRL ? "CRL: " : "OCSP: ") + testcase.LastLogEntry.Url + "</td>\r\n";

								// Short date followed by a 24-hour time.
								htmlBody += "<td>" + testcase.LastLogEntry.Time.ToShortDateString() + testcase.LastLogEntry.Time.ToString(" HH:mm:ss") + "</td>\r\n";

								if (testcase.LastLogEntry.TestPassed)
								{
									htmlBody += "<td>" + testcase.LastLogEntry.Message + "</td>\r\n";
								}
								else
								{
									// Only OCSP failures add the Error text; CRL failures show the
									// message alone.
									if (testcase.TestCaseType == TestCaseType.OCSP)
									{
										htmlBody += "<td>" + testcase.LastLogEntry.Message + ". " + testcase.LastLogEntry.Error + "</td>\r\n";
									}
									else
									{
										htmlBody += "<td>" + testcase.LastLogEntry.Message + ".</td>\r\n";
									}
								}

								htmlBody += "</tr>\r\n";
							}
						}
					}
					String htmlStrFooter = getFooter(goodTestCases, failedTestCases);

					writeWebSummaryFiles(htmlStrHeader + htmlBody + htmlStrFooter);
				}
			}
			catch (Exception ex)
			{
				ErrorLog.Write("[SVC] There was an error generating the web summary.  " + ex.Message);
			}
		}

		private void writeWebSummaryFiles(String summaryData)
		{
			// Any location other than LOCAL is sent over FTP.
			if (m_settings.WebPageSettings.WebFilesLocation == FilesLocation.LOCAL)
			{
				saveFilesLocally(summaryData);
			}
			else
			{
				ftpFiles(summaryData);
			}
		}

		private void ftpFiles(String summaryData)
		{
			try
			{
				// The page data goes first, then the stylesheet and icons it refers to, taken from
				// the web folder under CommonApplicationData and put beside the page under their
				// own names.
				FTPUpload ftpClient = new FTPUpload();
				// FtpServer is the full target of the page itself.
				ftpClient.uploadFileData(m_settings.WebPageSettings.FtpServer, m_settings.WebPageSettings.FtpUsername, m_settings.WebPageSettings.FtpPassword, summaryData);

				string	webFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Teltalin\OCSPMonitor\web";
				// The assets resolve against the page URL, replacing its last segment, so a page
				// at .../dir/page.html puts its stylesheet at .../dir/web20.css.
				Uri pageUri = new Uri(m_settings.WebPageSettings.FtpServer);
				ftpClient.uploadFile(new Uri(pageUri, "web20.css").AbsoluteUri, m_settings.WebPageSettings.FtpUsername, m_settings.WebPageSettings.FtpPassword, webFolder + @"\web20.css");
				ftpClient.uploadFile(new Uri(pageUri, "green_tick.png").AbsoluteUri, m_settings.WebPageSettings.FtpUsername, m_settings.WebPageSettings.FtpPassword, webFolder + @"\green_tick.png");
				ftpClient.uploadFile(new Uri(pageUri, "red_cross.png").AbsoluteUri, m_settings.WebPageSettings.FtpUsername, m_settings.WebPageSettings.FtpPassword, webFolder + @"\red_cross.png");
			}
			catch (Exception ex)
			{
				ErrorLog.Write("There was an error publishing the web summary to the ftp server.  " + ex.Message);
			}
		}

		private void saveFilesLocally(String summaryData)
		{
			try
			{
				// Assets go into the folder that holds the configured page file.
				string	pageFolder = Path.GetDirectoryName(m_settings.WebPageSettings.LocalFilename);
				string	webFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Teltalin\OCSPMonitor\web";

				// Copies overwrite existing files, so each write refreshes them.
				File.Copy(webFolder + @"\web20.css", pageFolder + @"\web20.css", true);
				File.Copy(webFolder + @"\green_tick.png", pageFolder + @"\green_tick.png", true);
				File.Copy(webFolder + @"\red_cross.png", pageFolder + @"\red_cross.png", true);
				File.Copy(webFolder + @"\bg1.png", pageFolder + @"\bg1.png", true);

				// FileMode.Create truncates an existing page before the new one is written.
				FileStream fs = new FileStream(m_settings.WebPageSettings.LocalFilename, FileMode.Create, FileAccess.Write);
				StreamWriter streamWriter = new StreamWriter(fs);
				streamWriter.Write(summaryData);

				// Closing the writer flushes the buffered text into the file.
				streamWriter.Close();
				fs.Close();
			}
			catch (Exception ex)
			{
				ErrorLog.Write("There was an error copying the web summary page locally.  " + ex.Message);
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never creates components, so this stays null and only the base
			// dispose runs.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}





		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Public and static, read by getHeader to prefix the page caption.
		/// </summary>
		public static Boolean FREE_VERSION = true;

		/// <summary>
		/// This ServiceName matches the one given to the service installer, so the running service
		/// matches its installed entry.
		/// </summary>
		private void InitializeComponent()
		{
			this.ServiceName = "Teltalin OCSP Monitor Service";
		}


		#endregion
	}
}
