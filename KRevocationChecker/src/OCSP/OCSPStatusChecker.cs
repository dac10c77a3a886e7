using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509;
using KRevocationChecker.OCSP;
using KRevocationChecker.Log;

namespace KRevocationChecker.OCSP
{
	internal class OCSPStatusChecker : StatusCheckerBase
	{
		private const String NONCE_OID = "1.3.6.1.5.5.7.48.1.2";

		private string m_errorMessage;
		private bool m_dontCheckOCSPSignerKeyUsage;
		private string m_ocspUrl = null;
		private ArrayList m_certificates = new ArrayList();
		private ArrayList m_bcCertificates = new ArrayList();
		private bool m_idenTrust = false;
		private int m_permittedTimeSkewInSecs = 0;
		private string m_httpReqMethod = "POST";
		private bool m_includeNonce = false;
		private bool m_responseReceivedWithinCheck = false;
		private long m_responseReceivedWithinMillisecs = 60;
		private bool m_responseLifetimeCheck = false;
		private bool m_responseLifetimeGreaterThan = false;
		private long m_responseLifetimeSecs = 60;
		private bool m_certExpiryCheck = false;
		private long m_certExpiryDays = 30;
		private long m_responseTimeMillisecs = 0;
		private byte[] m_nonceSent = new byte[16];
		private X509Certificate[] m_ocspSigningCertPath = null;

		#region "OCSP Specific Properties"
		public bool IncludeNonce
		{
			get { return m_includeNonce; }
			set { m_includeNonce = value; }
		}

		public bool ResponseReceivedWithinCheck
		{
			get { return m_responseReceivedWithinCheck; }
			set { m_responseReceivedWithinCheck = value; }
		}

		public long ResponseReceivedWithinMillisecs
		{
			get { return m_responseReceivedWithinMillisecs; }
			set { m_responseReceivedWithinMillisecs = value; }
		}

		public bool ResponseLifetimeCheck
		{
			get { return m_responseLifetimeCheck; }
			set { m_responseLifetimeCheck = value; }
		}

		public bool ResponseLifetimeGreaterThan
		{
			get { return m_responseLifetimeGreaterThan; }
			set { m_responseLifetimeGreaterThan = value; }
		}

		public long ResponseLifetimeSecs
		{
			get { return m_responseLifetimeSecs; }
			set { m_responseLifetimeSecs = value; }
		}

		public int PermittedTimeSkewInSecs
		{
			get { return m_permittedTimeSkewInSecs; }
			set { m_permittedTimeSkewInSecs = value; }
		}

		public bool CertExpiryCheck
		{
			get { return m_certExpiryCheck; }
			set { m_certExpiryCheck = value; }
		}

		public long CertExpiryDays
		{
			get { return m_certExpiryDays; }
			set { m_certExpiryDays = value; }
		}

		public bool IdenTrust
		{
			get { return m_idenTrust; }
			set { m_idenTrust = value; }
		}

		public bool DontCheckOCSPSignerKeyUsage
		{
			get { return m_dontCheckOCSPSignerKeyUsage; }
			set { m_dontCheckOCSPSignerKeyUsage = value; }
		}

		public ArrayList Certificates
		{
			get { return m_certificates; }
			set { m_certificates = value; }
		}

		public ArrayList BcCertificates // Separate ArrayList of BC certs so we don't have to constantly cast things.
		{
			get { return m_bcCertificates; }
			set { m_bcCertificates = value; }
		}

		public string OcspUrl
		{
			get { return m_ocspUrl; }
			set { m_ocspUrl = value; }
		}

		public X509Certificate[] OcspSigningCertPath
		{
			get { return m_ocspSigningCertPath; }
			set { m_ocspSigningCertPath = value; }
		}

		public string HttpReqMethod
		{
			get { return m_httpReqMethod; }
			set { m_httpReqMethod = value; }
		}
		#endregion

