/*
 * Static helpers that classify a BouncyCastle certificate, plus the string constants used to
 * report signature and revocation status. Each helper treats a null certificate as a negative
 * result rather than throwing.
 */
using System;
using Org.BouncyCastle.X509;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Parameters;
using System.Collections;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Crypto.Tls;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;


namespace VisualPathBuilderLib.Utils
{
	public class CertUtils
	{
		public const string REVOCATION_STATUS_UNKNOWN	= "Unknown";
		public const string REVOCATION_STATUS_OK		= "OK";
		public const string REVOCATION_STATUS_REVOKED	= "Revoked";
		public const string REVOCATION_NOT_CHECKED		= "Not Checked";

		public const string SIGNATURE_VALID				= "Valid";
		public const string SIGNATURE_NOT_VALID			= "Not Valid";
		public const string SIGNATURE_UNABLE_TO_VERIFY  = "Unable to verify";

		/// <summary>
		/// Self-signed means the subject and issuer DNs match and the certificate verifies with its
		/// own public key; a name match with a bad signature returns false.
		/// </summary>
		public static bool IsRootCert(X509Certificate c)
		{
			if (c == null)
				return false;

			bool signedByItself;

			if (c.SubjectDN.Equivalent(c.IssuerDN))
			{
				try
				{
					c.Verify(c.GetPublicKey());
					signedByItself = true;			
				}	
				catch (Exception)
				{
					signedByItself = false;
				}
			}
			else
				return false;

			return signedByItself;
		}
        
		/// <summary>
		/// Returns the first common name value; null input gives an empty string, but a subject
		/// with no common name gives null.
		/// </summary>
		public static string GetCommonName(X509Certificate c)
		{
			if (c == null)
				return "";

			IList cItem = c.SubjectDN.GetValueList(X509ObjectIdentifiers.CommonName);
			if (cItem.Count > 0)
			{
				return (string)cItem[0];
			}
			else
				return null;	
		}
		public static bool IsTimeValid(X509Certificate c)
		{
			if (c == null)
				return false;

			return c.IsValidNow;
		}


		public static bool IsCACert(X509Certificate c)
		{
			if (c == null)
				return false;

			// BouncyCastle returns -1 when basic constraints are absent or do not mark a CA, so
			// any other value, including a path length of 0, counts as a CA.
			int basicConstraints = c.GetBasicConstraints();
			if (basicConstraints != -1)
			{
				// CA cert
				return true;
			}
			else
				return false;
		}

	}
}
