/*
 * Keeps two in-memory certificate tables, trusted roots and CA certificates, and answers issuer
 * and membership queries over them. Each entry is a VPCertificate tagged with where it came from,
 * filed under a key made of a distinguished name and a duplicate number, so certificates sharing a
 * name can coexist. Issuer lookup tries trusted roots, then CA certificates, then
 * getIssuerFromAIA.
 */
using System;
using System.Collections;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Utilities;

namespace VisualPathBuilderLib.Store
{
	public partial class CertStore
	{
		private Hashtable	m_caCerts = new Hashtable();
		private Hashtable	m_trustedRootCerts = new Hashtable();


        public Hashtable TrustedRootCerts
        {
            get { return m_trustedRootCerts; }
            set { m_trustedRootCerts = value; }
        }
        public Hashtable CaCerts
        {
            get { return m_caCerts; }
            set { m_caCerts = value; }
        }


	    public void AddTrustedRootCertificate(X509Certificate certToAdd, string discoveredFrom)
		{
			addCertificateToStore(certToAdd, m_trustedRootCerts, discoveredFrom);
		}

		public void AddCACertificate(X509Certificate certToAdd, string discoveredFrom)
		{
			addCertificateToStore(certToAdd, m_caCerts, discoveredFrom);
		}

		/// <summary>
		/// Files the certificate under its subject DN at the lowest free duplicate number; adding
		/// the same certificate twice stores two entries.
		/// </summary>
		private void addCertificateToStore(X509Certificate certToAdd, Hashtable certTable, string discoveredFrom)
		{
			LookupKey key = getNextFreeStorageKey(certToAdd, certTable);
			VPCertificate vpc = new VPCertificate();
			vpc.BCCertificate = certToAdd;
			vpc.DiscoveredFrom = discoveredFrom;
			certTable.Add(key,vpc);
		}


		/// <summary>
		/// Probes numbers 0, 1, 2 and so on, so with two certificates already under one subject the
		/// third gets number 2; this keeps Hashtable.Add from throwing on a repeated key.
		/// </summary>
		private LookupKey getNextFreeStorageKey(X509Certificate cert, Hashtable certStore)
		{
			int dupNum = 0;
			LookupKey key = new LookupKey(cert.SubjectDN, dupNum);
			while (certStore.ContainsKey(key))
			{
				dupNum ++;
				key = new LookupKey(cert.SubjectDN, dupNum);
			}
			return key;
		}

		/// <summary>
		/// Key identifiers are compared only when both extensions and both identifiers are present;
		/// a mismatch rejects at once, otherwise acceptance rests on the signature verifying with
		/// the candidate's public key.
		/// </summary>
		private bool isIssuer(X509Certificate endCert, X509Certificate issuerCert)
		{
			if (endCert.IssuerDN.Equivalent(issuerCert.SubjectDN))
			{
				Asn1OctetString asnAKI = endCert.GetExtensionValue(X509Extensions.AuthorityKeyIdentifier);
				Asn1OctetString asnSKI = issuerCert.GetExtensionValue(X509Extensions.SubjectKeyIdentifier);

				if (asnAKI != null && asnSKI != null)
				{
					AuthorityKeyIdentifier  authorityKeyId = AuthorityKeyIdentifier.GetInstance(Asn1Object.FromByteArray(asnAKI.GetOctets()));
					SubjectKeyIdentifier  subjectKeyId = SubjectKeyIdentifier.GetInstance(Asn1Object.FromByteArray(asnSKI.GetOctets()));

					// compare the keys
					byte[] aki = authorityKeyId.GetKeyIdentifier();
					byte[] ski = subjectKeyId.GetKeyIdentifier();
					if (aki != null && ski != null && !Arrays.AreEqual(aki, ski))
						return false;
				}

				// need to verify signature
				try
				{
					endCert.Verify(issuerCert.GetPublicKey());
				}
				catch (Exception )
				{
					return false;
				}

				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Walks the issuer DN's keys from number 0 and stops at the first missing number, relying
		/// on entries filed without gaps; a candidate that verifies but is outside its validity
		/// period is skipped and the walk goes on.
		/// </summary>
		public VPCertificate getIssuerFromStore(X509Certificate cert, Hashtable certStore)
		{
			// there are duplicates 
			int dupNum = 0;
			LookupKey key = new LookupKey(cert.IssuerDN, dupNum);

			while (certStore.ContainsKey(key))
			{
				VPCertificate vpc = (VPCertificate)certStore[key];
				X509Certificate c = vpc.BCCertificate;

				if (isIssuer(cert, c))
				{
					if (c.IsValidNow)
					return vpc;
				}
				
				dupNum ++;
				key = new LookupKey(cert.IssuerDN, dupNum);
			}
			return null;
		}


 		/// <summary>
 		/// Any exception from the lookups, such as a malformed key identifier extension, is caught
 		/// and reported as no issuer found.
 		/// </summary>
 		public VPCertificate getIssuer(X509Certificate cert)
 		{
 			try
			{
 				// if trusted roots contains an issuer then OK, otherwise, look in CA store 
 				VPCertificate issuer = getIssuerFromStore(cert, m_trustedRootCerts);	
 				if (issuer == null)
 				{
 					issuer = getIssuerFromStore(cert, m_caCerts);
 				}
 
 				if (issuer == null)
 				{
 					issuer = getIssuerFromAIA(cert);
				}

 				return issuer;											
			}
			catch (Exception )
 			{
 				return null;
 				
 			}
 
 		}

		public bool IsTrustedRoot(X509Certificate cert)
		{
			return contains(cert, m_trustedRootCerts);
		}
		public bool certsAreEqual(X509Certificate c1, X509Certificate c2)
		{
			if (c1.IssuerDN.Equivalent(c2.IssuerDN) && c1.SerialNumber.CompareTo(c2.SerialNumber) == 0)
			{
				return true;
			}
			return false;		
		}
		/// <summary>
		/// Finds candidates by subject DN but counts a match only on equal issuer DN and serial
		/// number, the pair certsAreEqual compares.
		/// </summary>
		private bool contains(X509Certificate cert, Hashtable certStore)
		{
			// there are duplicates 
			int dupNum = 0;
			LookupKey key = new LookupKey(cert.SubjectDN, dupNum);

			while (certStore.ContainsKey(key))
			{
				VPCertificate vpc = (VPCertificate)certStore[key];
				if (certsAreEqual(vpc.BCCertificate,cert))
					return true;

				dupNum ++;
				key = new LookupKey(cert.SubjectDN, dupNum);
			}
			return false;
		}
	}
}
