/*
 * Declares an internal class that has only an empty public constructor and holds no state.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Misc;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.X509;
using System.Security.Authentication;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security.Certificates;

namespace KRevocationChecker
{
	class Utils
	{
		public Utils()
        {
        }
    }
}
