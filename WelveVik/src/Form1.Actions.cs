/*
 * Lets the user edit, save, enable, rename and delete OCSP and CRL test cases, and watch their
 * results. The form copies its controls into the shared m_currentTestCase, saves everything
 * through m_settings, and fills the certificate fields by reading a file and building a path to
 * its issuer. A timer polls m_dataLog for new entries per test case, adding them to each case's
 * own ListView and setting tree icons. Starting and stopping the service is done by setting
 * request flags on a ServiceOperations object that runs on its own thread, while a modal wait
 * window is shown until updateServiceStatusLabel sees the state change.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using VisualPathBuilderLib;
using WelveVik.ServiceOps;
using OCSPMonDataLib;
using OCSPMonDataLib.Config;
using OCSPMonDataLib.Log;

namespace WelveVik
{
    public partial class Form1 : Form
    {
        #region UI and control functions
        /// <summary>
        /// Maps the combo box position to the enum, so the combo items must stay in the enum's
        /// order. With no selection (-1) the result is SUCCESS_GOOD.
        /// </summary>
        private ExpectedResults getExpectedResult()
        {
            switch (expectedResultComboBox.SelectedIndex)
            {
                case 0: return ExpectedResults.SUCCESS_GOOD;
                case 1: return ExpectedResults.SUCCESS_REVOKED;
                case 2: return ExpectedResults.SUCCESS_UNKNOWN;
                case 3: return ExpectedResults.ERROR_TRY_LATER;
                case 4: return ExpectedResults.ERROR_SIGNATURE_REQUIRED;
                case 5: return ExpectedResults.ERROR_UNAUTHORIZED;
                case 6: return ExpectedResults.ERROR_INTERNAL_ERROR;
                case 7: return ExpectedResults.ERROR_MALFORMED_REQUEST;
                default : return ExpectedResults.SUCCESS_GOOD;
            }
        }

        /// <summary>
        /// The combo order is Seconds, Minutes, Hours, Days. Any other index, including no
        /// selection, falls back to Seconds.
        /// </summary>
        private OCSPMonDataLib.Config.IntervalType getIntervalType()
        {
            switch (intervalTypeComboBox.SelectedIndex)
            {
                case 0: return OCSPMonDataLib.Config.IntervalType.SECONDS; 
                case 1: return OCSPMonDataLib.Config.IntervalType.MINUTES;
                case 2: return OCSPMonDataLib.Config.IntervalType.HOURS;
                case 3: return OCSPMonDataLib.Config.IntervalType.DAYS;
                default : return OCSPMonDataLib.Config.IntervalType.SECONDS;
            }
        }

        /// <summary>
        /// Checks only what apply needs before it writes anything. An OCSP case needs a URL and a
        /// certificate already on m_currentTestCase, put there by populateCertDetails. A CRL case
        /// needs only a URI. The first failure shows a message and returns false.
        /// </summary>
        private bool inputOk()
        {
            if (m_currentTestCase.TestCaseType == TestCaseType.OCSP)
            {
                if (urlTextBox.Text == null || urlTextBox.Text.Length == 0)
                {
                    NotifyForm.ShowMessage("No OCSP URL Specified", "Please specify a URL for the OCSP responder", false);
                    return false;
                }

                if (m_currentTestCase.Certificate == null )
                {
                    NotifyForm.ShowMessage("No OCSP Certificate Specified", "Please specify a certificate to check", false);
                    return false;
                }
            }
            else                    // CRL tests
            {
                if ( crlUriTextBox.Text == null || crlUriTextBox.Text.Length == 0)
                {
                    NotifyForm.ShowMessage("No CRL URI Specified", "Please specify a URI for the CRL Distribution Point", false);
                    return false;

                }
            }

            return true;
        }

        /// <summary>
        /// Copies the form's controls into m_currentTestCase, saves all settings and locks the form
        /// again. Invalid input returns at once, so m_addingTestCase and the stored settings stay
        /// unchanged. Common fields are set first. After that, only the OCSP or the CRL fields are
        /// written, so the fields of the other type keep their old values.
        /// </summary>
        private void apply()
        {
            if (!inputOk())
                return;

            m_addingTestCase = false;
            m_currentTestCase.EmailOnFail = emailOnErrorCheckBox.Checked;
            m_currentTestCase.ExpectedResult = getExpectedResult();
                
            m_currentTestCase.EmailOnFail = emailOnErrorCheckBox.Checked;
            m_currentTestCase.SendEmailEveryError = sendEveryCheckBox.Checked;
            m_currentTestCase.RunScriptOnError = runAppCheckBox.Checked;
            m_currentTestCase.LogToEventLog = eventLogCheckBox.Checked;
            // Decimal.ToInt32 truncates toward zero, so a NumericUpDown value of 2.7 is stored as
            // 2.
            m_currentTestCase.Interval = Decimal.ToInt32(intervalNumericUpDown.Value);
            m_currentTestCase.IntervalType = getIntervalType();
            m_currentTestCase.DontRunAtWeekends = notWeekendsCheckBox.Checked;

            if (m_currentTestCase.TestCaseType == TestCaseType.OCSP)
            {
                m_currentTestCase.UseProxy = useProxyCheckBox.Checked;
                m_currentTestCase.Url = urlTextBox.Text;
                // Only the exact text "POST" selects POST. Any other text, including an empty
                // combo, gives GET.
                m_currentTestCase.HttpRequestMethod = (httpReqTypeComboBox.Text.CompareTo("POST") == 0) ? HttpReqMethod.POST : HttpReqMethod.GET;
                m_currentTestCase.ExpectedResult = getExpectedResult();
                m_currentTestCase.SendNonce = includeNonceCheckBox.Checked;

                m_currentTestCase.ResponseReceivedWithinCheck = responseReceivedInCheckBox.Checked;
                m_currentTestCase.ResponseWithinMillisecs = Decimal.ToInt64(responseReceivedMillisecsNumeric.Value);
                m_currentTestCase.ResponseLifeTimeCheck = responseLifetimeCheckBox.Checked;
                // Index 0 means "less than". Any other index, including -1 for no selection, means
                // "greater than". The CRL lifetime and size combos below follow the same rule.
                m_currentTestCase.ResponseLifetimeMustBeGreaterThan = (responseLifeTimeComboBox.SelectedIndex != 0);
                m_currentTestCase.ResponseLifetimeSecs = Decimal.ToInt64(responseLifetimeSecsNumeric.Value);
                m_currentTestCase.CertExpiryCheck = certExpiryCheckBox.Checked;
                m_currentTestCase.CertExpiryDays = Decimal.ToInt64(certExpiryDaysNumeric.Value);
            }
            else                        // CRL Stuff
            {                                 
                m_currentTestCase.CrlUri = crlUriTextBox.Text;
                m_currentTestCase.CrlUseProxy = crlUseProxyCheckBox.Checked;
                m_currentTestCase.CrlLifetimeCheck = crlLifetimeCheckBox.Checked;
                m_currentTestCase.CrlLifetimeMoreThan = (crlLifetimeMoreLessComboBox.SelectedIndex != 0);
                m_currentTestCase.CrlUseNextCrlPublishDate = crlUseNextCrlPublishDateCheckBox.Checked;
                // This combo's order differs from intervalTypeComboBox: index 0 is Days, 1 is
                // Hours, and any other index, including -1, is Minutes.
                m_currentTestCase.CrlLifetimeUnits = (crlLifetimeIntervalComboBox.SelectedIndex == 0) ? IntervalType.DAYS : 
                                                     ((crlLifetimeIntervalComboBox.SelectedIndex == 1) ? IntervalType.HOURS : IntervalType.MINUTES);  
                m_currentTestCase.CrlLifetimeValue = Decimal.ToInt64(crlLifetimeNumeric.Value); 
                m_currentTestCase.CrlDownloadedWithinCheck = crlDownloadedInCheckBox.Checked;
                m_currentTestCase.CrlDownloadedMilliSecs = Decimal.ToInt64(crlDownloadedInNumeric.Value);
                m_currentTestCase.CrlSizeCheck = crlSizeCheckBox.Checked;
                m_currentTestCase.CrSizeMoreThan = (crlSizeMoreLessComboBox.SelectedIndex != 0);
                m_currentTestCase.CrlSizeKiloBytes = Decimal.ToInt64(crlSizeNumeric.Value);
                m_currentTestCase.CrlCheckCert = crlCheckCertCheckBox.Checked;
              
                
                m_currentTestCase.CrlVerifySignature = crlVerifyCheckBox.Checked;
                // Only index 0 ("OK") expects the certificate to be good; every other index expects
                // it to be revoked.
                m_currentTestCase.CrlCheckCertExpectedStatus = (crlCheckCertStatusComboBox.SelectedIndex == 0) ? 
                ExpectedResults.SUCCESS_GOOD : 
                ExpectedResults.SUCCESS_REVOKED;
            }

            // Saving comes before the form is locked, so a failed save is reported while the
            // edited values stay in memory and on screen.
            save();
            enableApplyAndEditButtons(false);
            enableTestCase(false);
        }
     

        private void applyButton_Click(object sender, EventArgs e)
        {
            apply();
        }

        /// <summary>
        /// Writes all of m_settings, not just the current test case. On failure it names the config
        /// file, so the user can check write permission.
        /// </summary>
        private void save()
        {
            if (m_settings.save())
            {
                reportMsg("Saved Settings");
                toolStripChanges.Text = "Changes Saved";
            }
            else
            {
                reportMsg("Settings not saved!");
                NotifyForm.ShowMessage("Settings not saved", "The settings could not be saved.  Check that you have permissions to write to file " + m_settings.getConfigFilename(), false);
            }
        }

        /// <summary>
        /// Returns the value of the first CN attribute in the subject DN. With no CN, it returns
        /// the whole DN in reversed order with the default symbols, so the display never ends up
        /// empty.
        /// </summary>
        public string SubjectName(X509Certificate cert)
        {
            IList attributeNames = cert.SubjectDN.GetOidList();
            foreach (DerObjectIdentifier oid in attributeNames)
            {
                if (oid.Id.CompareTo(X509Name.CN.Id) == 0)
                {
                    return (string) cert.SubjectDN.GetValueList(oid)[0];
                }
            }
            return cert.SubjectDN.ToString(true, X509Name.DefaultSymbols);
        }

        /// <summary>
        /// Finds the issuer by building a certificate path. The second certificate of the ordered
        /// path is taken as the issuer. If no path is found, or the path has only one certificate,
        /// it asks the user for the issuer, but only when requestIssuerIfNotFound is true.
        /// Otherwise it returns null.
        /// </summary>
        private X509Certificate getIssuer(X509Certificate cert, bool requestIssuerIfNotFound)
        {
            PathBuilder pathBuilder = new PathBuilder();
            CertPath path = pathBuilder.GetPath(cert);

            X509Certificate[] certs = null;

            // When no path is found, every path-building error is joined into one log line,
            // numbered from 0, before falling back to asking the user.
            if (path.Result.Result == VisualPathBuilderLib.Results.PathBuildReturnCodes.NoPathFound)
            {
                string foundStr = "No path found: ";
                int i = 0;
                foreach (VisualPathBuilderLib.Results.PathBuildError error in path.Result.Errors)
                {
                    foundStr += "[" + i + "] " + 
                                 "Error Msg: " + error.ErrorMsg + ".  Error Cert DN: " + error.ErrorCert.BCCertificate.SubjectDN;
                    i++;
                }

                ErrorLog.Write("Path builder could not find issuer.  " + foundStr);
            }
            else
            {
                certs = path.GetOrderedBCCerts();
            }

            // A path of length 1 holds only the certificate itself, so there is no issuer to
            // return.
            if (certs != null && certs.Length > 1)
            {
                return certs[1];
            }

            // A cancelled issuer dialog is reported to the user and logged, and then null is
            // returned.
            if (requestIssuerIfNotFound)
            {
                GetIssuerCertForm issForm = new GetIssuerCertForm();
                if (DialogResult.OK == issForm.ShowDialog())
                {
                    return issForm.IssuerCertificate;
                }

                NotifyForm.ShowMessage("Cannot get issuer",
                                       "The issuer certificate is required for OCSP testing.  Cannot accept certificate",
                                       false);
                ErrorLog.Write("Cannot get certificate issuer for " + cert.SubjectDN.ToString());
                return null;
            }
            
            return null;
        }

        /// <summary>
        /// Lets the user pick a certificate file and parses it. A cancelled dialog, an unreadable
        /// file or a parse exception all give null, so the caller can't tell which one happened.
        /// </summary>
        private X509Certificate getCertificate()
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = "Choose certificate file";
                ofd.Filter = "Certificate Files|*.cer;*.crt|All Files|*.*";
                ofd.CheckFileExists = true;
                
                if (DialogResult.OK == ofd.ShowDialog())
                {
                    using (FileStream fs = new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read))
                    {
                        X509CertificateParser parser = new X509CertificateParser();
                        return parser.ReadCertificate(fs);
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// The issuer lookup runs for both test types. An OCSP case keeps the new certificate only
        /// if an issuer was found, because OCSP checking needs it. A CRL case accepts a missing
        /// issuer and clears its issuer field.
        /// </summary>
        private void chooseCertButton_Click(object sender, EventArgs e)
        {
            X509Certificate cert = getCertificate();
            if (cert == null)
            {
                NotifyForm.ShowMessage("Certificate Error",
                                       "There was an error reading this certificate.  Check the file contains valid certificate data.",
                                       false);
                return;
            }

            try
            {
                X509Certificate issuer = getIssuer(cert, true);

                if (m_currentTestCase.TestCaseType == TestCaseType.OCSP)
                {
                    if (issuer != null)
                        populateCertDetails(cert, issuer);
                }
                else
                {
                    populateCrlCertDetails(cert, issuer);
                }
            }
            catch (Exception ex)
            {
                NotifyForm.ShowMessage("Certificate Failure", ex.Message, false);
            }
        }
        
        /// <summary>
        /// The three certificate fields are cleared before the try block, so they never show stale
        /// text when parsing fails part way. A null certificate leaves them blank, but the issuer
        /// part still runs.
        /// </summary>
        private void populateCrlCertDetails(X509Certificate c, X509Certificate issuer)
        {
            crlCheckCertCommonNameTextBox.Text = "";
            crlCheckCertSubjectDnTextBox.Text = "";
            crlCheckCertIssuerDnTextBox.Text = "";

            try
            {
                if (c != null)
                {
                    crlCheckCertCommonNameTextBox.Text = SubjectName(c);
                    crlCheckCertSubjectDnTextBox.Text = c.SubjectDN.ToString(true, X509Name.DefaultSymbols);
                    crlCheckCertIssuerDnTextBox.Text = c.IssuerDN.ToString(true, X509Name.DefaultSymbols);
                    m_currentTestCase.CrlCertificate = c;
                    crlViewCheckCertButton.Enabled = true;
                }

                // The issuer fields are always set, even to null, so an earlier issuer never stays
                // attached to a new certificate.
                if (issuer != null)
                {
                    crlIssuerDnTextBox.Text = issuer.SubjectDN.ToString(true, X509Name.DefaultSymbols);
                    m_currentTestCase.CrlIssuerCertificate = issuer;
                }
                else
                {
                    crlIssuerDnTextBox.Text = "";
                    m_currentTestCase.CrlIssuerCertificate = null;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("[MC] There was an error displaying the certificate details.  " + ex.Message);
            }
        }

        /// <summary>
        /// A null certificate returns early with the fields cleared and the test case unchanged.
        /// Otherwise the certificate and issuer are stored together, and the view button is enabled
        /// only after the DN strings have been read.
        /// </summary>
        private void populateCertDetails(X509Certificate c, X509Certificate issuer)
        {
            certCNTextBox.Text = "";
            certSubjectDNTextBox.Text = "";
            certIssuerDNTextBox.Text = "";

            if (c == null)
                return;

            try
            {
                certCNTextBox.Text = SubjectName(c);
                certSubjectDNTextBox.Text = c.SubjectDN.ToString(true, X509Name.DefaultSymbols);
                certIssuerDNTextBox.Text = c.IssuerDN.ToString(true, X509Name.DefaultSymbols);

                m_currentTestCase.Certificate = c;
                m_currentTestCase.IssuerCertificate = issuer;

                viewCertButton.Enabled = true;
            }
            catch (Exception e)
            {
                ErrorLog.Write("[MC] There was an error displaying the certificate details.  " + e.Message);
            }
        }


        /// <summary>
        /// OK saves all settings. Cancel only changes the status text, and the dialog is given
        /// m_settings and m_currentTestCase to work on.
        /// </summary>
        private void emailRecipientsButton_Click(object sender, EventArgs e)
        {
            EmailRecipientsForm erf = new EmailRecipientsForm(m_settings, m_currentTestCase);
            if (DialogResult.OK == erf.ShowDialog())
            {
                save();
            }
            else 
            {
                toolStripChanges.Text = "No Changes Made";
            }
        }

    
        /// <summary>
        /// Fills the summary list with the names of CRL cases when crl is true, or of OCSP cases
        /// when it is false.
        /// </summary>
        private void populateSummaryPanel(string panelText, bool crl)
        {
            testCaseSummaryListBox.Items.Clear();
            summaryPanelLabel.Text = panelText;
            foreach (TestCaseSettings child in m_settings.TestCases)
            {
                if (child.TestCaseType == TestCaseType.CRL && crl)
                {
                    testCaseSummaryListBox.Items.Add(child.TestCaseName);
                }

                if (child.TestCaseType == TestCaseType.OCSP && !crl)
                {
                    testCaseSummaryListBox.Items.Add(child.TestCaseName);
                }
            }

        }

        /// <summary>
        /// Ignored while a new test case is being added, so selecting a node can't replace
        /// m_currentTestCase during that time.
        /// </summary>
        private void testCaseTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (m_addingTestCase)
                return;
            
            m_currentTestCase = m_settings.GetTestCase(testCaseTreeView.SelectedNode.Text);

            // Makes the selected icon match the normal icon, so the pass, fail or unknown image
            // stays visible while the node is selected.
            testCaseTreeView.SelectedNode.SelectedImageIndex = testCaseTreeView.SelectedNode.ImageIndex;

            // The two root nodes swap the tab control for a summary panel. Any other node loads
            // its test case into the form in read-only mode.
            if (testCaseTreeView.SelectedNode == crlRootNode)
            {
                splitContainer.Panel2.Controls.Remove(tabControl);
                populateSummaryPanel("CRL Test Cases", true);
                splitContainer.Panel2.Controls.Add(summaryPanel);
                
            }
            else if (testCaseTreeView.SelectedNode == ocspRootNode)
            {
                splitContainer.Panel2.Controls.Remove(tabControl);
                populateSummaryPanel("OCSP Test Cases", false);
                splitContainer.Panel2.Controls.Add(summaryPanel);
                
            }
            else
            {
                populateSelectedTestCase();
                enableApplyAndEditButtons(false);
                enableTestCase(false);
            }

        }

        private void editButton_Click(object sender, EventArgs e)
        {
            edit();
        }

        /// <summary>
        /// Reloads m_currentTestCase from the selected node's text, then unlocks the controls for
        /// editing. With nothing selected, it does nothing.
        /// </summary>
        private void edit()
        {
            if (testCaseTreeView.SelectedNode == null)
                return;

            m_currentTestCase = m_settings.GetTestCase(testCaseTreeView.SelectedNode.Text);

            enableApplyAndEditButtons(true);
            enableTestCase(true);
        }

        /// <summary>
        /// After confirmation, the steps run in order: clear logged data, remove the case from
        /// settings, save, and remove the tree node. An exception at any step skips the steps after
        /// it, and the error is logged.
        /// </summary>
        private void deleteTestCase()
        {
            try
            {
                if (DialogResult.OK == NotifyForm.ShowMessage("Confirm Delete", "Are you sure you want to delete the test case '" + m_currentTestCase.TestCaseName + "'?", true))
                {
                    m_dataLog.clearDataLogs(m_currentTestCase.TestCaseName);
                    m_settings.TestCases.Remove(m_currentTestCase);
                    save();
                    testCaseTreeView.SelectedNode.Remove();
                }
            }
            catch (Exception e)
            {
                ErrorLog.Write("[MC] There was an error deleting the test case.  " + e.Message);
            }
        }

        private void deleteTestCaseToolStripButton_Click(object sender, EventArgs e)
        {
            deleteTestCase();
        }

        /// <summary>
        /// Also runs when Checked is set from code. Setting each child's Checked below raises this
        /// handler again for that child, which takes the else branch, sets that case's Enabled flag
        /// and saves.
        /// </summary>
        private void testCaseTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node == crlRootNode || e.Node == ocspRootNode)
                {
                    foreach (TreeNode childNode in e.Node.Nodes)
                    {
                        childNode.Checked = e.Node.Checked;
                    }

                    // Selecting the node also raises AfterSelect, which reloads the form or
                    // summary panel for it.
                    testCaseTreeView.SelectedNode = e.Node;
                    reportMsg("All " + ((e.Node == crlRootNode) ? "CRL" : "OCSP") +
                              " test cases " + ((e.Node.Checked) ? " enabled" : " disabled"));
                }
                else
                {
                    m_currentTestCase = m_settings.GetTestCase(e.Node.Text);
                    testCaseTreeView.SelectedNode = e.Node;
                    m_currentTestCase.Enabled = e.Node.Checked;
                    reportMsg("Test case: '" + m_currentTestCase.TestCaseName + "' " +
                              ((m_currentTestCase.Enabled) ? " enabled" : " disabled"));
                }

                // Every check change, for a root or a single case, is written straight to the
                // config file.
                save();
            }
            catch (Exception ex)
            {
                ErrorLog.Write("[MC] There was an error selecting the test case.  " + ex.Message);
            }
        }

        private void newTestCaseToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            addNewTestCase();
        }

        private void deleteTestCaseToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            deleteTestCase();
        }

        private void saveToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            save();
        }

        private void exitToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            if (DialogResult.OK == NotifyForm.ShowMessage("Teltalin OCSP Monitor", "Are you sure you want to exit?", true))
                Close();
        }
        /// <summary>
        /// Each test case owns its own ListView. resultsListView is pointed at the current case's
        /// ListView, and the tab is rebuilt around it with the same panels, so the results shown
        /// match the selection. This only happens while the results tab is active.
        /// </summary>
        private void setListView()
        {
            try
            {
                if (tabControl.SelectedIndex == RESULT_TAB_INDEX && m_currentTestCase != null)
                {
                    resultsListView = m_currentTestCase.DataListView;

                    resultsTabPage.Controls.Clear();

                    resultsTabPage.Controls.Add(resultsListView);
                    resultsTabPage.Controls.Add(panel8);
                    resultsTabPage.Controls.Add(panel7);
                    resultsTabPage.Controls.Add(panel6);

                    sizeLastColumn(resultsListView);

                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("[MC] There was an error setting the correct results view for the test case.  " + ex.Message);
            }
        }
        
        private void  tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            setListView();
        }
        #endregion

        #region log viewer methods

        /// <summary>
        /// Polls the data log for every test case. New entries go to the top of that case's
        /// ListView. For enabled cases, the tree icon is set to pass or fail. Skipped while a test
        /// case is being added.
        /// </summary>
        private void populateResults()
        {
            if (m_addingTestCase)
                return;
            
            try
            {
                foreach (TestCaseSettings tc in m_settings.TestCases)
                {
                    // Only entries since the last poll are fetched, then the timestamp moves
                    // forward to the end of this query, so each entry is shown once per session.
                    DateTime now = DateTime.UtcNow;
                    ArrayList entries = m_dataLog.getEntries(tc.TestCaseName, tc.LastDataTimestamp, now);
                    tc.LastDataTimestamp = now;

                    // Disabled cases always show the unknown icon, but their new entries are still
                    // added to the ListView below.
                    if (!tc.Enabled)
                    {
                        updateTreeViewImage(tc.TestCaseName, UNKNOWN_IMAGE_INDEX);
                    }
                    
                    // Only the first failure in each poll is reported for a test case, so a burst
                    // of failures gives one message. Later failures still set the fail icon.
                    bool issueReported = false;

                    foreach (LogEntry entry in entries)
                    {
                        if (tc.Enabled)
                        {
                            if (entry.TestPassed == false)
                            {
                                if (!issueReported)
                                {
                                    reportMsg("Test case: '" + tc.TestCaseName + "' experienced a failure at " + entry.Time.ToShortDateString() + " " + entry.Time.ToLongTimeString());
                                    issueReported = true;
                                }

                                // The icon follows each entry in turn, so the last entry in the
                                // list decides the final image. For example, a failure followed by
                                // a pass leaves the pass icon.
                                updateTreeViewImage(tc.TestCaseName, FAIL_IMAGE_INDEX);
                            }
                            else
                            {
                                updateTreeViewImage(tc.TestCaseName, PASS_IMAGE_INDEX);
                            }
                        }

                        // Each entry is inserted at index 0, so the entries from one poll appear
                        // in reverse of the order getEntries returned them.
                        tc.DataListView.Items.Insert(0,entry.getListViewItem( (entry.TestPassed ? PASS_IMAGE_INDEX : FAIL_IMAGE_INDEX)));
                    }
                }


                // While the server runs, a refresh image is flashed after each poll, and
                // imageDisplayTimer clears it on its first tick.
                if ( m_serverRunning)
                {
                    updateIndicatorPanel.BackgroundImage = WelveVik.Properties.Resources.refresh_80;
                    imageDisplayTimer.Start();
                }
            }
            catch (Exception e)
            {
                ErrorLog.Write("[MC] There was an error populating the results for the test case.  " + e.Message);
            }
        }

        /// <summary>
        /// Sets the icon on every node under either root whose text exactly matches the name, so
        /// the tree node text must match TestCaseName.
        /// </summary>
        private void updateTreeViewImage(String testCaseName, int index)
        {
            foreach (TreeNode testCaseNode in crlRootNode.Nodes)
            {
                if (testCaseNode.Text.CompareTo(testCaseName) == 0)
                {
                    testCaseNode.ImageIndex = index;
                    testCaseNode.SelectedImageIndex = index;
                }
            }

            foreach (TreeNode testCaseNode in ocspRootNode.Nodes)
            {
                if (testCaseNode.Text.CompareTo(testCaseName) == 0)
                {
                    testCaseNode.ImageIndex = index;
                    testCaseNode.SelectedImageIndex = index;
                }
            }
        }
        #endregion

        #region Form events

        private void checkLicense()
        {
        }

        /// <summary>
        /// The order matters. Results are loaded before the poll timer starts, and the service
        /// monitor must be created before updateServiceStatusLabel, which reads m_serviceOps.
        /// </summary>
        private void Form1_Shown(System.Object sender, System.EventArgs e)
        {

            if (FREE_VERSION)
            {
                Text = "Teltalin CRL OCSP Monitor - Free Version";
            }

            checkLicense();

            populateResults();
            dataUpdateTimer.Start();

            startServiceOpsMonitor();
            updateServiceStatusLabel();

        }

        /// <summary>
        /// Runs ServiceOperations.start on a separate thread. The UI talks to it only through the
        /// StartServiceRequest and StopServiceRequest flags and by reading ServiceRunning.
        /// </summary>
        private void startServiceOpsMonitor()
        {
            m_serviceOps = new ServiceOperations(SERVICE_NAME);
            m_serviceOpsThread = new Thread(m_serviceOps.start);
            m_serviceOpsThread.Start();

        }

        private void dataUpdateTimer_Tick(object sender, EventArgs e)
        {
            populateResults();
        }
        #endregion

        /// <summary>
        /// Erases the stored data and the shown entries of the current case, but keeps the test
        /// case itself.
        /// </summary>
        private void clearButton_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == NotifyForm.ShowMessage("Clear Data Log", "Are you sure you wish to erase all data for this test case?", true))
            {
                m_dataLog.clearDataLogs(m_currentTestCase.TestCaseName);
                m_currentTestCase.DataListView.Items.Clear();
                reportMsg("Cleared '" + m_currentTestCase.TestCaseName + "' data");
            }
        }

        /// <summary>
        /// The dialog is handed the live mail settings object. OK saves all settings, and Cancel
        /// only updates the status text.
        /// </summary>
        private void setEmailServerSettings()
        {
            EmailSettingsForm esf = new EmailSettingsForm();

            esf.Settings = m_settings.MailServerSettings;

            if (DialogResult.OK == esf.ShowDialog())
            {
                save();
            }
            else  
            {
                toolStripChanges.Text = "No Changes Made";
            }
        }

        private void emailServerSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setEmailServerSettings();
        }

        /// <summary>
        /// Same pattern as the mail settings: the dialog is handed the live proxy settings, and all
        /// settings are saved only on OK.
        /// </summary>
        private void setProxySettings()
        {
            ProxySettingsForm psf = new ProxySettingsForm();

            psf.Settings = m_settings.ProxySettings;

            if (DialogResult.OK == psf.ShowDialog())
            {
                save();
            }
            else  
            {
                toolStripChanges.Text = "No Changes Made";
            }
        }

        private void proxySettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setProxySettings();
        }

        /// <summary>
        /// Throws on the first enabled test case that uses a proxy while the proxy settings are
        /// missing or have an empty server name. Disabled cases are skipped. startServer catches
        /// this, so the service is never asked to start with that gap.
        /// </summary>
        private void checkProxySettings()
        {
            foreach (TestCaseSettings tc in m_settings.TestCases)
            {
                if (tc.Enabled)
                {
                    if ((tc.TestCaseType == TestCaseType.OCSP && tc.UseProxy) || (tc.TestCaseType == TestCaseType.CRL && tc.CrlUseProxy))
                    {
                        if (m_settings.ProxySettings == null)
                            throw new Exception("Test case " + tc.TestCaseName + " has been set to use a proxy but the proxy server details have not yet been set.  Either set the proxy server details or uncheck the 'Use Proxy' option for this test case");
                    
                        if (m_settings.ProxySettings.ProxyServer == null || m_settings.ProxySettings.ProxyServer.Length == 0)
                            throw new Exception("Test case " + tc.TestCaseName + " has been set to use a proxy but the proxy server details have not yet been set.  Either set the proxy server details or uncheck the 'Use Proxy' option for this test case");
                    }
                }
            }
        }
        /// <summary>
        /// Refused while a stop is still pending. Otherwise, if the proxy settings pass the check,
        /// it sets the start request flag, marks the start as pending and blocks on the wait
        /// window.
        /// </summary>
        private void startServer()
        {
            if (m_stoppingService)
            {
                MessageBox.Show("Please wait for the service to complete shutdown before starting...", "Service Stopping", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                checkProxySettings();
                // Both flags are set before showWaitWindow, because that call is modal and does
                // not return until updateServiceStatusLabel hides the window.
                m_serviceOps.StartServiceRequest = true;
                m_startingService = true;
                showWaitWindow("Starting services.  Please wait...");
            }
            catch (Exception e)
            {
                NotifyForm.ShowMessage("Unable to  Start Server", e.Message, false);
            }
        }

        /// <summary>
        /// ShowDialog is modal. This call returns only after hideWaitWindow hides the window, which
        /// ends the modal loop.
        /// </summary>
        private void showWaitWindow(string message)
        {
            m_waitWindow.DisplayMessage = message;
            m_waitWindow.ShowDialog(this);
        }

        private void hideWaitWindow()
        {
            m_waitWindow.Hide();
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            startServer();
        }

        /// <summary>
        /// Refreshes the running state, then updates the status text and the start and stop
        /// buttons, which are always opposite. A pending start or stop flag is cleared and the wait
        /// window dismissed only once ServiceRunning shows the matching state.
        /// </summary>
        private void updateServiceStatusLabel()
        {
            checkIfServiceRunning();
            
            if (m_serviceOps.ServiceRunning)
            {
                if (m_startingService)
                {
                        hideWaitWindow();
                        m_startingService = false;
                }

                toolStripServerStatus.Text = "Server Running - Monitoring";
                toolStripServerStatus.ForeColor = Color.Green;
                startServerToolStripButton.Enabled = false;
                stopServerToolStripButton.Enabled = !startServerToolStripButton.Enabled;
                // m_serverRunning controls whether populateResults flashes the refresh image.
                m_serverRunning = true;
            }
            else
            {
                if (m_stoppingService)
                {
                    hideWaitWindow();
                    m_stoppingService = false;
                }

                toolStripServerStatus.Text = "Server Stopped - Not Monitoring";
                toolStripServerStatus.ForeColor = Color.Red;
                startServerToolStripButton.Enabled = true;
                stopServerToolStripButton.Enabled = !startServerToolStripButton.Enabled;
                m_serverRunning = false;
            }
        }

        /// <summary>
        /// Refused while a start is still pending, so the start and stop requests never overlap.
        /// Otherwise it sets the stop flag and blocks on the wait window until the service reports
        /// stopped.
        /// </summary>
        private void stopServer()
        {
            if (m_startingService)
            {
                MessageBox.Show("Please wait for the service to complete startup before stopping...", "Service Starting", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            m_serviceOps.StopServiceRequest = true;
            m_stoppingService = true;
            showWaitWindow("Stopping services. Please wait...");
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            stopServer();
        }

        /// <summary>
        /// One-shot timer: the first tick stops it and clears the refresh image that
        /// populateResults put up.
        /// </summary>
        private void imageDisplayTimer_Tick(object sender, EventArgs e)
        {
            imageDisplayTimer.Stop();
            updateIndicatorPanel.BackgroundImage = null;
        }

        /// <summary>
        /// The data logs are renamed before the case name changes, so they stay linked to the test
        /// case. The new name is then saved and copied to the tree node, whose text is how cases
        /// are looked up.
        /// </summary>
        private void renameTestCase()
        {
            try
            {
                String oldName = m_currentTestCase.TestCaseName;
                RenameTestCaseForm rf = new RenameTestCaseForm();
                rf.TcName = m_currentTestCase.TestCaseName;
                rf.Settings = m_settings;

                if (DialogResult.OK == rf.ShowDialog())
                {
                    m_dataLog.renameDataLogs(m_currentTestCase.TestCaseName, rf.TcName);
                    m_currentTestCase.TestCaseName = rf.TcName;
                    save();
                    testCaseTreeView.SelectedNode.Text = rf.TcName;

                    reportMsg("Renamed test case '" + oldName + "' to '" + rf.TcName + "'");
                }
            }
            catch (Exception e)
            {
                ErrorLog.Write("[MC] There was an error renaming the test case.  " + e.Message);
            }
        }
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            renameTestCase();
        }

        private void renameTestCaseToolStripButton_Click(object sender, EventArgs e)
        {
            renameTestCase();
        }

        private void newTestCaseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            addNewTestCase();
        }

        private void deleteTestCaseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            deleteTestCase();
        }

        private void startServerToolStripButton_Click(object sender, EventArgs e)
        {
            startServer();
        }

        private void stopServerToolStripButton_Click(object sender, EventArgs e)
        {
            stopServer();
        }

        /// <summary>
        /// Mail options are enabled only while email on error is checked. The missing mail server
        /// warning is shown only when a new case is being added, not when an existing case is
        /// edited.
        /// </summary>
        private void emailOnErrorCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            sendEveryCheckBox.Enabled = emailOnErrorCheckBox.Checked;
            emailRecipientsButton.Enabled = emailOnErrorCheckBox.Checked;
            emailSettingsButton.Enabled = emailOnErrorCheckBox.Checked;

            if (m_addingTestCase)
            {
                if (emailOnErrorCheckBox.Checked)
                {
                    if (m_settings.MailServerSettings.MailServer == null || m_settings.MailServerSettings.MailServer.Length == 0)
                    {
                        NotifyForm.ShowMessage("No Mail Server Set", "You have checked the 'Email on Error' option but an email server has not yet been configured.  Please ensure you configure an email server for this option to work as expected.", false);
                    }
                }
            }
        }

        #region Logfile Inspection

        /// <summary>
        /// Full path of the main log file under the machine-wide application data folder.
        /// </summary>
        private String OCSPLogFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Teltalin\\OCSPMonitor\\") + "KRCLog.txt";
            }
        }

        private String OCSPLogDir
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Teltalin\\OCSPMonitor\\");
            }
        }

        /// <summary>
        /// Opens every file in the log folder whose name starts with the log prefix, so rolled-over
        /// logs open as well. A missing folder or a failed launch is logged, not shown.
        /// </summary>
        private void viewRevCheckLogs()
        {
            try
            {
                string[] logFileNames = Directory.GetFiles(OCSPLogDir, "KRCLog*");
                foreach (String lf in logFileNames)
                {
                    System.Diagnostics.Process.Start(lf);
                }
                
            }
            catch (Exception e)
            {
                ErrorLog.Write("[MC] There was an error viewing the revocation check log.  " + e.Message);
            }
        }

        private void revocationCheckLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            viewRevCheckLogs();
        }

        /// <summary>
        /// Opens the service's error log file. A failure to open it is only written to the same
        /// error log.
        /// </summary>
        private void viewServiceLog()
        {
            try
            {
                System.Diagnostics.Process.Start(OCSPMonDataLib.Log.ErrorLog.LogFilename);
            }
            catch (Exception e)
            {
                ErrorLog.Write("[MC] There was an error viewing the service log.  " + e.Message);
            }

        }

        private void viewLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            viewServiceLog();
        }
        #endregion
    }
}
