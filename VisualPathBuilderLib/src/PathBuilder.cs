using System;
using Org.BouncyCastle.X509;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using VisualPathBuilderLib.Store;
using VisualPathBuilderLib.Results;
using Org.BouncyCastle.X509.Store;
using VisualPathBuilderLib.Utils;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace VisualPathBuilderLib
{
	public class PathBuilder
	{
		private bool				m_checkRevocation;
		private CertStore			m_store						= new CertStore();
		private bool				m_includeMSCerts			= true;
		private string				m_lastError = null;
		private bool				m_certsAdded = false;
		#region Public

		public PathBuilder()
		{
			
		}
		
		public bool CheckRevocation
		{
			get { return m_checkRevocation;}
			set { m_checkRevocation = value; }
		}

		/// <summary>
		/// Add a potential CA certificate to the certificate store.
		/// </summary>
		/// <param name="certToAdd"></param>
		public void AddCACertificate(X509Certificate certToAdd)
		{
			m_store.AddCACertificate(certToAdd,"Provided Certificate");
		}
		
		/// <summary>
		/// Add a potential root certificate to the certificate store.
		/// </summary>
		/// <param name="certToAdd"></param>
		public void AddTrustedRootCertificate(X509Certificate certToAdd)
		{
			m_store.AddTrustedRootCertificate(certToAdd, "Provided Certificate");
		
		}

		/// <summary>
		/// Add a potential CA certificate to the certificate store.
		/// </summary>
		/// <param name="certFilename"></param>
		public void AddCACertificate(string certFilename)
		{
			
			if (!File.Exists(certFilename))
				throw new IOException("The specified certificate file '" + certFilename + "' does not exist");

			X509Certificate cert;
			using (FileStream fs = new FileStream(certFilename,FileMode.Open,FileAccess.Read))
			{
				X509CertificateParser parser = new X509CertificateParser();
				cert = parser.ReadCertificate(fs);
			}

			AddCACertificate(cert);
		}

		/// <summary>
		/// Add a list of potential CA certificates
		/// </summary>
		/// <param name="certs"></param>
		public void AddCACertificates(X509Certificate[] certs)
		{
			for (int i=0; i < certs.Length; i++)
				AddCACertificate(certs[i]);
		}

		/// <summary>
		/// Add a list of potential Root/Trusted Root certificates
		/// </summary>
		/// <param name="certs"></param>
		public void AddTrustedRootCertificates(X509Certificate[] certs)
		{
			for (int i=0; i < certs.Length; i++)
				AddTrustedRootCertificate(certs[i]);
		}


		/// <summary>
		/// Checks if a certficate is trusted i.e. whether a full chain of certificates can be found
		/// from the given certificate to a root CA certificate that exists in the Trusted Root certificate
		/// store.
		/// Returns the trusted parent of the cert or null if it is not trusted.
		/// </summary>
		/// <param name="cert"></param>
		/// <returns></returns>
		public X509Certificate IsCertTrusted(X509Certificate cert)
		{
			CertPath cp = GetPath(cert);
			VPCertificate[] certs = cp.GetOrderedCerts();
			if (cp.Result.Result == 1 && cp.IsRootTrusted && certs.Length > 0)
				return certs[certs.Length-1].BCCertificate;
			else
				return null;
		}


        public X509Certificate GetIssuer(X509Certificate cert)
        {
            CertPath cp = GetPath(cert);
            if (cp.Result.Result == 1)
            {
                VPCertificate[] certs = cp.GetOrderedCerts();
                for (int i = 0; i < certs.Length; i++)
                {
                    if (certs[i].BCCertificate.IssuerDN.Equivalent(cert.IssuerDN) && certs[i].BCCertificate.SerialNumber.CompareTo(cert.SerialNumber) == 0)
                    {
                        if (i < certs.Length - 1)
                        {
                            return certs[i + 1].BCCertificate;
                        }
                        else
                            return certs[i].BCCertificate;
                    }
                }
            }
            return null;
        }



        /// <summary>
        /// Gets a path for the cert specified in the file
        /// </summary>
        /// <param name="certFilename"></param>
        /// <returns></returns>
        public CertPath GetPath(string certFilename)
		{
			X509Certificate cert = null;

           
            PathBuildResult result = new PathBuildResult();
            try
            {
                using (FileStream fs = new FileStream(certFilename, FileMode.Open, FileAccess.Read))
                {
                    X509CertificateParser parser = new X509CertificateParser();
                    cert = parser.ReadCertificate(fs);
                }
            }
            catch (Exception)
            {
                result.AddError("There was an error loading the certificate from " + certFilename + ".  File may be corrupt or is not a valid certificate");
                result.Result = PathBuildReturnCodes.NoPathFound;
                return new CertPath(result);
            }

            if (cert == null)
            {
                result.AddError("Could not parse certificate data contained in " + certFilename + ".  File may be corrupt or does not contain valid ASN1 encoding for an X509 certificate.");
                result.Result = PathBuildReturnCodes.NoPathFound;
                return new CertPath(result);
            }


            return GetPath(cert);
		}

		public CertPath GetPath(X509Certificate cert)
		{
			if (m_includeMSCerts)
				AddMicrosoftCerts();
            CertPath path = findPath(cert);
            path.Validate();
            
            return path;
		}

		
		private CertPath findPath(X509Certificate endCert)
		{
            PathBuildResult result = new PathBuildResult();
			// check the end cert (must not be null)
			if (endCert == null)
			{
                result.AddError("Certificate passed was null.");
                result.Result = PathBuildReturnCodes.NoPathFound;
                return new CertPath(result);
			}

            CertPath path = new CertPath();
            VPCertificate next = new VPCertificate();
            next.BCCertificate = endCert;
            next.DiscoveredFrom = "Provided Certificate";
            if (m_store.IsTrustedRoot(endCert))
            {
                next.IsRootCertificate = true;
                path.AddCert(next);
                path.IsRootTrusted = true;
                return path;
            }

			// add the end cert to the list of certs comprising the chain
			// we need to verify the issuer of this cert to ensure
			// it has been signed by the issuer
			path.AddCert(next);



			while (next != null)
			{
				// find the next issuer certificate
				VPCertificate issuer = m_store.getIssuer(next.BCCertificate);
				
				if (issuer == null)
				{
					// unable to verify the next cert so cannot add it to the list of certs
					// comprising the cert path
					//
					// this path is invalid
					next = null;
					break;
				}
				else
				{
					// next points to the next issuer owner cert
					// and is validated against the last cert

					// check the new next certificate to make sure it isn't a trusted root
					next = issuer;
					if (m_store.IsTrustedRoot(next.BCCertificate))
					{
						path.IsRootTrusted = true;
						path.AddCert(next);
						next = null;
						break;
					}
					else if (isRootCert(next.BCCertificate))
					{
						// if we found a root (self-signed) cert, we cannot trust it by default
						path.IsRootTrusted = false;
						// no point in continuing, found a self-signed cert not in the trusted root store
						path.AddCert(next);
						next = null;
						break;
					}
					else
					{
						// add this cert to the list of certs comprising the path 'cos'n
						// it has been verified as the signer of the current cert
						path.AddCert(next);

					}
				}
			}

			return path;
		}

		public bool isRootCert(X509Certificate c)
		{
			bool signedByItself;

			if (c.SubjectDN.Equivalent(c.IssuerDN))
			{
				try
				{
					c.Verify(c.GetPublicKey());
					signedByItself = true;
				}
				catch (Exception e)
				{
					ErrorLog.Write("IsRootCert - failed to verify signature on certificate: " + c.SubjectDN, e);
					signedByItself = false;
				}
			}
			else
				return false;
			return signedByItself;
		}

		public string SaveCertificateStore(string filename, bool includeMSCerts)
		{
			return null;
		}

		public string LoadCertificateStore(string filename)
		{
			return null;
		}

		public bool IncludeLocalMachineCerts
		{
			get {return m_includeMSCerts;}
			set {m_includeMSCerts = value;}
		}

		private void AddMicrosoftCerts()
		{
			if (!m_certsAdded)
			{
				addMicrosoftCertsFromStore(StoreName.Root, "Root", true, "Machine Certificate - Root Store");
				addMicrosoftCertsFromStore(StoreName.AuthRoot, "AuthRoot", true, "Machine Certificate - Auth Root Store");
				addMicrosoftCertsFromStore(StoreName.CertificateAuthority, "CA", false, "Machine Certificate - CA");
				m_certsAdded = true;
			}
		}
		#endregion

		#region Private
		
		private void addMicrosoftCertsFromStore(StoreName storeName, string storeNameStr, bool trustedRoots, string discoveredFrom)
		{
			X509Certificate[] bcCerts = Certs.GetCertificates(storeName, StoreLocation.CurrentUser);

			if (bcCerts != null)
			{
				foreach (X509Certificate c in bcCerts)
				{
					if (trustedRoots)
					{
						m_store.AddTrustedRootCertificate(c,discoveredFrom);
					}
					else
					{
						m_store.AddCACertificate(c,discoveredFrom);
					}
				}
			}
		}
		#endregion
	}
}
