using System.Net;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace VisualPathBuilderLib.Store
{
	public partial class CertStore
	{
		/// <summary>
		/// Fetches the issuer named by the certificate's AIA caIssuers http location. Returns null
		/// when there is none or the fetched certificate did not issue cert.
		/// </summary>
		private VPCertificate getIssuerFromAIA(X509Certificate cert)
		{
			Asn1OctetString aiaExtension = cert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
			if (aiaExtension == null)
				return null;

			AuthorityInformationAccess aia = AuthorityInformationAccess.GetInstance(Asn1Object.FromByteArray(aiaExtension.GetOctets()));
			foreach (AccessDescription location in aia.GetAccessDescriptions())
			{
				if (location.AccessMethod.Equals(X509ObjectIdentifiers.IdADCAIssuers) 
					&& location.AccessLocation.TagNo == GeneralName.UniformResourceIdentifier)
				{
					string url = location.AccessLocation.Name.ToString();
					if (!url.ToLower().StartsWith("http"))
						continue;

					X509Certificate issuer = new X509CertificateParser().ReadCertificate(new WebClient().DownloadData(url));
					if (issuer != null && isIssuer(cert, issuer))
					{
						VPCertificate vpc = new VPCertificate();
						vpc.BCCertificate = issuer;
						vpc.DiscoveredFrom = VPCertificate.DISC_AIA_HTTP;
						return vpc;
					}
				}
			}
			return null;
		}
	}
}
