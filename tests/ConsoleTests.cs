/*
 * Drives the monitoring console's main window and its dialogs in process. Each test writes a
 * settings file through ConfigSettings, opens Form1, and calls its non-public handlers by
 * reflection. FormDriver.Drive answers any modal dialog a handler opens, giving each newly shown
 * dialog the next step in turn. Controls and fields are found by their string names, so renaming
 * one in the forms breaks these tests at run time, not at compile time. Results are checked by
 * loading the saved file again with a fresh ConfigSettings, or by reading DataLog entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OCSPMonDataLib.Config;
using OCSPMonDataLib.Log;
using WelveVik;
using Xunit;
using static Security.Tests.FormDriver;

namespace Security.Tests
{
	/// <summary>The console's jobs, run through Form1's own handlers under Xvfb.</summary>
	public class ConsoleTests
	{
		/// <summary>
		/// The value is discarded. The read is here only so that whatever TestPki does when
		/// NoFormsContext is first touched happens before each test creates a form.
		/// </summary>
		public ConsoleTests()
		{
			_ = TestPki.NoFormsContext;
		}

		/// <summary>
		/// Looks up a non-public instance method by name on the object's runtime type. A wrong name
		/// makes GetMethod return null and the call throw NullReferenceException. An exception
		/// inside the handler reaches the test wrapped in TargetInvocationException. Handlers are
		/// called with a null sender and EventArgs.Empty.
		/// </summary>
		private static object call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
		}

		/// <summary>
		/// Reads a non-public instance field by name and casts it to T. A wrong name throws
		/// NullReferenceException, and a wrong T throws InvalidCastException.
		/// </summary>
		private static T field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		/// <summary>
		/// Returns a step that sets the Text of the named control. The control is searched for
		/// through all nested controls of whatever dialog Drive hands the step.
		/// </summary>
		private static Action<Form> type(string name, string text)
		{
			return f => Find<Control>(f, name).Text = text;
		}

		/// <summary>
		/// A step for a one-field dialog: it types the text, then presses the accept button. The
		/// dialog therefore closes only if its own OK handling accepts the value.
		/// </summary>
		private static Action<Form> answer(string name, string text)
		{
			return f => { type(name, text)(f); ok(f); };
		}

		/// <summary>
		/// The cast of a null AcceptButton gives null, so a form without an accept button throws
		/// NullReferenceException here.
		/// </summary>
		private static void ok(Form f)
		{
			((Button)f.AcceptButton).PerformClick();
		}

		/// <summary>
		/// Show only queues window messages, because there is no message loop running. DoEvents
		/// processes them before the test reads the tree or the output list.
		/// </summary>
		private static Form1 open()
		{
			Form1 form = new Form1();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Looks only at the second tree level, the test cases under each type root, and returns
		/// the first node with that exact text. First throws InvalidOperationException when nothing
		/// matches, and the delete test relies on this to prove a node is gone.
		/// </summary>
		private static TreeNode node(Form1 form, string name)
		{
			return field<TreeView>(form, "testCaseTreeView").Nodes.Cast<TreeNode>().SelectMany(root => root.Nodes.Cast<TreeNode>()).First(n => n.Text == name);
		}

		/// <summary>
		/// Choosing a case by setting SelectedNode is how the tests put it into the editor. The
		/// assertions that follow expect the editing controls to show that case once DoEvents has
		/// run.
		/// </summary>
		private static void select(Form1 form, string name)
		{
			field<TreeView>(form, "testCaseTreeView").SelectedNode = node(form, name);
			Application.DoEvents();
		}

		/// <summary>
		/// A new instance loaded from disk, so assertions see only what the console wrote to the
		/// file, not the window's memory.
		/// </summary>
		private static ConfigSettings saved()
		{
			ConfigSettings settings = new ConfigSettings();
			settings.load();
			return settings;
		}

		/// <summary>
		/// Saves a new ConfigSettings holding only the given cases and default values everywhere
		/// else. With no arguments, it saves one with no test cases.
		/// </summary>
		private static void writeSettings(params TestCaseSettings[] testCases)
		{
			ConfigSettings settings = new ConfigSettings();
			foreach (TestCaseSettings tc in testCases)
				settings.AddTestCase(tc);
			settings.save();
		}

		/// <summary>
		/// Only the name and type are set; every other property keeps its default.
		/// </summary>
		private static TestCaseSettings testCase(string name, TestCaseType type)
		{
			TestCaseSettings tc = new TestCaseSettings();
			tc.TestCaseName = name;
			tc.TestCaseType = type;
			return tc;
		}

		[Fact]
		public void MainWindowShowsTheTestCasesOfTheSettingsFile()
		{
			TestPki.KeepSettingsFile(() =>
			{
				writeSettings(testCase("ocsp one", TestCaseType.OCSP), testCase("crl one", TestCaseType.CRL));
				using (Form1 form = open())
				{
					TreeNodeCollection roots = field<TreeView>(form, "testCaseTreeView").Nodes;
					// The roots come in a fixed order, OCSP first and CRL second. Each case sits
					// under the root of its own type.
					Assert.Equal(new[] { "OCSP Test Cases", "CRL Test Cases" }, roots.Cast<TreeNode>().Select(n => n.Text));
					Assert.Equal("ocsp one", roots[0].Nodes[0].Text);
					Assert.Equal("crl one", roots[1].Nodes[0].Text);
					// The expected file name comes from a fresh ConfigSettings, so the path is not
					// written into the test.
					Assert.Contains(field<ListBox>(form, "outputListBox").Items.Cast<string>(), m => m.Contains("Loaded " + new ConfigSettings().getConfigFilename()));
				}
			});
		}

		[Fact]
		public void NewTestCasesAreFilledAppliedAndShownAgainAfterARestart()
		{
			TestPki.KeepSettingsFile(() =>
			{
				// An empty case list, so the two names added below cannot clash with existing
				// cases.
				writeSettings();
				// A unique file name keeps a file from an earlier run from being reused. The CA
				// certificate is written in its DER encoding for the issuer dialog to load.
				string issuerFile = TestPki.WriteFile("ca-" + Guid.NewGuid() + ".cer", TestPki.Ca.GetEncoded());
				using (Form1 form = open())
				{
					// Opens the naming dialog and answers it. The editor controls set next then
					// belong to the new case.
					Drive(() => call(form, "newURLToolStripButton_Click", null, EventArgs.Empty), answer("nameTextBox", "ocsp case"));
					field<TextBox>(form, "urlTextBox").Text = "http://127.0.0.1:8888";
					field<ComboBox>(form, "httpReqTypeComboBox").Text = "GET";
					object issuer = null;
					// getIssuer opens a dialog that loads the issuer from the file. The lambda
					// keeps its return value, which populateCertDetails then needs together with
					// the good certificate.
					Drive(() => issuer = call(form, "getIssuer", TestPki.Good, true), f => { call(f, "loadCertificate", issuerFile); ok(f); });
					call(form, "populateCertDetails", TestPki.Good, issuer);
					// Index i of this combo maps to the enum value numbered i, so index 7 is read
					// back as ERROR_MALFORMED_REQUEST (see
					// CombosMapToTheDeclaredEnumsInTheirOwnOrder).
					field<ComboBox>(form, "expectedResultComboBox").SelectedIndex = 7;
					field<CheckBox>(form, "includeNonceCheckBox").Checked = true;
					field<NumericUpDown>(form, "intervalNumericUpDown").Value = 3;
					// Index 0 of the interval combo comes back as SECONDS after the reload.
					field<ComboBox>(form, "intervalTypeComboBox").SelectedIndex = 0;
					// The values above count only once apply runs. They are checked after the
					// window closes, from the file.
					call(form, "apply");

					// Checking crlRadioButton before answering makes the second case a CRL case,
					// so the CRL fields below belong to it.
					Drive(() => call(form, "newURLToolStripButton_Click", null, EventArgs.Empty), f => { Find<RadioButton>(f, "crlRadioButton").Checked = true; answer("nameTextBox", "crl case")(f); });
					field<TextBox>(form, "crlUriTextBox").Text = "file:///tmp/ca.crl";
					// Lifetime index 1 is read back as HOURS, status index 1 as SUCCESS_REVOKED,
					// and interval index 3 as DAYS.
					field<ComboBox>(form, "crlLifetimeIntervalComboBox").SelectedIndex = 1;
					field<NumericUpDown>(form, "crlLifetimeNumeric").Value = 12;
					field<CheckBox>(form, "crlSizeCheckBox").Checked = true;
					field<NumericUpDown>(form, "crlSizeNumeric").Value = 64;
					field<ComboBox>(form, "crlCheckCertStatusComboBox").SelectedIndex = 1;
					field<ComboBox>(form, "intervalTypeComboBox").SelectedIndex = 3;
					call(form, "apply");

					// With no step given, Drive closes whatever opens. The test expects exactly
					// one dialog, and not the naming one, so a third case is not offered a name at
					// this point.
					List<Form> refused = Drive(() => call(form, "newURLToolStripButton_Click", null, EventArgs.Empty));
					Assert.IsNotType<NewTestCaseForm>(Assert.Single(refused));
				}

				ConfigSettings settings = saved();
				Assert.Equal(2, settings.TestCases.Count);
				TestCaseSettings ocsp = settings.GetTestCase("ocsp case");
				Assert.Equal(HttpReqMethod.GET, ocsp.HttpRequestMethod);
				Assert.Equal(ExpectedResults.ERROR_MALFORMED_REQUEST, ocsp.ExpectedResult);
				Assert.Equal(TestPki.Ca, ocsp.IssuerCertificate);
				Assert.Equal(IntervalType.SECONDS, ocsp.IntervalType);
				TestCaseSettings crl = settings.GetTestCase("crl case");
				Assert.Equal(IntervalType.HOURS, crl.CrlLifetimeUnits);
				Assert.Equal(ExpectedResults.SUCCESS_REVOKED, crl.CrlCheckCertExpectedStatus);
				Assert.Equal(IntervalType.DAYS, crl.IntervalType);

				// A second window reads the saved file anew. This proves the values survive a
				// restart and were not merely left in the first window's controls.
				using (Form1 form = open())
				{
					select(form, "ocsp case");
					Assert.Equal("http://127.0.0.1:8888", field<TextBox>(form, "urlTextBox").Text);
					Assert.Equal("GET", field<ComboBox>(form, "httpReqTypeComboBox").Text);
					Assert.Equal("CN=Good", field<TextBox>(form, "certSubjectDNTextBox").Text);
					Assert.Equal("CN=Test CA", field<TextBox>(form, "certIssuerDNTextBox").Text);
					Assert.Equal(7, field<ComboBox>(form, "expectedResultComboBox").SelectedIndex);
					Assert.True(field<CheckBox>(form, "includeNonceCheckBox").Checked);
					Assert.Equal(0, field<ComboBox>(form, "intervalTypeComboBox").SelectedIndex);
					select(form, "crl case");
					Assert.Equal("file:///tmp/ca.crl", field<TextBox>(form, "crlUriTextBox").Text);
					Assert.Equal(1, field<ComboBox>(form, "crlLifetimeIntervalComboBox").SelectedIndex);
					Assert.Equal(64, field<NumericUpDown>(form, "crlSizeNumeric").Value);
					Assert.Equal(1, field<ComboBox>(form, "crlCheckCertStatusComboBox").SelectedIndex);
					Assert.Equal(3, field<ComboBox>(form, "intervalTypeComboBox").SelectedIndex);
				}
			});
		}

		[Fact]
		public void CombosMapToTheDeclaredEnumsInTheirOwnOrder()
		{
			using (Form1 form = new Form1())
			{
				ComboBox expected = field<ComboBox>(form, "expectedResultComboBox");
				for (int i = 0; i < expected.Items.Count; i++)
				{
					expected.SelectedIndex = i;
					// Index i must give (ExpectedResults)i. Reordering either the combo items or
					// the enum members breaks this; for example, index 7 must give the member
					// numbered 7.
					Assert.Equal((ExpectedResults)i, call(form, "getExpectedResult"));
				}
				// The counts must match as well, so adding an enum member without a combo item
				// fails here.
				Assert.Equal(Enum.GetValues(typeof(ExpectedResults)).Length, expected.Items.Count);
				expected.SelectedIndex = -1;
				// With no selection (index -1), getExpectedResult falls back to SUCCESS_GOOD.
				Assert.Equal(ExpectedResults.SUCCESS_GOOD, call(form, "getExpectedResult"));

				ComboBox interval = field<ComboBox>(form, "intervalTypeComboBox");
				for (int i = 0; i < interval.Items.Count; i++)
				{
					interval.SelectedIndex = i;
					// Interval items map by text: an item's upper-cased text must equal the enum
					// name. For example, an item reading Hours would have to give HOURS.
					Assert.Equal(((string)interval.Items[i]).ToUpper(), call(form, "getIntervalType").ToString());
				}
			}
		}

		[Fact]
		public void NewAndRenameRefuseEmptyAndTakenNames()
		{
			ConfigSettings settings = new ConfigSettings();
			settings.AddTestCase(testCase("taken", TestCaseType.OCSP));
			// Both dialogs get the same checks against one settings object. They are shown
			// modelessly, so pressing OK returns at once and DialogResult can be read.
			foreach (Form dialog in new Form[] { new NewTestCaseForm { Settings = settings }, new RenameTestCaseForm { Settings = settings } })
			{
				dialog.Show();
				// Empty, blank and already used names must each leave DialogResult as None and put
				// text in errorLabel, so a whitespace-only name counts as empty.
				foreach (string name in new[] { "", "  ", "taken" })
				{
					Find<TextBox>(dialog, "nameTextBox").Text = name;
					ok(dialog);
					Assert.Equal(DialogResult.None, dialog.DialogResult);
					Assert.NotEqual("", Find<Label>(dialog, "errorLabel").Text);
				}
				// An unused name is accepted and sets DialogResult to OK.
				Find<TextBox>(dialog, "nameTextBox").Text = "free";
				ok(dialog);
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
				dialog.Dispose();
			}
		}

		[Fact]
		public void TestCasesAreRenamedDisabledDeletedAndNewClearsAll()
		{
			TestPki.KeepSettingsFile(() =>
			{
				// GUID suffixes keep this test's DataLog files apart from those of any earlier
				// run.
				string first = "first-" + Guid.NewGuid().ToString("N"), renamed = "renamed-" + Guid.NewGuid().ToString("N");
				writeSettings(testCase(first, TestCaseType.OCSP), testCase("second", TestCaseType.CRL));
				// One log entry under the first name lets the rename be checked for also moving
				// the case's results to the new name.
				new DataLog().addEntry(true, first, "http://127.0.0.1", "", "", "OK", "");
				using (Form1 form = open())
				{
					select(form, first);
					Drive(() => call(form, "renameTestCase"), answer("nameTextBox", renamed));
					Assert.NotNull(saved().GetTestCase(renamed));
					Assert.Single(new DataLog().getEntries(renamed, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddMinutes(1)));

					// Unchecking the node must disable the case in the saved file straight away,
					// with no call to apply.
					node(form, renamed).Checked = false;
					Assert.False(saved().GetTestCase(renamed).Enabled);

					select(form, "second");
					// deleteTestCase asks first. Once ok accepts, the case must be gone from both
					// the file and the tree.
					Drive(() => call(form, "deleteTestCase"), ok);
					Assert.Null(saved().GetTestCase("second"));
					Assert.Throws<InvalidOperationException>(() => node(form, "second"));

					// New asks before clearing. Afterwards both roots remain but hold no cases,
					// and the file holds none once save runs.
					Drive(() => call(form, "newToolStripMenuItem_Click", null, EventArgs.Empty), ok);
					TreeNodeCollection roots = field<TreeView>(form, "testCaseTreeView").Nodes;
					Assert.Equal(new[] { "OCSP Test Cases", "CRL Test Cases" }, roots.Cast<TreeNode>().Select(n => n.Text));
					Assert.All(roots.Cast<TreeNode>(), root => Assert.Empty(root.Nodes));
					call(form, "saveToolStripMenuItem_Click", null, EventArgs.Empty);
					Assert.Empty(saved().TestCases);
					Drive(() => call(form, "newURLToolStripButton_Click", null, EventArgs.Empty), answer("nameTextBox", "after new"));
					// A case made after New still lands under the first root, the OCSP one.
					Assert.Same(roots[0], node(form, "after new").Parent);
					// Removes the renamed case's log files so they do not build up over runs.
					new DataLog().clearDataLogs(renamed);
				}
			});
		}

		[Fact]
		public void ToolsAndFailureActionDialogsSaveIntoTheSettingsFile()
		{
			TestPki.KeepSettingsFile(() =>
			{
				writeSettings(testCase("actions", TestCaseType.OCSP));
				using (Form1 form = open())
				{
					select(form, "actions");
					// Each tool dialog is filled and then accepted. The values are checked after
					// the window closes, by loading the file.
					Drive(() => call(form, "setEmailServerSettings"), f => { type("mailServerTextBox", "127.0.0.1")(f); Find<NumericUpDown>(f, "portNumeric").Value = 2525; type("passwordTextBox", "mail secret")(f); ok(f); });
					Drive(() => call(form, "setProxySettings"), f => { type("proxyServerTextBox", "proxy.example")(f); Find<CheckBox>(f, "authenticationRequiredCheckBox").Checked = true; type("usernameTextBox", "proxy user")(f); ok(f); });
					Drive(() => call(form, "setWebPageSettings"), f => { Find<CheckBox>(f, "publishCheckBox").Checked = true; type("localFilenameTextBox", "/tmp/summary.html")(f); ok(f); });
					Drive(() => call(form, "setGlobalSettings"), f => { Find<NumericUpDown>(f, "timeSkewNumeric").Value = 45; ok(f); });
					// Choosing none in the logging dialog is expected to be stored as LogLevel 2.
					Drive(() => call(form, "loggingSettingsToolStripMenuItem_Click", null, EventArgs.Empty), f => { Find<RadioButton>(f, "noneRadioButton").Checked = true; ok(f); });
					// The address is typed, added to the list with addButton, then accepted. It is
					// stored on the selected case, not globally.
					Drive(() => call(form, "emailRecipientsButton_Click", null, EventArgs.Empty), f => { type("addressTextBox", "ops@mail.example")(f); Find<Button>(f, "addButton").PerformClick(); ok(f); });
					Drive(() => call(form, "appSettingsButton_Click", null, EventArgs.Empty), f => { type("appPathTextBox", "/bin/true")(f); ok(f); });
					Drive(() => call(form, "eventSettingsButton_Click", null, EventArgs.Empty), f => { Find<NumericUpDown>(f, "eventIdNumeric").Value = 777; ok(f); });
				}

				ConfigSettings settings = saved();
				Assert.Equal(2525, settings.MailServerSettings.MailServerPort);
				Assert.Equal("mail secret", settings.MailServerSettings.Password);
				Assert.Equal("proxy user", settings.ProxySettings.Username);
				Assert.True(settings.ProxySettings.AuthenticationRequired);
				Assert.Equal("/tmp/summary.html", settings.WebPageSettings.LocalFilename);
				Assert.Equal(45, settings.GlobalSettings.PermittedTimeSkew);
				Assert.Equal(2, settings.GlobalSettings.LogLevel);
				// Recipients, script path and event id are per-case settings, so they are read
				// from the case named actions.
				TestCaseSettings tc = settings.GetTestCase("actions");
				Assert.Equal("ops@mail.example", tc.EmailRecipients);
				Assert.Equal("/bin/true", tc.ScriptPath);
				Assert.Equal(777, tc.EventLogId);
			});
		}

		[Fact]
		public void ResultsAreListedMarkedShownInDetailAndCleared()
		{
			TestPki.KeepSettingsFile(() =>
			{
				string name = "results-" + Guid.NewGuid().ToString("N");
				writeSettings(testCase(name, TestCaseType.OCSP));
				// The passed entry is written first and the failed one second. The detail check
				// below expects the failed one at the top of the list.
				new DataLog().addEntry(true, name, "http://127.0.0.1", "Success - Good", "Success - Good", "OK", "");
				new DataLog().addEntry(false, name, "http://127.0.0.1", "Success - Good", "Error", "Fail", "refused");
				using (Form1 form = open())
				{
					select(form, name);
					// The list assertions expect the results tab, index 3, to be showing.
					field<TabControl>(form, "tabControl").SelectedIndex = 3;
					TestCaseSettings tc = field<TestCaseSettings>(form, "m_currentTestCase");
					Assert.Equal(2, tc.DataListView.Items.Count);
					Assert.Equal(1, node(form, name).ImageIndex);

					tc.DataListView.Items[0].Selected = true;
					// Opens the detail window for the selected first row. The step checks that its
					// errors box shows the failed entry's text, then closes it, and it must be the
					// only window opened.
					List<Form> details = Drive(() => call(form, "resultsListView_DoubleClick", null, EventArgs.Empty), f =>
					{
						Assert.Equal("refused", Find<TextBox>(f, "errorsTextBox").Text);
						f.Close();
					});
					Assert.IsType<OcspLogDetailsForm>(Assert.Single(details));

					// Clear asks first. After ok, both the list and this name's log entries must
					// be empty.
					Drive(() => call(form, "clearButton_Click", null, EventArgs.Empty), ok);
					Assert.Empty(tc.DataListView.Items);
					Assert.Empty(new DataLog().getEntries(name, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddMinutes(1)));
				}
			});
		}

		[Fact]
		public void ServerMenuStartsAndStopsTheServiceUnderMonoService()
		{
			TestPki.KeepSettingsFile(() =>
			{
				writeSettings();
				// ServiceController.Start reads this variable to find the service executable, here
				// the ElreRel.exe beside the test assembly.
				Environment.SetEnvironmentVariable("OCSPMONITOR_SERVICE_EXE", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ElreRel.exe"));
				using (Form1 form = open())
				{
					ToolStripStatusLabel status = field<ToolStripStatusLabel>(form, "toolStripServerStatus");
					Assert.Equal("Server Stopped - Not Monitoring", status.Text);

					// The empty step leaves the single WaitForm to close on its own. Start runs
					// mono-service and waits for it, so the status text has changed by the time
					// the call returns.
					Assert.IsType<WaitForm>(Assert.Single(Drive(() => call(form, "startToolStripMenuItem_Click", null, EventArgs.Empty), wait => { })));
					Assert.Equal("Server Running - Monitoring", status.Text);
					// mono-service writes the service's process id to this lock file, which
					// ServiceController.Status also reads.
					int pid = int.Parse(File.ReadAllText("/tmp/ocspmonitor.lock"));

					Drive(() => call(form, "stopToolStripMenuItem_Click", null, EventArgs.Empty), wait => { });
					Assert.Equal("Server Stopped - Not Monitoring", status.Text);
					// The process named in the lock file must no longer exist after stop, which
					// Stop requests with SIGTERM.
					Assert.True(System.Diagnostics.Process.GetProcesses().All(p => p.Id != pid));
				}
			});
		}

		[Fact]
		public void TestDownloadFetchesTheCrlFromAFileHttpOrLdapServerAndRefusesOtherSchemes()
		{
			// A CRL signed with the CA key that is valid for a week. Its exact bytes are compared
			// with the downloaded file.
			byte[] crl = TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.CaKey).GetEncoded();
			// The test expects each download in crltemp.crl under the temp folder, so the file is
			// deleted first to prove that this run wrote it.
			string downloaded = Path.Combine(Path.GetTempPath(), "crltemp.crl");
			using (Form1 form = new Form1())
			{
				TextBox uri = field<TextBox>(form, "crlUriTextBox");
				// Two sources, a file URI and an HTTP URL served by TestPki, must each produce the
				// same bytes.
				foreach (string source in new[] { new Uri(TestPki.WriteFile(Guid.NewGuid() + ".crl", crl)).AbsoluteUri, TestPki.Serve(Guid.NewGuid() + ".crl", crl) })
				{
					File.Delete(downloaded);
					uri.Text = source;
					// No step is given, so any dialog that opens, such as a result message, is
					// closed instead of stalling the test.
					Drive(() => call(form, "TestDownloadButton_Click", null, EventArgs.Empty));
					Assert.Equal(crl, File.ReadAllBytes(downloaded));
				}

				File.Delete(downloaded);
				uri.Text = "ftp://127.0.0.1/ca.crl";
				// An ftp URI must open exactly one dialog and write no file.
				Assert.Single(Drive(() => call(form, "TestDownloadButton_Click", null, EventArgs.Empty)));
				Assert.False(File.Exists(downloaded));

				// The test requires ConnectsToLdapServer to return true. Inside it, an LDAP URI
				// must also end with exactly one dialog.
				Assert.True(TestPki.ConnectsToLdapServer(ldap =>
				{
					uri.Text = ldap;
					Assert.Single(Drive(() => call(form, "TestDownloadButton_Click", null, EventArgs.Empty)));
				}));
			}
		}
	}
}
