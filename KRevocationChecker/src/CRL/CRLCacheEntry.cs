/*
 * Defines the cache entry types: a base record of the CRL's source key (directory name, URL or
 * local filename) plus a location code, a subclass kept in the XML file index that adds the path
 * of the saved copy, and an in-memory subclass that also holds the parsed CRL. The CRL object and
 * the X509Name are left out of the XML, so only strings and numbers are written.
 */
using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509.Extension;




using System.Net.Security;
using KRevocationChecker.Log;
using KRevocationChecker.Properties;

using System.Xml.Serialization;


namespace KRevocationChecker.CRL
{
    [Serializable]
    public class CRLCacheEntry
    {
        /// <summary>
        /// Location codes; 0, the field default, means none was set.
        /// </summary>
        public const int CRL_LOCATION_DIRECTORY = 1;
        public const int CRL_LOCATION_URL = 2;
        public const int CRL_LOCATION_FILE = 3;

        /// <summary>
        /// NonSerialized covers binary serialization and XmlIgnore covers XmlSerializer, so the
        /// parsed CRL is never written with the index.
        /// </summary>
        [NonSerialized]
        private X509Crl m_crl = null;

        [XmlIgnore]
        public X509Crl Crl
        {
            get { return m_crl; }
            set { m_crl = value; }
        }


        private int m_crlLocation = 0;
        public int CrlLocation
        {
            get { return m_crlLocation; }
            set { m_crlLocation = value; }
        }

        [NonSerialized]
        private X509Name m_dnAddress = null;

        [XmlIgnore]
        public X509Name DnAddress
        {
            get { return m_dnAddress; }
            set { m_dnAddress = value; }
        }

        /// <summary>
        /// String form of the DN that XmlSerializer can persist; setting it rebuilds DnAddress, and
        /// a string that fails to parse leaves DnAddress unchanged.
        /// </summary>
        private string m_dnAddressStr = null;
        public string DnAddressStr
        {
            get { return m_dnAddressStr; }
            set
            {
                m_dnAddressStr = value;
                try
                {
                    X509Name name = new X509Name(m_dnAddressStr);
                    m_dnAddress = name;
                }
                catch (Exception)
                {
                }
            }
        }


        private string m_url;

        // empty constructor for serializing
        public CRLCacheEntry()
        {
        }

        public string Url
        {
            get { return m_url; }
            set { m_url = value; }
        }


        string m_filename;
        public string Filename
        {
            get { return m_filename; }
            set { m_filename = value; }
        }

    }




    [Serializable]
    public class CRLFileCacheEntry : CRLCacheEntry
    {
        /// <summary>
        /// Path of the local .crl copy written by the cache, as opposed to Filename, which is the
        /// original source file.
        /// </summary>
        private string m_cacheFilename;

        // empty constructor for serializing
        public CRLFileCacheEntry()
        {
        }

        public string CacheFilename
        {
            get { return m_cacheFilename; }
            set { m_cacheFilename = value; }
        }

    }

    class CRLMemoryCacheEntry : CRLCacheEntry
    {
        /// <summary>
        /// Sets each non-null key; if more than one is given, the last check decides CrlLocation,
        /// so a URL beats a filename and a filename beats a directory name.
        /// </summary>
        public CRLMemoryCacheEntry(X509Crl crl, X509Name dnAddress, string filename, string url)
        {
            Crl = crl;
            if (dnAddress != null)
            {
                DnAddress = dnAddress;
                CrlLocation = CRL_LOCATION_DIRECTORY;
            }
            if (filename != null) {
                Filename = filename;
                CrlLocation = CRL_LOCATION_FILE;
            }
            if (url != null) {
                Url = url;
                CrlLocation = CRL_LOCATION_URL;
            }
        }
    }
}