		#region "Protected Functions"
		private X509Extensions getNonceExtension()
		{
			if (!m_includeNonce)
			{
				return null;
			}

			ArrayList oids = new ArrayList();
			ArrayList values = new ArrayList();

			RNGCryptoServiceProvider rand = new RNGCryptoServiceProvider();
			rand.GetBytes(m_nonceSent);

			oids.Add(new DerObjectIdentifier(NONCE_OID));
			values.Add(new X509Extension(false, new DerOctetString(m_nonceSent)));

			return new X509Extensions(oids, values);
		}

		private X509Extensions getServiceLocatorExtension(X509Certificate cert)
		{
			Asn1OctetString aiaExtension = cert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
			if (aiaExtension == null)
			{
				return null;
			}

			Asn1Sequence aiaSeq = Asn1Sequence.GetInstance(Asn1Object.FromByteArray(aiaExtension.GetOctets()));
			if (aiaSeq == null)
			{
				return null;
			}

			AuthorityInformationAccess aiaExt = AuthorityInformationAccess.GetInstance(aiaSeq);

			AccessDescription[] aiaList = aiaExt.GetAccessDescriptions();
			foreach (AccessDescription location in aiaList)
			{
				if (location.AccessMethod.Id.CompareTo(X509ObjectIdentifiers.OcspAccessMethod.Id) == 0)
				{
					AuthorityInformationAccess aiaLocation = new AuthorityInformationAccess(location);
					ServiceLocator serviceLocator = new ServiceLocator(cert.IssuerDN, aiaLocation.ToAsn1Object());

					ArrayList sLocatorOIDs = new ArrayList();
					ArrayList sLocatorValues = new ArrayList();
					sLocatorOIDs.Add(new DerObjectIdentifier("1.3.6.1.5.5.7.48.1.7"));
					sLocatorValues.Add(new X509Extension(false, new DerOctetString(serviceLocator.ToAsn1Object())));
					return new X509Extensions(sLocatorOIDs, sLocatorValues);					
				}
			}	
			return null;
		}

		private void addServiceLocator(X509Certificate cert, OcspReqGenerator requestGen)
		{
			// Add serviceLocator
			Asn1OctetString aiaExtension
				= cert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
			if (aiaExtension == null)
			{
				return;
			}

			Asn1Sequence aiaSeq = Asn1Sequence.GetInstance(Asn1Object.FromByteArray(aiaExtension.GetOctets()));
			if (aiaSeq == null)
			{
				return;
			}

			AuthorityInformationAccess aiaExt = AuthorityInformationAccess.GetInstance(aiaSeq);

			AccessDescription[] aiaList = aiaExt.GetAccessDescriptions();
			foreach (AccessDescription location in aiaList)
			{
				if (location.AccessMethod.Id.CompareTo(X509ObjectIdentifiers.OcspAccessMethod.Id) == 0)
				{
					AuthorityInformationAccess aiaLocation = new AuthorityInformationAccess(location);
					ServiceLocator serviceLocator = new ServiceLocator(cert.IssuerDN, aiaLocation.ToAsn1Object());

					ArrayList sLocatorOIDs = new ArrayList();
					ArrayList sLocatorValues = new ArrayList();
					sLocatorOIDs.Add(new DerObjectIdentifier("1.3.6.1.5.5.7.48.1.7"));
					sLocatorValues.Add(new X509Extension(false, new DerOctetString(serviceLocator.ToAsn1Object())));
					X509Extensions sLocator = new X509Extensions(sLocatorOIDs, sLocatorValues);

					requestGen.SetRequestExtensions(sLocator);
				}
			}
		}

		#endregion

