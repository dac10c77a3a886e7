using Org.BouncyCastle.Ocsp;

namespace KRevocationChecker.OCSP
{
	/// <summary>
	/// An OCSP request built by TorreViaReqGenerator.
	/// </summary>
	internal class TorreViaReq
	{
		private OcspReq m_request;

		public TorreViaReq(OcspReq request)
		{
			m_request = request;
		}

		public byte[] GetEncoded()
		{
			return m_request.GetEncoded();
		}
	}
}
