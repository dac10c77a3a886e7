using System;
using Org.BouncyCastle.X509;
using System.Collections;
using KRevocationChecker.OCSP;
using KRevocationChecker.CRL;


namespace KRevocationChecker
{
	/// <summary>
	/// Class provides methods to check revocation status.
	/// </summary>
	public class CertStatusCheck
	{
		private	ProxySettings	m_proxySettings		= new ProxySettings();
		private CheckMechanism	m_mechanism;
		private	ArrayList		m_certificates		= new ArrayList();
		private ArrayList		m_bcCertificates	= new ArrayList();
		private	string			m_logId				= "";
		private int				m_logLevel;
		private int				m_logSizeMb			= 10;

		// OCSP
		private X509Certificate []	m_certPath;
		private bool				m_ignoreSSLErrors;
		private int					m_permittedTimeSkewInSecs;
		private string				m_ocspUrl;
		private	string				m_httpReqMethod = "POST";
		private X509Certificate[]	m_ocspSigningCertPath;
		private bool				m_dontCheckOCSPSignerKeyUsage;
		private	bool				m_includeNonce;
		private bool				m_responseReceivedWithinCheck;
		private long				m_responseReceivedWithinMillisecs = 60;
		private bool				m_responseLifetimeCheck;
		private bool				m_responseLifetimeGreaterThan;
		private long				m_responseLifetimeSecs    = 60;
		private bool				m_certExpiryCheck;
		private long				m_certExpiryDays = 30;
		private OCSPStatusChecker	ocspChecker			= new OCSPStatusChecker();

		// CRL
		private X509Crl				m_crl;
		private string				m_crlFilenme;
		private string				m_crlUrl;
		private CRLStatusChecker	crlChecker			= new CRLStatusChecker();

		/// <summary>
		/// Gets or sets the logging level.
		/// </summary>
		public int LogLevel
		{
			get	
			{
				return this.m_logLevel;
			}
			set
			{
				this.m_logLevel = value;
			}
		}

		/// <summary>
		/// Gets or sets the size in megabytes of the log file.
		/// </summary>
		public int LogSizeMb 
		{ 
			get
			{ 
				return this.m_logSizeMb;
			}
			set 
			{ 
				this.m_logSizeMb = value;
			}
		}


		/// <summary>
		/// Gets or sets the log id, which is a string that prefixes each log entry.
		/// </summary>
		public string LogId 
		{
			get
			{
				return this.m_logId;
			}
			set
			{
				this.m_logId = value;
			}
		}

		/// <summary>
		/// Gets or sets a flag that determines whether or not SSL errors are to be ignored
		/// </summary>
		public bool IgnoreSSLErrors 
		{ 
			get
			{ 
				return this.m_ignoreSSLErrors;
			}
			set 
			{ 
				this.m_ignoreSSLErrors = value;
			}
		}


		/// <summary>
		/// Gets or sets a flag that determines whether or not logging is on.
		/// </summary>
		public bool LoggingOn 
		{
			get
			{
				return Log.EventLog.LoggingOn; 
			}
			set
			{
				Log.EventLog.LoggingOn = value; 
			}
		}


		/// <summary>
		/// Gets or sets the certifictate path to be checked for revocation. The certificate path is a collection of
		/// X509 certificates with the target (lowest level) authority certificate first, and the highest level ('root' - there may 
		/// be intermediate ceritificates inbetween) last.
		/// </summary>
		public	X509Certificate []	CertPath
		{
			get
			{
				return this.m_certPath;
			}
			set
			{
				this.m_certPath = value;
			}
		}


		/// <summary>
		/// Gets or sets the CheckMechanism enum for the revocation check type, OCSP or CRL.
		/// </summary>
		public CheckMechanism Mechanism
		{
			get	
			{
				return this.m_mechanism;
			}
			set
			{
				this.m_mechanism = value;
			}
		}


		/// <summary>
		/// Gets or sets the ProxySettings for both OCSP and CRL web access.
		/// </summary>
		public ProxySettings ProxySettings 
		{ 
			get
			{ 
				return this.m_proxySettings;
			}
			set 
			{ 
				this.m_proxySettings = value;
			}
		}