		#region "Public Functions"
		public CheckResult GetStatus()
		{
			CheckResult res = new CheckResult(CheckMechanism.OCSP, CertPath[0]);

			String url = m_ocspUrl;
			if (url == null)
			{
				url = getOCSPUrl(CertPath[0]);
			}
			if (url == null)
			{
				res.Success = false;
				EventLog.Write(m_errorMessage, LogId);
				res.ErrorMessage = m_errorMessage;
				return res;
			}

			EventLog.Write("OCSP URL: " + url, LogId);

			// now we have a URL we need an issuer certificate to identify
			// the certificate with
			if (CertPath == null || CertPath.Length == 0)
			{
				res.Success = false;
				res.ErrorMessage = "The certificate path provided was empty.";
				EventLog.Write("The certificate path provided was empty", LogId);
				return res;
			}

			X509Certificate issuerCert = null;
			// if the cert path is 1, then we were just passed the cert with no trust path
			if (CertPath.Length > 1)
			{
				issuerCert = CertPath[1];
			}
			else // no trust path passed in
			{
				issuerCert = CertPath[0]; // assume self-signed, the response checker will check this
			}
			EventLog.Write("Issuer Certificate: " + issuerCert.SubjectDN.ToString(true, X509Name.DefaultSymbols), LogId);

			// generate an OCSP request
			OcspReqGenerator requestGen = new OcspReqGenerator();
			CertificateID certId = new CertificateID(CertificateID.HashSha1, issuerCert, CertPath[0].SerialNumber);

			X509Extensions sLocatorList = getServiceLocatorExtension(CertPath[0]);
			if (sLocatorList == null)
			{
				requestGen.AddRequest(certId);
			}
			else
			{
				requestGen.AddRequest(certId, sLocatorList);
			}

			if (m_includeNonce)
			{
				X509Extensions nonceExtension = getNonceExtension();
				requestGen.SetRequestExtensions(nonceExtension);
			}
			OcspReq request = null;

			try
			{
				if (m_ocspSigningCertPath == null || m_ocspSigningCertPath.Length == 0)
				{
					request = requestGen.Generate(); // unsigned request
				}
				else
				{
					EventLog.Write("OCSP Request Signer: " + m_ocspSigningCertPath[0].SubjectDN.ToString(true, X509Name.DefaultSymbols), LogId);
					// sign the request
					requestGen.SetRequestorName(m_ocspSigningCertPath[0].SubjectDN);
					request = requestGen.Generate("SHA1withRSA", m_ocspSigningCertPath); // signed request with validation path		
				}
			}
			catch (Exception ex)
			{
				res.Success = false;
				res.ErrorMessage = "There was an error generating the OCSP request.";
				if (m_ocspSigningCertPath != null)
				{
					res.ErrorMessage += "  Could not sign request.";
				}
				EventLog.Write("There was an error generating the OCSP request: " + ex.Message, LogId);
				return res;
			}

			byte[] der = request.GetEncoded();
			string data = Convert.ToBase64String(der);
			EventLog.Write("OCSP Request Data: " + data, LogId);

			if (m_httpReqMethod.CompareTo("GET") == 0)
			{
				url = url + "/" + Uri.EscapeDataString(data);
			}

			// send the request and receive the response
			OcspResp response = sendOCSPData(certId, CertPath, der, url, IgnoreSSLErrors);
			if (response == null)
			{
				res.Success = false;
				res.ErrorMessage = m_errorMessage;
				EventLog.Write(m_errorMessage, LogId);
				return res;
			}

			try
			{
				EventLog.Write("OCSP Response Data: " + Convert.ToBase64String(response.GetEncoded()), LogId);
			}
			catch (Exception ignore)
			{

			}

			return processOcspResponse(response, certId, CertPath);
		}
		// public CheckResult GetStatus();
		#endregion

		#region "Private Functions"

		private string getOCSPUrl(X509Certificate cert)
		{
			Asn1OctetString aiaExtension = cert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
			if (aiaExtension == null)
			{
				m_errorMessage = "No OCSP URL could be found.  None was passed in and the AIA extension could not be retrieved from the certificate.";
				return null;
			}

			Asn1Sequence aiaSeq = Asn1Sequence.GetInstance(Asn1Object.FromByteArray(aiaExtension.GetOctets()));
			if (aiaSeq == null)
			{
				m_errorMessage = "The AIA extension could not be retrieved from the certificate.";
				return null;
			}

			AuthorityInformationAccess aiaExt = AuthorityInformationAccess.GetInstance(aiaSeq);
			if (aiaExt == null)
			{
				m_errorMessage = "The AIA extension could not be retrieved from the certificate.";
				return null;
			}

			AccessDescription[] aiaList = aiaExt.GetAccessDescriptions();
			foreach (AccessDescription location in aiaList)
			{
				if (location.AccessMethod.Id.CompareTo(X509ObjectIdentifiers.OcspAccessMethod.Id) == 0)
				{
					switch (location.AccessLocation.TagNo)
					{
						case GeneralName.UniformResourceIdentifier:
							return location.AccessLocation.Name.ToString();
						case GeneralName.DirectoryName:
							m_errorMessage = "The AIA contained an unsupported access location - 'Directory Name'.";
							return null;
						case GeneralName.X400Address:
							m_errorMessage = "The AIA contained an unsupported access location - 'X400 Address'.";
							return null;
						default:
							break;
					}
				}
			}
			m_errorMessage = "Could not obtain OCSP URL as there is no valid AIA location.";
			return null;
		}

