/*
 * Implements the older ICertificatePolicy hook, so HTTPS requests accept a server certificate only
 * when the platform validation found no problem.
 */
using System.Net;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Security.Certificates;
using Org.BouncyCastle.Asn1.Ocsp;
using System.Security.Authentication;

namespace KRevocationChecker.OCSP
{
	public class MyPolicy : ICertificatePolicy
	{
		public bool CheckValidationResult(ServicePoint srvPoint, System.Security.Cryptography.X509Certificates.X509Certificate certificate, WebRequest request, int certificateProblem) 
		{
			// Zero means no problem was found; any nonzero problem code rejects the certificate.
			return certificateProblem == 0;
		}
	}

}
