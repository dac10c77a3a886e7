using System;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Net;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.Math;
using KRevocationChecker.CRL;

namespace KRevocationChecker.CRL
{
    /// <summary>
    /// Checks revocation of CertPath[0] against a single CRL. The CRL must be unexpired and signed
    /// by the later certificate in CertPath that issued CertPath[0] before its revocation entries
    /// are consulted.
    /// </summary>
    internal class CRLStatusChecker : StatusCheckerBase
    {
        private bool m_ignoreSSLErrors;
        private CRLCache m_crlCache = new CRLCache();

        private X509Crl m_crl;
        private string m_crlFilenme;
        private string m_crlUrl;
        private Org.BouncyCastle.Asn1.X509.X509Name m_dnAddress;

        /// <summary>
        /// This indicates if SSL errors when attempting to download the CRL should be ignored or not.
        /// </summary>
        public bool IgnoreSSLErrors
        {
            get { return m_ignoreSSLErrors; }
            set
            {
                m_ignoreSSLErrors = value;
                // The cache does the downloading, so the flag is pushed to it at once rather than
                // read when GetStatus runs.
                m_crlCache.IgnoreSSLErrors = m_ignoreSSLErrors;
            }
        }

        public X509Crl Crl
        {
            get { return m_crl; }
            set { m_crl = value; }
        }

        public string CrlFilenme
        {
            get { return m_crlFilenme; }
            set { m_crlFilenme = value; }
        }

        public string CrlUrl
        {
            get { return m_crlUrl; }
            set { m_crlUrl = value; }
        }

        public Org.BouncyCastle.Asn1.X509.X509Name DnAddress
        {
            get { return m_dnAddress; }
            set { m_dnAddress = value; }
        }

        /// <summary>
        /// This method will perform a CRL check on the first certificate of
        /// the certificate path. It uses the provided CRL, or obtains one
        /// from a file or a URL. If the check cannot be performed, the
        /// returned result is marked as unsuccessful with an error message.
        /// </summary>
        /// <returns></returns>
        public CheckResult GetStatus()
        {
            // Proxy and log id are refreshed on every call, so changes made between calls reach
            // the next download.
            m_crlCache.Proxy = getProxy();
            m_crlCache.LogId = LogId;

            CheckResult result = new CheckResult(CheckMechanism.CRL, CertPath[0]);

            //We can either get a CRL from a local file or from one obtained in the web

            X509Crl crl = null;

            // A CRL set directly takes precedence over the file name, URL and distinguished name,
            // which are then not used.
            if(m_crl != null)
            {
                KRevocationChecker.Log.EventLog.Write("CRL Provided", LogId);
                // Logging the encoded CRL is only diagnostic; an encoding failure must not stop
                // the check.
                try
                {
                    KRevocationChecker.Log.EventLog.Write("CRL Data: " + Convert.ToBase64String(m_crl.GetEncoded()), LogId);
                }
                catch (Exception)
                {
                }
                crl = m_crl;
            }
            else
            {
                crl = m_crlCache.GetCrl(m_crlFilenme, m_crlUrl, m_dnAddress, CertPath[0]);
                if (crl == null)
                {
                    result.Success = false;
                    result.ErrorMessage = m_crlCache.ErrorMessage;
                    return result;
                }
            }

            // Only the supplied-CRL path can reach this, and only if the CRL was set and cleared
            // between the two checks; the cache path has already returned.
            if (crl == null)
            {
                result.Success = false;
                result.ErrorMessage = "Could not find a suitable CRL";
                return result;
            }

            //Validate the CRL is still valid - at this time
            if (crl.NextUpdate != null && crl.NextUpdate.Value.CompareTo(DateTime.UtcNow) < 0)
            {
                // The CRL is rejected once NextUpdate is in the past. A CRL with no NextUpdate
                // does not expire.
                KRevocationChecker.Log.EventLog.Write("CRL obtained was not valid.  It Expired " + crl.NextUpdate.Value.ToUniversalTime().ToShortDateString() + " " + crl.NextUpdate.Value.ToUniversalTime().ToShortTimeString() + " GMT", LogId);
                result.Success = false;
                result.ErrorMessage = "Obtained a CRL but it was not time valid.";
                return result;
            }

            //We need to find the certificate that signed the CRL in our trust chain
            try
            {
                // Any exception from finding the signer or verifying, including a malformed key
                // identifier extension, is reported as a signature failure.
                X509Certificate signer = getCrlSigner(crl, CertPath);
                if (signer == null)
                {
                    KRevocationChecker.Log.EventLog.Write("The CRL issuer could not be found.  The CRL may not be trusted or this is the incorrect CRL for this certificate.  CRL Issuser: " + crl.IssuerDN.ToString(), LogId);
                    result.Success = false;
                    result.ErrorMessage = "The CRL issuer could not be found.  The CRL may not be trusted or this is the incorrect CRL for this certificate.";
                    return result;
                }
                crl.Verify(signer.GetPublicKey());

                // Success means the CRL was usable. CertificateStatus below carries the actual
                // answer for the certificate.
                result.Success = true;
            }
            catch (Exception)
            {
                KRevocationChecker.Log.EventLog.Write("The signature on the CRL failed to verify.", LogId);
                result.Success = false;
                result.ErrorMessage = "The signature on the CRL failed to verify.";
                return result;
            }

            KRevocationChecker.Log.EventLog.Write("CRL OK", LogId);

            // Revocation is looked up only after the time and signature checks pass, so an
            // unverified CRL never yields GOOD or REVOKED.
            if (crl.IsRevoked(CertPath[0]))
            {
                KRevocationChecker.Log.EventLog.Write("Certificate status is REVOKED", LogId);
                result.CertificateStatus = RevocationStatus.REVOKED;
            }
            else
            {
                KRevocationChecker.Log.EventLog.Write("Certificate status is GOOD", LogId);
                result.CertificateStatus = RevocationStatus.GOOD;
            }

            return result;
        }

