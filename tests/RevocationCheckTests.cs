/*
 * Runs CertStatusCheck against the test PKI's OCSP responder, local CRL files and CRLs served over
 * HTTP. It checks good and revoked answers and the error text for each kind of failure. checker
 * gives every check a two-certificate path, the certificate and the test CA; each test then sets
 * the OCSP URL or CRL source. The assembly attribute turns off parallel runs for every test class
 * in the assembly, so these tests run one at a time.
 */
using System;
using KRevocationChecker;
using Org.BouncyCastle.X509;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
	public class RevocationCheckTests
	{
		/// <summary>
		/// The path is the certificate followed by the test CA. Key usage of the OCSP signer is not
		/// checked.
		/// </summary>
		private static CertStatusCheck checker(CheckMechanism mechanism, X509Certificate cert)
		{
			CertStatusCheck checker = new CertStatusCheck();
			checker.Mechanism = mechanism;
			checker.CertPath = new X509Certificate[] { cert, TestPki.Ca };
			checker.DontCheckOCSPSignerKeyUsage = true;
			return checker;
		}

		/// <summary>
		/// A GUID file name gives every CRL its own file, so no test reads another's.
		/// </summary>
		private static string crlFile(X509Crl crl)
		{
			return TestPki.WriteFile(Guid.NewGuid() + ".crl", crl.GetEncoded());
		}

		[Fact]
		public void OcspAnswersGoodAndRevoked()
		{
			CertStatusCheck good = checker(CheckMechanism.OCSP, TestPki.Good);
			good.OcspUrl = TestPki.OcspUrl;
			good.IncludeNonce = true;
			good.HttpReqMethod = "GET";
			CheckResult result = good.GetStatus();
			Assert.True(result.Success, result.ErrorMessage);
			Assert.Equal(ResponseStatus.SUCCESSFUL, result.ResponseStatus);
			Assert.Equal(RevocationStatus.GOOD, result.CertificateStatus);

			// The responder leaves out nextUpdate, so the response's lifetime is zero.
			CertStatusCheck revoked = checker(CheckMechanism.OCSP, TestPki.Revoked);
			revoked.OcspUrl = TestPki.OcspUrl;
			revoked.ResponseLifetimeCheck = true;
			Assert.Equal(RevocationStatus.REVOKED, revoked.GetStatus().CertificateStatus);
			// With the lifetime check on, the greater-than limit fails because the zero lifetime
			// is not above the 60 seconds named in the message.
			revoked.ResponseLifetimeGreaterThan = true;
			Assert.StartsWith("The lifetime of the OCSP response was not within the limits set of greater than 60 seconds", revoked.GetStatus().ErrorMessage);
		}

		[Fact]
		public void CertificatePoliciesRefuseCertificatesWithProblems()
		{
			// The same value is passed to both policies as the certificate problem. Each must
			// refuse it, while the CRL policy accepts 0.
			const int untrustedRoot = unchecked((int)0x800B0109);
			Assert.False(new KRevocationChecker.OCSP.MyPolicy().CheckValidationResult(null, null, null, untrustedRoot));
			Assert.False(new KRevocationChecker.CRL.MyPolicy().CheckValidationResult(null, null, null, untrustedRoot));
			Assert.True(new KRevocationChecker.CRL.MyPolicy().CheckValidationResult(null, null, null, 0));
		}

		[Fact]
		public void OcspFailsWhenResponderIsUnreachable()
		{
			CertStatusCheck check = checker(CheckMechanism.OCSP, TestPki.Good);
			// A port from FreePort: the check must fail with the communication error.
			check.OcspUrl = "http://127.0.0.1:" + TestPki.FreePort();
			CheckResult result = check.GetStatus();
			Assert.False(result.Success);
			Assert.StartsWith("There was an error communicating with the OCSP responder", result.ErrorMessage);
		}

		[Fact]
		public void OcspSignedRequestNeedsTheSignersKeyInTheUserStore()
		{
			CertStatusCheck check = checker(CheckMechanism.OCSP, TestPki.Good);
			check.OcspUrl = TestPki.OcspUrl;
			// Setting a signing path asks for a signed request. Without the signer's key in the
			// user store, the request cannot be signed and the check fails with this message.
			check.OcspSigningCertPath = new X509Certificate[] { TestPki.Good, TestPki.Ca };
			CheckResult result = check.GetStatus();
			Assert.False(result.Success);
			Assert.Equal("There was an error generating the OCSP request.  Could not sign request.", result.ErrorMessage);
		}

		[Fact]
		public void CrlFileAnswersGoodAndRevoked()
		{
			string file = crlFile(TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.CaKey, TestPki.Revoked));

			CertStatusCheck good = checker(CheckMechanism.CRL, TestPki.Good);
			good.CrlFilenme = file;
			CheckResult result = good.GetStatus();
			Assert.True(result.Success, result.ErrorMessage);
			Assert.Equal(RevocationStatus.GOOD, result.CertificateStatus);

			CertStatusCheck revoked = checker(CheckMechanism.CRL, TestPki.Revoked);
			revoked.CrlFilenme = file;
			Assert.Equal(RevocationStatus.REVOKED, revoked.GetStatus().CertificateStatus);

			// A CRL without nextUpdate does not expire, read anew and from the file cache.
			string lasting = crlFile(TestPki.Crl(null, TestPki.CaKey, TestPki.Revoked));
			// The same lasting CRL is checked twice with new checkers, and both runs must answer
			// revoked.
			for (int i = 0; i < 2; i++)
			{
				CertStatusCheck check = checker(CheckMechanism.CRL, TestPki.Revoked);
				check.CrlFilenme = lasting;
				result = check.GetStatus();
				Assert.True(result.Success, result.ErrorMessage);
				Assert.Equal(RevocationStatus.REVOKED, result.CertificateStatus);
			}
		}

		[Fact]
		public void CrlFromHttpAnswersRevoked()
		{
			CertStatusCheck check = checker(CheckMechanism.CRL, TestPki.Revoked);
			check.CrlUrl = TestPki.Serve(Guid.NewGuid() + ".crl", TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.CaKey, TestPki.Revoked).GetEncoded());
			CheckResult result = check.GetStatus();
			Assert.True(result.Success, result.ErrorMessage);
			Assert.Equal(RevocationStatus.REVOKED, result.CertificateStatus);
		}

		[Fact]
		public void CrlIsRefusedWhenExpiredBadlySignedOrUnreachable()
		{
			CertStatusCheck expired = checker(CheckMechanism.CRL, TestPki.Good);
			// A nextUpdate one day in the past makes the CRL out of date.
			expired.CrlFilenme = crlFile(TestPki.Crl(DateTime.UtcNow.AddDays(-1), TestPki.CaKey));
			CheckResult result = expired.GetStatus();
			Assert.False(result.Success);
			Assert.Equal("Obtained a CRL but it was not time valid.", result.ErrorMessage);

			CertStatusCheck forged = checker(CheckMechanism.CRL, TestPki.Revoked);
			// Signed with the leaf key instead of the CA key, so the signature must fail to
			// verify.
			forged.CrlFilenme = crlFile(TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.LeafKey, TestPki.Revoked));
			result = forged.GetStatus();
			Assert.False(result.Success);
			Assert.Equal("The signature on the CRL failed to verify.", result.ErrorMessage);

			CertStatusCheck fromRoot = checker(CheckMechanism.CRL, TestPki.Good);
			fromRoot.CertPath = new X509Certificate[] { TestPki.Good, TestPki.Ca, TestPki.Root };
			// Signed by the root although the certificate's issuer is the CA. The check must
			// report that the CRL issuer was not found, even with the root in the path.
			fromRoot.CrlFilenme = crlFile(TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.RootKey));
			result = fromRoot.GetStatus();
			Assert.False(result.Success);
			Assert.StartsWith("The CRL issuer could not be found.", result.ErrorMessage);

			CertStatusCheck missing = checker(CheckMechanism.CRL, TestPki.Good);
			// The server's base URL with a random file name that nothing serves, so the download
			// must fail.
			missing.CrlUrl = TestPki.Serve("none", null).Replace("none", Guid.NewGuid().ToString());
			result = missing.GetStatus();
			Assert.False(result.Success);
			Assert.StartsWith("There was an error downloading the CRL from the url", result.ErrorMessage);
		}

		[Fact]
		public void CrlFromTheDistributionPointsTriesEachInTurn()
		{
			string crlUrl = TestPki.Serve(Guid.NewGuid() + ".crl", null);
			// Three distribution points in this order: an LDAP URL, an HTTP URL with nothing
			// served, and the real CRL. The check must get past the first two to find the leaf
			// revoked.
			X509Certificate leaf = TestPki.Issue(TestPki.Ca, TestPki.CaKey, "CN=Cdp", TestPki.LeafKey.Public, 103, false, null,
				"ldap://127.0.0.1/cn=Test%20CA", crlUrl.Replace(".crl", "-missing.crl"), crlUrl);
			// The CRL is served only after the leaf exists because it must list the leaf itself.
			// It is served under the path taken from crlUrl.
			TestPki.Serve(new Uri(crlUrl).AbsolutePath.TrimStart('/'), TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.CaKey, leaf).GetEncoded());
			CheckResult result = checker(CheckMechanism.CRL, leaf).GetStatus();
			Assert.True(result.Success, result.ErrorMessage);
			Assert.Equal(RevocationStatus.REVOKED, result.CertificateStatus);
		}

		[Fact]
		public void AnyFallsBackToTheCrlWhenOcspFails()
		{
			// With ANY and the responder unreachable, the check must fall back to the CRL file and
			// report CRL as the mechanism used.
			CertStatusCheck check = checker(CheckMechanism.ANY, TestPki.Revoked);
			check.OcspUrl = "http://127.0.0.1:" + TestPki.FreePort();
			check.CrlFilenme = crlFile(TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.CaKey, TestPki.Revoked));
			CheckResult result = check.GetStatus();
			Assert.True(result.Success, result.ErrorMessage);
			Assert.Equal(CheckMechanism.CRL, result.CheckMechanism);
			Assert.Equal(RevocationStatus.REVOKED, result.CertificateStatus);
		}
	}
}
