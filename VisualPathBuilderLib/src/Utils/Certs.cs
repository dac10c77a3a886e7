/*
 * Bridges Windows certificate stores and the CryptUI certificate viewer with BouncyCastle
 * certificates. GetCertificates opens a system store read-only and converts each entry through its
 * raw DER bytes into a BouncyCastle certificate. ShowCert goes the other way, passing a native
 * certificate handle to CryptUIDlgViewCertificate inside a marshalled struct that also carries a
 * title and flags.
 */
using System;
using System.Collections;
using Org.BouncyCastle.X509;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using Org.BouncyCastle.Asn1.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;


namespace VisualPathBuilderLib.Utils
{
	public class Certs
	{
		public const int CRYPTUI_DISABLE_ADDTOSTORE = 0x00000010;

		[System.Runtime.InteropServices.DllImport("CryptUI.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern bool CryptUIDlgViewCertificate(ref CRYPTUI_VIEWCERTIFICATE_STRUCT pCertViewInfo,ref bool pfPropertiesChanged); 
				
		private static ArrayList m_signingCertificates = new ArrayList();
		private static ArrayList m_caCertificates = new ArrayList();
		private static ArrayList m_bcCertificates = new ArrayList();

		/// <summary>
		/// The native call needs dwSize set to the marshalled struct size; start page 0 opens the
		/// first tab, and on failure the Win32 error code is read and the method returns normally.
		/// </summary>
		public static void ShowCert(X509Certificate2 cert)
		{
			CRYPTUI_VIEWCERTIFICATE_STRUCT ui = new CRYPTUI_VIEWCERTIFICATE_STRUCT();

			ui.dwSize = Marshal.SizeOf(ui);
			ui.pCertContext = cert.Handle;
			ui.szTitle = "Certificate Info";
			ui.dwFlags = CRYPTUI_DISABLE_ADDTOSTORE;
			ui.nStartPage = 0;
			
			bool fprop = false;
			if (!CryptUIDlgViewCertificate(ref ui,ref fprop))
			{
				int i = Marshal.GetLastWin32Error();
			}

		}
		/// <summary>
		/// Re-encodes the BouncyCastle certificate to DER so an X509Certificate2 can supply the
		/// native context handle, then shows it as the other overload does.
		/// </summary>
		public static void ShowCert(X509Certificate bcCert)
		{
			X509Certificate2 x = new X509Certificate2(bcCert.GetEncoded());

			CRYPTUI_VIEWCERTIFICATE_STRUCT ui = new CRYPTUI_VIEWCERTIFICATE_STRUCT();

			ui.dwSize = Marshal.SizeOf(ui);
			ui.pCertContext = x.Handle;
			ui.szTitle = "Certificate Info";
			ui.dwFlags = CRYPTUI_DISABLE_ADDTOSTORE;
			ui.nStartPage = 0;
			
			bool fprop = false;
			if (!CryptUIDlgViewCertificate(ref ui,ref fprop))
			{
				int i = Marshal.GetLastWin32Error();
			}
		}

		/// <summary>
		/// Unlike CertUtils.GetCommonName, this falls back to the full subject DN text when there
		/// is no common name, and a null certificate throws.
		/// </summary>
		public static string CommonName(X509Certificate c)
		{
			IList cItem = c.SubjectDN.GetValueList(X509ObjectIdentifiers.CommonName);
			if (cItem.Count > 0)
			{
				return (string)cItem[0];
			}
			else
				return c.SubjectDN.ToString();

		}
		#region Create and Parse System.Security.*


        public static X509Certificate[] GetCertificates(StoreName storeName, StoreLocation location)
		{
			ArrayList bcList = new ArrayList();
            X509Store certStore = new X509Store(storeName, location);
			certStore.Open(OpenFlags.ReadOnly);

			// Entries BouncyCastle cannot parse are skipped silently, so the result may hold fewer
			// certificates than the store; an empty store yields an empty array, not null.
			foreach (X509Certificate2 c in certStore.Certificates)
			{
				
				try
				{
					Org.BouncyCastle.X509.X509CertificateParser parser = new X509CertificateParser();
					bcList.Add(parser.ReadCertificate(c.GetRawCertData()));
				}
				catch (System.Exception)
				{
				}
			}

			return (X509Certificate[])bcList.ToArray(typeof(X509Certificate));
		}

		#endregion

		/// <summary>
		/// Field order and types mirror the native CryptUI structure for sequential marshalling;
		/// reordering or retyping fields changes the layout the native call reads.
		/// </summary>
		public struct CRYPTUI_VIEWCERTIFICATE_STRUCT

		{
			public Int32 dwSize;

			public IntPtr hwndParent;

			public Int32 dwFlags;

			[MarshalAs(UnmanagedType.LPWStr)] 
			public string szTitle;

			public IntPtr pCertContext;
			public IntPtr rgszPurposes;
			public Int32 cPurposes;
			public IntPtr pCryptProviderData;
			public Boolean fpCryptProviderDataTrustedUsage;
			public Int32 idxSigner;
			public Int32 idxCert;
			public Boolean fCounterSigner;
			public Int32 idxCounterSigner;
			public Int32 cStores;
			public IntPtr rghStores;
			public Int32 cPropSheetPages;
			public IntPtr rgPropSheetPages;
			public Int32 nStartPage;
		}


	}
}
