/*
 * Wraps a BouncyCastle certificate with the status and display fields that path building and
 * CertPath.Validate fill in: discovery source, root, trusted-root and dummy flags, time validity
 * and a signature status string.
 */
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Crypto.Parameters;
using VisualPathBuilderLib.Utils;

namespace VisualPathBuilderLib
{
	public class VPCertificate
	{
		private const string DISC_PROV_STORE			= "Provided certificate";
		internal const string DISC_AIA_HTTP				= "AIA Extension (http)";
		private const string DISC_LOC_MACHINE_STORE		= "Local Machine Store";
		
		private X509Certificate		m_bcCert;
		private bool				m_isRootCert;
		private bool				m_isTimeValid;
		private bool				m_isTrustedRoot;
		private bool				m_isDummy;
		/// <summary>
		/// Starts as the unable-to-verify status until validation sets valid or not valid; the
		/// discovery source starts as the provided-certificate label.
		/// </summary>
		private string				m_isSignatureValid = CertUtils.SIGNATURE_UNABLE_TO_VERIFY;
		private string				m_discoveredFrom = DISC_PROV_STORE;

		public bool IsTrustedRoot
		{
			get {return m_isTrustedRoot;}
			set{m_isTrustedRoot = value;}
		}

		public bool IsDummy
		{
			get{return m_isDummy;}
			set{m_isDummy = value;}
		}

		public bool IsRootCertificate
		{
			get{return m_isRootCert;}
			set{m_isRootCert = value;}
		}

		public string DiscoveredFrom
		{
			get {return m_discoveredFrom;}
			set{m_discoveredFrom = value;}
		}

		public bool IsTimeValid
		{
			get {return m_isTimeValid;}
			set {m_isTimeValid = value;}
		}

		public string IsSignatureValid
		{
			get { return m_isSignatureValid;}
			set{m_isSignatureValid = value;}
		}

		public X509Certificate BCCertificate
		{
			get {return m_bcCert;}
			set {m_bcCert = value;}
		}

	}
}
