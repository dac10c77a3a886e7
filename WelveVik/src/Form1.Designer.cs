using System;
using System.Windows.Forms;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Security.Cryptography;
using OCSPMonDataLib;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;

namespace WelveVik
{
    public partial class Form1 : Form
    {

        #region window stuff

        /// <summary>
        /// Only checkServiceTimer starts enabled (every 6000 ms); each tab's Edit, Apply and Cancel
        /// buttons share one handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            panel1 = new Panel();
            panel16 = new Panel();
            panel13 = new Panel();
            panel15 = new Panel();
            versionLabel = new Label();
            panel14 = new Panel();
            statusStrip1 = new StatusStrip();
            toolStripServerStatus = new ToolStripStatusLabel();
            toolStripChanges = new ToolStripStatusLabel();
            menuStrip1 = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            newToolStripMenuItem = new ToolStripMenuItem();
            saveToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            newTestCaseToolStripMenuItem = new ToolStripMenuItem();
            deleteTestCaseToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            exitToolStripMenuItem = new ToolStripMenuItem();
            viewToolStripMenuItem = new ToolStripMenuItem();
            viewLogToolStripMenuItem = new ToolStripMenuItem();
            revocationCheckLogToolStripMenuItem = new ToolStripMenuItem();
            gotoLogFileDirectoryToolStripMenuItem = new ToolStripMenuItem();
            webPageSummaryToolStripMenuItem = new ToolStripMenuItem();
            serviceToolStripMenuItem = new ToolStripMenuItem();
            startToolStripMenuItem = new ToolStripMenuItem();
            stopToolStripMenuItem = new ToolStripMenuItem();
            toolsToolStripMenuItem = new ToolStripMenuItem();
            emailServerSettingsToolStripMenuItem = new ToolStripMenuItem();
            proxySettingsToolStripMenuItem = new ToolStripMenuItem();
            webpageSettingsToolStripMenuItem = new ToolStripMenuItem();
            globalSettingsToolStripMenuItem = new ToolStripMenuItem();
            loggingSettingsToolStripMenuItem = new ToolStripMenuItem();
            panel2 = new Panel();
            panel3 = new Panel();
            outputListBox = new ListBox();
            splitContainer = new SplitContainer();
            testCaseTreeView = new TreeView();
            testCaseContextMenu = new ContextMenuStrip(components);
            newTestCaseToolStripMenuItem1 = new ToolStripMenuItem();
            deleteTestCaseToolStripMenuItem1 = new ToolStripMenuItem();
            renameToolStripMenuItem = new ToolStripMenuItem();
            treeViewImages = new ImageList(components);
            summaryPanel = new Panel();
            testCaseSummaryListBox = new ListBox();
            panel34 = new Panel();
            summaryPanelLabel = new Label();
            tabControl = new TabControl();
            settingsTabPage = new TabPage();
            settingsPanel = new Panel();
            testGroupBox = new GroupBox();
            label9 = new Label();
            certExpiryCheckBox = new CheckBox();
            label7 = new Label();
            certExpiryDaysNumeric = new NumericUpDown();
            responseReceivedInCheckBox = new CheckBox();
            responseLifetimeCheckBox = new CheckBox();
            responseLifeTimeComboBox = new ComboBox();
            label3 = new Label();
            label15 = new Label();
            responseLifetimeSecsNumeric = new NumericUpDown();
            expectedResultComboBox = new ComboBox();
            label11 = new Label();
            responseReceivedMillisecsNumeric = new NumericUpDown();
            panel20 = new Panel();
            requestGroupBox = new GroupBox();
            includeNonceCheckBox = new CheckBox();
            spacerPanel1 = new Panel();
            certGroupBox = new GroupBox();
            certCNTextBox = new TextBox();
            label6 = new Label();
            viewCertButton = new Button();
            certIssuerDNTextBox = new TextBox();
            certSubjectDNTextBox = new TextBox();
            chooseCertButton = new Button();
            label4 = new Label();
            label2 = new Label();
            urlPanel = new Panel();
            label18 = new Label();
            httpReqTypeComboBox = new ComboBox();
            panel11 = new Panel();
            useProxyCheckBox = new CheckBox();
            urlTextBox = new TextBox();
            label1 = new Label();
            panel4 = new Panel();
            cancelButton = new Button();
            panel29 = new Panel();
            editButton = new Button();
            panel5 = new Panel();
            applyButton = new Button();
            crlSettingsTabPage = new TabPage();
            panel19 = new Panel();
            panel23 = new Panel();
            groupBox3 = new GroupBox();
            crlCheckCertCheckBox = new CheckBox();
            label12 = new Label();
            crlCheckCertStatusComboBox = new ComboBox();
            crlCheckCertCommonNameTextBox = new TextBox();
            label21 = new Label();
            crlViewCheckCertButton = new Button();
            crlCheckCertIssuerDnTextBox = new TextBox();
            crlCheckCertSubjectDnTextBox = new TextBox();
            crlChooseCheckCertButton = new Button();
            label22 = new Label();
            label23 = new Label();
            panel24 = new Panel();
            groupBox4 = new GroupBox();
            label17 = new Label();
            crlIssuerDnTextBox = new TextBox();
            label16 = new Label();
            crlChooseIssuerCertButton = new Button();
            crlVerifyCheckBox = new CheckBox();
            crlUseNextCrlPublishDateCheckBox = new CheckBox();
            crlLifetimeIntervalComboBox = new ComboBox();
            crlLifetimeCheckBox = new CheckBox();
            crlLifetimeMoreLessComboBox = new ComboBox();
            crlLifetimeNumeric = new NumericUpDown();
            crlSizeCheckBox = new CheckBox();
            crlSizeMoreLessComboBox = new ComboBox();
            label25 = new Label();
            crlSizeNumeric = new NumericUpDown();
            crlDownloadedInCheckBox = new CheckBox();
            label26 = new Label();
            crlDownloadedInNumeric = new NumericUpDown();
            panel25 = new Panel();
            testDownloadButton = new Button();
            label10 = new Label();
            panel26 = new Panel();
            crlUseProxyCheckBox = new CheckBox();
            crlUriTextBox = new TextBox();
            label28 = new Label();
            panel27 = new Panel();
            cancelButton2 = new Button();
            panel30 = new Panel();
            editButton2 = new Button();
            panel28 = new Panel();
            applyButton2 = new Button();
            testFreqTabPage = new TabPage();
            label14 = new Label();
            panel12 = new Panel();
            cancelButton3 = new Button();
            panel31 = new Panel();
            editButton3 = new Button();
            panel18 = new Panel();
            applyButton3 = new Button();
            notWeekendsCheckBox = new CheckBox();
            intervalTypeComboBox = new ComboBox();
            intervalNumericUpDown = new NumericUpDown();
            label5 = new Label();
            failureActionsTabPage = new TabPage();
            panel21 = new Panel();
            cancelButton4 = new Button();
            panel32 = new Panel();
            editButton4 = new Button();
            panel22 = new Panel();
            applyButton4 = new Button();
            testFailureGroupBox = new GroupBox();
            eventSettingsButton = new Button();
            appSettingsButton = new Button();
            emailSettingsButton = new Button();
            eventLogCheckBox = new CheckBox();
            emailOnErrorCheckBox = new CheckBox();
            sendEveryCheckBox = new CheckBox();
            emailRecipientsButton = new Button();
            runAppCheckBox = new CheckBox();
            panel17 = new Panel();
            label13 = new Label();
            resultsTabPage = new TabPage();
            resultsListView = new ListView();
            timeHeader = new ColumnHeader();
            receivedHeader = new ColumnHeader();
            expectedHeader = new ColumnHeader();
            resultsHeader = new ColumnHeader();
            panel8 = new Panel();
            panel7 = new Panel();
            viewLogButton = new Button();
            panel9 = new Panel();
            clearButton = new Button();
            panel6 = new Panel();
            label8 = new Label();
            panel10 = new Panel();
            updateIndicatorPanel = new Panel();
            toolStrip = new ToolStrip();
            newTestCaseToolStripButton = new ToolStripButton();
            deleteTestCaseToolStripButton = new ToolStripButton();
            renameTestCaseToolStripButton = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            startServerToolStripButton = new ToolStripButton();
            stopServerToolStripButton = new ToolStripButton();
            toolStripSeparator4 = new ToolStripSeparator();
            viewServiceLogToolStripButton = new ToolStripButton();
            viewRevCheckLogsToolStripButton = new ToolStripButton();
            toolStripSeparator5 = new ToolStripSeparator();
            showWebSummaryToolStripButton = new ToolStripButton();
            toolStripSeparator6 = new ToolStripSeparator();
            emailServerSettingsToolStripButton = new ToolStripButton();
            proxySettingsToolStripButton = new ToolStripButton();
            webPageToolStripButton = new ToolStripButton();
            globalSettingsToolStripButton = new ToolStripButton();
            helpToolStripButton = new ToolStripButton();
            dataUpdateTimer = new System.Windows.Forms.Timer(components);
            imageDisplayTimer = new System.Windows.Forms.Timer(components);
            checkServiceTimer = new System.Windows.Forms.Timer(components);
            panel1.SuspendLayout();
            panel13.SuspendLayout();
            panel15.SuspendLayout();
            statusStrip1.SuspendLayout();
            menuStrip1.SuspendLayout();
            panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            testCaseContextMenu.SuspendLayout();
            summaryPanel.SuspendLayout();
            panel34.SuspendLayout();
            tabControl.SuspendLayout();
            settingsTabPage.SuspendLayout();
            settingsPanel.SuspendLayout();
            testGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)certExpiryDaysNumeric).BeginInit();
            ((System.ComponentModel.ISupportInitialize)responseLifetimeSecsNumeric).BeginInit();
            ((System.ComponentModel.ISupportInitialize)responseReceivedMillisecsNumeric).BeginInit();
            requestGroupBox.SuspendLayout();
            certGroupBox.SuspendLayout();
            urlPanel.SuspendLayout();
            panel4.SuspendLayout();
            crlSettingsTabPage.SuspendLayout();
            panel19.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)crlLifetimeNumeric).BeginInit();
            ((System.ComponentModel.ISupportInitialize)crlSizeNumeric).BeginInit();
            ((System.ComponentModel.ISupportInitialize)crlDownloadedInNumeric).BeginInit();
            panel25.SuspendLayout();
            panel27.SuspendLayout();
            testFreqTabPage.SuspendLayout();
            panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)intervalNumericUpDown).BeginInit();
            failureActionsTabPage.SuspendLayout();
            panel21.SuspendLayout();
            testFailureGroupBox.SuspendLayout();
            panel17.SuspendLayout();
            resultsTabPage.SuspendLayout();
            panel7.SuspendLayout();
            panel6.SuspendLayout();
            toolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.White;
            panel1.BorderStyle = BorderStyle.Fixed3D;
            panel1.Controls.Add(panel16);
            panel1.Controls.Add(panel13);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 45);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1350, 54);
            panel1.TabIndex = 0;
            // 
            // panel16
            // 
            panel16.BackgroundImage = WelveVik.Properties.Resources.CRLOCSPMonitorText;
            panel16.BackgroundImageLayout = ImageLayout.Stretch;
            panel16.Location = new System.Drawing.Point(9, -2);
            panel16.Name = "panel16";
            panel16.Size = new System.Drawing.Size(322, 52);
            panel16.TabIndex = 4;
            // 
            // panel13
            // 
            panel13.Controls.Add(panel15);
            panel13.Controls.Add(panel14);
            panel13.Dock = DockStyle.Right;
            panel13.Location = new System.Drawing.Point(1098, 0);
            panel13.Name = "panel13";
            panel13.Size = new System.Drawing.Size(248, 50);
            panel13.TabIndex = 3;
            // 
            // panel15
            // 
            panel15.Controls.Add(versionLabel);
            panel15.Dock = DockStyle.Top;
            panel15.Location = new System.Drawing.Point(0, 0);
            panel15.Name = "panel15";
            panel15.Size = new System.Drawing.Size(248, 23);
            panel15.TabIndex = 1;
            // 
            // versionLabel
            // 
            versionLabel.AutoSize = true;
            versionLabel.Dock = DockStyle.Right;
            versionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            versionLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            versionLabel.Location = new System.Drawing.Point(174, 0);
            versionLabel.Margin = new Padding(2, 0, 2, 0);
            versionLabel.Name = "versionLabel";
            versionLabel.Size = new System.Drawing.Size(74, 16);
            versionLabel.TabIndex = 2;
            versionLabel.Text = "Version 2.0";
            versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel14
            // 
            panel14.BackgroundImage = WelveVik.Properties.Resources.teltalin_no_text;
            panel14.BackgroundImageLayout = ImageLayout.Stretch;
            panel14.Dock = DockStyle.Bottom;
            panel14.Location = new System.Drawing.Point(0, 28);
            panel14.Name = "panel14";
            panel14.Size = new System.Drawing.Size(248, 22);
            panel14.TabIndex = 0;
            // 
            // statusStrip1
            // 
            statusStrip1.ImageScalingSize = new System.Drawing.Size(28, 28);
            statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripServerStatus, toolStripChanges });
            statusStrip1.Location = new System.Drawing.Point(0, 846);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(1350, 22);
            statusStrip1.TabIndex = 2;
            statusStrip1.Text = "statusStrip1";
            // 
            // toolStripServerStatus
            // 
            toolStripServerStatus.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            toolStripServerStatus.ForeColor = System.Drawing.Color.DimGray;
            toolStripServerStatus.Name = "toolStripServerStatus";
            toolStripServerStatus.RightToLeft = RightToLeft.No;
            toolStripServerStatus.Size = new System.Drawing.Size(149, 17);
            toolStripServerStatus.Text = "Checking Server Status";
            // 
            // toolStripChanges
            // 
            toolStripChanges.Name = "toolStripChanges";
            toolStripChanges.Size = new System.Drawing.Size(1186, 17);
            toolStripChanges.Spring = true;
            toolStripChanges.Text = "No Changes Made";
            toolStripChanges.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            toolStripChanges.TextDirection = ToolStripTextDirection.Horizontal;
            // 
            // menuStrip1
            // 
            menuStrip1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            menuStrip1.ImageScalingSize = new System.Drawing.Size(28, 28);
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, viewToolStripMenuItem, serviceToolStripMenuItem, toolsToolStripMenuItem });
            menuStrip1.Location = new System.Drawing.Point(0, 99);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(1350, 25);
            menuStrip1.TabIndex = 3;
            menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newToolStripMenuItem, saveToolStripMenuItem, toolStripSeparator2, newTestCaseToolStripMenuItem, deleteTestCaseToolStripMenuItem, toolStripSeparator1, exitToolStripMenuItem });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new System.Drawing.Size(39, 21);
            fileToolStripMenuItem.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            newToolStripMenuItem.Image = WelveVik.Properties.Resources.label_black_new;
            newToolStripMenuItem.Name = "newToolStripMenuItem";
            newToolStripMenuItem.Size = new System.Drawing.Size(184, 34);
            newToolStripMenuItem.Text = "New";
            newToolStripMenuItem.Click += newToolStripMenuItem_Click;
            // 
            // saveToolStripMenuItem
            // 
            saveToolStripMenuItem.Image = WelveVik.Properties.Resources.save;
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.Size = new System.Drawing.Size(184, 34);
            saveToolStripMenuItem.Text = "Save";
            saveToolStripMenuItem.Click += saveToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
            // 
            // newTestCaseToolStripMenuItem
            // 
            newTestCaseToolStripMenuItem.Image = WelveVik.Properties.Resources.KAddIcon1;
            newTestCaseToolStripMenuItem.Name = "newTestCaseToolStripMenuItem";
            newTestCaseToolStripMenuItem.Size = new System.Drawing.Size(184, 34);
            newTestCaseToolStripMenuItem.Text = "New Test Case";
            newTestCaseToolStripMenuItem.Click += newTestCaseToolStripMenuItem_Click;
            // 
            // deleteTestCaseToolStripMenuItem
            // 
            deleteTestCaseToolStripMenuItem.Image = WelveVik.Properties.Resources.KMinusIcon1;
            deleteTestCaseToolStripMenuItem.Name = "deleteTestCaseToolStripMenuItem";
            deleteTestCaseToolStripMenuItem.Size = new System.Drawing.Size(184, 34);
            deleteTestCaseToolStripMenuItem.Text = "Delete Test Case";
            deleteTestCaseToolStripMenuItem.Click += deleteTestCaseToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(181, 6);
            // 
            // exitToolStripMenuItem
            // 
            exitToolStripMenuItem.Image = WelveVik.Properties.Resources.exit;
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.Size = new System.Drawing.Size(184, 34);
            exitToolStripMenuItem.Text = "Exit";
            exitToolStripMenuItem.Click += exitToolStripMenuItem_Click;
            // 
            // viewToolStripMenuItem
            // 
            viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { viewLogToolStripMenuItem, revocationCheckLogToolStripMenuItem, gotoLogFileDirectoryToolStripMenuItem, webPageSummaryToolStripMenuItem });
            viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            viewToolStripMenuItem.Size = new System.Drawing.Size(47, 21);
            viewToolStripMenuItem.Text = "View";
            // 
            // viewLogToolStripMenuItem
            // 
            viewLogToolStripMenuItem.Image = WelveVik.Properties.Resources.log1;
            viewLogToolStripMenuItem.Name = "viewLogToolStripMenuItem";
            viewLogToolStripMenuItem.Size = new System.Drawing.Size(223, 34);
            viewLogToolStripMenuItem.Text = "Service Log";
            viewLogToolStripMenuItem.Click += viewLogToolStripMenuItem_Click;
            // 
            // revocationCheckLogToolStripMenuItem
            // 
            revocationCheckLogToolStripMenuItem.Image = WelveVik.Properties.Resources.log2;
            revocationCheckLogToolStripMenuItem.Name = "revocationCheckLogToolStripMenuItem";
            revocationCheckLogToolStripMenuItem.Size = new System.Drawing.Size(223, 34);
            revocationCheckLogToolStripMenuItem.Text = "Revocation Check Logs";
            revocationCheckLogToolStripMenuItem.Click += revocationCheckLogToolStripMenuItem_Click;
            // 
            // gotoLogFileDirectoryToolStripMenuItem
            // 
            gotoLogFileDirectoryToolStripMenuItem.Image = WelveVik.Properties.Resources.open_folder;
            gotoLogFileDirectoryToolStripMenuItem.Name = "gotoLogFileDirectoryToolStripMenuItem";
            gotoLogFileDirectoryToolStripMenuItem.Size = new System.Drawing.Size(223, 34);
            gotoLogFileDirectoryToolStripMenuItem.Text = "Goto Log File Directory";
            gotoLogFileDirectoryToolStripMenuItem.Click += gotoLogFileDirectoryToolStripMenuItem_Click;
            // 
            // webPageSummaryToolStripMenuItem
            // 
            webPageSummaryToolStripMenuItem.Image = WelveVik.Properties.Resources.web;
            webPageSummaryToolStripMenuItem.Name = "webPageSummaryToolStripMenuItem";
            webPageSummaryToolStripMenuItem.Size = new System.Drawing.Size(223, 34);
            webPageSummaryToolStripMenuItem.Text = "Web Page Summary";
            webPageSummaryToolStripMenuItem.Click += webPageSummaryToolStripMenuItem_Click;
            // 
            // serviceToolStripMenuItem
            // 
            serviceToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { startToolStripMenuItem, stopToolStripMenuItem });
            serviceToolStripMenuItem.Name = "serviceToolStripMenuItem";
            serviceToolStripMenuItem.Size = new System.Drawing.Size(57, 21);
            serviceToolStripMenuItem.Text = "Server";
            // 
            // startToolStripMenuItem
            // 
            startToolStripMenuItem.Image = WelveVik.Properties.Resources.KPlayIcon1;
            startToolStripMenuItem.Name = "startToolStripMenuItem";
            startToolStripMenuItem.Size = new System.Drawing.Size(115, 34);
            startToolStripMenuItem.Text = "Start";
            startToolStripMenuItem.Click += startToolStripMenuItem_Click;
            // 
            // stopToolStripMenuItem
            // 
            stopToolStripMenuItem.Image = WelveVik.Properties.Resources.KStopIcon1;
            stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            stopToolStripMenuItem.Size = new System.Drawing.Size(115, 34);
            stopToolStripMenuItem.Text = "Stop";
            stopToolStripMenuItem.Click += stopToolStripMenuItem_Click;
            // 
            // toolsToolStripMenuItem
            // 
            toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { emailServerSettingsToolStripMenuItem, proxySettingsToolStripMenuItem, webpageSettingsToolStripMenuItem, globalSettingsToolStripMenuItem, loggingSettingsToolStripMenuItem });
            toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            toolsToolStripMenuItem.Size = new System.Drawing.Size(51, 21);
            toolsToolStripMenuItem.Text = "Tools";
            // 
            // emailServerSettingsToolStripMenuItem
            // 
            emailServerSettingsToolStripMenuItem.Image = WelveVik.Properties.Resources.email;
            emailServerSettingsToolStripMenuItem.Name = "emailServerSettingsToolStripMenuItem";
            emailServerSettingsToolStripMenuItem.Size = new System.Drawing.Size(210, 34);
            emailServerSettingsToolStripMenuItem.Text = "Email Server Settings";
            emailServerSettingsToolStripMenuItem.Click += emailServerSettingsToolStripMenuItem_Click;
            // 
            // proxySettingsToolStripMenuItem
            // 
            proxySettingsToolStripMenuItem.Image = WelveVik.Properties.Resources.server;
            proxySettingsToolStripMenuItem.Name = "proxySettingsToolStripMenuItem";
            proxySettingsToolStripMenuItem.Size = new System.Drawing.Size(210, 34);
            proxySettingsToolStripMenuItem.Text = "Proxy Settings";
            proxySettingsToolStripMenuItem.Click += proxySettingsToolStripMenuItem_Click;
            // 
            // webpageSettingsToolStripMenuItem
            // 
            webpageSettingsToolStripMenuItem.Image = WelveVik.Properties.Resources.web;
            webpageSettingsToolStripMenuItem.Name = "webpageSettingsToolStripMenuItem";
            webpageSettingsToolStripMenuItem.Size = new System.Drawing.Size(210, 34);
            webpageSettingsToolStripMenuItem.Text = "Webpage Settings";
            webpageSettingsToolStripMenuItem.Click += webpageSettingsToolStripMenuItem_Click;
            // 
            // globalSettingsToolStripMenuItem
            // 
            globalSettingsToolStripMenuItem.Image = WelveVik.Properties.Resources.system_config_services;
            globalSettingsToolStripMenuItem.Name = "globalSettingsToolStripMenuItem";
            globalSettingsToolStripMenuItem.Size = new System.Drawing.Size(210, 34);
            globalSettingsToolStripMenuItem.Text = "Global Settings";
            globalSettingsToolStripMenuItem.Click += globalSettingsToolStripMenuItem_Click;
            // 
            // loggingSettingsToolStripMenuItem
            // 
            loggingSettingsToolStripMenuItem.Image = WelveVik.Properties.Resources.log2;
            loggingSettingsToolStripMenuItem.Name = "loggingSettingsToolStripMenuItem";
            loggingSettingsToolStripMenuItem.Size = new System.Drawing.Size(210, 34);
            loggingSettingsToolStripMenuItem.Text = "Logging Settings";
            loggingSettingsToolStripMenuItem.Click += loggingSettingsToolStripMenuItem_Click;
            // 
            // panel2
            // 
            panel2.Dock = DockStyle.Left;
            panel2.Location = new System.Drawing.Point(0, 124);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(15, 722);
            panel2.TabIndex = 4;
            // 
            // panel3
            // 
            panel3.Controls.Add(outputListBox);
            panel3.Dock = DockStyle.Bottom;
            panel3.Location = new System.Drawing.Point(15, 783);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(1335, 63);
            panel3.TabIndex = 5;
            // 
            // outputListBox
            // 
            outputListBox.BorderStyle = BorderStyle.None;
            outputListBox.Dock = DockStyle.Fill;
            outputListBox.FormattingEnabled = true;
            outputListBox.Location = new System.Drawing.Point(0, 0);
            outputListBox.Name = "outputListBox";
            outputListBox.Size = new System.Drawing.Size(1335, 63);
            outputListBox.TabIndex = 0;
            // 
            // splitContainer
            // 
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Location = new System.Drawing.Point(15, 124);
            splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(testCaseTreeView);
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.Controls.Add(summaryPanel);
            splitContainer.Panel2.Controls.Add(tabControl);
            splitContainer.Size = new System.Drawing.Size(1335, 659);
            splitContainer.SplitterDistance = 287;
            splitContainer.TabIndex = 6;
            // 
            // testCaseTreeView
            // 
            testCaseTreeView.BackColor = System.Drawing.Color.WhiteSmoke;
            testCaseTreeView.BorderStyle = BorderStyle.FixedSingle;
            testCaseTreeView.CheckBoxes = true;
            testCaseTreeView.ContextMenuStrip = testCaseContextMenu;
            testCaseTreeView.Dock = DockStyle.Fill;
            testCaseTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            testCaseTreeView.FullRowSelect = true;
            testCaseTreeView.HideSelection = false;
            testCaseTreeView.ImageIndex = 2;
            testCaseTreeView.ImageList = treeViewImages;
            testCaseTreeView.ItemHeight = 24;
            testCaseTreeView.Location = new System.Drawing.Point(0, 0);
            testCaseTreeView.Name = "testCaseTreeView";
            testCaseTreeView.SelectedImageIndex = 0;
            testCaseTreeView.ShowLines = false;
            testCaseTreeView.ShowPlusMinus = false;
            testCaseTreeView.Size = new System.Drawing.Size(287, 659);
            testCaseTreeView.TabIndex = 0;
            testCaseTreeView.AfterCheck += testCaseTreeView_AfterCheck;
            testCaseTreeView.AfterSelect += testCaseTreeView_AfterSelect;
            // 
            // testCaseContextMenu
            // 
            testCaseContextMenu.ImageScalingSize = new System.Drawing.Size(28, 28);
            testCaseContextMenu.Items.AddRange(new ToolStripItem[] { newTestCaseToolStripMenuItem1, deleteTestCaseToolStripMenuItem1, renameToolStripMenuItem });
            testCaseContextMenu.Name = "testCaseContextMenu";
            testCaseContextMenu.Size = new System.Drawing.Size(181, 106);
            // 
            // newTestCaseToolStripMenuItem1
            // 
            newTestCaseToolStripMenuItem1.Image = WelveVik.Properties.Resources.KAddIcon1;
            newTestCaseToolStripMenuItem1.Name = "newTestCaseToolStripMenuItem1";
            newTestCaseToolStripMenuItem1.Size = new System.Drawing.Size(180, 34);
            newTestCaseToolStripMenuItem1.Text = "New Test Case";
            newTestCaseToolStripMenuItem1.Click += newTestCaseToolStripMenuItem1_Click;
            // 
            // deleteTestCaseToolStripMenuItem1
            // 
            deleteTestCaseToolStripMenuItem1.Image = WelveVik.Properties.Resources.KMinusIcon1;
            deleteTestCaseToolStripMenuItem1.Name = "deleteTestCaseToolStripMenuItem1";
            deleteTestCaseToolStripMenuItem1.Size = new System.Drawing.Size(180, 34);
            deleteTestCaseToolStripMenuItem1.Text = "Delete Test Case";
            deleteTestCaseToolStripMenuItem1.Click += deleteTestCaseToolStripMenuItem1_Click;
            // 
            // renameToolStripMenuItem
            // 
            renameToolStripMenuItem.Image = WelveVik.Properties.Resources.renameicon48;
            renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            renameToolStripMenuItem.Size = new System.Drawing.Size(180, 34);
            renameToolStripMenuItem.Text = "Rename Test Case";
            renameToolStripMenuItem.Click += renameToolStripMenuItem_Click;
            // 
            // treeViewImages
            // 
            treeViewImages.ImageStream = (ImageListStreamer)resources.GetObject("treeViewImages.ImageStream");
            treeViewImages.TransparentColor = System.Drawing.Color.Transparent;
            treeViewImages.Images.SetKeyName(0, "tick-box-16.png");
            treeViewImages.Images.SetKeyName(1, "error-48.png");
            treeViewImages.Images.SetKeyName(2, "unchecked-checkbox-16.png");
            treeViewImages.Images.SetKeyName(3, "ocsp-40.png");
            treeViewImages.Images.SetKeyName(4, "crl-16.png");
            treeViewImages.Images.SetKeyName(5, "red_cross.png");
            // 
            // summaryPanel
            // 
            summaryPanel.Controls.Add(testCaseSummaryListBox);
            summaryPanel.Controls.Add(panel34);
            summaryPanel.Location = new System.Drawing.Point(971, 150);
            summaryPanel.Name = "summaryPanel";
            summaryPanel.Padding = new Padding(5);
            summaryPanel.Size = new System.Drawing.Size(426, 231);
            summaryPanel.TabIndex = 10;
            // 
            // testCaseSummaryListBox
            // 
            testCaseSummaryListBox.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            testCaseSummaryListBox.BorderStyle = BorderStyle.FixedSingle;
            testCaseSummaryListBox.Dock = DockStyle.Fill;
            testCaseSummaryListBox.Enabled = false;
            testCaseSummaryListBox.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            testCaseSummaryListBox.ForeColor = System.Drawing.SystemColors.WindowFrame;
            testCaseSummaryListBox.FormattingEnabled = true;
            testCaseSummaryListBox.ItemHeight = 16;
            testCaseSummaryListBox.Location = new System.Drawing.Point(5, 44);
            testCaseSummaryListBox.Name = "testCaseSummaryListBox";
            testCaseSummaryListBox.Size = new System.Drawing.Size(416, 182);
            testCaseSummaryListBox.Sorted = true;
            testCaseSummaryListBox.TabIndex = 3;
            // 
            // panel34
            // 
            panel34.Controls.Add(summaryPanelLabel);
            panel34.Dock = DockStyle.Top;
            panel34.Location = new System.Drawing.Point(5, 5);
            panel34.Name = "panel34";
            panel34.Size = new System.Drawing.Size(416, 39);
            panel34.TabIndex = 0;
            // 
            // summaryPanelLabel
            // 
            summaryPanelLabel.AutoSize = true;
            summaryPanelLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            summaryPanelLabel.Location = new System.Drawing.Point(3, 10);
            summaryPanelLabel.Name = "summaryPanelLabel";
            summaryPanelLabel.Size = new System.Drawing.Size(139, 18);
            summaryPanelLabel.TabIndex = 2;
            summaryPanelLabel.Text = "OCSP Server URL";
            // 
            // tabControl
            // 
            tabControl.Controls.Add(settingsTabPage);
            tabControl.Controls.Add(crlSettingsTabPage);
            tabControl.Controls.Add(testFreqTabPage);
            tabControl.Controls.Add(failureActionsTabPage);
            tabControl.Controls.Add(resultsTabPage);
            tabControl.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tabControl.ItemSize = new System.Drawing.Size(82, 32);
            tabControl.Location = new System.Drawing.Point(0, 23);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(933, 636);
            tabControl.TabIndex = 9;
            tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;
            // 
            // settingsTabPage
            // 
            settingsTabPage.Controls.Add(settingsPanel);
            settingsTabPage.Controls.Add(urlPanel);
            settingsTabPage.Controls.Add(panel4);
            settingsTabPage.Location = new System.Drawing.Point(4, 36);
            settingsTabPage.Name = "settingsTabPage";
            settingsTabPage.Padding = new Padding(3);
            settingsTabPage.Size = new System.Drawing.Size(925, 596);
            settingsTabPage.TabIndex = 0;
            settingsTabPage.Text = "OCSP Settings";
            settingsTabPage.ToolTipText = "Request Settings";
            settingsTabPage.UseVisualStyleBackColor = true;
            // 
            // settingsPanel
            // 
            settingsPanel.AutoScroll = true;
            settingsPanel.Controls.Add(testGroupBox);
            settingsPanel.Controls.Add(panel20);
            settingsPanel.Controls.Add(requestGroupBox);
            settingsPanel.Controls.Add(spacerPanel1);
            settingsPanel.Controls.Add(certGroupBox);
            settingsPanel.Dock = DockStyle.Fill;
            settingsPanel.Location = new System.Drawing.Point(3, 83);
            settingsPanel.Name = "settingsPanel";
            settingsPanel.Size = new System.Drawing.Size(919, 471);
            settingsPanel.TabIndex = 11;
            // 
            // testGroupBox
            // 
            testGroupBox.Controls.Add(label9);
            testGroupBox.Controls.Add(certExpiryCheckBox);
            testGroupBox.Controls.Add(label7);
            testGroupBox.Controls.Add(certExpiryDaysNumeric);
            testGroupBox.Controls.Add(responseReceivedInCheckBox);
            testGroupBox.Controls.Add(responseLifetimeCheckBox);
            testGroupBox.Controls.Add(responseLifeTimeComboBox);
            testGroupBox.Controls.Add(label3);
            testGroupBox.Controls.Add(label15);
            testGroupBox.Controls.Add(responseLifetimeSecsNumeric);
            testGroupBox.Controls.Add(expectedResultComboBox);
            testGroupBox.Controls.Add(label11);
            testGroupBox.Controls.Add(responseReceivedMillisecsNumeric);
            testGroupBox.Dock = DockStyle.Top;
            testGroupBox.Location = new System.Drawing.Point(0, 239);
            testGroupBox.Name = "testGroupBox";
            testGroupBox.Size = new System.Drawing.Size(919, 192);
            testGroupBox.TabIndex = 24;
            testGroupBox.TabStop = false;
            testGroupBox.Text = "Tests";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(23, 164);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(273, 15);
            label9.TabIndex = 34;
            label9.Text = "Test will fail if the OCSP server does not respond";
            // 
            // certExpiryCheckBox
            // 
            certExpiryCheckBox.AutoSize = true;
            certExpiryCheckBox.Location = new System.Drawing.Point(26, 129);
            certExpiryCheckBox.Name = "certExpiryCheckBox";
            certExpiryCheckBox.Size = new System.Drawing.Size(261, 19);
            certExpiryCheckBox.TabIndex = 30;
            certExpiryCheckBox.Text = "Fail if signer certificate expiring in less than";
            certExpiryCheckBox.UseVisualStyleBackColor = true;
            certExpiryCheckBox.CheckedChanged += CertExpiryCheckBox_CheckedChanged;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(351, 131);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(35, 15);
            label7.TabIndex = 33;
            label7.Text = "Days";
            // 
            // certExpiryDaysNumeric
            // 
            certExpiryDaysNumeric.Location = new System.Drawing.Point(289, 127);
            certExpiryDaysNumeric.Maximum = new decimal(new int[] { 36500, 0, 0, 0 });
            certExpiryDaysNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            certExpiryDaysNumeric.Name = "certExpiryDaysNumeric";
            certExpiryDaysNumeric.Size = new System.Drawing.Size(55, 21);
            certExpiryDaysNumeric.TabIndex = 31;
            certExpiryDaysNumeric.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // responseReceivedInCheckBox
            // 
            responseReceivedInCheckBox.AutoSize = true;
            responseReceivedInCheckBox.Location = new System.Drawing.Point(26, 59);
            responseReceivedInCheckBox.Name = "responseReceivedInCheckBox";
            responseReceivedInCheckBox.Size = new System.Drawing.Size(216, 19);
            responseReceivedInCheckBox.TabIndex = 9;
            responseReceivedInCheckBox.Text = "Response must be received within";
            responseReceivedInCheckBox.UseVisualStyleBackColor = true;
            responseReceivedInCheckBox.CheckedChanged += responseReceivedInCheckBox_CheckedChanged;
            // 
            // responseLifetimeCheckBox
            // 
            responseLifetimeCheckBox.AutoSize = true;
            responseLifetimeCheckBox.Location = new System.Drawing.Point(26, 94);
            responseLifetimeCheckBox.Name = "responseLifetimeCheckBox";
            responseLifetimeCheckBox.Size = new System.Drawing.Size(210, 19);
            responseLifetimeCheckBox.TabIndex = 11;
            responseLifetimeCheckBox.Text = "Response must have a lifetime of";
            responseLifetimeCheckBox.UseVisualStyleBackColor = true;
            responseLifetimeCheckBox.CheckedChanged += responseLifetimeCheckBox_CheckedChanged;
            // 
            // responseLifeTimeComboBox
            // 
            responseLifeTimeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            responseLifeTimeComboBox.FormattingEnabled = true;
            responseLifeTimeComboBox.ItemHeight = 15;
            responseLifeTimeComboBox.Items.AddRange(new object[] { "Less Than", "More Than" });
            responseLifeTimeComboBox.Location = new System.Drawing.Point(243, 92);
            responseLifeTimeComboBox.Name = "responseLifeTimeComboBox";
            responseLifeTimeComboBox.Size = new System.Drawing.Size(93, 23);
            responseLifeTimeComboBox.TabIndex = 26;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(26, 23);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(96, 15);
            label3.TabIndex = 5;
            label3.Text = "Expected Result";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(407, 96);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(56, 15);
            label15.TabIndex = 29;
            label15.Text = "Seconds";
            // 
            // responseLifetimeSecsNumeric
            // 
            responseLifetimeSecsNumeric.Location = new System.Drawing.Point(343, 92);
            responseLifetimeSecsNumeric.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            responseLifetimeSecsNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            responseLifetimeSecsNumeric.Name = "responseLifetimeSecsNumeric";
            responseLifetimeSecsNumeric.Size = new System.Drawing.Size(60, 21);
            responseLifetimeSecsNumeric.TabIndex = 13;
            responseLifetimeSecsNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // expectedResultComboBox
            // 
            expectedResultComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            expectedResultComboBox.FormattingEnabled = true;
            expectedResultComboBox.Items.AddRange(new object[] { "SUCCESS - GOOD", "SUCCESS - REVOKED", "SUCCESS - UNKNOWN", "ERROR - TRY LATER", "ERROR - SIGNATURE REQUIRED", "ERROR - UNAUTHORIZED", "ERROR - INTERNAL ERROR", "ERROR - MALFORMED REQUEST" });
            expectedResultComboBox.Location = new System.Drawing.Point(133, 20);
            expectedResultComboBox.Name = "expectedResultComboBox";
            expectedResultComboBox.Size = new System.Drawing.Size(209, 23);
            expectedResultComboBox.TabIndex = 8;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(307, 61);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(150, 15);
            label11.TabIndex = 17;
            label11.Text = "Milliseconds of being sent";
            // 
            // responseReceivedMillisecsNumeric
            // 
            responseReceivedMillisecsNumeric.Location = new System.Drawing.Point(243, 57);
            responseReceivedMillisecsNumeric.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            responseReceivedMillisecsNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            responseReceivedMillisecsNumeric.Name = "responseReceivedMillisecsNumeric";
            responseReceivedMillisecsNumeric.Size = new System.Drawing.Size(60, 21);
            responseReceivedMillisecsNumeric.TabIndex = 10;
            responseReceivedMillisecsNumeric.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // panel20
            // 
            panel20.Dock = DockStyle.Top;
            panel20.Location = new System.Drawing.Point(0, 228);
            panel20.Name = "panel20";
            panel20.Size = new System.Drawing.Size(919, 11);
            panel20.TabIndex = 12;
            // 
            // requestGroupBox
            // 
            requestGroupBox.Controls.Add(includeNonceCheckBox);
            requestGroupBox.Dock = DockStyle.Top;
            requestGroupBox.Location = new System.Drawing.Point(0, 161);
            requestGroupBox.Name = "requestGroupBox";
            requestGroupBox.Size = new System.Drawing.Size(919, 67);
            requestGroupBox.TabIndex = 11;
            requestGroupBox.TabStop = false;
            requestGroupBox.Text = "Request Options";
            // 
            // includeNonceCheckBox
            // 
            includeNonceCheckBox.AutoSize = true;
            includeNonceCheckBox.Location = new System.Drawing.Point(37, 29);
            includeNonceCheckBox.Name = "includeNonceCheckBox";
            includeNonceCheckBox.Size = new System.Drawing.Size(264, 19);
            includeNonceCheckBox.TabIndex = 4;
            includeNonceCheckBox.Text = "Include NONCE (Number Once) in Request";
            includeNonceCheckBox.UseVisualStyleBackColor = true;
            // 
            // spacerPanel1
            // 
            spacerPanel1.Dock = DockStyle.Top;
            spacerPanel1.Location = new System.Drawing.Point(0, 150);
            spacerPanel1.Name = "spacerPanel1";
            spacerPanel1.Size = new System.Drawing.Size(919, 11);
            spacerPanel1.TabIndex = 9;
            // 
            // certGroupBox
            // 
            certGroupBox.Controls.Add(certCNTextBox);
            certGroupBox.Controls.Add(label6);
            certGroupBox.Controls.Add(viewCertButton);
            certGroupBox.Controls.Add(certIssuerDNTextBox);
            certGroupBox.Controls.Add(certSubjectDNTextBox);
            certGroupBox.Controls.Add(chooseCertButton);
            certGroupBox.Controls.Add(label4);
            certGroupBox.Controls.Add(label2);
            certGroupBox.Dock = DockStyle.Top;
            certGroupBox.Location = new System.Drawing.Point(0, 0);
            certGroupBox.Name = "certGroupBox";
            certGroupBox.Size = new System.Drawing.Size(919, 150);
            certGroupBox.TabIndex = 3;
            certGroupBox.TabStop = false;
            certGroupBox.Text = "Certificate to Check";
            // 
            // certCNTextBox
            // 
            certCNTextBox.BorderStyle = BorderStyle.FixedSingle;
            certCNTextBox.Location = new System.Drawing.Point(134, 23);
            certCNTextBox.Name = "certCNTextBox";
            certCNTextBox.ReadOnly = true;
            certCNTextBox.Size = new System.Drawing.Size(300, 21);
            certCNTextBox.TabIndex = 11;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(34, 27);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(96, 15);
            label6.TabIndex = 10;
            label6.Text = "Common Name";
            // 
            // viewCertButton
            // 
            viewCertButton.Location = new System.Drawing.Point(456, 101);
            viewCertButton.Name = "viewCertButton";
            viewCertButton.Size = new System.Drawing.Size(93, 23);
            viewCertButton.TabIndex = 3;
            viewCertButton.Text = "View...";
            viewCertButton.UseVisualStyleBackColor = true;
            viewCertButton.Click += viewCertButton_Click;
            // 
            // certIssuerDNTextBox
            // 
            certIssuerDNTextBox.BorderStyle = BorderStyle.FixedSingle;
            certIssuerDNTextBox.Location = new System.Drawing.Point(134, 75);
            certIssuerDNTextBox.Name = "certIssuerDNTextBox";
            certIssuerDNTextBox.ReadOnly = true;
            certIssuerDNTextBox.Size = new System.Drawing.Size(415, 21);
            certIssuerDNTextBox.TabIndex = 8;
            // 
            // certSubjectDNTextBox
            // 
            certSubjectDNTextBox.BorderStyle = BorderStyle.FixedSingle;
            certSubjectDNTextBox.Location = new System.Drawing.Point(134, 49);
            certSubjectDNTextBox.Name = "certSubjectDNTextBox";
            certSubjectDNTextBox.ReadOnly = true;
            certSubjectDNTextBox.Size = new System.Drawing.Size(415, 21);
            certSubjectDNTextBox.TabIndex = 3;
            certSubjectDNTextBox.TextChanged += certSubjectDNTextBox_TextChanged;
            // 
            // chooseCertButton
            // 
            chooseCertButton.Location = new System.Drawing.Point(134, 101);
            chooseCertButton.Name = "chooseCertButton";
            chooseCertButton.Size = new System.Drawing.Size(93, 23);
            chooseCertButton.TabIndex = 2;
            chooseCertButton.Text = "Choose...";
            chooseCertButton.UseVisualStyleBackColor = true;
            chooseCertButton.Click += chooseCertButton_Click;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(34, 79);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(63, 15);
            label4.TabIndex = 1;
            label4.Text = "Issuer DN";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(34, 53);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(69, 15);
            label2.TabIndex = 0;
            label2.Text = "Subject DN";
            label2.Click += label2_Click;
            // 
            // urlPanel
            // 
            urlPanel.Controls.Add(label18);
            urlPanel.Controls.Add(httpReqTypeComboBox);
            urlPanel.Controls.Add(panel11);
            urlPanel.Controls.Add(useProxyCheckBox);
            urlPanel.Controls.Add(urlTextBox);
            urlPanel.Controls.Add(label1);
            urlPanel.Dock = DockStyle.Top;
            urlPanel.Location = new System.Drawing.Point(3, 3);
            urlPanel.Name = "urlPanel";
            urlPanel.Size = new System.Drawing.Size(919, 80);
            urlPanel.TabIndex = 12;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(17, 43);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(79, 15);
            label18.TabIndex = 5;
            label18.Text = "Http Request";
            // 
            // httpReqTypeComboBox
            // 
            httpReqTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            httpReqTypeComboBox.FormattingEnabled = true;
            httpReqTypeComboBox.Items.AddRange(new object[] { "POST", "GET" });
            httpReqTypeComboBox.Location = new System.Drawing.Point(134, 40);
            httpReqTypeComboBox.Name = "httpReqTypeComboBox";
            httpReqTypeComboBox.Size = new System.Drawing.Size(78, 23);
            httpReqTypeComboBox.TabIndex = 4;
            // 
            // panel11
            // 
            panel11.BackgroundImage = WelveVik.Properties.Resources.server_40;
            panel11.BackgroundImageLayout = ImageLayout.Stretch;
            panel11.Dock = DockStyle.Right;
            panel11.Location = new System.Drawing.Point(845, 0);
            panel11.Name = "panel11";
            panel11.Size = new System.Drawing.Size(74, 80);
            panel11.TabIndex = 3;
            // 
            // useProxyCheckBox
            // 
            useProxyCheckBox.AutoSize = true;
            useProxyCheckBox.Location = new System.Drawing.Point(613, 15);
            useProxyCheckBox.Name = "useProxyCheckBox";
            useProxyCheckBox.Size = new System.Drawing.Size(81, 19);
            useProxyCheckBox.TabIndex = 2;
            useProxyCheckBox.Text = "Use Proxy";
            useProxyCheckBox.UseVisualStyleBackColor = true;
            useProxyCheckBox.CheckedChanged += useProxyCheckBox_CheckedChanged;
            // 
            // urlTextBox
            // 
            urlTextBox.BackColor = System.Drawing.Color.Azure;
            urlTextBox.BorderStyle = BorderStyle.FixedSingle;
            urlTextBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            urlTextBox.Location = new System.Drawing.Point(134, 14);
            urlTextBox.Name = "urlTextBox";
            urlTextBox.Size = new System.Drawing.Size(473, 22);
            urlTextBox.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(17, 17);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(107, 15);
            label1.TabIndex = 1;
            label1.Text = "OCSP Server URL";
            // 
            // panel4
            // 
            panel4.BorderStyle = BorderStyle.FixedSingle;
            panel4.Controls.Add(cancelButton);
            panel4.Controls.Add(panel29);
            panel4.Controls.Add(editButton);
            panel4.Controls.Add(panel5);
            panel4.Controls.Add(applyButton);
            panel4.Dock = DockStyle.Bottom;
            panel4.Location = new System.Drawing.Point(3, 554);
            panel4.Name = "panel4";
            panel4.Padding = new Padding(5);
            panel4.Size = new System.Drawing.Size(919, 39);
            panel4.TabIndex = 8;
            // 
            // cancelButton
            // 
            cancelButton.Dock = DockStyle.Right;
            cancelButton.Enabled = false;
            cancelButton.Location = new System.Drawing.Point(590, 5);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(104, 27);
            cancelButton.TabIndex = 4;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += CancelButton_Click;
            // 
            // panel29
            // 
            panel29.Dock = DockStyle.Right;
            panel29.Location = new System.Drawing.Point(694, 5);
            panel29.Name = "panel29";
            panel29.Size = new System.Drawing.Size(5, 27);
            panel29.TabIndex = 3;
            // 
            // editButton
            // 
            editButton.Dock = DockStyle.Right;
            editButton.Location = new System.Drawing.Point(699, 5);
            editButton.Name = "editButton";
            editButton.Size = new System.Drawing.Size(104, 27);
            editButton.TabIndex = 2;
            editButton.Text = "Edit";
            editButton.UseVisualStyleBackColor = true;
            editButton.Click += editButton_Click;
            // 
            // panel5
            // 
            panel5.Dock = DockStyle.Right;
            panel5.Location = new System.Drawing.Point(803, 5);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(5, 27);
            panel5.TabIndex = 1;
            // 
            // applyButton
            // 
            applyButton.Dock = DockStyle.Right;
            applyButton.Enabled = false;
            applyButton.Location = new System.Drawing.Point(808, 5);
            applyButton.Name = "applyButton";
            applyButton.Size = new System.Drawing.Size(104, 27);
            applyButton.TabIndex = 0;
            applyButton.Text = "Apply";
            applyButton.UseVisualStyleBackColor = true;
            applyButton.Click += applyButton_Click;
            // 
            // crlSettingsTabPage
            // 
            crlSettingsTabPage.Controls.Add(panel19);
            crlSettingsTabPage.Controls.Add(panel25);
            crlSettingsTabPage.Controls.Add(panel27);
            crlSettingsTabPage.Location = new System.Drawing.Point(4, 36);
            crlSettingsTabPage.Name = "crlSettingsTabPage";
            crlSettingsTabPage.Size = new System.Drawing.Size(925, 596);
            crlSettingsTabPage.TabIndex = 6;
            crlSettingsTabPage.Text = "CRL Settings";
            crlSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // panel19
            // 
            panel19.AutoScroll = true;
            panel19.Controls.Add(panel23);
            panel19.Controls.Add(groupBox3);
            panel19.Controls.Add(panel24);
            panel19.Controls.Add(groupBox4);
            panel19.Dock = DockStyle.Fill;
            panel19.Location = new System.Drawing.Point(0, 92);
            panel19.Name = "panel19";
            panel19.Size = new System.Drawing.Size(925, 465);
            panel19.TabIndex = 14;
            // 
            // panel23
            // 
            panel23.Dock = DockStyle.Top;
            panel23.Location = new System.Drawing.Point(0, 470);
            panel23.Name = "panel23";
            panel23.Size = new System.Drawing.Size(908, 41);
            panel23.TabIndex = 12;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(crlCheckCertCheckBox);
            groupBox3.Controls.Add(label12);
            groupBox3.Controls.Add(crlCheckCertStatusComboBox);
            groupBox3.Controls.Add(crlCheckCertCommonNameTextBox);
            groupBox3.Controls.Add(label21);
            groupBox3.Controls.Add(crlViewCheckCertButton);
            groupBox3.Controls.Add(crlCheckCertIssuerDnTextBox);
            groupBox3.Controls.Add(crlCheckCertSubjectDnTextBox);
            groupBox3.Controls.Add(crlChooseCheckCertButton);
            groupBox3.Controls.Add(label22);
            groupBox3.Controls.Add(label23);
            groupBox3.Dock = DockStyle.Top;
            groupBox3.Location = new System.Drawing.Point(0, 225);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(908, 245);
            groupBox3.TabIndex = 11;
            groupBox3.TabStop = false;
            groupBox3.Text = "Certificate to Check";
            // 
            // crlCheckCertCheckBox
            // 
            crlCheckCertCheckBox.AutoSize = true;
            crlCheckCertCheckBox.Location = new System.Drawing.Point(17, 34);
            crlCheckCertCheckBox.Name = "crlCheckCertCheckBox";
            crlCheckCertCheckBox.Size = new System.Drawing.Size(203, 19);
            crlCheckCertCheckBox.TabIndex = 25;
            crlCheckCertCheckBox.Text = "Check Specific Certificate Status";
            crlCheckCertCheckBox.UseVisualStyleBackColor = true;
            crlCheckCertCheckBox.CheckedChanged += crlCheckCertCheckBox_CheckedChanged;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(17, 194);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(95, 15);
            label12.TabIndex = 23;
            label12.Text = "Expected Status";
            // 
            // crlCheckCertStatusComboBox
            // 
            crlCheckCertStatusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            crlCheckCertStatusComboBox.FormattingEnabled = true;
            crlCheckCertStatusComboBox.Items.AddRange(new object[] { "OK", "REVOKED" });
            crlCheckCertStatusComboBox.Location = new System.Drawing.Point(121, 191);
            crlCheckCertStatusComboBox.Name = "crlCheckCertStatusComboBox";
            crlCheckCertStatusComboBox.Size = new System.Drawing.Size(209, 23);
            crlCheckCertStatusComboBox.TabIndex = 24;
            // 
            // crlCheckCertCommonNameTextBox
            // 
            crlCheckCertCommonNameTextBox.BorderStyle = BorderStyle.FixedSingle;
            crlCheckCertCommonNameTextBox.Location = new System.Drawing.Point(169, 64);
            crlCheckCertCommonNameTextBox.Name = "crlCheckCertCommonNameTextBox";
            crlCheckCertCommonNameTextBox.ReadOnly = true;
            crlCheckCertCommonNameTextBox.Size = new System.Drawing.Size(300, 21);
            crlCheckCertCommonNameTextBox.TabIndex = 22;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new System.Drawing.Point(67, 68);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(96, 15);
            label21.TabIndex = 21;
            label21.Text = "Common Name";
            // 
            // crlViewCheckCertButton
            // 
            crlViewCheckCertButton.Enabled = false;
            crlViewCheckCertButton.Location = new System.Drawing.Point(491, 142);
            crlViewCheckCertButton.Name = "crlViewCheckCertButton";
            crlViewCheckCertButton.Size = new System.Drawing.Size(93, 23);
            crlViewCheckCertButton.TabIndex = 18;
            crlViewCheckCertButton.Text = "View...";
            crlViewCheckCertButton.UseVisualStyleBackColor = true;
            crlViewCheckCertButton.Click += viewCertButton_Click;
            // 
            // crlCheckCertIssuerDnTextBox
            // 
            crlCheckCertIssuerDnTextBox.BorderStyle = BorderStyle.FixedSingle;
            crlCheckCertIssuerDnTextBox.Location = new System.Drawing.Point(169, 116);
            crlCheckCertIssuerDnTextBox.Name = "crlCheckCertIssuerDnTextBox";
            crlCheckCertIssuerDnTextBox.ReadOnly = true;
            crlCheckCertIssuerDnTextBox.Size = new System.Drawing.Size(415, 21);
            crlCheckCertIssuerDnTextBox.TabIndex = 20;
            // 
            // crlCheckCertSubjectDnTextBox
            // 
            crlCheckCertSubjectDnTextBox.BorderStyle = BorderStyle.FixedSingle;
            crlCheckCertSubjectDnTextBox.Location = new System.Drawing.Point(169, 90);
            crlCheckCertSubjectDnTextBox.Name = "crlCheckCertSubjectDnTextBox";
            crlCheckCertSubjectDnTextBox.ReadOnly = true;
            crlCheckCertSubjectDnTextBox.Size = new System.Drawing.Size(415, 21);
            crlCheckCertSubjectDnTextBox.TabIndex = 19;
            // 
            // crlChooseCheckCertButton
            // 
            crlChooseCheckCertButton.Enabled = false;
            crlChooseCheckCertButton.Location = new System.Drawing.Point(169, 142);
            crlChooseCheckCertButton.Name = "crlChooseCheckCertButton";
            crlChooseCheckCertButton.Size = new System.Drawing.Size(93, 23);
            crlChooseCheckCertButton.TabIndex = 17;
            crlChooseCheckCertButton.Text = "Choose...";
            crlChooseCheckCertButton.UseVisualStyleBackColor = true;
            crlChooseCheckCertButton.Click += chooseCertButton_Click;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new System.Drawing.Point(67, 120);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(63, 15);
            label22.TabIndex = 16;
            label22.Text = "Issuer DN";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point(67, 94);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(69, 15);
            label23.TabIndex = 15;
            label23.Text = "Subject DN";
            // 
            // panel24
            // 
            panel24.Dock = DockStyle.Top;
            panel24.Location = new System.Drawing.Point(0, 214);
            panel24.Name = "panel24";
            panel24.Size = new System.Drawing.Size(908, 11);
            panel24.TabIndex = 9;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(label17);
            groupBox4.Controls.Add(crlIssuerDnTextBox);
            groupBox4.Controls.Add(label16);
            groupBox4.Controls.Add(crlChooseIssuerCertButton);
            groupBox4.Controls.Add(crlVerifyCheckBox);
            groupBox4.Controls.Add(crlUseNextCrlPublishDateCheckBox);
            groupBox4.Controls.Add(crlLifetimeIntervalComboBox);
            groupBox4.Controls.Add(crlLifetimeCheckBox);
            groupBox4.Controls.Add(crlLifetimeMoreLessComboBox);
            groupBox4.Controls.Add(crlLifetimeNumeric);
            groupBox4.Controls.Add(crlSizeCheckBox);
            groupBox4.Controls.Add(crlSizeMoreLessComboBox);
            groupBox4.Controls.Add(label25);
            groupBox4.Controls.Add(crlSizeNumeric);
            groupBox4.Controls.Add(crlDownloadedInCheckBox);
            groupBox4.Controls.Add(label26);
            groupBox4.Controls.Add(crlDownloadedInNumeric);
            groupBox4.Dock = DockStyle.Top;
            groupBox4.Location = new System.Drawing.Point(0, 0);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(908, 214);
            groupBox4.TabIndex = 3;
            groupBox4.TabStop = false;
            groupBox4.Text = "Tests";
            // 
            // label17
            // 
            label17.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            label17.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            label17.Location = new System.Drawing.Point(470, 21);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(347, 37);
            label17.TabIndex = 55;
            label17.Text = "If this option is not checked - the CRL lifetime will not be checked and no alert will be raised if the CRL has expired";
            // 
            // crlIssuerDnTextBox
            // 
            crlIssuerDnTextBox.BorderStyle = BorderStyle.FixedSingle;
            crlIssuerDnTextBox.Location = new System.Drawing.Point(169, 166);
            crlIssuerDnTextBox.Name = "crlIssuerDnTextBox";
            crlIssuerDnTextBox.ReadOnly = true;
            crlIssuerDnTextBox.Size = new System.Drawing.Size(327, 21);
            crlIssuerDnTextBox.TabIndex = 54;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(67, 170);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(100, 15);
            label16.TabIndex = 53;
            label16.Text = "Issuer Certificate";
            // 
            // crlChooseIssuerCertButton
            // 
            crlChooseIssuerCertButton.Enabled = false;
            crlChooseIssuerCertButton.Location = new System.Drawing.Point(502, 165);
            crlChooseIssuerCertButton.Name = "crlChooseIssuerCertButton";
            crlChooseIssuerCertButton.Size = new System.Drawing.Size(93, 23);
            crlChooseIssuerCertButton.TabIndex = 52;
            crlChooseIssuerCertButton.Text = "Choose...";
            crlChooseIssuerCertButton.UseVisualStyleBackColor = true;
            crlChooseIssuerCertButton.Click += CrlChooseIssuerCertButton_Click;
            // 
            // crlVerifyCheckBox
            // 
            crlVerifyCheckBox.AutoSize = true;
            crlVerifyCheckBox.Location = new System.Drawing.Point(17, 140);
            crlVerifyCheckBox.Name = "crlVerifyCheckBox";
            crlVerifyCheckBox.Size = new System.Drawing.Size(138, 19);
            crlVerifyCheckBox.TabIndex = 51;
            crlVerifyCheckBox.Text = "Verify CRL Signature";
            crlVerifyCheckBox.UseVisualStyleBackColor = true;
            crlVerifyCheckBox.CheckedChanged += CrlVerifyCheckBox_CheckedChanged;
            // 
            // crlUseNextCrlPublishDateCheckBox
            // 
            crlUseNextCrlPublishDateCheckBox.AutoSize = true;
            crlUseNextCrlPublishDateCheckBox.Location = new System.Drawing.Point(722, 120);
            crlUseNextCrlPublishDateCheckBox.Name = "crlUseNextCrlPublishDateCheckBox";
            crlUseNextCrlPublishDateCheckBox.Size = new System.Drawing.Size(176, 19);
            crlUseNextCrlPublishDateCheckBox.TabIndex = 50;
            crlUseNextCrlPublishDateCheckBox.Text = "Use Next CRL Publish date";
            crlUseNextCrlPublishDateCheckBox.UseVisualStyleBackColor = true;
            crlUseNextCrlPublishDateCheckBox.Visible = false;
            // 
            // crlLifetimeIntervalComboBox
            // 
            crlLifetimeIntervalComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            crlLifetimeIntervalComboBox.FormattingEnabled = true;
            crlLifetimeIntervalComboBox.ItemHeight = 15;
            crlLifetimeIntervalComboBox.Items.AddRange(new object[] { "Days", "Hours", "Minutes" });
            crlLifetimeIntervalComboBox.Location = new System.Drawing.Point(367, 27);
            crlLifetimeIntervalComboBox.Name = "crlLifetimeIntervalComboBox";
            crlLifetimeIntervalComboBox.Size = new System.Drawing.Size(93, 23);
            crlLifetimeIntervalComboBox.TabIndex = 49;
            // 
            // crlLifetimeCheckBox
            // 
            crlLifetimeCheckBox.AutoSize = true;
            crlLifetimeCheckBox.Checked = true;
            crlLifetimeCheckBox.CheckState = CheckState.Checked;
            crlLifetimeCheckBox.Location = new System.Drawing.Point(17, 29);
            crlLifetimeCheckBox.Name = "crlLifetimeCheckBox";
            crlLifetimeCheckBox.Size = new System.Drawing.Size(177, 19);
            crlLifetimeCheckBox.TabIndex = 46;
            crlLifetimeCheckBox.Text = "CRL must have a lifetime of";
            crlLifetimeCheckBox.UseVisualStyleBackColor = true;
            crlLifetimeCheckBox.CheckedChanged += crlLifetimeCheckBox_CheckedChanged;
            // 
            // crlLifetimeMoreLessComboBox
            // 
            crlLifetimeMoreLessComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            crlLifetimeMoreLessComboBox.FormattingEnabled = true;
            crlLifetimeMoreLessComboBox.ItemHeight = 15;
            crlLifetimeMoreLessComboBox.Items.AddRange(new object[] { "Less Than", "More Than" });
            crlLifetimeMoreLessComboBox.Location = new System.Drawing.Point(200, 27);
            crlLifetimeMoreLessComboBox.Name = "crlLifetimeMoreLessComboBox";
            crlLifetimeMoreLessComboBox.Size = new System.Drawing.Size(93, 23);
            crlLifetimeMoreLessComboBox.TabIndex = 48;
            // 
            // crlLifetimeNumeric
            // 
            crlLifetimeNumeric.Location = new System.Drawing.Point(300, 28);
            crlLifetimeNumeric.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            crlLifetimeNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            crlLifetimeNumeric.Name = "crlLifetimeNumeric";
            crlLifetimeNumeric.Size = new System.Drawing.Size(60, 21);
            crlLifetimeNumeric.TabIndex = 47;
            crlLifetimeNumeric.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // crlSizeCheckBox
            // 
            crlSizeCheckBox.AutoSize = true;
            crlSizeCheckBox.Location = new System.Drawing.Point(17, 103);
            crlSizeCheckBox.Name = "crlSizeCheckBox";
            crlSizeCheckBox.Size = new System.Drawing.Size(124, 19);
            crlSizeCheckBox.TabIndex = 42;
            crlSizeCheckBox.Text = "CRL size must be";
            crlSizeCheckBox.UseVisualStyleBackColor = true;
            crlSizeCheckBox.CheckedChanged += crlSizeCheckBox_CheckedChanged;
            // 
            // crlSizeMoreLessComboBox
            // 
            crlSizeMoreLessComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            crlSizeMoreLessComboBox.FormattingEnabled = true;
            crlSizeMoreLessComboBox.ItemHeight = 15;
            crlSizeMoreLessComboBox.Items.AddRange(new object[] { "Less Than", "More Than" });
            crlSizeMoreLessComboBox.Location = new System.Drawing.Point(149, 101);
            crlSizeMoreLessComboBox.Name = "crlSizeMoreLessComboBox";
            crlSizeMoreLessComboBox.Size = new System.Drawing.Size(93, 23);
            crlSizeMoreLessComboBox.TabIndex = 44;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new System.Drawing.Point(313, 105);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(57, 15);
            label25.TabIndex = 45;
            label25.Text = "Kilobytes";
            // 
            // crlSizeNumeric
            // 
            crlSizeNumeric.Location = new System.Drawing.Point(249, 102);
            crlSizeNumeric.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            crlSizeNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            crlSizeNumeric.Name = "crlSizeNumeric";
            crlSizeNumeric.Size = new System.Drawing.Size(60, 21);
            crlSizeNumeric.TabIndex = 43;
            crlSizeNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // crlDownloadedInCheckBox
            // 
            crlDownloadedInCheckBox.AutoSize = true;
            crlDownloadedInCheckBox.Location = new System.Drawing.Point(17, 66);
            crlDownloadedInCheckBox.Name = "crlDownloadedInCheckBox";
            crlDownloadedInCheckBox.Size = new System.Drawing.Size(208, 19);
            crlDownloadedInCheckBox.TabIndex = 39;
            crlDownloadedInCheckBox.Text = "CRL must be downloaded within ";
            crlDownloadedInCheckBox.UseVisualStyleBackColor = true;
            crlDownloadedInCheckBox.CheckedChanged += crlDownloadedInCheckBox_CheckedChanged;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new System.Drawing.Point(295, 68);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(76, 15);
            label26.TabIndex = 41;
            label26.Text = "Milliseconds";
            // 
            // crlDownloadedInNumeric
            // 
            crlDownloadedInNumeric.Location = new System.Drawing.Point(231, 65);
            crlDownloadedInNumeric.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            crlDownloadedInNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            crlDownloadedInNumeric.Name = "crlDownloadedInNumeric";
            crlDownloadedInNumeric.Size = new System.Drawing.Size(60, 21);
            crlDownloadedInNumeric.TabIndex = 40;
            crlDownloadedInNumeric.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // panel25
            // 
            panel25.Controls.Add(testDownloadButton);
            panel25.Controls.Add(label10);
            panel25.Controls.Add(panel26);
            panel25.Controls.Add(crlUseProxyCheckBox);
            panel25.Controls.Add(crlUriTextBox);
            panel25.Controls.Add(label28);
            panel25.Dock = DockStyle.Top;
            panel25.Location = new System.Drawing.Point(0, 0);
            panel25.Name = "panel25";
            panel25.Size = new System.Drawing.Size(925, 92);
            panel25.TabIndex = 15;
            // 
            // testDownloadButton
            // 
            testDownloadButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            testDownloadButton.Location = new System.Drawing.Point(88, 62);
            testDownloadButton.Name = "testDownloadButton";
            testDownloadButton.Size = new System.Drawing.Size(150, 23);
            testDownloadButton.TabIndex = 60;
            testDownloadButton.Text = "Test Download";
            testDownloadButton.UseVisualStyleBackColor = true;
            testDownloadButton.Click += TestDownloadButton_Click;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            label10.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            label10.Location = new System.Drawing.Point(85, 39);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(383, 15);
            label10.TabIndex = 22;
            label10.Text = "This must start with http://, ldap:// or file:// e.g. http://mycerts.example/my.crl";
            // 
            // panel26
            // 
            panel26.BackgroundImage = WelveVik.Properties.Resources.crlserver_40;
            panel26.BackgroundImageLayout = ImageLayout.Stretch;
            panel26.Dock = DockStyle.Right;
            panel26.Location = new System.Drawing.Point(851, 0);
            panel26.Name = "panel26";
            panel26.Size = new System.Drawing.Size(74, 92);
            panel26.TabIndex = 3;
            // 
            // crlUseProxyCheckBox
            // 
            crlUseProxyCheckBox.AutoSize = true;
            crlUseProxyCheckBox.Location = new System.Drawing.Point(567, 15);
            crlUseProxyCheckBox.Name = "crlUseProxyCheckBox";
            crlUseProxyCheckBox.Size = new System.Drawing.Size(81, 19);
            crlUseProxyCheckBox.TabIndex = 2;
            crlUseProxyCheckBox.Text = "Use Proxy";
            crlUseProxyCheckBox.UseVisualStyleBackColor = true;
            // 
            // crlUriTextBox
            // 
            crlUriTextBox.BackColor = System.Drawing.Color.LemonChiffon;
            crlUriTextBox.BorderStyle = BorderStyle.FixedSingle;
            crlUriTextBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            crlUriTextBox.Location = new System.Drawing.Point(88, 14);
            crlUriTextBox.Name = "crlUriTextBox";
            crlUriTextBox.Size = new System.Drawing.Size(473, 22);
            crlUriTextBox.TabIndex = 0;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new System.Drawing.Point(17, 17);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(56, 15);
            label28.TabIndex = 1;
            label28.Text = "CRL URI";
            // 
            // panel27
            // 
            panel27.BorderStyle = BorderStyle.FixedSingle;
            panel27.Controls.Add(cancelButton2);
            panel27.Controls.Add(panel30);
            panel27.Controls.Add(editButton2);
            panel27.Controls.Add(panel28);
            panel27.Controls.Add(applyButton2);
            panel27.Dock = DockStyle.Bottom;
            panel27.Location = new System.Drawing.Point(0, 557);
            panel27.Name = "panel27";
            panel27.Padding = new Padding(5);
            panel27.Size = new System.Drawing.Size(925, 39);
            panel27.TabIndex = 13;
            // 
            // cancelButton2
            // 
            cancelButton2.Dock = DockStyle.Right;
            cancelButton2.Enabled = false;
            cancelButton2.Location = new System.Drawing.Point(596, 5);
            cancelButton2.Name = "cancelButton2";
            cancelButton2.Size = new System.Drawing.Size(104, 27);
            cancelButton2.TabIndex = 6;
            cancelButton2.Text = "Cancel";
            cancelButton2.UseVisualStyleBackColor = true;
            cancelButton2.Click += CancelButton_Click;
            // 
            // panel30
            // 
            panel30.Dock = DockStyle.Right;
            panel30.Location = new System.Drawing.Point(700, 5);
            panel30.Name = "panel30";
            panel30.Size = new System.Drawing.Size(5, 27);
            panel30.TabIndex = 5;
            // 
            // editButton2
            // 
            editButton2.Dock = DockStyle.Right;
            editButton2.Location = new System.Drawing.Point(705, 5);
            editButton2.Name = "editButton2";
            editButton2.Size = new System.Drawing.Size(104, 27);
            editButton2.TabIndex = 2;
            editButton2.Text = "Edit";
            editButton2.UseVisualStyleBackColor = true;
            editButton2.Click += editButton_Click;
            // 
            // panel28
            // 
            panel28.Dock = DockStyle.Right;
            panel28.Location = new System.Drawing.Point(809, 5);
            panel28.Name = "panel28";
            panel28.Size = new System.Drawing.Size(5, 27);
            panel28.TabIndex = 1;
            // 
            // applyButton2
            // 
            applyButton2.Dock = DockStyle.Right;
            applyButton2.Enabled = false;
            applyButton2.Location = new System.Drawing.Point(814, 5);
            applyButton2.Name = "applyButton2";
            applyButton2.Size = new System.Drawing.Size(104, 27);
            applyButton2.TabIndex = 0;
            applyButton2.Text = "Apply";
            applyButton2.UseVisualStyleBackColor = true;
            applyButton2.Click += applyButton_Click;
            // 
            // testFreqTabPage
            // 
            testFreqTabPage.Controls.Add(label14);
            testFreqTabPage.Controls.Add(panel12);
            testFreqTabPage.Controls.Add(notWeekendsCheckBox);
            testFreqTabPage.Controls.Add(intervalTypeComboBox);
            testFreqTabPage.Controls.Add(intervalNumericUpDown);
            testFreqTabPage.Controls.Add(label5);
            testFreqTabPage.Location = new System.Drawing.Point(4, 36);
            testFreqTabPage.Name = "testFreqTabPage";
            testFreqTabPage.Size = new System.Drawing.Size(925, 596);
            testFreqTabPage.TabIndex = 3;
            testFreqTabPage.Text = "Test Frequency";
            testFreqTabPage.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            label14.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            label14.Location = new System.Drawing.Point(24, 14);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(201, 15);
            label14.TabIndex = 23;
            label14.Text = "Run this test at the following interval";
            // 
            // panel12
            // 
            panel12.BorderStyle = BorderStyle.FixedSingle;
            panel12.Controls.Add(cancelButton3);
            panel12.Controls.Add(panel31);
            panel12.Controls.Add(editButton3);
            panel12.Controls.Add(panel18);
            panel12.Controls.Add(applyButton3);
            panel12.Dock = DockStyle.Bottom;
            panel12.Location = new System.Drawing.Point(0, 557);
            panel12.Name = "panel12";
            panel12.Padding = new Padding(5);
            panel12.Size = new System.Drawing.Size(925, 39);
            panel12.TabIndex = 9;
            // 
            // cancelButton3
            // 
            cancelButton3.Dock = DockStyle.Right;
            cancelButton3.Enabled = false;
            cancelButton3.Location = new System.Drawing.Point(596, 5);
            cancelButton3.Name = "cancelButton3";
            cancelButton3.Size = new System.Drawing.Size(104, 27);
            cancelButton3.TabIndex = 6;
            cancelButton3.Text = "Cancel";
            cancelButton3.UseVisualStyleBackColor = true;
            cancelButton3.Click += CancelButton_Click;
            // 
            // panel31
            // 
            panel31.Dock = DockStyle.Right;
            panel31.Location = new System.Drawing.Point(700, 5);
            panel31.Name = "panel31";
            panel31.Size = new System.Drawing.Size(5, 27);
            panel31.TabIndex = 5;
            // 
            // editButton3
            // 
            editButton3.Dock = DockStyle.Right;
            editButton3.Location = new System.Drawing.Point(705, 5);
            editButton3.Name = "editButton3";
            editButton3.Size = new System.Drawing.Size(104, 27);
            editButton3.TabIndex = 2;
            editButton3.Text = "Edit";
            editButton3.UseVisualStyleBackColor = true;
            editButton3.Click += editButton_Click;
            // 
            // panel18
            // 
            panel18.Dock = DockStyle.Right;
            panel18.Location = new System.Drawing.Point(809, 5);
            panel18.Name = "panel18";
            panel18.Size = new System.Drawing.Size(5, 27);
            panel18.TabIndex = 1;
            // 
            // applyButton3
            // 
            applyButton3.Dock = DockStyle.Right;
            applyButton3.Enabled = false;
            applyButton3.Location = new System.Drawing.Point(814, 5);
            applyButton3.Name = "applyButton3";
            applyButton3.Size = new System.Drawing.Size(104, 27);
            applyButton3.TabIndex = 0;
            applyButton3.Text = "Apply";
            applyButton3.UseVisualStyleBackColor = true;
            applyButton3.Click += applyButton_Click;
            // 
            // notWeekendsCheckBox
            // 
            notWeekendsCheckBox.AutoSize = true;
            notWeekendsCheckBox.Location = new System.Drawing.Point(73, 72);
            notWeekendsCheckBox.Name = "notWeekendsCheckBox";
            notWeekendsCheckBox.Size = new System.Drawing.Size(118, 19);
            notWeekendsCheckBox.TabIndex = 7;
            notWeekendsCheckBox.Text = "Not at weekends";
            notWeekendsCheckBox.UseVisualStyleBackColor = true;
            // 
            // intervalTypeComboBox
            // 
            intervalTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            intervalTypeComboBox.FormattingEnabled = true;
            intervalTypeComboBox.Items.AddRange(new object[] { "Seconds", "Minutes", "Hours", "Days" });
            intervalTypeComboBox.Location = new System.Drawing.Point(161, 43);
            intervalTypeComboBox.Name = "intervalTypeComboBox";
            intervalTypeComboBox.Size = new System.Drawing.Size(75, 23);
            intervalTypeComboBox.TabIndex = 6;
            // 
            // intervalNumericUpDown
            // 
            intervalNumericUpDown.Location = new System.Drawing.Point(73, 44);
            intervalNumericUpDown.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            intervalNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            intervalNumericUpDown.Name = "intervalNumericUpDown";
            intervalNumericUpDown.Size = new System.Drawing.Size(83, 21);
            intervalNumericUpDown.TabIndex = 5;
            intervalNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(24, 46);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(36, 15);
            label5.TabIndex = 2;
            label5.Text = "Every";
            // 
            // failureActionsTabPage
            // 
            failureActionsTabPage.Controls.Add(panel21);
            failureActionsTabPage.Controls.Add(testFailureGroupBox);
            failureActionsTabPage.Controls.Add(panel17);
            failureActionsTabPage.Location = new System.Drawing.Point(4, 36);
            failureActionsTabPage.Name = "failureActionsTabPage";
            failureActionsTabPage.Size = new System.Drawing.Size(925, 596);
            failureActionsTabPage.TabIndex = 4;
            failureActionsTabPage.Text = "Test Failure Actions";
            failureActionsTabPage.UseVisualStyleBackColor = true;
            // 
            // panel21
            // 
            panel21.BorderStyle = BorderStyle.FixedSingle;
            panel21.Controls.Add(cancelButton4);
            panel21.Controls.Add(panel32);
            panel21.Controls.Add(editButton4);
            panel21.Controls.Add(panel22);
            panel21.Controls.Add(applyButton4);
            panel21.Dock = DockStyle.Bottom;
            panel21.Location = new System.Drawing.Point(0, 557);
            panel21.Name = "panel21";
            panel21.Padding = new Padding(5);
            panel21.Size = new System.Drawing.Size(925, 39);
            panel21.TabIndex = 27;
            // 
            // cancelButton4
            // 
            cancelButton4.Dock = DockStyle.Right;
            cancelButton4.Enabled = false;
            cancelButton4.Location = new System.Drawing.Point(596, 5);
            cancelButton4.Name = "cancelButton4";
            cancelButton4.Size = new System.Drawing.Size(104, 27);
            cancelButton4.TabIndex = 6;
            cancelButton4.Text = "Cancel";
            cancelButton4.UseVisualStyleBackColor = true;
            cancelButton4.Click += CancelButton_Click;
            // 
            // panel32
            // 
            panel32.Dock = DockStyle.Right;
            panel32.Location = new System.Drawing.Point(700, 5);
            panel32.Name = "panel32";
            panel32.Size = new System.Drawing.Size(5, 27);
            panel32.TabIndex = 5;
            // 
            // editButton4
            // 
            editButton4.Dock = DockStyle.Right;
            editButton4.Location = new System.Drawing.Point(705, 5);
            editButton4.Name = "editButton4";
            editButton4.Size = new System.Drawing.Size(104, 27);
            editButton4.TabIndex = 2;
            editButton4.Text = "Edit";
            editButton4.UseVisualStyleBackColor = true;
            editButton4.Click += editButton_Click;
            // 
            // panel22
            // 
            panel22.Dock = DockStyle.Right;
            panel22.Location = new System.Drawing.Point(809, 5);
            panel22.Name = "panel22";
            panel22.Size = new System.Drawing.Size(5, 27);
            panel22.TabIndex = 1;
            // 
            // applyButton4
            // 
            applyButton4.Dock = DockStyle.Right;
            applyButton4.Enabled = false;
            applyButton4.Location = new System.Drawing.Point(814, 5);
            applyButton4.Name = "applyButton4";
            applyButton4.Size = new System.Drawing.Size(104, 27);
            applyButton4.TabIndex = 0;
            applyButton4.Text = "Apply";
            applyButton4.UseVisualStyleBackColor = true;
            applyButton4.Click += applyButton_Click;
            // 
            // testFailureGroupBox
            // 
            testFailureGroupBox.Controls.Add(eventSettingsButton);
            testFailureGroupBox.Controls.Add(appSettingsButton);
            testFailureGroupBox.Controls.Add(emailSettingsButton);
            testFailureGroupBox.Controls.Add(eventLogCheckBox);
            testFailureGroupBox.Controls.Add(emailOnErrorCheckBox);
            testFailureGroupBox.Controls.Add(sendEveryCheckBox);
            testFailureGroupBox.Controls.Add(emailRecipientsButton);
            testFailureGroupBox.Controls.Add(runAppCheckBox);
            testFailureGroupBox.Dock = DockStyle.Top;
            testFailureGroupBox.Location = new System.Drawing.Point(0, 45);
            testFailureGroupBox.Name = "testFailureGroupBox";
            testFailureGroupBox.Size = new System.Drawing.Size(925, 167);
            testFailureGroupBox.TabIndex = 25;
            testFailureGroupBox.TabStop = false;
            testFailureGroupBox.Text = "Test Failure Actions";
            // 
            // eventSettingsButton
            // 
            eventSettingsButton.Location = new System.Drawing.Point(347, 122);
            eventSettingsButton.Name = "eventSettingsButton";
            eventSettingsButton.Size = new System.Drawing.Size(113, 23);
            eventSettingsButton.TabIndex = 21;
            eventSettingsButton.Text = "Event Settings...";
            eventSettingsButton.UseVisualStyleBackColor = true;
            eventSettingsButton.Click += eventSettingsButton_Click;
            // 
            // appSettingsButton
            // 
            appSettingsButton.Location = new System.Drawing.Point(347, 86);
            appSettingsButton.Name = "appSettingsButton";
            appSettingsButton.Size = new System.Drawing.Size(113, 23);
            appSettingsButton.TabIndex = 19;
            appSettingsButton.Text = "App Settings...";
            appSettingsButton.UseVisualStyleBackColor = true;
            appSettingsButton.Click += appSettingsButton_Click;
            // 
            // emailSettingsButton
            // 
            emailSettingsButton.Location = new System.Drawing.Point(347, 27);
            emailSettingsButton.Name = "emailSettingsButton";
            emailSettingsButton.Size = new System.Drawing.Size(113, 23);
            emailSettingsButton.TabIndex = 15;
            emailSettingsButton.Text = "Email Settings...";
            emailSettingsButton.UseVisualStyleBackColor = true;
            emailSettingsButton.Click += emailSettingsButton_Click;
            // 
            // eventLogCheckBox
            // 
            eventLogCheckBox.AutoSize = true;
            eventLogCheckBox.Location = new System.Drawing.Point(26, 126);
            eventLogCheckBox.Name = "eventLogCheckBox";
            eventLogCheckBox.Size = new System.Drawing.Size(171, 19);
            eventLogCheckBox.TabIndex = 20;
            eventLogCheckBox.Text = "Log to Windows Event Log";
            eventLogCheckBox.UseVisualStyleBackColor = true;
            eventLogCheckBox.CheckedChanged += eventLogCheckBox_CheckedChanged;
            // 
            // emailOnErrorCheckBox
            // 
            emailOnErrorCheckBox.AutoSize = true;
            emailOnErrorCheckBox.Location = new System.Drawing.Point(26, 31);
            emailOnErrorCheckBox.Name = "emailOnErrorCheckBox";
            emailOnErrorCheckBox.Size = new System.Drawing.Size(107, 19);
            emailOnErrorCheckBox.TabIndex = 14;
            emailOnErrorCheckBox.Text = "Send an Email";
            emailOnErrorCheckBox.UseVisualStyleBackColor = true;
            emailOnErrorCheckBox.CheckedChanged += emailOnErrorCheckBox_CheckedChanged;
            // 
            // sendEveryCheckBox
            // 
            sendEveryCheckBox.AutoSize = true;
            sendEveryCheckBox.Location = new System.Drawing.Point(187, 53);
            sendEveryCheckBox.Name = "sendEveryCheckBox";
            sendEveryCheckBox.Size = new System.Drawing.Size(149, 19);
            sendEveryCheckBox.TabIndex = 17;
            sendEveryCheckBox.Text = "Send For Every Failure";
            sendEveryCheckBox.UseVisualStyleBackColor = true;
            // 
            // emailRecipientsButton
            // 
            emailRecipientsButton.Location = new System.Drawing.Point(85, 49);
            emailRecipientsButton.Name = "emailRecipientsButton";
            emailRecipientsButton.Size = new System.Drawing.Size(96, 23);
            emailRecipientsButton.TabIndex = 16;
            emailRecipientsButton.Text = "Recipients...";
            emailRecipientsButton.UseVisualStyleBackColor = true;
            emailRecipientsButton.Click += emailRecipientsButton_Click;
            // 
            // runAppCheckBox
            // 
            runAppCheckBox.AutoSize = true;
            runAppCheckBox.Location = new System.Drawing.Point(26, 90);
            runAppCheckBox.Name = "runAppCheckBox";
            runAppCheckBox.Size = new System.Drawing.Size(162, 19);
            runAppCheckBox.TabIndex = 18;
            runAppCheckBox.Text = "Run an Application/Script";
            runAppCheckBox.UseVisualStyleBackColor = true;
            runAppCheckBox.CheckedChanged += runAppCheckBox_CheckedChanged;
            // 
            // panel17
            // 
            panel17.Controls.Add(label13);
            panel17.Dock = DockStyle.Top;
            panel17.Location = new System.Drawing.Point(0, 0);
            panel17.Name = "panel17";
            panel17.Size = new System.Drawing.Size(925, 45);
            panel17.TabIndex = 26;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(14, 20);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(338, 15);
            label13.TabIndex = 22;
            label13.Text = "Should any of the tests fail the following actions are available";
            // 
            // resultsTabPage
            // 
            resultsTabPage.Controls.Add(resultsListView);
            resultsTabPage.Controls.Add(panel8);
            resultsTabPage.Controls.Add(panel7);
            resultsTabPage.Controls.Add(panel6);
            resultsTabPage.Location = new System.Drawing.Point(4, 36);
            resultsTabPage.Name = "resultsTabPage";
            resultsTabPage.Padding = new Padding(3);
            resultsTabPage.Size = new System.Drawing.Size(925, 596);
            resultsTabPage.TabIndex = 1;
            resultsTabPage.Text = "Results";
            resultsTabPage.ToolTipText = "Results";
            resultsTabPage.UseVisualStyleBackColor = true;
            // 
            // resultsListView
            // 
            resultsListView.BorderStyle = BorderStyle.FixedSingle;
            resultsListView.Columns.AddRange(new ColumnHeader[] { timeHeader, receivedHeader, expectedHeader, resultsHeader });
            resultsListView.Dock = DockStyle.Fill;
            resultsListView.FullRowSelect = true;
            resultsListView.GridLines = true;
            resultsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            resultsListView.HideSelection = false;
            resultsListView.HoverSelection = true;
            resultsListView.LargeImageList = treeViewImages;
            resultsListView.Location = new System.Drawing.Point(13, 44);
            resultsListView.MultiSelect = false;
            resultsListView.Name = "resultsListView";
            resultsListView.Size = new System.Drawing.Size(909, 508);
            resultsListView.SmallImageList = treeViewImages;
            resultsListView.TabIndex = 3;
            resultsListView.UseCompatibleStateImageBehavior = false;
            resultsListView.View = View.Details;
            resultsListView.DoubleClick += resultsListView_DoubleClick;
            // 
            // timeHeader
            // 
            timeHeader.Text = "Time";
            timeHeader.Width = 131;
            // 
            // receivedHeader
            // 
            receivedHeader.Text = "Received";
            receivedHeader.Width = 125;
            // 
            // expectedHeader
            // 
            expectedHeader.Text = "Expected";
            expectedHeader.Width = 125;
            // 
            // resultsHeader
            // 
            resultsHeader.Text = "Results";
            resultsHeader.Width = 250;
            // 
            // panel8
            // 
            panel8.Dock = DockStyle.Left;
            panel8.Location = new System.Drawing.Point(3, 44);
            panel8.Name = "panel8";
            panel8.Size = new System.Drawing.Size(10, 508);
            panel8.TabIndex = 2;
            // 
            // panel7
            // 
            panel7.Controls.Add(viewLogButton);
            panel7.Controls.Add(panel9);
            panel7.Controls.Add(clearButton);
            panel7.Dock = DockStyle.Bottom;
            panel7.Location = new System.Drawing.Point(3, 552);
            panel7.Name = "panel7";
            panel7.Padding = new Padding(5);
            panel7.Size = new System.Drawing.Size(919, 41);
            panel7.TabIndex = 1;
            // 
            // viewLogButton
            // 
            viewLogButton.Dock = DockStyle.Left;
            viewLogButton.Location = new System.Drawing.Point(5, 5);
            viewLogButton.Name = "viewLogButton";
            viewLogButton.Size = new System.Drawing.Size(104, 31);
            viewLogButton.TabIndex = 4;
            viewLogButton.Text = "View Log";
            viewLogButton.UseVisualStyleBackColor = true;
            viewLogButton.Click += viewLogButton_Click;
            // 
            // panel9
            // 
            panel9.Dock = DockStyle.Right;
            panel9.Location = new System.Drawing.Point(805, 5);
            panel9.Name = "panel9";
            panel9.Size = new System.Drawing.Size(5, 31);
            panel9.TabIndex = 3;
            // 
            // clearButton
            // 
            clearButton.Dock = DockStyle.Right;
            clearButton.Location = new System.Drawing.Point(810, 5);
            clearButton.Name = "clearButton";
            clearButton.Size = new System.Drawing.Size(104, 31);
            clearButton.TabIndex = 2;
            clearButton.Text = "Clear";
            clearButton.UseVisualStyleBackColor = true;
            clearButton.Click += clearButton_Click;
            // 
            // panel6
            // 
            panel6.Controls.Add(label8);
            panel6.Controls.Add(panel10);
            panel6.Controls.Add(updateIndicatorPanel);
            panel6.Dock = DockStyle.Top;
            panel6.Location = new System.Drawing.Point(3, 3);
            panel6.Name = "panel6";
            panel6.Padding = new Padding(5);
            panel6.Size = new System.Drawing.Size(919, 41);
            panel6.TabIndex = 0;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label8.Location = new System.Drawing.Point(67, 11);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(69, 18);
            label8.TabIndex = 2;
            label8.Text = "Results";
            // 
            // panel10
            // 
            panel10.BackgroundImage = WelveVik.Properties.Resources.results;
            panel10.BackgroundImageLayout = ImageLayout.Stretch;
            panel10.Dock = DockStyle.Left;
            panel10.Location = new System.Drawing.Point(5, 5);
            panel10.Name = "panel10";
            panel10.Size = new System.Drawing.Size(56, 31);
            panel10.TabIndex = 1;
            // 
            // updateIndicatorPanel
            // 
            updateIndicatorPanel.BackgroundImageLayout = ImageLayout.Stretch;
            updateIndicatorPanel.Dock = DockStyle.Right;
            updateIndicatorPanel.Location = new System.Drawing.Point(875, 5);
            updateIndicatorPanel.Name = "updateIndicatorPanel";
            updateIndicatorPanel.Size = new System.Drawing.Size(39, 31);
            updateIndicatorPanel.TabIndex = 0;
            // 
            // toolStrip
            // 
            toolStrip.AutoSize = false;
            toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            toolStrip.Items.AddRange(new ToolStripItem[] { newTestCaseToolStripButton, deleteTestCaseToolStripButton, renameTestCaseToolStripButton, toolStripSeparator3, startServerToolStripButton, stopServerToolStripButton, toolStripSeparator4, viewServiceLogToolStripButton, viewRevCheckLogsToolStripButton, toolStripSeparator5, showWebSummaryToolStripButton, toolStripSeparator6, emailServerSettingsToolStripButton, proxySettingsToolStripButton, webPageToolStripButton, globalSettingsToolStripButton, helpToolStripButton });
            toolStrip.Location = new System.Drawing.Point(0, 0);
            toolStrip.Name = "toolStrip";
            toolStrip.Size = new System.Drawing.Size(1350, 45);
            toolStrip.TabIndex = 0;
            toolStrip.Text = "toolStrip1";
            toolStrip.ItemClicked += toolStrip_ItemClicked;
            // 
            // newTestCaseToolStripButton
            // 
            newTestCaseToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            newTestCaseToolStripButton.Image = WelveVik.Properties.Resources.KAddIcon;
            newTestCaseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            newTestCaseToolStripButton.Name = "newTestCaseToolStripButton";
            newTestCaseToolStripButton.Size = new System.Drawing.Size(36, 42);
            newTestCaseToolStripButton.Text = "New Test Case";
            newTestCaseToolStripButton.Click += newURLToolStripButton_Click;
            // 
            // deleteTestCaseToolStripButton
            // 
            deleteTestCaseToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            deleteTestCaseToolStripButton.Image = WelveVik.Properties.Resources.KMinusIcon;
            deleteTestCaseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            deleteTestCaseToolStripButton.Name = "deleteTestCaseToolStripButton";
            deleteTestCaseToolStripButton.Size = new System.Drawing.Size(36, 42);
            deleteTestCaseToolStripButton.Text = "Delete Test Case";
            deleteTestCaseToolStripButton.Click += deleteTestCaseToolStripButton_Click;
            // 
            // renameTestCaseToolStripButton
            // 
            renameTestCaseToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            renameTestCaseToolStripButton.Image = WelveVik.Properties.Resources.renameicon48;
            renameTestCaseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            renameTestCaseToolStripButton.Name = "renameTestCaseToolStripButton";
            renameTestCaseToolStripButton.Size = new System.Drawing.Size(36, 42);
            renameTestCaseToolStripButton.Text = "Rename Test Case";
            renameTestCaseToolStripButton.Click += renameTestCaseToolStripButton_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 45);
            // 
            // startServerToolStripButton
            // 
            startServerToolStripButton.AutoSize = false;
            startServerToolStripButton.BackgroundImageLayout = ImageLayout.Stretch;
            startServerToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            startServerToolStripButton.Image = WelveVik.Properties.Resources.KPlayIcon;
            startServerToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            startServerToolStripButton.Name = "startServerToolStripButton";
            startServerToolStripButton.Size = new System.Drawing.Size(42, 42);
            startServerToolStripButton.Text = "Start Server";
            startServerToolStripButton.Click += startServerToolStripButton_Click;
            // 
            // stopServerToolStripButton
            // 
            stopServerToolStripButton.AutoSize = false;
            stopServerToolStripButton.BackgroundImageLayout = ImageLayout.Stretch;
            stopServerToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            stopServerToolStripButton.Image = WelveVik.Properties.Resources.KStopIcon;
            stopServerToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            stopServerToolStripButton.Name = "stopServerToolStripButton";
            stopServerToolStripButton.Size = new System.Drawing.Size(42, 42);
            stopServerToolStripButton.Text = "Stop Server";
            stopServerToolStripButton.Click += stopServerToolStripButton_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(6, 45);
            // 
            // viewServiceLogToolStripButton
            // 
            viewServiceLogToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            viewServiceLogToolStripButton.Image = WelveVik.Properties.Resources.log1;
            viewServiceLogToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            viewServiceLogToolStripButton.Name = "viewServiceLogToolStripButton";
            viewServiceLogToolStripButton.Size = new System.Drawing.Size(36, 42);
            viewServiceLogToolStripButton.Text = "View Service Log";
            viewServiceLogToolStripButton.Click += viewServiceLogToolStripButton_Click;
            // 
            // viewRevCheckLogsToolStripButton
            // 
            viewRevCheckLogsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            viewRevCheckLogsToolStripButton.Image = WelveVik.Properties.Resources.log2;
            viewRevCheckLogsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            viewRevCheckLogsToolStripButton.Name = "viewRevCheckLogsToolStripButton";
            viewRevCheckLogsToolStripButton.Size = new System.Drawing.Size(36, 42);
            viewRevCheckLogsToolStripButton.Text = "View Revocation Check Logs";
            viewRevCheckLogsToolStripButton.Click += viewRevCheckLogsToolStripButton_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(6, 45);
            // 
            // showWebSummaryToolStripButton
            // 
            showWebSummaryToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            showWebSummaryToolStripButton.Image = WelveVik.Properties.Resources.websiteicon48;
            showWebSummaryToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            showWebSummaryToolStripButton.Name = "showWebSummaryToolStripButton";
            showWebSummaryToolStripButton.Size = new System.Drawing.Size(36, 42);
            showWebSummaryToolStripButton.Text = "Show Web Summary";
            showWebSummaryToolStripButton.Click += showWebSummaryToolStripButton_Click;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new System.Drawing.Size(6, 45);
            // 
            // emailServerSettingsToolStripButton
            // 
            emailServerSettingsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            emailServerSettingsToolStripButton.Image = WelveVik.Properties.Resources.esettingsicon48;
            emailServerSettingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            emailServerSettingsToolStripButton.Name = "emailServerSettingsToolStripButton";
            emailServerSettingsToolStripButton.Size = new System.Drawing.Size(36, 42);
            emailServerSettingsToolStripButton.Text = "Email Server Settings";
            emailServerSettingsToolStripButton.Click += emailServerSettingsToolStripButton_Click;
            // 
            // proxySettingsToolStripButton
            // 
            proxySettingsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            proxySettingsToolStripButton.Image = WelveVik.Properties.Resources.proxycolouricon;
            proxySettingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            proxySettingsToolStripButton.Name = "proxySettingsToolStripButton";
            proxySettingsToolStripButton.Size = new System.Drawing.Size(36, 42);
            proxySettingsToolStripButton.Text = "Proxy Settings";
            proxySettingsToolStripButton.Click += proxySettingsToolStripButton_Click;
            // 
            // webPageToolStripButton
            // 
            webPageToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            webPageToolStripButton.Image = WelveVik.Properties.Resources.webpageicon48;
            webPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            webPageToolStripButton.Name = "webPageToolStripButton";
            webPageToolStripButton.Size = new System.Drawing.Size(36, 42);
            webPageToolStripButton.Text = "Summary Web Page Settings";
            webPageToolStripButton.Click += webPageToolStripButton_Click;
            // 
            // globalSettingsToolStripButton
            // 
            globalSettingsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            globalSettingsToolStripButton.Image = WelveVik.Properties.Resources.othersettings40;
            globalSettingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            globalSettingsToolStripButton.Name = "globalSettingsToolStripButton";
            globalSettingsToolStripButton.Size = new System.Drawing.Size(36, 42);
            globalSettingsToolStripButton.Text = "Global Settings";
            globalSettingsToolStripButton.Click += globalSettingsToolStripButton_Click;
            // 
            // helpToolStripButton
            // 
            helpToolStripButton.Alignment = ToolStripItemAlignment.Right;
            helpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            helpToolStripButton.Image = WelveVik.Properties.Resources.help_40;
            helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            helpToolStripButton.Name = "helpToolStripButton";
            helpToolStripButton.Size = new System.Drawing.Size(36, 42);
            helpToolStripButton.Text = "Instructions";
            helpToolStripButton.Click += helpToolStripButton_Click;
            // 
            // dataUpdateTimer
            // 
            dataUpdateTimer.Interval = 5000;
            dataUpdateTimer.Tick += dataUpdateTimer_Tick;
            // 
            // imageDisplayTimer
            // 
            imageDisplayTimer.Interval = 1000;
            imageDisplayTimer.Tick += imageDisplayTimer_Tick;
            // 
            // checkServiceTimer
            // 
            checkServiceTimer.Enabled = true;
            checkServiceTimer.Interval = 6000;
            checkServiceTimer.Tick += checkServiceTimer_Tick;
            // 
            // Form1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1350, 868);
            Controls.Add(splitContainer);
            Controls.Add(panel3);
            Controls.Add(panel2);
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip1);
            Controls.Add(panel1);
            Controls.Add(toolStrip);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Teltalin CRL OCSP Monitor";
            Load += Form1_Load;
            Shown += Form1_Shown;
            panel1.ResumeLayout(false);
            panel13.ResumeLayout(false);
            panel15.ResumeLayout(false);
            panel15.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            panel3.ResumeLayout(false);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            testCaseContextMenu.ResumeLayout(false);
            summaryPanel.ResumeLayout(false);
            panel34.ResumeLayout(false);
            panel34.PerformLayout();
            tabControl.ResumeLayout(false);
            settingsTabPage.ResumeLayout(false);
            settingsPanel.ResumeLayout(false);
            testGroupBox.ResumeLayout(false);
            testGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)certExpiryDaysNumeric).EndInit();
            ((System.ComponentModel.ISupportInitialize)responseLifetimeSecsNumeric).EndInit();
            ((System.ComponentModel.ISupportInitialize)responseReceivedMillisecsNumeric).EndInit();
            requestGroupBox.ResumeLayout(false);
            requestGroupBox.PerformLayout();
            certGroupBox.ResumeLayout(false);
            certGroupBox.PerformLayout();
            urlPanel.ResumeLayout(false);
            urlPanel.PerformLayout();
            panel4.ResumeLayout(false);
            crlSettingsTabPage.ResumeLayout(false);
            panel19.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)crlLifetimeNumeric).EndInit();
            ((System.ComponentModel.ISupportInitialize)crlSizeNumeric).EndInit();
            ((System.ComponentModel.ISupportInitialize)crlDownloadedInNumeric).EndInit();
            panel25.ResumeLayout(false);
            panel25.PerformLayout();
            panel27.ResumeLayout(false);
            testFreqTabPage.ResumeLayout(false);
            testFreqTabPage.PerformLayout();
            panel12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)intervalNumericUpDown).EndInit();
            failureActionsTabPage.ResumeLayout(false);
            panel21.ResumeLayout(false);
            testFailureGroupBox.ResumeLayout(false);
            testFailureGroupBox.PerformLayout();
            panel17.ResumeLayout(false);
            panel17.PerformLayout();
            resultsTabPage.ResumeLayout(false);
            panel7.ResumeLayout(false);
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
