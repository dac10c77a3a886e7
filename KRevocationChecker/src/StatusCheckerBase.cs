/*
 * Holds the settings the revocation checkers share: the certificate path, proxy settings, log id,
 * SSL-error flag and a list of CA certificates. getProxy turns ProxySettings into a WebProxy.
 * AddMicrosoftCerts fills the CA list from three current-user certificate stores, converting each
 * entry into a BouncyCastle certificate.
 */
using Org.BouncyCastle.X509;
using System.Collections;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace KRevocationChecker
{
	internal class StatusCheckerBase
	{
		private		ArrayList			m_caCerts			= new ArrayList();
		private		bool				m_certsAdded;
		private		X509Certificate[]	m_certPath;
		private		ProxySettings		m_proxySettings		= new ProxySettings();
		private		string				m_logId				= "";
		private		bool				m_ignoreSSLErrors;

		public string						LogId
		{
			get
			{
				return m_logId;
			}
			set
			{
				m_logId = value;
			}
		}
		public bool							IgnoreSSLErrors
		{
			get
			{
				return m_ignoreSSLErrors;
			}
			set
			{
				m_ignoreSSLErrors = value;
			}
		}
		public ArrayList					CaCertificates
		{	
			get
			{
				return m_caCerts;
			}
			set
			{
				m_caCerts = value;
			}
		}
		public X509Certificate[]			CertPath
		{	
			get
			{
				return m_certPath;
			}
			set
			{
				m_certPath = value;
			}
		}

		public ProxySettings				ProxySettings
		{
			get
			{
				return m_proxySettings;
			}
			set
			{
				m_proxySettings = value;
			}
		}

		public WebProxy getProxy() 
		{
			WebProxy proxy = null;
			// A null result means no proxy: either the settings object is null or its address is
			// null or empty.
			if (m_proxySettings != null  
				&& m_proxySettings.ProxyAddress != null 
				&& m_proxySettings.ProxyAddress.Length > 0) 
			{
				proxy = new WebProxy(m_proxySettings.ProxyAddress, m_proxySettings.ProxyPort);
				// Credentials are attached only when a username is given, and Password and Domain
				// are passed on even if null.
				if (m_proxySettings.Username != null 
					&& m_proxySettings.Username.Length > 0) 
				{
					proxy.Credentials = new NetworkCredential(
						m_proxySettings.Username, 
						m_proxySettings.Password,
						m_proxySettings.Domain);
				}
			}
			return proxy;
		}

		private void AddMicrosoftCerts()
		{
			// The flag makes the stores load once per instance, because a second pass would add
			// every certificate again.
			if (!m_certsAdded)
			{
				addMicrosoftCertsFromStore(StoreName.CertificateAuthority);
				addMicrosoftCertsFromStore(StoreName.AuthRoot);
				addMicrosoftCertsFromStore(StoreName.Root);
				m_certsAdded = true;
			}
		}

		private void addMicrosoftCertsFromStore(StoreName storeName)
		{
			X509Store store = new X509Store(storeName, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadOnly);
			foreach(X509Certificate2 cert in store.Certificates)
			{
				// Each entry is parsed again from its raw DER bytes, and a certificate that fails
				// to parse throws and ends the loop.
				byte[] certBytes = cert.GetRawCertData();
				X509Certificate bcCert = new X509CertificateParser().ReadCertificate(certBytes);
				CaCertificates.Add(bcCert);
			}
		}
	}
}
