using System;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace KRevocationChecker.OCSP
{
	/// <summary>
	/// Builds OCSP requests on BouncyCastle's OcspReqGenerator. A signed request takes its
	/// private key from the current user's certificate store.
	/// </summary>
	internal class TorreViaReqGenerator
	{
		private OcspReqGenerator m_generator = new OcspReqGenerator();

		public void AddRequest(CertificateID certId)
		{
			m_generator.AddRequest(certId);
		}

		public void AddRequest(CertificateID certId, X509Extensions singleRequestExtensions)
		{
			m_generator.AddRequest(certId, singleRequestExtensions);
		}

		public void SetRequestExtensions(X509Extensions requestExtensions)
		{
			m_generator.SetRequestExtensions(requestExtensions);
		}

		public void SetRequestorName(X509Name requestorName)
		{
			m_generator.SetRequestorName(requestorName);
		}

		public TorreViaReq Generate()
		{
			return new TorreViaReq(m_generator.Generate());
		}

		/// <summary>
		/// Signs the request with the private key that the current user's store holds for chain[0].
		/// </summary>
		public TorreViaReq Generate(string signingAlgorithm, X509Certificate[] chain)
		{
			return new TorreViaReq(m_generator.Generate(signingAlgorithm, getPrivateKey(chain[0]), chain));
		}

		private AsymmetricKeyParameter getPrivateKey(X509Certificate signerCert)
		{
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadOnly);
			try
			{
				foreach (X509Certificate2 cert in store.Certificates)
				{
					if (cert.HasPrivateKey && Arrays.AreEqual(cert.RawData, signerCert.GetEncoded()))
					{
						return DotNetUtilities.GetKeyPair(cert.PrivateKey).Private;
					}
				}
			}
			finally
			{
				store.Close();
			}
			throw new Exception("No private key for " + signerCert.SubjectDN + " was found in the current user's certificate store.");
		}
	}
}
