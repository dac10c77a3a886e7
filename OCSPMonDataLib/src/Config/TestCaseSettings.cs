/*
 * Holds one monitoring test case's settings, covering both OCSP and CRL checks, as private fields
 * with defaults behind pass-through properties. Certificates are stored only as Base64 text of
 * their encoded bytes. The certificate-typed properties decode or encode on every get and set and
 * are hidden from XML, so XmlSerializer writes the string properties instead. Runtime state (last
 * timestamp, list view, last result, last log entry) is excluded from both binary and XML
 * serialization. setupListView must be called before DataListView holds a view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using OCSPMonDataLib.Log;

namespace OCSPMonDataLib.Config
{
	/// <summary>
	/// Binary serialization works on the private fields and skips those marked NonSerialized.
	/// XmlSerializer works on the public read/write properties and skips those marked XmlIgnore.
	/// </summary>
	[Serializable]
	public class TestCaseSettings
	{
		private bool m_enabled = true;

		private TestCaseType m_testCaseType = TestCaseType.OCSP;

		private string m_testCaseName = "";

		private string m_url = "";

		private HttpReqMethod m_httpRequestMethod = HttpReqMethod.POST;

		private string m_certDataB64 = "";

		private string m_issuerCertDataB64 = "";

		/// <summary>
		/// No initializer, so a new instance expects SUCCESS_GOOD, the enum's zero value.
		/// </summary>
		private ExpectedResults m_expectedResult;

		private bool m_emailOnFail = false;

		private string m_emailRecipients = "";

		private bool m_dontRunAtWeekends = false;

		private bool m_useProxy = false;

		private IntervalType m_intervalType = IntervalType.DAYS;

		/// <summary>
		/// With the DAYS unit above, a new test case defaults to an interval of 1 day.
		/// </summary>
		private int m_interval = 1;

		private bool m_sendEmailEveryError = false;

		private bool m_sendNonce = false;

		private bool m_responseReceivedWithinCheck = false;

		private long m_responseWithinMillisecs = 1000;

		private bool m_responseLifeTimeCheck = false;

		private long m_responseLifetimeSecs = 60;

		private bool m_responseLifetimeMustBeGreaterThan = false;

		private bool m_certExpiryCheck = false;

		private long m_certExpiryDays = 30;

		private bool m_runScriptOnError = false;

		private string m_scriptPath = "";

		private string m_scriptParameters = "";

		private int m_eventLogId = 101;

		/// <summary>
		/// %TESTCASE% is a placeholder token in the default text. Nothing in this class replaces
		/// it.
		/// </summary>
		private string m_eventLogMessage = "There was an error whilst running %TESTCASE%";

		private bool m_logToEventLog = false;

		private string m_crlUri = "";

		private bool m_crlUseProxy = false;

		/// <summary>
		/// Combined with the DAYS unit in m_crlLifetimeUnits, the default CRL lifetime threshold is
		/// 5 days.
		/// </summary>
		private long m_crlLifetimeValue = 5;

		private bool m_crlLifetimeCheck = true;

		private bool m_crlLifetimeMoreThan = true;

		private IntervalType m_crlLifetimeUnits = IntervalType.DAYS;

		private bool m_crlDownloadedWithinCheck = false;

		private long m_crlDownloadedMilliSecs = 1000;

		private bool m_crlSizeCheck = false;

		/// <summary>
		/// 1024 kilobytes, one megabyte, by default.
		/// </summary>
		private long m_crlSizeKiloBytes = 1024;

		private bool m_crSizeMoreThan = false;

		private bool m_crlUseNextCrlPublishDate = false;

		private bool m_crlCheckCert = false;

		private string m_crlCheckCertDataB64 = "";

		private string m_crlIssuerCertDataB64 = "";

		/// <summary>
		/// No initializer, so this also defaults to SUCCESS_GOOD.
		/// </summary>
		private ExpectedResults m_crlCheckCertExpectedStatus;

		private bool m_crlVerifySignature = false;

		/// <summary>
		/// The fields from here on are runtime-only. Binary deserialization does not restore them
		/// and does not run constructors or field initializers, so there m_lastTestGood comes back
		/// false and the timestamp as DateTime.MinValue. XmlSerializer calls the parameterless
		/// constructor, so m_lastTestGood starts true.
		/// </summary>
		[NonSerialized]
		private DateTime m_lastDataTimestamp;

		/// <summary>
		/// Stays null until setupListView creates it.
		/// </summary>
		[NonSerialized]
		private ListView m_dataListView;

		[NonSerialized]
		private bool m_lastTestGood = true;

		[NonSerialized]
		private LogEntry m_lastLogEntry;

		public TestCaseType TestCaseType { get => m_testCaseType; set => m_testCaseType = value; }

		public int EventLogId { get => m_eventLogId; set => m_eventLogId = value; }

		public string EventLogMessage { get => m_eventLogMessage; set => m_eventLogMessage = value; }

		public string ScriptPath { get => m_scriptPath; set => m_scriptPath = value; }

		public string ScriptParameters { get => m_scriptParameters; set => m_scriptParameters = value; }

		public bool ResponseReceivedWithinCheck { get => m_responseReceivedWithinCheck; set => m_responseReceivedWithinCheck = value; }

		public bool ResponseLifeTimeCheck { get => m_responseLifeTimeCheck; set => m_responseLifeTimeCheck = value; }

		public bool SendNonce { get => m_sendNonce; set => m_sendNonce = value; }

		public long ResponseWithinMillisecs { get => m_responseWithinMillisecs; set => m_responseWithinMillisecs = value; }

		public bool CertExpiryCheck { get => m_certExpiryCheck; set => m_certExpiryCheck = value; }

		public long CertExpiryDays { get => m_certExpiryDays; set => m_certExpiryDays = value; }

		public long ResponseLifetimeSecs { get => m_responseLifetimeSecs; set => m_responseLifetimeSecs = value; }

		public bool ResponseLifetimeMustBeGreaterThan { get => m_responseLifetimeMustBeGreaterThan; set => m_responseLifetimeMustBeGreaterThan = value; }

		public bool RunScriptOnError { get => m_runScriptOnError; set => m_runScriptOnError = value; }

		public bool LogToEventLog { get => m_logToEventLog; set => m_logToEventLog = value; }

		[XmlIgnore]
		public LogEntry LastLogEntry { get => m_lastLogEntry; set => m_lastLogEntry = value; }

		public bool SendEmailEveryError { get => m_sendEmailEveryError; set => m_sendEmailEveryError = value; }

		public bool DontRunAtWeekends { get => m_dontRunAtWeekends; set => m_dontRunAtWeekends = value; }

		public bool UseProxy { get => m_useProxy; set => m_useProxy = value; }

		[XmlIgnore]
		public ListView DataListView { get => m_dataListView; set => m_dataListView = value; }

		[XmlIgnore]
		public DateTime LastDataTimestamp { get => m_lastDataTimestamp; set => m_lastDataTimestamp = value; }

		[XmlIgnore]
		public bool LastTestGood { get => m_lastTestGood; set => m_lastTestGood = value; }

		public bool Enabled { get => m_enabled; set => m_enabled = value; }

		public int Interval { get => m_interval; set => m_interval = value; }

		public String TestCaseName { get => m_testCaseName; set => m_testCaseName = value; }

		public bool EmailOnFail { get => m_emailOnFail; set => m_emailOnFail = value; }

		public String Url { get => m_url; set => m_url = value; }

		public IntervalType IntervalType { get => m_intervalType; set => m_intervalType = value; }

		public String EmailRecipients { get => m_emailRecipients; set => m_emailRecipients = value; }

		public ExpectedResults ExpectedResult { get => m_expectedResult; set => m_expectedResult = value; }

		public String CertDataB64 { get => m_certDataB64; set => m_certDataB64 = value; }

		/// <summary>
		/// Re-parses m_certDataB64 on each read, so every get returns a new certificate object and
		/// costs a decode. Setting null stores the empty string, which reads back as null.
		/// </summary>
		[XmlIgnore]
		public Org.BouncyCastle.X509.X509Certificate Certificate { get => getCertFromData(m_certDataB64) ; set => m_certDataB64 = getB64FromCert(value); }


		/// <summary>
		/// Precondition: data is non-null, because data.Length is read first. An empty string means
		/// no certificate and returns null. Other text must be valid Base64, or
		/// Convert.FromBase64String throws a FormatException before any parsing.
		/// </summary>
		private Org.BouncyCastle.X509.X509Certificate getCertFromData(String data)
		{
			if (data.Length == 0)
			{
				return null;
			}

			byte[] byteArray = System.Convert.FromBase64String(data);

			Org.BouncyCastle.X509.X509CertificateParser parser = new Org.BouncyCastle.X509.X509CertificateParser();
			return parser.ReadCertificate(byteArray);
		}

		/// <summary>
		/// Inverse of getCertFromData: null maps to the empty string. Otherwise the certificate's
		/// encoded bytes are Base64-encoded, so a set followed by a get yields an equivalent
		/// certificate.
		/// </summary>
		private string getB64FromCert(Org.BouncyCastle.X509.X509Certificate cert)
		{
			if(cert == null)
			{
				return "";
			}

			return System.Convert.ToBase64String(cert.GetEncoded());
		}


		/// <summary>
		/// Backed by m_crlCheckCertDataB64, which XML serialization reaches through
		/// CrlCheckCertDataB64.
		/// </summary>
		[XmlIgnore]
		public Org.BouncyCastle.X509.X509Certificate CrlCertificate { get => getCertFromData(m_crlCheckCertDataB64); set => m_crlCheckCertDataB64 = getB64FromCert(value); }

		/// <summary>
		/// Shares the Base64 field exposed by CrlIssuerCertDataB64, which XML serialization uses;
		/// the getter parses on each read.
		/// </summary>
		[XmlIgnore]
		public Org.BouncyCastle.X509.X509Certificate CrlIssuerCertificate { get => getCertFromData(m_crlIssuerCertDataB64); set => m_crlIssuerCertDataB64 = getB64FromCert(value); }

		public string CrlIssuerCertDataB64 { get => m_crlIssuerCertDataB64; set => m_crlIssuerCertDataB64 = value; }

		/// <summary>
		/// The default branch returns None, and only a value outside the eight named members
		/// reaches it, for example an out-of-range integer cast to the enum. The property has only
		/// a getter, so XmlSerializer does not write it.
		/// </summary>
		public String ExpectedResultAsString
		{
			get
			{
				switch(m_expectedResult)
				{
					case ExpectedResults.ERROR_INTERNAL_ERROR:
						return "Error - Internal Error";
					case ExpectedResults.ERROR_MALFORMED_REQUEST:
						return "Error - Malformed Request";
					case ExpectedResults.ERROR_SIGNATURE_REQUIRED:
						return "Error - Signature Required";
					case ExpectedResults.ERROR_TRY_LATER:
						return "Error - Try Later";
					case ExpectedResults.ERROR_UNAUTHORIZED:
						return "Error - Unauthorized";
					case ExpectedResults.SUCCESS_GOOD:
						return "Success - Good";
					case ExpectedResults.SUCCESS_REVOKED:
						return "Success - Revoked";
					case ExpectedResults.SUCCESS_UNKNOWN:
						return "Success - Unknown";
					default:
						return "None";
				}
			}
		}

		public string IssuerCertDataB64 { get => m_issuerCertDataB64; set => m_issuerCertDataB64 = value; }

		/// <summary>
		/// Same empty-string-to-null and Base64 rules as getCertFromData, with the conversion
		/// written inline. XML serialization uses IssuerCertDataB64 instead.
		/// </summary>
		[XmlIgnore]
		public Org.BouncyCastle.X509.X509Certificate IssuerCertificate
		{
			get
			{
				if (m_issuerCertDataB64.Length == 0)
				{
					return null;
				}

				byte[] byteArray = System.Convert.FromBase64String(m_issuerCertDataB64);

				Org.BouncyCastle.X509.X509CertificateParser parser = new Org.BouncyCastle.X509.X509CertificateParser();
				return parser.ReadCertificate(byteArray);
			}
			set
			{
				if(value == null)
				{
					m_issuerCertDataB64 = "";
				}
				else
				{
					byte[] rawCertData = value.GetEncoded();
					m_issuerCertDataB64 = Convert.ToBase64String(rawCertData);
				}
			}
		}

		public String CrlUri { get => m_crlUri; set => m_crlUri = value; }

		public bool CrlUseProxy { get => m_crlUseProxy; set => m_crlUseProxy = value; }

		public long CrlLifetimeValue { get => m_crlLifetimeValue; set => m_crlLifetimeValue = value; }

		public IntervalType CrlLifetimeUnits { get => m_crlLifetimeUnits; set => m_crlLifetimeUnits = value; }

		public bool CrlDownloadedWithinCheck { get => m_crlDownloadedWithinCheck; set => m_crlDownloadedWithinCheck = value; }

		public long CrlDownloadedMilliSecs { get => m_crlDownloadedMilliSecs; set => m_crlDownloadedMilliSecs = value; }

		public bool CrlSizeCheck { get => m_crlSizeCheck; set => m_crlSizeCheck = value; }

		public bool CrlUseNextCrlPublishDate { get => m_crlUseNextCrlPublishDate; set => m_crlUseNextCrlPublishDate = value; }

		public bool CrSizeMoreThan { get => m_crSizeMoreThan; set => m_crSizeMoreThan = value; }

		public bool CrlCheckCert { get => m_crlCheckCert; set => m_crlCheckCert = value; }

		public bool CrlVerifySignature { get => m_crlVerifySignature; set => m_crlVerifySignature = value; }

		public string CrlCheckCertDataB64 { get => m_crlCheckCertDataB64; set => m_crlCheckCertDataB64 = value; }

		public ExpectedResults CrlCheckCertExpectedStatus { get => m_crlCheckCertExpectedStatus; set => m_crlCheckCertExpectedStatus = value; }

		public bool CrlLifetimeCheck { get => m_crlLifetimeCheck; set => m_crlLifetimeCheck = value; }

		public bool CrlLifetimeMoreThan { get => m_crlLifetimeMoreThan; set => m_crlLifetimeMoreThan = value; }

		public long CrlSizeKiloBytes { get => m_crlSizeKiloBytes; set => m_crlSizeKiloBytes = value; }

		public HttpReqMethod HttpRequestMethod { get => m_httpRequestMethod; set => m_httpRequestMethod = value; }

		/// <summary>
		/// Each call builds a new ListView and drops any previous one held here, and it also resets
		/// the timestamp. Nothing else in this class creates the view, so DataListView is null
		/// until this runs.
		/// </summary>
		public void setupListView()
		{
			m_lastDataTimestamp = DateTime.UtcNow.AddDays(-1);		// Initialise to one day in the past

			m_dataListView = new ListView();
			ColumnHeader columnHeader1 = new ColumnHeader();
			ColumnHeader columnHeader2 = new ColumnHeader();
			ColumnHeader columnHeader3 = new ColumnHeader();
			ColumnHeader columnHeader5 = new ColumnHeader();

			columnHeader1.Text = "Time";
			columnHeader1.Width = 150;
			columnHeader2.Text = "Received";
			columnHeader2.Width = 150;
			columnHeader3.Text = "Expected";
			columnHeader3.Width = 150;
			columnHeader5.Text = "Results";
			// In WinForms, -2 sizes a column to its header text, and for the last column it fills
			// the remaining width of the view.
			columnHeader5.Width = -2;
			m_dataListView.Columns.AddRange(new ColumnHeader[]{
				columnHeader1,columnHeader2,columnHeader3,columnHeader5});
			m_dataListView.BackColor = System.Drawing.Color.WhiteSmoke;
			m_dataListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			m_dataListView.Dock = System.Windows.Forms.DockStyle.Fill;
			m_dataListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			m_dataListView.FullRowSelect = true;
			m_dataListView.GridLines = true;
			m_dataListView.HoverSelection = false;
			m_dataListView.HideSelection = false;
			m_dataListView.MultiSelect = false;
			m_dataListView.Name = "resultsListView";
			m_dataListView.TabIndex = 3;
			m_dataListView.UseCompatibleStateImageBehavior = false;
			// Only the Details view shows the four columns, the headers and the grid lines
			// configured above.
			m_dataListView.View = System.Windows.Forms.View.Details;
		}

		/// <summary>
		/// XmlSerializer requires a public parameterless constructor. The field initializers supply
		/// every default.
		/// </summary>
		public TestCaseSettings()
		{ 
		}

		/// <summary>
		/// responseWithinMillisecs is stored unchanged, so callers pass milliseconds,
		/// for example 1000 for one second. responseLifetimeMustBeLessThan is accepted but never
		/// stored. Fields not listed here, such as the proxy and revocation list settings, keep
		/// their defaults.
		/// </summary>
		public TestCaseSettings(String testCaseName, String url, HttpReqMethod httpReqMethod, Org.BouncyCastle.X509.X509Certificate cert, ExpectedResults expectedResult, bool emailOnFail, String emailRecipients,
			IntervalType intervalType, int interval, bool sendNonce, long responseWithinMillisecs, long responseLifetimeSecs, bool responseLifetimeMustBeGreaterThan, bool responseLifetimeMustBeLessThan, bool runScriptOnError, bool logToEventLog)
		{
			m_testCaseName = testCaseName;
			m_url = url;
			m_httpRequestMethod = httpReqMethod;
			// Going through the Certificate property means a null cert is stored as the empty
			// string and any other cert is Base64-encoded.
			Certificate = cert;
			m_expectedResult = expectedResult;
			m_emailOnFail = emailOnFail;
			m_emailRecipients = emailRecipients;
			m_intervalType = intervalType;
			m_interval = interval;
			m_sendNonce = sendNonce;
			m_responseWithinMillisecs = responseWithinMillisecs;
			m_responseLifetimeSecs = responseLifetimeSecs;
			m_responseLifetimeMustBeGreaterThan = responseLifetimeMustBeGreaterThan;
			m_runScriptOnError = runScriptOnError;
			m_logToEventLog = logToEventLog;
		}
	}
}