		public X509Crl Crl { get=>m_crl; set=>m_crl = value; }
		public string CrlFilenme { get=>m_crlFilenme; set=>m_crlFilenme = value; }
		public string CrlUrl { get=>m_crlUrl; set=>m_crlUrl = value; }
		public bool IncludeNonce { get=>m_includeNonce; set=>m_includeNonce = value; }
		public bool ResponseReceivedWithinCheck { get=>m_responseReceivedWithinCheck; set=>m_responseReceivedWithinCheck = value; }
		public long ResponseReceivedWithinMillisecs { get=>m_responseReceivedWithinMillisecs; set=>m_responseReceivedWithinMillisecs = value; }
		public bool ResponseLifetimeCheck { get=>m_responseLifetimeCheck; set=>m_responseLifetimeCheck = value; }
		public bool ResponseLifetimeGreaterThan { get=>m_responseLifetimeGreaterThan; set=>m_responseLifetimeGreaterThan = value; }
		public long ResponseLifetimeSecs { get=>m_responseLifetimeSecs; set=>m_responseLifetimeSecs = value; }
		public bool CertExpiryCheck { get=>m_certExpiryCheck; set=>m_certExpiryCheck = value; }
		public long CertExpiryDays { get=>m_certExpiryDays; set=>m_certExpiryDays = value; }
		public int PermittedTimeSkewInSecs { get=>m_permittedTimeSkewInSecs; set=>m_permittedTimeSkewInSecs = value; }
		public string OcspUrl { get=>m_ocspUrl; set=>m_ocspUrl = value; }
		public X509Certificate[] OcspSigningCertPath { get=>m_ocspSigningCertPath; set=>m_ocspSigningCertPath = value; }
		public bool DontCheckOCSPSignerKeyUsage { get=>m_dontCheckOCSPSignerKeyUsage; set=>m_dontCheckOCSPSignerKeyUsage = value; }
		public string HttpReqMethod { get=>m_httpReqMethod; set=>m_httpReqMethod = value; }

		/// <summary>
		/// Gets all certificates from the current user's personal certificate store.
		/// </summary>
		/// <returns>Array of X509Certificates.</returns>
		public X509Certificate[] GetSigningCertificates() 
		{
			// Get certificates from local certificate store.
			if (m_certificates.Count <= 0) 
			{
				System.Security.Cryptography.X509Certificates.X509Store store = new System.Security.Cryptography.X509Certificates.X509Store(
					System.Security.Cryptography.X509Certificates.StoreName.My, 
					System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
				store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
				foreach (System.Security.Cryptography.X509Certificates.X509Certificate2 cert in store.Certificates) 
				{
					try 
					{
						m_certificates.Add(cert);
						X509CertificateParser parser = new X509CertificateParser();
						m_bcCertificates.Add(parser.ReadCertificate(cert.GetRawCertData()));
					} 
					catch (Exception) {}
				}
			}
			return (X509Certificate[]) m_bcCertificates.ToArray(typeof(X509Certificate));
		}


		/// <summary>
		/// Carries out the revocation check.
		/// </summary>
		/// <returns>A CheckResult class object.</returns>
		public CheckResult GetStatus() 
		{
			CheckResult result = null;
			Log.EventLog.LogLevel = this.m_logLevel;
			Log.EventLog.LogSizeMb = this.m_logSizeMb;
			Log.EventLog.WriteLnCached(m_logId);
			if (m_certPath != null && m_certPath.Length > 0)
			{
				Log.EventLog.Write("--------- START TRANSACTION ---------",  m_logId);
				Log.EventLog.Write("Checking status of: " + m_certPath[0].SubjectDN, m_logId);
			}

			if (m_mechanism == CheckMechanism.OCSP || m_mechanism == CheckMechanism.ANY)
			{
				Log.EventLog.Write("Revocation Check Mechanism: OCSP", m_logId);

				// Setup OCSP checker object.
				ocspChecker.Certificates = m_certificates;
				ocspChecker.ProxySettings = this.ProxySettings;
				ocspChecker.BcCertificates = m_bcCertificates;
				ocspChecker.OcspUrl = m_ocspUrl;
				ocspChecker.HttpReqMethod = m_httpReqMethod;
				ocspChecker.CertPath = m_certPath;
				ocspChecker.DontCheckOCSPSignerKeyUsage = m_dontCheckOCSPSignerKeyUsage;
				ocspChecker.IgnoreSSLErrors = m_ignoreSSLErrors;
				ocspChecker.PermittedTimeSkewInSecs = m_permittedTimeSkewInSecs;
				ocspChecker.IncludeNonce = m_includeNonce;
				ocspChecker.ResponseReceivedWithinCheck = m_responseReceivedWithinCheck;
				ocspChecker.ResponseReceivedWithinMillisecs = m_responseReceivedWithinMillisecs;
				ocspChecker.ResponseLifetimeCheck = this.m_responseLifetimeCheck;
				ocspChecker.ResponseLifetimeGreaterThan = this.m_responseLifetimeGreaterThan;
				ocspChecker.ResponseLifetimeSecs = m_responseLifetimeSecs;
				ocspChecker.CertExpiryCheck = this.m_certExpiryCheck;
				ocspChecker.CertExpiryDays = this.m_certExpiryDays;
				ocspChecker.OcspSigningCertPath = this.m_ocspSigningCertPath;
				ocspChecker.LogId = m_logId;

				// Carry out the check.
				result = ocspChecker.GetStatus();
				Log.EventLog.Flush(m_logId);

				if (result.Success || !result.Success && m_mechanism != CheckMechanism.ANY)
					return result;
			}
			
			if (m_mechanism == CheckMechanism.CRL || m_mechanism == CheckMechanism.ANY)
			{
				Log.EventLog.Write("Revocation Check Mechanism: CRL", m_logId);

				// Setup CRL checker object.
				crlChecker.CrlUrl = m_crlUrl;
				crlChecker.ProxySettings = ProxySettings;
				crlChecker.CrlFilenme = m_crlFilenme;
				crlChecker.Crl = m_crl;
				crlChecker.LogId = m_logId;
				crlChecker.CertPath = m_certPath;

				// Carry out check.
				result = crlChecker.GetStatus();
				Log.EventLog.Flush(m_logId);
			}
			return result;
		}
	}


