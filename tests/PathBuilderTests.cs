/*
 * Checks PathBuilder against the test PKI. It builds a leaf through a supplied CA to a trusted
 * root, and reports an error for a leaf whose issuer is missing. Issuers are matched even when
 * their names differ in letter case, and a missing CA is fetched from a URL in the leaf's AIA
 * extension. The window that draws a path shows an extra card when the root is not found.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VisualPathBuilderLib;
using VisualPathBuilderLib.Results;
using Org.BouncyCastle.X509;
using Xunit;

namespace Security.Tests
{
	public class PathBuilderTests
	{
		[Fact]
		public void BuildsAPathFromGivenCaAndRootCertificates()
		{
			PathBuilder builder = new PathBuilder();
			builder.AddCACertificate(TestPki.Ca);
			builder.AddTrustedRootCertificate(TestPki.Root);
			CertPath path = builder.GetPath(TestPki.Good);

			Assert.Equal(1, path.Result.Result);
			Assert.True(path.IsRootTrusted);
			// The ordered list runs from the leaf up to the root.
			Assert.Equal(new X509Certificate[] { TestPki.Good, TestPki.Ca, TestPki.Root }, path.GetOrderedBCCerts());
		}

		[Fact]
		public void ReportsNoPathWhenTheIssuerIsMissing()
		{
			CertPath path = new PathBuilder().GetPath(TestPki.Good);

			Assert.Equal(PathBuildReturnCodes.NoPathFound, path.Result.Result);
			// Exactly one error is reported, and it names the leaf as the certificate whose issuer
			// is missing.
			PathBuildError error = (PathBuildError)Assert.Single(path.Result.Errors);
			Assert.Equal("The issuer of this certificate could not be found", error.ErrorMsg);
			Assert.Equal(TestPki.Good, error.ErrorCert.BCCertificate);
			Assert.False(path.Validate());
		}

		[Fact]
		public void FindsAnIssuerWhoseNameIsWrittenInAnotherCase()
		{
			// A second certificate for the CA key under the lower-case name CN=test ca. The leaf
			// issued under it carries that lower-case issuer name, yet its path must go through
			// the supplied Test CA and Root.
			X509Certificate lowerCaseIssuer = TestPki.Issue(null, TestPki.CaKey, "CN=test ca", TestPki.CaKey.Public, 3, true, null);
			X509Certificate leaf = TestPki.Issue(lowerCaseIssuer, TestPki.CaKey, "CN=Lower", TestPki.LeafKey.Public, 104, false, null);
			PathBuilder builder = new PathBuilder();
			builder.AddCACertificate(TestPki.Ca);
			builder.AddTrustedRootCertificate(TestPki.Root);

			Assert.Equal(new X509Certificate[] { leaf, TestPki.Ca, TestPki.Root }, builder.GetPath(leaf).GetOrderedBCCerts());
		}

		[Fact]
		public void PathWindowShowsTheRootOnTopAndAnUndiscoveredCardForAMissingRoot()
		{
			PathBuilder builder = new PathBuilder();
			builder.AddCACertificate(TestPki.Ca);
			CertPath path = builder.GetPath(TestPki.Good);

			string[] cards = null;
			// Display opens the path window modally. The step collects the subject labels of every
			// card, sorted by their panel's Top, so index 0 is the card drawn highest.
			FormDriver.Drive(path.Display, window =>
			{
				cards = window.Controls.Find("drawingPanel", true)[0].Controls.Cast<Control>().SelectMany(panel => panel.Controls.Cast<Control>())
					.Where(c => c.Name.StartsWith("certificatePanelSubjectLabel")).OrderBy(c => c.Parent.Top).Select(c => c.Text).ToArray();
				window.Close();
			});
			Assert.Equal(3, cards.Length);
			// No trusted root was added, so the top card stands for the issuer that was not found,
			// above the CA and the leaf.
			Assert.StartsWith("Could not discover this issuer certificate", cards[0]);
			Assert.Equal(new[] { "Test CA", "Good" }, cards.Skip(1));
		}

		[Fact]
		public void FindsAMissingIssuerOverAiaHttp()
		{
			string caUrl = TestPki.Serve("ca-" + Guid.NewGuid() + ".cer", TestPki.Ca.GetEncoded());
			// The leaf carries the served CA certificate's URL. Because no CA was added to the
			// builder, the CA must come from that URL, which is reported as its source.
			X509Certificate leaf = TestPki.Issue(TestPki.Ca, TestPki.CaKey, "CN=Aia", TestPki.LeafKey.Public, 102, false, caUrl);
			PathBuilder builder = new PathBuilder();
			builder.AddTrustedRootCertificate(TestPki.Root);
			CertPath path = builder.GetPath(leaf);

			Assert.Equal(1, path.Result.Result);
			VPCertificate[] certs = path.GetOrderedCerts();
			Assert.Equal(TestPki.Ca, certs[1].BCCertificate);
			Assert.Equal("AIA Extension (http)", certs[1].DiscoveredFrom);
		}
	}
}