		private bool certIdsAreEqual(CertificateID id1, CertificateID id2)
		{
			if (id1.SerialNumber.CompareTo(id2.SerialNumber) == 0 && id1.GetIssuerKeyHash().Length == id2.GetIssuerKeyHash().Length)
			{
				for (int i=0; i<id1.GetIssuerKeyHash().Length; i++)
				{
					if (id1.GetIssuerKeyHash()[i] != id2.GetIssuerKeyHash()[i])
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		private string getCertStatus(object certStatus)
		{
			if (certStatus == null)
			{
				return "GOOD";
			}

			if (certStatus.GetType() == typeof(RevokedStatus))
			{
				RevokedStatus revStat = (RevokedStatus)certStatus;
				string returnStr = "REVOKED ";
				if (revStat.HasRevocationReason)
				{
					returnStr = returnStr + "Reason Code: " + revStat.RevocationReason + "Revocation Time: " + revStat.RevocationTime;
				}
				return returnStr;
			}

			if (certStatus.GetType() == typeof(UnknownStatus))
			{
				return "UNKNOWN";
			}

			return "COULD NOT GET CERT STATUS";
		}
		// private string getCertStatus(object certStatus)

		private bool ValidateRemoteCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors policyErrors)
		{
			return true;
		}

		private OcspResp sendOCSPData(CertificateID certId, X509Certificate[] certPath, byte[] data, string url, bool ignoreSSLErrors)
		{
			Stream outp = null;
			Stream instream = null;
			try
			{
				// Setup the web request.
				HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(url);

				if (this.ProxySettings.UseProxy == true)
				{
					webReq.Proxy = getProxy();
				}

				if (ignoreSSLErrors == true)
				{
					webReq.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
				}
				webReq.Method = m_httpReqMethod;
				webReq.ContentType = "application/ocsp-request";
				webReq.Accept = "application/ocsp-response";
				System.Diagnostics.Stopwatch s = null;
				if (m_httpReqMethod.CompareTo("POST") == 0)
				{
					webReq.ContentLength = data.Length;
					outp = webReq.GetRequestStream();
					s = System.Diagnostics.Stopwatch.StartNew();
					EventLog.Write("[TIMESTAMP] Sending Request (" + m_httpReqMethod + ")", LogId);
					outp.Write(data, 0, data.Length);
					outp.Close();
				}
				else
				{
					s = System.Diagnostics.Stopwatch.StartNew();
					EventLog.Write("[TIMESTAMP] Sending Request (" + m_httpReqMethod + ")", LogId);
				}

				HttpWebResponse webResp = (HttpWebResponse)webReq.GetResponse();
				instream = webResp.GetResponseStream();

				// this is to check if the response was received within a certain time frame
				if (webResp.ContentLength > 0)
				{
					m_responseTimeMillisecs = s.ElapsedMilliseconds;
					EventLog.Write("[TIMESTAMP] Received Response in " + m_responseTimeMillisecs + " milliseconds", LogId);
					OcspResp ocspResp = new OcspResp(instream);
					webResp.Close();
					return ocspResp;
				}

				m_errorMessage = "There was no response from the OCSP server";
			}
			catch (Exception ex)
			{
				m_errorMessage = "There was an error communicating with the OCSP responder: " + ex.Message;
			}

			if (outp != null)
			{
				outp.Close();
				outp.Dispose();
			}
			if (instream != null)
			{
				instream.Close();
				instream.Dispose();
			}

			return null;
		}

		private string checkSignerCertKeyUsage(X509Certificate signerCert)
		{
			if (!m_dontCheckOCSPSignerKeyUsage)
			{
				// verify signing certificate
				IList extPurposes = signerCert.GetExtendedKeyUsage();
				bool purposeOK = false;
				if (extPurposes != null)
				{ // added this check for a case where we were getting an exception when this comes in as null even though there was a valid path.
					foreach (string purpose in extPurposes)
					{
						if (purpose.CompareTo("1.3.6.1.5.5.7.3.9") == 0)
						{ // OCSP Signing
							purposeOK = true;
							break;
						}
					}
				}
				if (!purposeOK)
				{
					return "The OCSP signer certificate did not have the 'OCSP Signing' set as its enhanced key usage.  To ignore this set the DontCheckOCSPSignerKeyUsage propert to 'true'.";
				}
			}
			return null; // no error
		}

		private string getBytesAsHexStr(byte[] data)
		{
			StringBuilder sOut = new StringBuilder(data.Length * 2);
			foreach (byte b in data)
			{
				sOut.AppendFormat("{0:x2}", b);
			}
			return sOut.ToString();
		}

		private X509Certificate checkResponseSignature(BasicOcspResp basicResp, 
			ref CheckResult res)
		{
			X509Certificate[] certs = basicResp.GetCerts();
			if ((certs == null) || (certs.Length == 0))
			{
				// response didn't contain certificate, use issuer certificate by itself.
				if (this.CertPath != null && this.CertPath.Length > 1)
				{
					certs = new X509Certificate[1];
					certs[0] = this.CertPath[1];
				}
			}

			// the ocsp signing certificate does not have to be the same as the issuer certificate
			// the rfc dictates that the signing cert can be signed directly from the issuer
			// certificate or it can be signed from a CA that is permitted to respond to the OCSP
			// for the issuing CA.

			// check the signature
			X509Certificate signingCertificate = null;
			bool sigValidated = false;
			foreach (X509Certificate ocspSignerCert in certs)
			{
				// Once we have verified the signature on the basic response,
				// there are a few things to check:
				//  1) the OCSP signer certificate is not expired or revoked
				//  2) the OCSP signer certificate's key is permitted to be
				//     used for OCSP signing:
				//		a) if the cert is signed with the issuer's key (and not a 
				//		   delegate authority cert) then the permission must exist.
				//      b) if the cert is NOT signed with the issuer's key then
				//         it must have the OCSP permission sent in the cert (unknown 
				//         extension)
				//  3) the OCSP signer certificate is permitted to respond for the issuer
				//     of the certificate in question (firstly it has the permission,
				//     secondly that the name of this cert is the same as the issuer of
				//     the original cert, or it must be issued from a CA that is the 
				//     OCSP response signer)

				// firstly check the validity
				if (basicResp.Verify(ocspSignerCert.GetPublicKey()))
				{
					DateTime expiryDate = ocspSignerCert.NotAfter;
					if (m_certExpiryCheck)
					{
						if (expiryDate < (DateTime.UtcNow.AddDays(m_certExpiryDays)))
						{
							res.ErrorMessage = "The OCSP signing certificate is expiring in less than " + m_certExpiryDays + " days";
							int daysLeft = (expiryDate - DateTime.UtcNow).Days;
							throw new Exception("The lifetime of the OCSP signing certificate was not within the limits set.  Test fails if certificate is expiring in less than " + m_certExpiryDays + " days.  OCSP signing certificate expires in " + daysLeft + " days");
						}
					}
					else
					{
						if (expiryDate < DateTime.UtcNow)
						{
							res.ErrorMessage = "The OCSP signing certificate has expired";
							throw new Exception("The OCSP signing certificate " + ocspSignerCert.SubjectDN.ToString(true, X509Name.DefaultSymbols) + " has expired");
						}
					}

					try
					{
						certIsTrusted(ocspSignerCert, this.CertPath);
					}
					catch (Exception ex)
					{
						res.ErrorMessage = ex.Message;
						throw ex;
					}

					sigValidated = true;
					signingCertificate = ocspSignerCert;

					return signingCertificate;
				}
			}
			if (!sigValidated)
			{
				res.ErrorMessage = "The Signature on the OCSP response did not verify";
				throw new Exception("The Signature on the OCSP response did not verify");
			}

			return signingCertificate;
		}

		private void certIsTrusted(X509Certificate signerCert, X509Certificate[] certPath)
		{
			if (certPath == null)
			{
				throw new Exception("Unable to verify that the OCSP signer certificate is valid as the certificate path was empty");
			}
			if (certPath.Length < 2)
			{
				throw new Exception("Unable to verify that the OCSP signer certificate is valid as the certificate path only contained the signer certificate");
			}
			// check that the signer cert chains up
			//	 - need to ensure that the CA that issued the OCSP signing cert is the CA that issued the original cert.
			X509Certificate issuerCert = certPath[1];
			// Scenario 1: signer certificate is the same as the issuer cert
			if (signerCert.SerialNumber.CompareTo(issuerCert.SerialNumber) == 0 &&
				signerCert.IssuerDN.Equivalent(issuerCert.IssuerDN))
			{
				return;
			}
			if (signerCert.IssuerDN.Equivalent(issuerCert.SubjectDN))
			{ // signed by issuer, issuer is assumed to have the permission to respond, this is used in instances
				// where it is against the operation policies or security policy to have a delegated authority to
				// respond.
					
				// check signature on cert (i.e. is the delegated cert signed by the issuer)
				try
				{
					signerCert.Verify(issuerCert.GetPublicKey());
				}
				catch (Exception ex)
				{
					throw new Exception("Validation of the OCSP signer certificate failed as the signer certificate appears to be issued from " + issuerCert.SubjectDN.ToString(true, X509Name.DefaultSymbols) + " but the certificate signature did not verify");
				}					
			}
			else
			{ 
				throw new Exception("Validation of the OCSP signer certificate failed. The certificate was not issued from a CA that is permitted to respond. Expected the response to be signed by " + issuerCert.SubjectDN.ToString(true, X509Name.DefaultSymbols) + " or a certificate issued from this CA but the issuer was " + signerCert.IssuerDN.ToString(true, X509Name.DefaultSymbols));
			}
		}
		// private void certIsTrusted(X509Certificate signerCert, X509Certificate[] certPath)

		private CheckResult processOcspResponse(OcspResp ocspResp, CertificateID certId, X509Certificate[] certPath)
		{
			CheckResult res = new CheckResult(CheckMechanism.OCSP, certPath[0]);
			res.OCSPResponse = Convert.ToBase64String(ocspResp.GetEncoded());
			res.Success = false;

			if (m_responseReceivedWithinCheck == true)
			{ 
				if (m_responseTimeMillisecs > m_responseReceivedWithinMillisecs)
				{
					res.ErrorMessage = "The OCSP response was not received in the expected time of " + m_responseReceivedWithinMillisecs + " milliseconds.";
					EventLog.Write("The OCSP response was not received in the expected time of " + m_responseReceivedWithinMillisecs + " milliseconds." +
						"The response was recevied in " + m_responseTimeMillisecs + " milliseconds", LogId);
					return res;
				}
			}

			switch (ocspResp.Status)
			{
				case OcspRespStatus.InternalError:
				{
					res.ResponseStatus = ResponseStatus.INTERNAL_ERROR;
					res.ErrorMessage = "The OCSP responder returned 'Internal Error'";
					EventLog.Write("The OCSP responder returned 'Internal Error'", LogId);
					res.Success = true;  // Success depends on RFC
					return res;
				}
				case OcspRespStatus.MalformedRequest:
				{
					res.ResponseStatus = ResponseStatus.MALFORMED_REQUEST;
					res.ErrorMessage = "The OCSP responder returned 'Malformed Request'";
					EventLog.Write("The OCSP responder returned 'Malformed Request'", LogId);
					res.Success = true; // Success depends on RFC.
					return res;
				}
				case OcspRespStatus.SigRequired:
				{
					res.ResponseStatus = ResponseStatus.SIGNATURE_REQUIRED;
					res.ErrorMessage = "The OCSP responder returned 'Signature Required'";
					EventLog.Write("The OCSP responder returned 'Signature Required'", LogId);
					res.Success = true;  // Success depends on RFC.
					return res;
				}
				case OcspRespStatus.Successful:
				{
					res.ResponseStatus = ResponseStatus.SUCCESSFUL;
					EventLog.Write("The OCSP responder returned 'Successful'", LogId);
					BasicOcspResp basicResp = null;
					X509Certificate signingCertificate = null;

					try
					{
						basicResp = (BasicOcspResp)ocspResp.GetResponseObject();
					}
					catch (Exception ex)
					{
						EventLog.Write("There was an error decoding the OCSP Response.  " + ex.Message, LogId);
						res.ErrorMessage = "There was an error decoding the OCSP Response.";
						return res;
					}

					try
					{
						signingCertificate = checkResponseSignature(basicResp, ref res);
						res.OCSPSignerCertificate = signingCertificate;
					}
					catch (Exception ex)
					{
						EventLog.Write(ex.Message, LogId);
						return res;
					}
					EventLog.Write("OCSP Response Signer: " + signingCertificate.SubjectDN.ToString(true, X509Name.DefaultSymbols), LogId);
					EventLog.Write("OCSP Response Signer Certificate Data: " + Convert.ToBase64String(signingCertificate.GetEncoded()), LogId);

					string validationMsg = checkSignerCertKeyUsage(signingCertificate);
					if (validationMsg != null)
					{
						res.ErrorMessage = validationMsg;
						EventLog.Write(validationMsg, LogId);
						return res;
					}

					if (m_includeNonce)
					{
						Asn1OctetString nonceOctsRx =  basicResp.GetExtensionValue(NONCE_OID);
						if (nonceOctsRx == null)
						{
							res.ErrorMessage = "A NONCE was sent in the request but no NONCE was included in the response";
							EventLog.Write("A NONCE was sent in the request but no NONCE was included in the response", LogId);
							return res;
						}

						byte[] nonceValueRx = nonceOctsRx.GetOctets();
						for (int i = 0; i < Math.Max(nonceValueRx.Length, m_nonceSent.Length); i++)
						{
							if (i >= nonceValueRx.Length || i >= m_nonceSent.Length || m_nonceSent[i] != nonceValueRx[i])
							{
								res.ErrorMessage = "The NONCE value contained in the response did not match the NONCE sent.";
								EventLog.Write("The NONCE value contained in the response did not match the NONCE sent. Nonce Sent: " + getBytesAsHexStr(m_nonceSent) + " Nonce Received: " + getBytesAsHexStr(nonceValueRx), LogId);
								return res;
							}
						}
					}

					foreach (SingleResp singleResp in basicResp.Responses)
					{
						if (certIdsAreEqual(certId, singleResp.GetCertID()))
						{
							DateTime nextUpdateDtLatest = DateTime.UtcNow.AddSeconds(-1 * m_permittedTimeSkewInSecs);
							if (singleResp.NextUpdate != null)
							{ // optional
							if (singleResp.NextUpdate.Value.CompareTo(nextUpdateDtLatest) <= 0)
							 {
								 res.ErrorMessage = "The OCSP response was out of date (NextUpdate time is in the past)";
								 EventLog.Write("The OCSP response was out of date (NextUpdate time is in the past).  Response.NextUpdate: " + singleResp.NextUpdate.Value.ToLongDateString() + 
									 " " + singleResp.NextUpdate.Value.ToLongTimeString() +
									 " (time skew=" + m_permittedTimeSkewInSecs + " secs)", LogId);
								 return res;
							 }
							}
							DateTime thisUpdateDtEarliest = DateTime.UtcNow.AddSeconds(m_permittedTimeSkewInSecs);
							if (singleResp.ThisUpdate.CompareTo(thisUpdateDtEarliest) >= 0)
							{ 
									res.ErrorMessage = "The OCSP response was not yet valid (ThisUpdate time was after now)";
									EventLog.Write("The OCSP response was not yet valid (ThisUpdate time was after now).  Response.ThisUpdate: " + singleResp.ThisUpdate.ToLongDateString() + 
										" " + singleResp.ThisUpdate.ToLongTimeString() +
										" (time skew=" + m_permittedTimeSkewInSecs + " secs)", LogId);
									return res;
							}

							if (m_responseLifetimeCheck)
							{
								// Without NextUpdate newer information is always available (RFC 6960), so the lifetime is zero.
								TimeSpan ts = singleResp.NextUpdate == null ? TimeSpan.Zero : singleResp.NextUpdate.Value - singleResp.ThisUpdate;
								double totalSeconds = ts.TotalSeconds;
								if (m_responseLifetimeGreaterThan)
								{ // if greater than is true, we want the lifetime to be greater than the parameter
									// so that the time frame is as large as possible so that the OCSP responder may not
									// be queried too often.  This is used in service locator mode where they may request
									// to not pester our OCSP responder.
									if (totalSeconds < m_responseLifetimeSecs)
									{
										res.ErrorMessage = "The lifetime of the OCSP response was not within the limits set of greater than " + m_responseLifetimeSecs + " seconds";
										EventLog.Write("The lifetime of the OCSP response was not within the limits set.  Limits set are greater than " +
											m_responseLifetimeSecs + " seconds.  OCSP response lifetime was " +
											totalSeconds + " seconds", LogId);
										return res;
									}
								}
								else
								{ // if greatr than is false then we the lifetiem should be 
									// within a certain window set
									// by greater than.  In theory we want responses to be sent back as quickly as possible so 
									// that bad information is not propagated so requesting a responder to respond within a certaintime
									// frame is a valid test
									if (totalSeconds > m_responseLifetimeSecs)
									{
										res.ErrorMessage = "The lifetime of the OCSP response was not within the limits set of less than " + m_responseLifetimeSecs + " seconds";
										EventLog.Write("The lifetime of the OCSP response was not within the limits set.  Limits set are less than " + m_responseLifetimeSecs + " seconds.  OCSP response lifetime was " + totalSeconds + " seconds", LogId);
										return res;
									}
								}
							}

							String cs = getCertStatus(singleResp.GetCertStatus());
							if (cs.CompareTo("GOOD") == 0)
							{
								res.CertificateStatus = RevocationStatus.GOOD;
								EventLog.Write("The OCSP response was 'Good'", LogId);
								res.Success = true;
								return res;
							}

							if (cs.StartsWith("REVOKED"))
							{
								res.CertificateStatus = RevocationStatus.REVOKED;
								EventLog.Write("The OCSP response was 'Revoked'", LogId);
							}

							if (cs.StartsWith("UNKNOWN"))
							{
								res.CertificateStatus = RevocationStatus.UNKNOWN;
								EventLog.Write("The OCSP response was 'Unknown'", LogId);
							}

							res.Success = true;
							return res;
						}
					}
					res.ErrorMessage = "No information for the certificate requested was included in the OCSP response";
					return res;
				}
				case OcspRespStatus.TryLater:
				{
					res.ResponseStatus = ResponseStatus.TRY_LATER;
					res.ErrorMessage = "The OCSP responder returned 'Try Later'";
					EventLog.Write("The OCSP responder returned 'Try Later'", LogId);
					res.Success = true;  // Success depends on RFC
					return res;
				}
				case OcspRespStatus.Unauthorized:
				{
					res.ResponseStatus = ResponseStatus.UNAUTHORIZED;
					res.ErrorMessage = "The OCSP responder returned 'Unauthorized'";
					EventLog.Write("The OCSP responder returned 'Unauthorized'", LogId);
					res.Success = true;
					return res;
				}
				default:
				{
					res.ErrorMessage = "The OCSP response was not encoded correctly and could not be read";
					return res;
				}
			}
		}
		#endregion
	}
}