	/// <summary>
	/// Class that encpsulates the outcome of a revocation check.
	/// </summary>
	public class CheckResult
	{
		private	bool				m_success					= true;
		private	string				m_certStatusString;
		private RevocationStatus	m_certStatus				= 
			RevocationStatus.UNKNOWN;
		private ResponseStatus		m_responseStatus;
		private CheckMechanism		m_checkMech;
		private	string				m_errorMessage;
		private X509Certificate		m_certChecked;
		private	X509Certificate		m_ocspSignerCert;
		private	string				m_ocspResponse;

		private	X509Crl				m_crl;

		public X509Crl Crl { get=>m_crl; set=>m_crl = value; }

		public string						CertificateStatusString 
		{
			get
			{
				switch (m_certStatus)
				{
					case RevocationStatus.GOOD:
					{
						return "Good";
					}
					case RevocationStatus.REVOKED: return "Revoked";
					default:
					{
						return "Unknown";
					}
				}
			}
			set 
			{
				m_certStatusString = value;
			}
		}
		public ResponseStatus				ResponseStatus 
		{
			get
			{
				return m_responseStatus;
			}
			set
			{
				m_responseStatus = value;
			}
		}
		public bool Success
		{
			get {return m_success;}
			set {m_success = value;}
		}
		public string						OCSPResponse
		{
			get
			{
				return m_ocspResponse;
			}
			set
			{
				m_ocspResponse = value;
			}
		}
		public X509Certificate				CertificateChecked 
		{
			get
			{
				return m_certChecked;
			}
		}
		public X509Certificate				OCSPSignerCertificate 
		{
			get
			{
				return m_ocspSignerCert;
			}
			set
			{
				m_ocspSignerCert = value;
			}
		}
		public RevocationStatus					CertificateStatus
		{
			get
			{
				return m_certStatus;
			}
			set
			{
				m_certStatus = value;
			}
		}
		public CheckMechanism				CheckMechanism
		{
			get
			{
				return m_checkMech;
			}
		}
		public string						ErrorMessage
		{
			get
			{
				return m_errorMessage;
			}
			set
			{
				m_errorMessage = value;
			}
		}

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="checkMechanism">The mechanism used to check revocation status, CRL or OCSP.</param>
		/// <param name="certChecked">The certificate that was checked for revocation.</param>
		public CheckResult(CheckMechanism checkMechanism, X509Certificate certChecked)
		{
			this.m_checkMech = checkMechanism;
			this.m_certChecked = certChecked;
		}
	}


	/// <summary>
	/// Class for containing proxy serrings for web access.
	/// </summary>
	public class ProxySettings 
	{
		private	bool	m_useProxy	= false;
		private	string	m_username;
		private	string	m_password;
		private	string	m_proxyAddress;
		private	int		m_proxyPort;
		private	string	m_domain;

		/// <summary>
		/// Class constructor.
		/// </summary>
		public ProxySettings() 
		{
			m_useProxy = false;
		}

		public ProxySettings(bool useProxy, string username, string password, string proxyAddress, int proxyPort, string domain)
		{
			m_useProxy = useProxy;
			m_username = username;
			m_password = password;
			m_proxyAddress = proxyAddress;
			m_proxyPort = proxyPort;
			m_domain = domain;
		}

		/// <summary>
		/// Gets or sets a flag that determines whether or not to use the proxy settings.
		/// </summary>
		public bool UseProxy 
		{ 
			get
			{ 
				return this.m_useProxy; 
			}
			set 
			{ 
				this.m_useProxy = value; 
			}
		}

		/// <summary>
		/// Gets or sets the username for proxy authentication.
		/// </summary>
		public string Username 
		{ 
			get
			{ 
				return m_username;
			}
			set 
			{ 
				m_username = value;
			}
		}

		/// <summary>
		/// Gets or sets the password for proxy authentication.
		/// </summary>
		public string Password 
		{ 
			get
			{ 
				return m_password;
			}
			set 
			{ 
				m_password = value;
			}
		}

		/// <summary>
		/// Gets or sets the proxy URL or IP address.
		/// </summary>
		public string ProxyAddress 
		{ 
			get
			{ 
				return m_proxyAddress;
			}
			set 
			{ 
				m_proxyAddress = value;
			}
		}

		/// <summary>
		/// Gets or sets the domain for proxy authentication.
		/// </summary>
		public string Domain 
		{ 
			get
			{ 
				return m_domain;
			}
			set 
			{ 
				m_domain = value;
			}
		}

		/// <summary>
		/// Gets or sets the port to use to access the proxy.
		/// </summary>
		public int ProxyPort
		{ 
			get
			{ 
				return m_proxyPort;
			}
			set 
			{ 
				m_proxyPort = value;
			}
		}
	}
}
