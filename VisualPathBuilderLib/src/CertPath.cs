using System;
using System.Collections;
using VisualPathBuilderLib.Results;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Crypto;
using VisualPathBuilderLib.Utils;
using VisualPathBuilderLib.Display;

namespace VisualPathBuilderLib
{
	public class CertPath
	{
		// Some indication if the root cert of the path is trusted or not. 
		// Roots contained in the trusted root store can be treated as 'trusted'
		// regardless of status.  However, roots contained in the CA store or discovered
		// from other locations cannot be treated as trusted unless the status of the whole
		// chain is OK.
		private bool isRootTrusted;
		public bool IsRootTrusted
		{
			get {return isRootTrusted;}
			set{isRootTrusted = value;}
		}

		PathBuildResult m_result				= new PathBuildResult();			// the result of the path building/validation process
		ArrayList	    m_path					= new ArrayList();					// the individual certificates representing the path


		public CertPath(PathBuildResult result)
		{
            m_result = result;
        }

		public CertPath()
		{
		}
	
		/// <summary>
		/// When constructing a path, use this to add the certificates.
		/// BouncyCastle certificate will be wrapped.
		/// </summary>
		/// <param name="cert"></param>
		public void AddCert(X509Certificate cert)
		{
			VPCertificate c = new VPCertificate();
			c.BCCertificate = cert;
			m_path.Add(c);
		}

		public void AddCert(VPCertificate cert)
		{
			m_path.Add(cert);
		}
		public PathBuildResult Result
		{
			get {return m_result;}
			set {m_result = value;}
		}
		/// <summary>
		/// Returns an array list containing the certificates and a dummy cert at the end
		/// to indicate that the path did not include the root.
		/// </summary>
		/// <returns></returns>
		private ArrayList addDummyRoot()
		{
			ArrayList l = new ArrayList();
			l.AddRange(m_path);
			if (!foundRoot())
			{
				VPCertificate c = new VPCertificate();
				c.DiscoveredFrom = "Undiscovered";
				c.IsDummy = true;
				l.Add(c);
			}
			return l;
		}

		/// <summary>
		/// Indicates whether the path is 'complete'.
		/// </summary>
		/// <returns></returns>
		private bool foundRoot()
		{

			if (m_path == null || m_path.Count < 1)
				return false;

			if (!((VPCertificate)m_path[m_path.Count-1]).IsRootCertificate)
				return false;

			return true;
		}
	

		/// <summary>
		/// Validates the certificate path 
		/// </summary>
		public bool Validate()
		{
			bool correct = true;
			
			m_result.Result = 1;

			for (int i=0; i < m_path.Count; i++)
			{
				// each certificate must be:
				//   verified with the next certificate in the (ordered) list
				//	 checked for time validity
							
				AsymmetricKeyParameter publicKey = null;

				VPCertificate cert = (VPCertificate)m_path[i];

				// check for time validity
				cert.IsTimeValid = CertUtils.IsTimeValid(cert.BCCertificate);
				if (!cert.IsTimeValid)
				{
					correct = false;
					m_result.Result = PathBuildReturnCodes.NoPathFound;
					m_result.Errors.Add(new PathBuildError("The certificate has expired or is not yet valid.",cert));
				}


				// check signature
				if (i == m_path.Count-1)
				{
					// is this the root cert
					if (CertUtils.IsRootCert(cert.BCCertificate))
					{
						cert.IsRootCertificate = true;
						publicKey = cert.BCCertificate.GetPublicKey();
					}
				}
				else
				{			
					// get the public key of the next cert
					VPCertificate parentcert = (VPCertificate) m_path[i+1];
					publicKey = parentcert.BCCertificate.GetPublicKey();
				}
				
				try
				{
					if (publicKey == null)
					{ 
						cert.IsSignatureValid = CertUtils.SIGNATURE_UNABLE_TO_VERIFY;
						m_result.Result = PathBuildReturnCodes.NoPathFound;
						m_result.Errors.Add(new PathBuildError("The issuer of this certificate could not be found",cert));
						correct = false;
					}
					else
					{
						cert.BCCertificate.Verify(publicKey);
						cert.IsSignatureValid = CertUtils.SIGNATURE_VALID;
					}
				}
				catch (Exception)
				{
					cert.IsSignatureValid = CertUtils.SIGNATURE_NOT_VALID;
					m_result.Result = PathBuildReturnCodes.NoPathFound;
					m_result.Errors.Add(new PathBuildError("The certificate's signature did not verify.  It could be corrupt or an invalid certificate.",cert));
					correct = false;
				}

				}
			 
			return correct;
		}

		public VPCertificate[] GetOrderedCerts()
		{
			return (VPCertificate[])m_path.ToArray(typeof(VPCertificate));
		}

		public X509Certificate[] GetOrderedBCCerts()
		{
			ArrayList l = new ArrayList();
			foreach (VPCertificate vpc in m_path)
			{
				l.Add(vpc.BCCertificate);
			}
			return (X509Certificate[])l.ToArray(typeof(X509Certificate));
		}

		public void Display()
		{
			DisplayForm f = new DisplayForm();
			f.AddCertificates(addDummyRoot());
			f.ShowDialog();
		}
	
	}
}
