using System;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace KRevocationChecker.OCSP
{
	/// <summary>
	/// Signs requests from BouncyCastle's OcspReqGenerator with the private key that the current
	/// user's certificate store holds for the signer.
	/// </summary>
	internal static class OcspReqGeneratorExtensions
	{
		/// <summary>
		/// Signs the request with the private key that the current user's store holds for chain[0].
		/// </summary>
		public static OcspReq Generate(this OcspReqGenerator generator, string signingAlgorithm, X509Certificate[] chain)
		{
			return generator.Generate(signingAlgorithm, getPrivateKey(chain[0]), chain);
		}

		private static AsymmetricKeyParameter getPrivateKey(X509Certificate signerCert)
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
