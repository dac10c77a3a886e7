/*
 * Shows a base64-encoded certificate in the Windows certificate viewer dialog. show decodes the
 * text into an X509Certificate2, fills a CRYPTUI_VIEWCERTIFICATE_STRUCT with the certificate's
 * native context handle, a title and a flag, then passes it by reference to
 * CryptUIDlgViewCertificate. Decoding and dialog exceptions go to the error log instead of
 * propagating.
 */
using OCSPMonDataLib.Log;
using System;
using System.Runtime.InteropServices;

namespace WelveVik
{
    class CertView
    {
        //https://www.pinvoke.net/default.aspx/Enums/CRYPTUI_VIEWCERTIFICATE_STRUCT.html
        public struct CRYPTUI_VIEWCERTIFICATE_STRUCT
        {
            /// <summary>
            /// Field order and types must match the native structure, since the struct is
            /// marshalled with default sequential layout.
            /// </summary>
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
        };

        /// <summary>
        /// Flag that removes the dialog's option to add the certificate to a store.
        /// </summary>
        public const Int32 CRYPTUI_DISABLE_ADDTOSTORE = 0x00000010;

        // https://docs.microsoft.com/en-us/windows/desktop/api/Cryptdlg/nf-cryptdlg-cryptuidlgviewcertificate
        [DllImport("CryptUI.dll"
                    , CharSet = CharSet.Auto
                    , SetLastError = true)]
        public static extern bool CryptUIDlgViewCertificate(
               ref CRYPTUI_VIEWCERTIFICATE_STRUCT pCertViewInfo, ref bool pfPropertiesChanged);

        public static void show(string certDataB64)
        {
            // Null or empty input returns without a dialog or a log entry.
            if (certDataB64 == null || certDataB64.Length == 0) return;
            try
            {
                // Malformed base64 makes Convert.FromBase64String throw a FormatException, which
                // the catch below logs.
                System.Security.Cryptography.X509Certificates.X509Certificate2 cert =
                    new System.Security.Cryptography.X509Certificates.X509Certificate2(Convert.FromBase64String(certDataB64));

                // default zeroes every field, so all pointers not set below are null and all
                // counts are zero.
                CRYPTUI_VIEWCERTIFICATE_STRUCT viewInfo = default(CRYPTUI_VIEWCERTIFICATE_STRUCT);

                // Size of the structure.
                viewInfo.dwSize = Marshal.SizeOf(viewInfo);

                // Certificate to be displayed
                viewInfo.pCertContext = cert.Handle;

                // Dialog Box Title
                viewInfo.szTitle = "Certificate Info";

                // flags
                viewInfo.dwFlags = CertView.CRYPTUI_DISABLE_ADDTOSTORE;

                // zero'd fields
                viewInfo.nStartPage = 0;

                // The API writes into this whether certificate properties were changed in the
                // dialog.
                bool retVal = false;

                if (!CryptUIDlgViewCertificate(ref viewInfo, ref retVal))
                {
                    Marshal.GetLastWin32Error();
                }
            }
            catch (Exception e)
            {
                // Only the message is logged, and the caller gets no sign that the dialog failed.
                ErrorLog.Write(@"[MC] There was an error displaying the certificate.  " + e.Message);
            }
        }
    }
}
