using System;
using System.IO;
using KRevocationChecker;
using Org.BouncyCastle.X509;

namespace RevocationCheck
{
	/// <summary>
	/// Example: checks a certificate's revocation status with CertStatusCheck.
	/// RevocationCheck cert-file issuer-file OCSP|CRL|ANY [--ocsp url] [--crl url-or-file]
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			X509CertificateParser parser = new X509CertificateParser();
			CertStatusCheck check = new CertStatusCheck();
			check.CertPath = new X509Certificate[] { parser.ReadCertificate(File.ReadAllBytes(args[0])), parser.ReadCertificate(File.ReadAllBytes(args[1])) };
			check.Mechanism = (CheckMechanism)Enum.Parse(typeof(CheckMechanism), args[2], true);
			// As the monitoring service does, the responder's certificate need not carry 'OCSP Signing'.
			check.DontCheckOCSPSignerKeyUsage = true;
			for (int i = 3; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--ocsp")
					check.OcspUrl = args[i + 1];
				else if (args[i + 1].StartsWith("http"))
					check.CrlUrl = args[i + 1];
				else
					check.CrlFilenme = args[i + 1];
			}

			CheckResult result = check.GetStatus();
			Console.WriteLine("Mechanism: " + result.CheckMechanism);
			Console.WriteLine("Success: " + result.Success);
			Console.WriteLine("Certificate status: " + result.CertificateStatusString);
			Console.WriteLine("Error: " + result.ErrorMessage);
		}
	}
}
