/*
 * Window that lists OCSP and CRL test cases in a tree and shows the selected case's fields on a
 * tab control beside it. At load it keeps references to both type-specific tab pages, loads a
 * ConfigSettings, and builds the tree from its TestCases, filing each case under one of two root
 * nodes. Choosing or adding a case sets m_currentTestCase. populateSelectedTestCase then moves the
 * matching tab page to position 0 and copies the case's fields into the controls. enableTestCase
 * switches the controls between read-only and edit mode. It must run after the controls are
 * filled, because dependent inputs follow their checkboxes as they are at that moment. Failures in
 * the populate and add paths are written to ErrorLog with a "[MC]" prefix instead of being shown
 * to the user.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using OCSPMonDataLib.Config;
using OCSPMonDataLib.Log;

namespace WelveVik
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Set to true by addNewTestCase before the new case is displayed. createCrlOrOcspTab reads
        /// it to decide whether to force the first tab to be selected.
        /// </summary>
        private bool m_addingTestCase = false;
        /// <summary>
        /// Holds every test case. Form1_Load loads it from its config file, and the New menu item
        /// replaces it with a fresh instance.
        /// </summary>
        private OCSPMonDataLib.Config.ConfigSettings m_settings = new OCSPMonDataLib.Config.ConfigSettings();
        /// <summary>
        /// The test case whose fields the tabs display. When it is null, populateSelectedTestCase
        /// fills every control with fixed defaults instead.
        /// </summary>
        private TestCaseSettings m_currentTestCase = null;
        private OCSPMonDataLib.Log.DataLog m_dataLog = new DataLog();
        private string SERVICE_NAME = "Teltalin OCSP Monitor Service";
        private WaitForm m_waitWindow = new WaitForm();
        private bool m_serverRunning = false;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newTestCaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteTestCaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TreeView testCaseTreeView;
        private System.Windows.Forms.ImageList treeViewImages;
        private System.Windows.Forms.GroupBox certGroupBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button chooseCertButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox certIssuerDNTextBox;
        private System.Windows.Forms.TextBox certSubjectDNTextBox;
        private IContainer components;
        private System.Windows.Forms.ToolStripMenuItem serviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emailServerSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripServerStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripChanges;
        private System.Windows.Forms.ListBox outputListBox;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton newTestCaseToolStripButton;
        private System.Windows.Forms.ToolStripButton deleteTestCaseToolStripButton;
        private System.Windows.Forms.ToolStripButton renameTestCaseToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton startServerToolStripButton;
        private System.Windows.Forms.ToolStripButton stopServerToolStripButton;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button viewCertButton;
        private System.Windows.Forms.TextBox certCNTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage settingsTabPage;
        private System.Windows.Forms.TabPage resultsTabPage;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ListView resultsListView;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.ColumnHeader timeHeader;
        private System.Windows.Forms.ColumnHeader receivedHeader;
        private System.Windows.Forms.ColumnHeader expectedHeader;
        private System.Windows.Forms.ColumnHeader resultsHeader;
        private System.Windows.Forms.Timer dataUpdateTimer;
        private System.Windows.Forms.ToolStripMenuItem proxySettingsToolStripMenuItem;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.ToolStripMenuItem revocationCheckLogToolStripMenuItem;
        private System.Windows.Forms.Panel updateIndicatorPanel;
        private System.Windows.Forms.Timer imageDisplayTimer;
        private System.Windows.Forms.ContextMenuStrip testCaseContextMenu;
        private System.Windows.Forms.ToolStripMenuItem newTestCaseToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteTestCaseToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.ToolStripMenuItem webpageSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gotoLogFileDirectoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem webPageSummaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem globalSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton viewServiceLogToolStripButton;
        private System.Windows.Forms.ToolStripButton viewRevCheckLogsToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton showWebSummaryToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton emailServerSettingsToolStripButton;
        private System.Windows.Forms.ToolStripButton proxySettingsToolStripButton;
        private System.Windows.Forms.ToolStripButton webPageToolStripButton;
        private System.Windows.Forms.ToolStripButton globalSettingsToolStripButton;
        private System.Windows.Forms.Panel spacerPanel1;
        private System.Windows.Forms.Panel settingsPanel;
        private System.Windows.Forms.Panel urlPanel;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.CheckBox useProxyCheckBox;
        private System.Windows.Forms.TextBox urlTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button viewLogButton;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.GroupBox requestGroupBox;
        private System.Windows.Forms.CheckBox includeNonceCheckBox;
        private System.Windows.Forms.ToolStripMenuItem loggingSettingsToolStripMenuItem;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Timer checkServiceTimer;
        private System.Windows.Forms.TabPage testFreqTabPage;
        private System.Windows.Forms.CheckBox notWeekendsCheckBox;
        private System.Windows.Forms.ComboBox intervalTypeComboBox;
        private System.Windows.Forms.NumericUpDown intervalNumericUpDown;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage failureActionsTabPage;
        private System.Windows.Forms.GroupBox testFailureGroupBox;
        private System.Windows.Forms.Button eventSettingsButton;
        private System.Windows.Forms.Button appSettingsButton;
        private System.Windows.Forms.Button emailSettingsButton;
        private System.Windows.Forms.CheckBox eventLogCheckBox;
        private System.Windows.Forms.CheckBox emailOnErrorCheckBox;
        private System.Windows.Forms.CheckBox sendEveryCheckBox;
        private System.Windows.Forms.Button emailRecipientsButton;
        private System.Windows.Forms.CheckBox runAppCheckBox;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox testGroupBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox certExpiryCheckBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown certExpiryDaysNumeric;
        private System.Windows.Forms.CheckBox responseReceivedInCheckBox;
        private System.Windows.Forms.CheckBox responseLifetimeCheckBox;
        private System.Windows.Forms.ComboBox responseLifeTimeComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown responseLifetimeSecsNumeric;
        private System.Windows.Forms.ComboBox expectedResultComboBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown responseReceivedMillisecsNumeric;
        private System.Windows.Forms.Panel panel20;
        private System.Windows.Forms.TabPage crlSettingsTabPage;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.Panel panel23;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel panel24;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel panel25;
        private System.Windows.Forms.Panel panel26;
        private System.Windows.Forms.CheckBox crlUseProxyCheckBox;
        private System.Windows.Forms.TextBox crlUriTextBox;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Panel panel27;
        private System.Windows.Forms.Button editButton2;
        private System.Windows.Forms.Panel panel28;
        private System.Windows.Forms.Button applyButton2;
        private System.Windows.Forms.CheckBox crlCheckCertCheckBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox crlCheckCertStatusComboBox;
        private System.Windows.Forms.TextBox crlCheckCertCommonNameTextBox;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button crlViewCheckCertButton;
        private System.Windows.Forms.TextBox crlCheckCertIssuerDnTextBox;
        private System.Windows.Forms.TextBox crlCheckCertSubjectDnTextBox;
        private System.Windows.Forms.Button crlChooseCheckCertButton;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.CheckBox crlUseNextCrlPublishDateCheckBox;
        private System.Windows.Forms.ComboBox crlLifetimeIntervalComboBox;
        private System.Windows.Forms.CheckBox crlLifetimeCheckBox;
        private System.Windows.Forms.ComboBox crlLifetimeMoreLessComboBox;
        private System.Windows.Forms.NumericUpDown crlLifetimeNumeric;
        private System.Windows.Forms.CheckBox crlSizeCheckBox;
        private System.Windows.Forms.ComboBox crlSizeMoreLessComboBox;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.NumericUpDown crlSizeNumeric;
        private System.Windows.Forms.CheckBox crlDownloadedInCheckBox;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.NumericUpDown crlDownloadedInNumeric;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Button editButton3;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.Button applyButton3;
        private System.Windows.Forms.Panel panel21;
        private System.Windows.Forms.Button editButton4;
        private System.Windows.Forms.Panel panel22;
        private System.Windows.Forms.Button applyButton4;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel panel29;
        private System.Windows.Forms.Button cancelButton2;
        private System.Windows.Forms.Panel panel30;
        private System.Windows.Forms.Button cancelButton3;
        private System.Windows.Forms.Panel panel31;
        private System.Windows.Forms.Button cancelButton4;
        private System.Windows.Forms.Panel panel32;
        private System.Windows.Forms.TextBox crlIssuerDnTextBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button crlChooseIssuerCertButton;
        private System.Windows.Forms.CheckBox crlVerifyCheckBox;
        private System.Windows.Forms.Label label17;
        private Panel summaryPanel;
        private Panel panel34;
        private Label summaryPanelLabel;
        private ListBox testCaseSummaryListBox;
        private Label label18;
        private ComboBox httpReqTypeComboBox;
        private Button testDownloadButton;
        private WelveVik.ServiceOps.ServiceOperations m_serviceOps;
        private System.Threading.Thread m_serviceOpsThread;
        private bool m_startingService = false;
        private bool m_stoppingService = false;
        /// <summary>
        /// Both type-specific pages are held here because createCrlOrOcspTab removes one of them
        /// from tabControl at a time. Without these references a removed page could not be inserted
        /// again.
        /// </summary>
        private TabPage m_ocspTabPage;
        private TabPage m_crlTabPage;
        /// <summary>
        /// Created once in Form1_Load and reused afterwards. Whenever the tree is cleared, these
        /// same objects are added back as its two top-level nodes.
        /// </summary>
        private TreeNode ocspRootNode = null;
        private TreeNode crlRootNode = null;
        /// <summary>
        /// While true, newURLToolStripButton_Click refuses to add a test case once two already
        /// exist.
        /// </summary>
        bool FREE_VERSION = true;
        /// <summary>
        /// Positions of the OCSP and CRL pages in tabControl as laid out before any page is
        /// removed. They are read only in Form1_Load, while both pages are still present.
        /// </summary>
        private const int OCSP_TAB_INDEX = 0;
        private const int CRL_TAB_INDEX = 1;
        private const int RESULT_TAB_INDEX = 3;
        /// <summary>
        /// Positions in treeViewImages, used as ImageIndex values for tree nodes. The same image
        /// list is also assigned as the SmallImageList of each test case's result list view.
        /// </summary>
        private const int PASS_IMAGE_INDEX = 0;
        private const int FAIL_IMAGE_INDEX = 1;
        private const int UNKNOWN_IMAGE_INDEX = 2;
        private const int OCSP_IMAGE_INDEX = 3;
        private const int CRL_IMAGE_INDEX = 4;

        public Form1()
		{
			// Builds only the designer controls. The root nodes, settings and tree are filled
			// afterwards in Form1_Load, once these controls exist.
			InitializeComponent();
        }
        private void label2_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// A width of -2 makes a WinForms ListView column size itself to its header text; for the
        /// last column it stretches to fill the rest of the view. The list view must have at least
        /// one column, otherwise the index becomes -1 and the lookup throws.
        /// </summary>
        private void sizeLastColumn( ListView lv )
        {
            // resize the last column
            lv.Columns[lv.Columns.Count - 1].Width = -2;
        }

        private void certSubjectDNTextBox_TextChanged(object sender, EventArgs e)
        {

        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The roots are built here in code and kept in fields so that later rebuilds of the
            // tree reuse the same node objects.
            this.ocspRootNode = new TreeNode("OCSP Test Cases");
            this.ocspRootNode.ImageIndex = OCSP_IMAGE_INDEX;

            this.crlRootNode = new TreeNode("CRL Test Cases");
            this.crlRootNode.ImageIndex = CRL_IMAGE_INDEX;

            // The pages are captured by index now, while both are still in tabControl. Once
            // createCrlOrOcspTab removes one, indexes 0 and 1 no longer point to these pages.
            this.m_ocspTabPage = this.tabControl.TabPages[OCSP_TAB_INDEX];
            this.m_crlTabPage = this.tabControl.TabPages[CRL_TAB_INDEX];

            // Both panels are set to fill. populateSelectedTestCase later adds tabControl to the
            // split container's right pane and removes summaryPanel, so only one of them shows
            // there at a time.
            this.summaryPanel.Dock = DockStyle.Fill;
            this.tabControl.Dock = DockStyle.Fill;
            // Runs before m_settings is loaded, so it works against the freshly constructed, not
            // yet loaded settings object.
            this.populateSummaryPanel("Test Cases", true);

            // The form opens in read-only mode: the edit buttons are active and the apply buttons
            // and input controls are not.
            this.enableTestCase(false);

            // load settings info
            if (this.m_settings.load())
            {
                // Success and failure are only reported to the output list. In both cases
                // populateTestCases runs next with whatever m_settings holds.
                this.reportMsg("Loaded " + this.m_settings.getConfigFilename());
            }
            else
            {
                this.reportMsg("Could not load " + this.m_settings.getConfigFilename());
            }

            this.populateTestCases();
        }

        private void reportMsg(string msg)
        {
            // Each entry is prefixed with the current UTC time in the culture's long time format,
            // followed by a colon and the message.
            this.outputListBox.Items.Add(DateTime.UtcNow.ToLongTimeString() + ": " + msg);
            // Setting TopIndex to the last item scrolls the list so the newest message stays
            // visible.
            this.outputListBox.TopIndex = this.outputListBox.Items.Count - 1;
        }

        /// <summary>
        /// Passing true enables editing of the detail controls and false makes them read-only.
        /// Dependent inputs are enabled only when editing is on and their governing checkbox is
        /// ticked. The checkbox state is read at the moment of the call, so this must run after the
        /// checkboxes have been populated.
        /// </summary>
        private void enableTestCase(bool enable)
        {
            this.useProxyCheckBox.Enabled = enable;
            this.urlTextBox.ReadOnly = !enable;
            this.httpReqTypeComboBox.Enabled = enable;
            this.certCNTextBox.ReadOnly = !enable;
            this.certSubjectDNTextBox.ReadOnly = !enable;
            this.certIssuerDNTextBox.ReadOnly = !enable;
            this.chooseCertButton.Enabled = enable;
            // The certificate view button stays enabled in both modes, so a certificate can be
            // inspected without entering edit mode.
            this.viewCertButton.Enabled = true;
            this.expectedResultComboBox.Enabled = enable;
            this.emailOnErrorCheckBox.Enabled = enable;
            // The three email options depend on emailOnErrorCheckBox. For example, enable set to
            // true with that box unticked still leaves all three disabled.
            this.sendEveryCheckBox.Enabled = enable && this.emailOnErrorCheckBox.Checked;
            this.emailRecipientsButton.Enabled = enable && this.emailOnErrorCheckBox.Checked;
            this.emailSettingsButton.Enabled = enable && this.emailOnErrorCheckBox.Checked;
            this.intervalNumericUpDown.Enabled = enable;
            this.intervalTypeComboBox.Enabled = enable;
            this.notWeekendsCheckBox.Enabled = enable;
            // The edit and apply buttons are always opposite. In read-only mode all four edit
            // buttons are active and all four apply buttons inactive; edit mode reverses this.
            this.editButton.Enabled = this.editButton2.Enabled = this.editButton3.Enabled = this.editButton4.Enabled = !enable;
            this.applyButton.Enabled = this.applyButton2.Enabled = this.applyButton3.Enabled = this.applyButton4.Enabled = enable;
            this.eventLogCheckBox.Enabled = enable;
            this.responseReceivedInCheckBox.Enabled = enable;
            // Event log settings follow eventLogCheckBox, and the application settings button
            // follows runAppCheckBox, in the same way as the email options above.
            this.eventSettingsButton.Enabled = enable && this.eventLogCheckBox.Checked;
            this.appSettingsButton.Enabled = enable && this.runAppCheckBox.Checked;

            this.runAppCheckBox.Enabled = enable;
            // Each numeric or combo value is enabled only together with its own checkbox. For
            // example, the response time box needs responseReceivedInCheckBox ticked as well as
            // edit mode.
            this.responseReceivedMillisecsNumeric.Enabled = enable && this.responseReceivedInCheckBox.Checked;
            this.responseLifeTimeComboBox.Enabled = enable && this.responseLifetimeCheckBox.Checked;
            this.responseLifetimeSecsNumeric.Enabled = enable && this.responseLifetimeCheckBox.Checked;
            this.certExpiryDaysNumeric.Enabled = enable && this.certExpiryCheckBox.Checked;
            this.responseLifetimeCheckBox.Enabled = enable;
            this.includeNonceCheckBox.Enabled = enable;
            this.certExpiryCheckBox.Enabled = enable;
            this.certExpiryDaysNumeric.Enabled = enable && certExpiryCheckBox.Checked;


            // crl page
            this.crlUseProxyCheckBox.Enabled = enable;
            // The OCSP URL box is made read-only, but the CRL URI box is disabled outright.
            this.crlUriTextBox.Enabled = enable;
            this.crlLifetimeCheckBox.Enabled = enable;
            this.crlLifetimeMoreLessComboBox.Enabled = enable && this.crlLifetimeCheckBox.Checked;
            this.crlLifetimeNumeric.Enabled = enable && this.crlLifetimeCheckBox.Checked;
            this.crlLifetimeIntervalComboBox.Enabled = enable && this.crlLifetimeCheckBox.Checked;
            this.crlDownloadedInCheckBox.Enabled = enable;
            this.crlDownloadedInNumeric.Enabled = enable && this.crlDownloadedInCheckBox.Checked;
            this.crlSizeCheckBox.Enabled = enable;
            this.crlSizeMoreLessComboBox.Enabled = enable && this.crlSizeCheckBox.Checked;
            this.crlSizeNumeric.Enabled = enable && this.crlSizeCheckBox.Checked;
            this.crlUseNextCrlPublishDateCheckBox.Enabled = enable;
            this.crlVerifyCheckBox.Enabled = enable;
            this.crlCheckCertCheckBox.Enabled = enable;
            // All four check-certificate inputs, and its status combo, depend on
            // crlCheckCertCheckBox.
            this.crlCheckCertCommonNameTextBox.Enabled = enable && this.crlCheckCertCheckBox.Checked;
            this.crlCheckCertSubjectDnTextBox.Enabled = enable && this.crlCheckCertCheckBox.Checked;
            this.crlCheckCertIssuerDnTextBox.Enabled = enable && this.crlCheckCertCheckBox.Checked;
            this.crlChooseCheckCertButton.Enabled = enable && this.crlCheckCertCheckBox.Checked;
            // As on the OCSP page, the certificate view button on the CRL page stays enabled in
            // every mode.
            this.crlViewCheckCertButton.Enabled = true;
            this.crlCheckCertStatusComboBox.Enabled = enable && this.crlCheckCertCheckBox.Checked;
            // The issuer certificate chooser follows crlVerifyCheckBox, not crlCheckCertCheckBox.
            this.crlChooseIssuerCertButton.Enabled = enable && this.crlVerifyCheckBox.Checked;
        }


        /// <summary>
        /// Rebuilds the tree from m_settings.TestCases and prepares each case's own result list
        /// view for display in this form.
        /// </summary>
        private void populateTestCases()
        {
            try
            {
                // Clearing the tree detaches both roots, so they are added straight back before
                // any test case node is filed under them.
                this.testCaseTreeView.Nodes.Clear();
                this.testCaseTreeView.Nodes.Add(this.ocspRootNode);
                this.testCaseTreeView.Nodes.Add(this.crlRootNode);

                foreach (TestCaseSettings testCase in this.m_settings.TestCases)
                {
                    // The node's check box mirrors the case's Enabled flag. Every node starts with
                    // the unknown-result image.
                    TreeNode node = new TreeNode(testCase.TestCaseName);
                    node.Checked = testCase.Enabled;
                    node.ImageIndex = UNKNOWN_IMAGE_INDEX;

                    // Only cases of type OCSP go under the OCSP root; a case of any other type is
                    // filed under the CRL root.
                    if (TestCaseType.OCSP == testCase.TestCaseType)
                    {
                        this.ocspRootNode.Nodes.Add(node);
                    }
                    else
                    {
                        this.crlRootNode.Nodes.Add(node);
                    }

                    // initialize the list view
                    testCase.DataListView.SmallImageList = this.treeViewImages;
                    // Each case's list view gets this form's image list and double-click handler,
                    // because these list views belong to the test cases, not to the designer.
                    testCase.DataListView.DoubleClick += new EventHandler(this.resultsListView_DoubleClick);
                    if (TestCaseType.CRL == testCase.TestCaseType )
                    {
                        // For CRL cases the second and third columns are hidden by setting their
                        // width to zero instead of removing them. Column indexes therefore stay
                        // the same for both case types.
                        testCase.DataListView.Columns[1].Width = 0;
                        testCase.DataListView.Columns[2].Width = 0;
                    }
                }

                // Expanding the whole tree makes every test case visible under its root without
                // the user having to click.
                this.testCaseTreeView.ExpandAll();

                // select the first node
                if (this.testCaseTreeView.Nodes.Count > 1)
                {
                    // Nodes.Count counts only top-level nodes, which here are always the two
                    // roots. So the OCSP root is selected, and its caption is the name passed to
                    // GetTestCase.
                    this.testCaseTreeView.SelectedNode = this.testCaseTreeView.Nodes[0];
                    this.m_currentTestCase = this.m_settings.GetTestCase(this.testCaseTreeView.SelectedNode.Text);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with its message and swallowed, leaving the tree as far
                // as it had been built.
                ErrorLog.Write("[MC] There was an error populating the test cases.  " + ex.Message);
            }
        }

        /// <summary>
        /// Shows m_currentTestCase in the tab control: it puts the right type page in front, swaps
        /// the summary panel out, and copies each setting into its control, or fills in defaults
        /// when no case is set.
        /// </summary>
        private void populateSelectedTestCase()
        {
            try
            {
                // first create and remove the tabs according to whether it's an OCSP or CRL test case
                this.createCrlOrOcspTab();

                // set the control panel
                this.splitContainer.Panel2.Controls.Add(this.tabControl);
                // tabControl is added to the right pane before summaryPanel is removed from it, so
                // the pane ends up showing only the tabs.
                this.splitContainer.Panel2.Controls.Remove(this.summaryPanel);
                // With no current case every control gets a fixed default: 1 for the interval, 300
                // for the response time and lifetime boxes, 30 for the expiry days, and 10000, 5
                // and 10 for the CRL download, lifetime and size boxes.
                if (null == this.m_currentTestCase)
                {
                    this.useProxyCheckBox.Checked = false;
                    this.urlTextBox.Text = "";
                    this.httpReqTypeComboBox.Text = "POST";
                    this.populateCertDetails(null, null);
                    this.expectedResultComboBox.SelectedIndex = 0;
                    this.intervalNumericUpDown.Value = 1;
                    this.intervalTypeComboBox.SelectedIndex = 0;
                    this.emailOnErrorCheckBox.Checked = false;
                    this.sendEveryCheckBox.Checked = false;
                    this.notWeekendsCheckBox.Checked = false;
                    this.eventLogCheckBox.Checked = false;
                    this.responseReceivedInCheckBox.Checked = false;
                    this.responseReceivedMillisecsNumeric.Value = 300;
                    this.responseLifeTimeComboBox.SelectedIndex = 0;
                    this.responseLifetimeSecsNumeric.Value = 300;
                    this.includeNonceCheckBox.Checked = false;
                    this.responseLifetimeCheckBox.Checked = false;
                    this.runAppCheckBox.Checked = false;
                    this.certExpiryCheckBox.Checked = false;
                    this.certExpiryDaysNumeric.Value = 30;

                    // crl tab elements
                    this.crlUriTextBox.Text = "";
                    this.populateCrlCertDetails(null, null);
                    this.crlUseProxyCheckBox.Checked = false;
                    this.crlLifetimeCheckBox.Checked = false;
                    // Index 1 of the CRL more/less combos is the same index the stored-case branch
                    // chooses when its more-than flag is true.
                    this.crlLifetimeMoreLessComboBox.SelectedIndex = 1;
                    this.crlLifetimeIntervalComboBox.SelectedIndex = 0;
                    this.crlLifetimeNumeric.Value = 5;
                    this.crlDownloadedInCheckBox.Checked = false;
                    this.crlDownloadedInNumeric.Value = 10000;
                    this.crlSizeCheckBox.Checked = false;
                    this.crlUseNextCrlPublishDateCheckBox.Checked = false;
                    this.crlVerifyCheckBox.Checked = false;
                    this.crlSizeMoreLessComboBox.SelectedIndex = 1;
                    this.crlSizeNumeric.Value = 10;
                    this.crlCheckCertCheckBox.Checked = false;
                    this.crlCheckCertStatusComboBox.SelectedIndex = 0;
                    this.crlIssuerDnTextBox.Text = "";
                }
                else
                {
                    this.useProxyCheckBox.Checked = this.m_currentTestCase.UseProxy;
                    this.urlTextBox.Text = this.m_currentTestCase.Url;

                    // Only GET maps to "GET"; any other request method shows as "POST".
                    this.httpReqTypeComboBox.Text = (HttpReqMethod.GET == this.m_currentTestCase.HttpRequestMethod ? "GET" : "POST");

                    this.populateCertDetails(this.m_currentTestCase.Certificate, this.m_currentTestCase.IssuerCertificate);
                    // Enum values are cast straight to combo indexes, so each combo's item order
                    // must match its enum's order. A value past the last item makes SelectedIndex
                    // throw ArgumentOutOfRangeException.
                    this.expectedResultComboBox.SelectedIndex = (int)this.m_currentTestCase.ExpectedResult;
                    // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside
                    // Minimum..Maximum. The catch below logs it, and every control after the
                    // failing one keeps its previous contents.
                    this.intervalNumericUpDown.Value = this.m_currentTestCase.Interval;
                    this.intervalTypeComboBox.SelectedIndex = (int)this.m_currentTestCase.IntervalType;
                    this.emailOnErrorCheckBox.Checked = this.m_currentTestCase.EmailOnFail;
                    this.sendEveryCheckBox.Checked = this.m_currentTestCase.SendEmailEveryError;
                    this.notWeekendsCheckBox.Checked = this.m_currentTestCase.DontRunAtWeekends;
                    this.eventLogCheckBox.Checked = this.m_currentTestCase.LogToEventLog;
                    this.responseReceivedInCheckBox.Checked = this.m_currentTestCase.ResponseReceivedWithinCheck;
                    this.responseReceivedMillisecsNumeric.Value = this.m_currentTestCase.ResponseWithinMillisecs;
                    // A true flag selects index 1 and false selects index 0. The CRL lifetime and
                    // size combos below use the same rule.
                    this.responseLifeTimeComboBox.SelectedIndex = (this.m_currentTestCase.ResponseLifetimeMustBeGreaterThan ? 1 : 0);
                    this.responseLifetimeSecsNumeric.Value = this.m_currentTestCase.ResponseLifetimeSecs;
                    this.includeNonceCheckBox.Checked = this.m_currentTestCase.SendNonce;
                    this.responseLifetimeCheckBox.Checked = this.m_currentTestCase.ResponseLifeTimeCheck;
                    this.runAppCheckBox.Checked = this.m_currentTestCase.RunScriptOnError;
                    this.certExpiryCheckBox.Checked = this.m_currentTestCase.CertExpiryCheck;
                    this.certExpiryDaysNumeric.Value = this.m_currentTestCase.CertExpiryDays;

                    // crl tab
                    this.crlUriTextBox.Text = this.m_currentTestCase.CrlUri;
                    this.populateCrlCertDetails(this.m_currentTestCase.CrlCertificate, this.m_currentTestCase.CrlIssuerCertificate);
                    this.crlUseProxyCheckBox.Checked = this.m_currentTestCase.CrlUseProxy;
                    this.crlLifetimeCheckBox.Checked = this.m_currentTestCase.CrlLifetimeCheck;
                    this.crlLifetimeMoreLessComboBox.SelectedIndex = (this.m_currentTestCase.CrlLifetimeMoreThan ? 1 : 0);
                    // Three-way mapping: DAYS gives index 0, HOURS gives index 1, and any other
                    // unit gives index 2.
                    this.crlLifetimeIntervalComboBox.SelectedIndex = (IntervalType.DAYS == this.m_currentTestCase.CrlLifetimeUnits ? 0 : (IntervalType.HOURS == this.m_currentTestCase.CrlLifetimeUnits ? 1 : 2));
                    this.crlLifetimeNumeric.Value = this.m_currentTestCase.CrlLifetimeValue;
                    this.crlDownloadedInCheckBox.Checked = this.m_currentTestCase.CrlDownloadedWithinCheck;
                    this.crlDownloadedInNumeric.Value = this.m_currentTestCase.CrlDownloadedMilliSecs;
                    this.crlSizeCheckBox.Checked = this.m_currentTestCase.CrlSizeCheck;
                    this.crlUseNextCrlPublishDateCheckBox.Checked = this.m_currentTestCase.CrlUseNextCrlPublishDate;
                    this.crlVerifyCheckBox.Checked = this.m_currentTestCase.CrlVerifySignature;
                    this.crlSizeMoreLessComboBox.SelectedIndex = (this.m_currentTestCase.CrSizeMoreThan ? 1 : 0);
                    this.crlSizeNumeric.Value = this.m_currentTestCase.CrlSizeKiloBytes;
                    this.crlCheckCertCheckBox.Checked = this.m_currentTestCase.CrlCheckCert;
                    // Only SUCCESS_GOOD selects index 0; every other expected status shows as
                    // index 1.
                    this.crlCheckCertStatusComboBox.SelectedIndex = (ExpectedResults.SUCCESS_GOOD == this.m_currentTestCase.CrlCheckCertExpectedStatus ? 0 : 1);

                    // setListView is called only here, for an actual test case, and not in the
                    // null branch above.
                    this.setListView();
                }
            }
            catch (Exception ex)
            {
                // As in populateTestCases, the error is logged with a "[MC]" prefix and swallowed,
                // so the form stays open with whatever the controls held at the point of failure.
                ErrorLog.Write("[MC] There was an error populating the selected test case.  " + ex.Message);
            }
        }

        /// <summary>
        /// Asks for a name and type, builds a new TestCaseSettings from them, adds it to the tree
        /// and to m_settings, and opens it in edit mode with the URL box focused. If the dialog is
        /// cancelled nothing changes.
        /// </summary>
        private void addNewTestCase()
        {
            try
            {
                // The dialog is given the current m_settings before it is shown.
                NewTestCaseForm testCaseForm = new NewTestCaseForm();
                testCaseForm.Settings = this.m_settings;
                if (DialogResult.OK == testCaseForm.ShowDialog())
                {
                    // data list view is not setup until the test case settings screen is done, so do it
                    // here now.
                    this.m_addingTestCase = true;
                    // Only the name and type come from the dialog; every other setting starts at
                    // whatever a new TestCaseSettings holds.
                    this.m_currentTestCase = new TestCaseSettings();
                    this.m_currentTestCase.TestCaseName = testCaseForm.TestCaseName;
                    this.m_currentTestCase.TestCaseType = testCaseForm.TestCaseType;
                    // setupListView must run first, because the next lines configure
                    // DataListView's image list, double-click handler and column widths.
                    this.m_currentTestCase.setupListView();
                    this.m_currentTestCase.DataListView.SmallImageList = this.treeViewImages;
                    this.m_currentTestCase.DataListView.DoubleClick += new EventHandler(this.resultsListView_DoubleClick);
                    if (TestCaseType.CRL == this.m_currentTestCase.TestCaseType)
                    {
                        // This hides the same two columns that populateTestCases hides for CRL
                        // cases loaded from settings.
                        this.m_currentTestCase.DataListView.Columns[1].Width = 0;
                        this.m_currentTestCase.DataListView.Columns[2].Width = 0;
                    }

                    // create the node in the tree for this test case
                    TreeNode node = new TreeNode(testCaseForm.TestCaseName);
                    // A new case starts enabled in the tree, whatever its stored Enabled value is.
                    node.Checked = true;

                    // add the new item to the tree here
                    if (TestCaseType.CRL == this.m_currentTestCase.TestCaseType)
                    {
                        this.crlRootNode.Nodes.Add(node);
                    }
                    else
                    {
                        this.ocspRootNode.Nodes.Add(node);
                    }

                    // The order matters. The node is selected and the case stored first,
                    // populateSelectedTestCase fills the controls, and enableTestCase(true) runs
                    // last, so dependent inputs are enabled from the freshly set checkboxes.
                    this.testCaseTreeView.SelectedNode = node;
                    this.m_settings.AddTestCase(this.m_currentTestCase);
                    this.populateSelectedTestCase();
                    this.enableTestCase(true);
                    this.urlTextBox.Focus();
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("[MC] There was an error adding a new test case.  " + ex.Message);
            }
        }

        /// <summary>
        /// Makes sure position 0 of tabControl holds the page for the current case's type and that
        /// the other type's page is absent. With no current case the pages are left exactly as they
        /// are.
        /// </summary>
        private void createCrlOrOcspTab()
        {
            // The selection is read before any page is removed or inserted, so the check below
            // reflects the tab the user was actually on.
            int index = this.tabControl.SelectedIndex;

            if (null != this.m_currentTestCase)
            {
                if (TestCaseType.CRL == this.m_currentTestCase.TestCaseType)
                {
                    this.tabControl.TabPages.Remove(this.m_ocspTabPage);
                    // The page is inserted only if it is missing, so repeated calls never add it
                    // twice. Either way it ends up at position 0.
                    if (!this.tabControl.TabPages.Contains(this.m_crlTabPage))
                    {
                        this.tabControl.TabPages.Insert(0, this.m_crlTabPage);
                    }
                }
                else
                {
                    this.tabControl.TabPages.Remove(this.m_crlTabPage);
                    if (!this.tabControl.TabPages.Contains(this.m_ocspTabPage))
                    {
                        this.tabControl.TabPages.Insert(0, this.m_ocspTabPage);
                    }
                }

                // Example: a user on the first tab of an OCSP case selects a CRL case. index is 0,
                // the OCSP page is removed, the CRL page is inserted at 0, and tab 0 is selected,
                // so the CRL settings show. If the user was on a later tab and no case is being
                // added, no selection is forced.
                if (this.m_addingTestCase || index == 0)
                {
                    this.tabControl.SelectTab(0);
                }
            }
        }

        /// <summary>
        /// After the user confirms, the in-memory settings and every test case are dropped and the
        /// window returns to an empty, read-only state. If the user does not confirm, nothing
        /// changes.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == NotifyForm.ShowMessage( "Confirm New", "This action will erase all current test cases and clear all settings.  Are you sure you want to continue?", true))
            {
                // A fresh ConfigSettings replaces the old one, so test cases added afterwards go
                // into the new instance.
                this.m_settings = new ConfigSettings();
                this.testCaseTreeView.Nodes.Clear();
                // The roots stay in the tree, empty, so new test cases are filed under them.
                this.ocspRootNode.Nodes.Clear();
                this.crlRootNode.Nodes.Clear();
                this.testCaseTreeView.Nodes.Add(this.ocspRootNode);
                this.testCaseTreeView.Nodes.Add(this.crlRootNode);
                // With m_currentTestCase null, populateSelectedTestCase resets every control to
                // its defaults, and enableTestCase(false) then locks them.
                this.m_currentTestCase = null;
                this.populateSelectedTestCase();
                this.enableTestCase(false);
            }
        }

        private void newURLToolStripButton_Click(object sender, EventArgs e)
        {
            // With FREE_VERSION true, adding is refused once the total of OCSP and CRL cases
            // reaches two. For example, with one case Count > 1 is false and a second case can be
            // added; with two cases the message shows and the method returns. If m_settings or its
            // list is null, the limit is not applied.
            if (FREE_VERSION && null != this.m_settings && null != this.m_settings.TestCases
                 && this.m_settings.TestCases.Count > 1)
            {
                MessageBox.Show("The free version only allows 2 test cases to be configured.", "Free Version Limit Reached",
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                  
                return;
            }
            this.addNewTestCase();
        }
    }
}