        /// <summary>
        /// A CRL without an Authority Key Identifier matches any certificate, leaving the decision
        /// to the name comparison alone. Only as many bytes as the CRL identifier holds are
        /// compared, so a longer certificate identifier with the same prefix still matches.
        /// </summary>
        private bool certSkiMatchesCrlAki(X509Crl crl, X509Certificate cert)
        {
            //Get the Crl's AKI
            Asn1OctetString akiOc = crl.GetExtensionValue(X509Extensions.AuthorityKeyIdentifier);
            if (akiOc != null)
            {
                AuthorityKeyIdentifier akiId = AuthorityKeyIdentifier.GetInstance(Asn1Object.FromByteArray(akiOc.GetOctets()));
                //Get the Cert's SKI
                akiOc = cert.GetExtensionValue(X509Extensions.SubjectKeyIdentifier);
                SubjectKeyIdentifier skiId = SubjectKeyIdentifier.GetInstance(Asn1Object.FromByteArray(akiOc.GetOctets()));

                byte[] crlKid = akiId.GetKeyIdentifier();
                byte[] certKid = skiId.GetKeyIdentifier();

                for (int n = 0; n < crlKid.Length; n++)
                {
                    if (crlKid[n] != certKid[n])
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Searches CaCertificates rather than the path and also requires the certificate to be
        /// valid now. GetStatus calls the path overload instead.
        /// </summary>
        private X509Certificate getCrlSigner(X509Crl crl)
        {
            foreach (X509Certificate cert in CaCertificates)
            {
                if (cert.SubjectDN.Equivalent(crl.IssuerDN))
                {
                    if (certSkiMatchesCrlAki(crl, cert))
                    {
                        if (cert.IsValidNow)
                        {
                            return cert;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first certificate after position 0 whose subject equals the CRL issuer and
        /// whose key identifier matches, when that issuer also issued certPath[0]. Its validity
        /// period is not checked here.
        /// </summary>
        private X509Certificate getCrlSigner(X509Crl crl, X509Certificate[] certPath)
        {
            //The first certificate is the one being checked; it cannot vouch for its own revocation status
            for (int i = 1; i < certPath.Length; i++)
            {
                X509Certificate cert = certPath[i];
                // Skips a copy of the checked certificate that appears again later in the path.
                if (cert.Equals(certPath[0]))
                {
                    continue;
                }
                if (cert.SubjectDN.Equivalent(crl.IssuerDN) && crl.IssuerDN.Equivalent(certPath[0].IssuerDN))
                {
                    if (certSkiMatchesCrlAki(crl, cert))
                    {
                        return cert;
                    }
                }
            }

            return null;
        }
    }
}
