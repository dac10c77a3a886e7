using System;
using KRevocationChecker;
using Org.BouncyCastle.X509;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
	public class RevocationCheckTests
	{
		private static CertStatusCheck checker(CheckMechanism mechanism, X509Certificate cert)
		{
			CertStatusCheck checker = new CertStatusCheck();
			checker.Mechanism = mechanism;
			checker.CertPath = new X509Certificate[] { cert, TestPki.Ca };
			checker.DontCheckOCSPSignerKeyUsage = true;
			return checker;
		}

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
			CheckResult result = good.GetStatus();
			Assert.True(result.Success, result.ErrorMessage);
			Assert.Equal(ResponseStatus.SUCCESSFUL, result.ResponseStatus);
			Assert.Equal(RevocationStatus.GOOD, result.CertificateStatus);

			CertStatusCheck revoked = checker(CheckMechanism.OCSP, TestPki.Revoked);
			revoked.OcspUrl = TestPki.OcspUrl;
			Assert.Equal(RevocationStatus.REVOKED, revoked.GetStatus().CertificateStatus);
		}

		[Fact]
		public void OcspFailsWhenResponderIsUnreachable()
		{
			CertStatusCheck check = checker(CheckMechanism.OCSP, TestPki.Good);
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
			expired.CrlFilenme = crlFile(TestPki.Crl(DateTime.UtcNow.AddDays(-1), TestPki.CaKey));
			CheckResult result = expired.GetStatus();
			Assert.False(result.Success);
			Assert.Equal("Obtained a CRL but it was not time valid.", result.ErrorMessage);

			CertStatusCheck forged = checker(CheckMechanism.CRL, TestPki.Revoked);
			forged.CrlFilenme = crlFile(TestPki.Crl(DateTime.UtcNow.AddDays(7), TestPki.LeafKey, TestPki.Revoked));
			result = forged.GetStatus();
			Assert.False(result.Success);
			Assert.Equal("The signature on the CRL failed to verify.", result.ErrorMessage);

			CertStatusCheck missing = checker(CheckMechanism.CRL, TestPki.Good);
			missing.CrlUrl = TestPki.Serve("none", null).Replace("none", Guid.NewGuid().ToString());
			result = missing.GetStatus();
			Assert.False(result.Success);
			Assert.StartsWith("There was an error downloading the CRL from the url", result.ErrorMessage);
		}

		[Fact]
		public void AnyFallsBackToTheCrlWhenOcspFails()
		{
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
