/*
 * Event handlers for the main window of a certificate revocation monitor. They open detail dialogs
 * for OCSP or CRL results, edit settings through modal dialogs, launch files and folders through
 * the shell, and enable input controls to follow their check boxes. Most handlers read or write
 * m_currentTestCase or m_settings, and the settings dialogs call save() only when the user
 * confirms with OK. A timer refreshes the service status label, and a test-download button fetches
 * a CRL from an LDAP, HTTP or file URI, then opens a temporary copy of it. Exceptions are caught
 * and then logged, shown in a message box or dropped, so a failing action does not end the UI.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using WelveVik.Utils;
using WelveVik.ServiceOps;

using OCSPMonDataLib.Log;
using OCSPMonDataLib.Config;
using System.ServiceProcess;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace WelveVik
{
    public partial class Form1 : System.Windows.Forms.Form
    {
		/// <summary>
		/// Opens a details dialog for the double-clicked result row, choosing the dialog by the
		/// test case type. It does nothing when no test case is current.
		/// </summary>
		private void resultsListView_DoubleClick(object sender, System.EventArgs e)
		{
			if (m_currentTestCase == null)
			{
				return;
			}

			try
			{
				// Each list item carries its LogEntry in Tag. With no selection, SelectedItems[0]
				// throws, and the catch below turns that into an error-log line.
				LogEntry logEntry = (LogEntry)m_currentTestCase.DataListView.SelectedItems[0].Tag;
				// Any test case type other than OCSP gets the CRL details dialog.
				if (m_currentTestCase.TestCaseType == TestCaseType.OCSP)
				{
					new OcspLogDetailsForm { LogData = logEntry, TestCase = m_currentTestCase }.ShowDialog();
				}
				else
				{
					new CrlLogDetailsForm { LogData = logEntry, TestCase = m_currentTestCase }.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				ErrorLog.Write("[MC] There was an error displaying result details.  " + ex.Message);
			}
		}


		/// <summary>
		/// Shows the certificate the current test case checks: the OCSP certificate for OCSP cases,
		/// otherwise the CRL check certificate. Any exception from this is logged as no certificate
		/// being configured.
		/// </summary>
		private void viewCertButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_currentTestCase.TestCaseType == TestCaseType.OCSP)
				{
					CertView.show(m_currentTestCase.CertDataB64);
				}
				else
				{
					CertView.show(m_currentTestCase.CrlCheckCertDataB64);
				}
			}
			catch (Exception ex)
			{
				ErrorLog.Write("[MC] There was no certificate configured to view.  " + ex.Message);
			}
		}

		/// <summary>
		/// Seeds the dialog with the current web page settings. On OK it stores the returned
		/// settings and saves them; otherwise it only reports "No Changes Made" in the status
		/// strip.
		/// </summary>
		private void setWebPageSettings()
		{
			WebPageSettingsForm dialog = new WebPageSettingsForm();
			dialog.WebSettings = m_settings.WebPageSettings;
			if (DialogResult.OK == dialog.ShowDialog())
			{
				m_settings.WebPageSettings = dialog.WebSettings;
				save();
			}
			else
			{
				toolStripChanges.Text = "No Changes Made";
			}
		}


		private void webpageSettingsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			setWebPageSettings();
		}



		private void gotoLogFileDirectoryToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the log directory through the shell. Any failure is ignored.
				Process.Start(OCSPLogDir);
			}
			catch (Exception)
			{
			}
		}

		private void viewWebPageSummary()
		{
			try
			{
				// Opens the summary file with its associated program. Errors are ignored, for
				// example when the file does not exist.
				Process.Start(m_settings.WebPageSettings.LocalFilename);
			}
			catch (Exception)
			{
			}
		}

		private void webPageSummaryToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			viewWebPageSummary();
		}


		private void viewServiceLogToolStripButton_Click(object sender, System.EventArgs e)
		{
			viewServiceLog();
		}

		private void viewRevCheckLogsToolStripButton_Click(object sender, System.EventArgs e)
		{
			viewRevCheckLogs();
		}

		private void showWebSummaryToolStripButton_Click(object sender, System.EventArgs e)
		{
			viewWebPageSummary();
		}

		private void emailServerSettingsToolStripButton_Click(object sender, System.EventArgs e)
		{
			setEmailServerSettings();
		}

		private void proxySettingsToolStripButton_Click(object sender, System.EventArgs e)
		{
			setProxySettings();
		}

		private void webPageToolStripButton_Click(object sender, System.EventArgs e)
		{
			setWebPageSettings();
		}

		/// <summary>
		/// Passes the global settings object to the dialog. On OK it saves m_settings as they
		/// stand, and on cancel it reports that no changes were made.
		/// </summary>
		private void setGlobalSettings()
		{
			GlobalSettingsForm dialog = new GlobalSettingsForm();
			dialog.Settings = m_settings.GlobalSettings;
			if (DialogResult.OK == dialog.ShowDialog())
			{
				save();
			}
			else
			{
				toolStripChanges.Text = "No Changes Made";
			}
		}

		private void globalSettingsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			setGlobalSettings();
		}

		private void globalSettingsToolStripButton_Click(object sender, System.EventArgs e)
		{
			setGlobalSettings();
		}

		private void viewLogButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The pattern is the literal name KRCLog plus the test case name plus .txt, with
				// no wildcard. It matches at most that one file, and nothing opens when the file
				// is absent.
				foreach (string file in Directory.GetFiles(OCSPLogDir, "KRCLog" + m_currentTestCase.TestCaseName + ".txt"))
				{
					Process.Start(file);
				}
			}
			catch (Exception ex)
			{
				ErrorLog.Write("[MC] There was an error viewing the revocation check log.  " + ex.Message);
			}
		}


		/// <summary>
		/// Warns only while a test case is being added, and only when the box becomes checked with
		/// no proxy server set (null or empty). The box is left checked either way.
		/// </summary>
		private void useProxyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!m_addingTestCase)
			{
				return;
			}

			if (useProxyCheckBox.Checked)
			{
				if (m_settings.ProxySettings.ProxyServer == null || m_settings.ProxySettings.ProxyServer.Length == 0)
				{
					NotifyForm.ShowMessage("No Proxy Server Set", "You have checked the 'use proxy' option but a proxy server has not yet been configured.  Please ensure you configure a proxy server for this option to work as expected.", false);
				}
			}
		}

		private void panel13_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the help web page through the shell. Failures are ignored.
				Process.Start("https://www.teltalin.com/index.php/ocsp-monitor");
			}
			catch (Exception)
			{
			}
		}

		private void helpToolStripButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the user guide document through the shell. Failures are ignored.
				Process.Start("https://s3.eu-west-2.amazonaws.com/teltalin/TeltalinCRLOCSPMonitorGuidev2.0.pdf");
			}
			catch (Exception)
			{
			}
		}

		private void toolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

		}

		private void resultsGroupBox_Enter(object sender, EventArgs e)
		{

		}

		private void label12_Click(object sender, EventArgs e)
		{

		}

		private void emailSettingsButton_Click(object sender, EventArgs e)
		{
			setEmailServerSettings();
		}

		private void eventLogCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The event settings button is usable only while event-log reporting is ticked.
			eventSettingsButton.Enabled = eventLogCheckBox.Checked;
		}

		private void runAppCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The application settings button is usable only while running an application is
			// ticked.
			appSettingsButton.Enabled = runAppCheckBox.Checked;
		}

		private void responseLifetimeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The chained assignment enables or disables both the lifetime combo box and the
			// seconds input together.
			responseLifeTimeComboBox.Enabled = responseLifetimeSecsNumeric.Enabled = responseLifetimeCheckBox.Checked; 
		}

		private void responseReceivedInCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			responseReceivedMillisecsNumeric.Enabled = responseReceivedInCheckBox.Checked;
		}

		/// <summary>
		/// Edits the script path and parameters on the current test case. Nothing is written or
		/// saved unless the dialog returns OK.
		/// </summary>
		private void appSettingsButton_Click(object sender, EventArgs e)
		{
			AppCallSettingsForm dialog = new AppCallSettingsForm();
			dialog.AppPath = m_currentTestCase.ScriptPath;
			dialog.AppParams = m_currentTestCase.ScriptParameters;
			if (DialogResult.OK == dialog.ShowDialog())
			{
				m_currentTestCase.ScriptPath = dialog.AppPath;
				m_currentTestCase.ScriptParameters = dialog.AppParams;
				save();
			}
		}

		/// <summary>
		/// Edits the event ID and message on the current test case. They are written back and saved
		/// only on OK.
		/// </summary>
		private void eventSettingsButton_Click(object sender, EventArgs e)
		{
			EventLogSettingsForm dialog = new EventLogSettingsForm();
			dialog.EventId = m_currentTestCase.EventLogId;
			dialog.EventMsg = m_currentTestCase.EventLogMessage;
			if (DialogResult.OK == dialog.ShowDialog())
			{
				m_currentTestCase.EventLogId = dialog.EventId;
				m_currentTestCase.EventLogMessage = dialog.EventMsg;
				save();
			}
		}

		/// <summary>
		/// Edits the log level and log size limit held in the global settings. They are saved only
		/// on OK.
		/// </summary>
		private void loggingSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			LoggingSettingsForm dialog = new LoggingSettingsForm();
			dialog.LogLevel = m_settings.GlobalSettings.LogLevel;
			dialog.LogSizeMb = m_settings.GlobalSettings.LogSizeMb;
			if (DialogResult.OK == dialog.ShowDialog())
			{
				m_settings.GlobalSettings.LogLevel = dialog.LogLevel;
				m_settings.GlobalSettings.LogSizeMb = dialog.LogSizeMb;
				save();
			}
		}

		/// <summary>
		/// Sets ServiceRunning from the status of the service named SERVICE_NAME. Any status other
		/// than Running, such as Stopped or StartPending, counts as not running. An exception, such
		/// as the service not being installed, also yields false.
		/// </summary>
		private void checkIfServiceRunning()
		{
			try
			{
				ServiceController service = new ServiceController(SERVICE_NAME);

				if (service.Status == ServiceControllerStatus.Running)
				{
					m_serviceOps.ServiceRunning = true;
				}
				else
				{
					m_serviceOps.ServiceRunning = false;
				}
			}
			catch (Exception)
			{
				m_serviceOps.ServiceRunning = false;
			}
		}

		/// <summary>
		/// Refreshes the service status label on each tick. Exceptions are dropped so a failed
		/// refresh does not escape the timer handler.
		/// </summary>
		private void checkServiceTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				updateServiceStatusLabel();
			}
			catch (Exception)
			{
			}
		}

		private void editButton2_Click(object sender, EventArgs e)
		{
			edit();
		}

		private void applyButton2_Click(object sender, EventArgs e)
		{
			apply();
		}

		private void crlCheckCertCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The view button needs both the box checked and a stored check certificate. The
			// remaining controls follow the box alone.
			crlViewCheckCertButton.Enabled = crlCheckCertCheckBox.Checked && m_currentTestCase.CrlCheckCertDataB64 != null;
			crlChooseCheckCertButton.Enabled = crlCheckCertCheckBox.Checked;
			crlCheckCertCommonNameTextBox.Enabled = crlCheckCertCheckBox.Checked; 
			crlCheckCertSubjectDnTextBox.Enabled = crlCheckCertCheckBox.Checked;
			crlCheckCertIssuerDnTextBox.Enabled = crlCheckCertCheckBox.Checked;
			crlCheckCertStatusComboBox.Enabled = crlCheckCertCheckBox.Checked;
		}

		private void crlLifetimeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The lifetime comparison, amount and interval controls are enabled together with the
			// box.
			crlLifetimeMoreLessComboBox.Enabled = crlLifetimeCheckBox.Checked;
			crlLifetimeNumeric.Enabled = crlLifetimeCheckBox.Checked;
			crlLifetimeIntervalComboBox.Enabled = crlLifetimeCheckBox.Checked;
		}

		private void crlDownloadedInCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			crlDownloadedInNumeric.Enabled = crlDownloadedInCheckBox.Checked;
		}

		private void crlSizeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The size comparison and size value are enabled together with the box.
			crlSizeMoreLessComboBox.Enabled = crlSizeCheckBox.Checked;
			crlSizeNumeric.Enabled = crlSizeCheckBox.Checked;
		}

		/// <summary>
		/// Keeps all four sets of edit, apply and cancel buttons in step. When editing is true,
		/// apply and cancel are enabled and edit is disabled; when it is false, the reverse holds.
		/// </summary>
		private void enableApplyAndEditButtons(bool startEditing)
		{
			editButton.Enabled = !startEditing;
			applyButton.Enabled = startEditing;
			cancelButton.Enabled = startEditing;

			editButton2.Enabled = !startEditing;
			applyButton2.Enabled = startEditing;
			cancelButton2.Enabled = startEditing;

			editButton3.Enabled = !startEditing;
			applyButton3.Enabled = startEditing;
			cancelButton3.Enabled = startEditing;

			editButton4.Enabled = !startEditing;
			applyButton4.Enabled = startEditing;
			cancelButton4.Enabled = startEditing;
		}

		/// <summary>
		/// Leaves edit mode and disables the test case inputs. Nothing is saved or reloaded here.
		/// </summary>
		private void CancelButton_Click(object sender, EventArgs e)
		{
			enableApplyAndEditButtons(false);
			enableTestCase(false);
		}

		/// <summary>
		/// On OK, shows the issuer's subject DN and stores the chosen certificate on the current
		/// test case.
		/// </summary>
		private void CrlChooseIssuerCertButton_Click(object sender, EventArgs e)
		{
			GetIssuerCertForm dialog = new GetIssuerCertForm();
			if (DialogResult.OK == dialog.ShowDialog())
			{
				// The true argument prints the DN components in reverse order of their sequence,
				// using BouncyCastle's default attribute symbols such as CN and O.
				crlIssuerDnTextBox.Text = dialog.IssuerCertificate.SubjectDN.ToString(true, X509Name.DefaultSymbols);

				m_currentTestCase.CrlIssuerCertificate = dialog.IssuerCertificate;
			}
		}

		private void CrlVerifyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			crlChooseIssuerCertButton.Enabled = crlVerifyCheckBox.Checked;
		}

		private void CertExpiryCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			certExpiryDaysNumeric.Enabled = certExpiryCheckBox.Checked;
		}

		/// <summary>
		/// Test-downloads the CRL at the entered URI. An empty box does nothing.
		/// </summary>
		private void TestDownloadButton_Click(object sender, EventArgs e)
		{
			if (crlUriTextBox.Text.Length == 0)
			{
				return;
			}
			
			try
			{
				X509Crl crl = null;
				if (crlUriTextBox.Text.ToUpper().StartsWith("LDAP"))
				{
					crl = CRLUtils.GetCrlFromLdap(crlUriTextBox.Text);
				}
				else if (crlUriTextBox.Text.ToUpper().StartsWith("HTTP"))
				{
					crl = CRLUtils.GetCrlFromHttp(crlUriTextBox.Text);
				}
				else if (crlUriTextBox.Text.ToUpper().StartsWith("FILE"))
				{
					crl = CRLUtils.GetCrlFromFile(new Uri(crlUriTextBox.Text).LocalPath);
				} 
				else
                {
					throw new Exception("Unrecognised format");
                }

				// Writes the encoded CRL bytes to a fixed name in the temp folder, replacing any
				// earlier copy. The file is then opened through the shell.
				string tempPath = Path.Combine(Path.GetTempPath(), @"crltemp.crl");
				using (FileStream fs = new FileStream(tempPath, FileMode.Create))
				{
					byte[] crlBytes = crl.GetEncoded();
					fs.Write(crlBytes, 0, crlBytes.Length);
				}

				Process.Start(tempPath);
			}
			catch (Exception ex)
            {
				MessageBox.Show(ex.Message, "CRL Download Test Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

		/// <summary>
		/// When disposing, releases the components container if one exists, then lets the base form
		/// dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
