using System;
using System.IO;
using Org.BouncyCastle.X509;
using VisualPathBuilderLib;

namespace PathDisplay
{
	/// <summary>
	/// Example: builds a certificate's path with PathBuilder, prints it and shows the path window.
	/// PathDisplay cert-file [--ca file]... [--root file]...
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			X509CertificateParser parser = new X509CertificateParser();
			PathBuilder builder = new PathBuilder();
			for (int i = 1; i + 1 < args.Length; i += 2)
			{
				X509Certificate cert = parser.ReadCertificate(File.ReadAllBytes(args[i + 1]));
				if (args[i] == "--root")
					builder.AddTrustedRootCertificate(cert);
				else
					builder.AddCACertificate(cert);
			}

			CertPath path = builder.GetPath(args[0]);
			Console.WriteLine("Path built: " + (path.Result.Result == 1) + ", root trusted: " + path.IsRootTrusted);
			foreach (VPCertificate cert in path.GetOrderedCerts())
			{
				Console.WriteLine("  " + cert.BCCertificate.SubjectDN + " (" + cert.DiscoveredFrom + ")");
			}
			path.Display();
		}
	}
}
