/*
 * Certificate policy for the older ServicePointManager hook that accepts a server certificate only
 * when no problem code was reported.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


namespace KRevocationChecker.CRL
{
	public class MyPolicy : ICertificatePolicy 
	{
		public bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate,  WebRequest request, int certificateProblem)
		{
			return certificateProblem == 0;
		}
	}
}
