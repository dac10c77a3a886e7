using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;

namespace Security.Tests
{
	/// <summary>
	/// Test certificates (root, CA, a good and a revoked certificate), CRLs, and the servers the
	/// tests run against on 127.0.0.1: an openssl OCSP responder and an http file server.
	/// </summary>
	static class TestPki
	{
		/// <summary>
		/// Settings loads and forms create WinForms controls on the test's pool thread. Left on, the
		/// WinForms synchronization context they install there catches Mono's HTTP continuations
		/// later run on that thread, and requests hang.
		/// </summary>
		public static readonly bool NoFormsContext = !(System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false);
		public static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "security-tests-" + Guid.NewGuid().ToString("N"))).FullName;
		public static readonly AsymmetricCipherKeyPair RootKey = newKey(), CaKey = newKey(), LeafKey = newKey();
		public static readonly X509Certificate Root = Issue(null, RootKey, "CN=Test Root", RootKey.Public, 1, true, null);
		public static readonly X509Certificate Ca = Issue(Root, RootKey, "CN=Test CA", CaKey.Public, 2, true, null);
		public static readonly X509Certificate Good = Issue(Ca, CaKey, "CN=Good", LeafKey.Public, 100, false, null);
		public static readonly X509Certificate Revoked = Issue(Ca, CaKey, "CN=Revoked", LeafKey.Public, 101, false, null);

		private static readonly Dictionary<string, byte[]> s_served = new Dictionary<string, byte[]>();
		private static string s_httpBase;
		private static string s_ocspUrl;

		private static AsymmetricCipherKeyPair newKey()
		{
			RsaKeyPairGenerator gen = new RsaKeyPairGenerator();
			gen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
			return gen.GenerateKeyPair();
		}

		/// <summary>Issues a certificate; issuer null makes it self-signed. Each CRL URL is a distribution point.</summary>
		public static X509Certificate Issue(X509Certificate issuer, AsymmetricCipherKeyPair signer, string subject, AsymmetricKeyParameter publicKey, long serial, bool isCa, string aiaIssuerUrl, params string[] crlUrls)
		{
			X509V3CertificateGenerator gen = new X509V3CertificateGenerator();
			gen.SetSerialNumber(BigInteger.ValueOf(serial));
			gen.SetIssuerDN(issuer == null ? new X509Name(subject) : issuer.SubjectDN);
			gen.SetSubjectDN(new X509Name(subject));
			gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
			gen.SetNotAfter(DateTime.UtcNow.AddYears(1));
			gen.SetPublicKey(publicKey);
			gen.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifierStructure(publicKey));
			gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, new AuthorityKeyIdentifierStructure(signer.Public));
			if (isCa)
				gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
			if (aiaIssuerUrl != null)
				gen.AddExtension(X509Extensions.AuthorityInfoAccess, false, new AuthorityInformationAccess(
					new AccessDescription(AccessDescription.IdADCAIssuers, new GeneralName(GeneralName.UniformResourceIdentifier, aiaIssuerUrl))));
			if (crlUrls.Length > 0)
				gen.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(Array.ConvertAll(crlUrls, url => new DistributionPoint(
					new DistributionPointName(new GeneralNames(new GeneralName(GeneralName.UniformResourceIdentifier, url))), null, null))));
			return gen.Generate(new Asn1SignatureFactory("SHA256WithRSA", signer.Private));
		}

		/// <summary>
		/// A CRL from the CA (from the root when the root's key signs it, or from another key) that
		/// revokes the given certificates; no nextUpdate leaves that field out.
		/// </summary>
		public static X509Crl Crl(DateTime? nextUpdate, AsymmetricCipherKeyPair signer, params X509Certificate[] revoked)
		{
			bool root = signer == RootKey;
			X509V2CrlGenerator gen = new X509V2CrlGenerator();
			gen.SetIssuerDN(root ? Root.SubjectDN : Ca.SubjectDN);
			gen.SetThisUpdate(nextUpdate < DateTime.UtcNow ? nextUpdate.Value.AddDays(-1) : DateTime.UtcNow.AddHours(-1));
			if (nextUpdate != null)
				gen.SetNextUpdate(nextUpdate.Value);
			gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, new AuthorityKeyIdentifierStructure(root ? RootKey.Public : CaKey.Public));
			foreach (X509Certificate cert in revoked)
				gen.AddCrlEntry(cert.SerialNumber, DateTime.UtcNow.AddHours(-1), CrlReason.KeyCompromise);
			return gen.Generate(new Asn1SignatureFactory("SHA256WithRSA", signer.Private));
		}

		public static string WriteFile(string name, byte[] data)
		{
			string path = Path.Combine(Dir, name);
			File.WriteAllBytes(path, data);
			return path;
		}

		public static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>Serves data at http://127.0.0.1:port/name and returns that URL.</summary>
		public static string Serve(string name, byte[] data)
		{
			lock (s_served)
			{
				if (s_httpBase == null)
				{
					s_httpBase = "http://127.0.0.1:" + FreePort() + "/";
					HttpListener listener = new HttpListener();
					listener.Prefixes.Add(s_httpBase);
					listener.Start();
					new Thread(() => serve(listener)) { IsBackground = true }.Start();
				}
				s_served[name] = data;
				return s_httpBase + name;
			}
		}

		private static void serve(HttpListener listener)
		{
			while (true)
			{
				HttpListenerContext ctx = listener.GetContext();
				byte[] data;
				lock (s_served)
					s_served.TryGetValue(ctx.Request.Url.AbsolutePath.TrimStart('/'), out data);
				ctx.Response.StatusCode = data == null ? 404 : 200;
				if (data != null)
				{
					ctx.Response.ContentLength64 = data.Length;
					ctx.Response.OutputStream.Write(data, 0, data.Length);
				}
				ctx.Response.Close();
			}
		}

		/// <summary>An `openssl ocsp` responder for the CA that knows Good and Revoked.</summary>
		public static string OcspUrl
		{
			get
			{
				lock (s_served)
				{
					if (s_ocspUrl == null)
						s_ocspUrl = startResponder();
					return s_ocspUrl;
				}
			}
		}

		private static string startResponder()
		{
			string expiry = DateTime.UtcNow.AddYears(1).ToString("yyMMddHHmmss") + "Z";
			File.WriteAllText(Path.Combine(Dir, "index.txt"),
				"V\t" + expiry + "\t\t64\tunknown\t/CN=Good\n" +
				"R\t" + expiry + "\t" + DateTime.UtcNow.AddHours(-1).ToString("yyMMddHHmmss") + "Z\t65\tunknown\t/CN=Revoked\n");
			writePem("ca.pem", Ca);
			writePem("ca.key", CaKey.Private);
			int port = FreePort();
			// timeout ends the responder some minutes after the tests are done.
			Process p = Process.Start(new ProcessStartInfo("timeout", "600 openssl ocsp -index index.txt -port " + port + " -rsigner ca.pem -rkey ca.key -CA ca.pem")
				{ WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardOutput = true });
			// The responder serves one connection at a time, so it is not probed: its ACCEPT line
			// says it listens.
			while (!p.StandardOutput.ReadLine().StartsWith("ACCEPT"))
			{
			}
			return "http://127.0.0.1:" + port;
		}

		private static readonly System.Text.StringBuilder s_mail = new System.Text.StringBuilder();
		private static int s_smtpPort;

		/// <summary>Python's smtpd DebuggingServer on 127.0.0.1; Mail holds what it printed.</summary>
		public static int SmtpPort
		{
			get
			{
				lock (s_mail)
				{
					if (s_smtpPort == 0)
					{
						s_smtpPort = FreePort();
						Process p = Process.Start(new ProcessStartInfo("timeout", "600 python3 -u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:" + s_smtpPort)
							{ UseShellExecute = false, RedirectStandardOutput = true });
						p.OutputDataReceived += (sender, e) => { lock (s_mail) s_mail.AppendLine(e.Data); };
						p.BeginOutputReadLine();
						Thread.Sleep(1000);
					}
					return s_smtpPort;
				}
			}
		}

		public static string Mail
		{
			get { lock (s_mail) return s_mail.ToString(); }
		}

		/// <summary>
		/// Gives the action an ldap:// URI naming a listener on 127.0.0.1 that reads the first request
		/// and resets the connection, and tells whether the action connected to that server. (Mono's
		/// LDAP client waits for ever on a connection closed without a reset.)
		/// </summary>
		public static bool ConnectsToLdapServer(Action<string> action)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			bool connected = false;
			new Thread(() =>
			{
				try
				{
					TcpClient client = listener.AcceptTcpClient();
					connected = true;
					client.GetStream().Read(new byte[4096], 0, 4096);
					client.Client.LingerState = new LingerOption(true, 0);
					client.Close();
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			try
			{
				action("ldap://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/cn=Test CA,dc=example,dc=test");
			}
			finally
			{
				listener.Stop();
			}
			return connected;
		}

		/// <summary>An FTP server (Debian's pyftpdlib) on 127.0.0.1 that lets anyone write into the folder.</summary>
		public static int FtpServer(string folder)
		{
			int port = FreePort();
			Process.Start(new ProcessStartInfo("timeout", "600 /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p " + port + " -w -d " + folder) { UseShellExecute = false, RedirectStandardError = true });
			WaitFor(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10);
			return port;
		}

		public static bool WaitFor(Func<bool> condition, int seconds)
		{
			for (DateTime end = DateTime.UtcNow.AddSeconds(seconds); DateTime.UtcNow < end; Thread.Sleep(200))
			{
				if (condition())
					return true;
			}
			return condition();
		}

		/// <summary>Runs a test that writes settings.dat and puts back the file that was there.</summary>
		public static void KeepSettingsFile(Action test)
		{
			string file = new OCSPMonDataLib.Config.ConfigSettings().getConfigFilename();
			byte[] original = File.Exists(file) ? File.ReadAllBytes(file) : null;
			try
			{
				test();
			}
			finally
			{
				if (original == null)
					File.Delete(file);
				else
					File.WriteAllBytes(file, original);
			}
		}

		private static void writePem(string name, object o)
		{
			using (StreamWriter w = new StreamWriter(Path.Combine(Dir, name)))
				new PemWriter(w).WriteObject(o);
		}
	}
}
