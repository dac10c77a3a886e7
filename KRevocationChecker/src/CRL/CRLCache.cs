/*
 * Supplies CRLs through a two-level cache keyed by where the CRL comes from: a local file path, a
 * URL, a directory name or, failing those, the certificate's CRL distribution points. Each lookup
 * checks the in-memory list first, then the on-disk index of CRLs saved earlier under the KCRL
 * application-data folder, and only then loads the source file or downloads the URL. Cached copies
 * must lie within their thisUpdate/nextUpdate window; stale ones are dropped from the list that
 * held them, and index changes are written back as XML at once. A freshly loaded CRL is saved as a
 * new numbered file, recorded in the index and added to memory.
 */
using System;
using System.IO;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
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




using System.Net;
using System.Net.Security;
using KRevocationChecker.Log;
using KRevocationChecker.Properties;

using System.Xml.Serialization;

using X509Certificate = Org.BouncyCastle.X509.X509Certificate;


namespace KRevocationChecker.CRL
{
    /// <summary>
    /// The constructor creates the cache folder and loads the file index, so an instance can serve
    /// lookups as soon as it is built; proxy, log id and certificate options only affect later
    /// calls.
    /// </summary>
    internal class CRLCache
    {

        /// <summary>
        /// All three paths sit under the roaming application-data folder; cacheFilename is a
        /// prefix, not a full name, and getNextCacheFilename appends a number and ".crl" to it.
        /// </summary>
        private string downloadPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\KCRL\\";
        private string cacheFilename = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\KCRL\\crl";
        private string fileCacheFilename = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\KCRL\\crlFile.cache";

        /// <summary>
        /// Parsed CRLs held as CRLMemoryCacheEntry objects; they live only as long as this instance
        /// and are never written to disk.
        /// </summary>
        private ArrayList m_memoryCache = new ArrayList();
        /// <summary>
        /// Index of CRLs saved to disk as CRLFileCacheEntry objects, persisted as XML to
        /// fileCacheFilename; it stores source keys and local file paths, not the CRL objects
        /// themselves.
        /// </summary>
        private ArrayList m_fileCache = new ArrayList();


        /// <summary>
        /// Passed to every EventLog.Write call: empty sends messages straight to the shared log
        /// file, any other value buffers them under that id until EventLog.Flush is called.
        /// </summary>
        private string m_logId = "";
        public string LogId
        {
            get { return m_logId; }
            set{m_logId = value;}
        }

        /// <summary>
        /// Set only when a URL download or parse fails and not cleared by later successful calls,
        /// so read it right after a null result.
        /// </summary>
        private string m_errorMessage;
        /// <summary>
        /// When true, HTTP(S) downloads accept any server certificate through
        /// ValidateRemoteCertificate.
        /// </summary>
        private bool m_ignoreSSLErrors = false;

        private WebProxy m_proxy = null;

        public bool IgnoreSSLErrors
        {
            set { m_ignoreSSLErrors = value; }
        }

        public CRLCache()
        {
            if (!Directory.Exists(downloadPath))
            {
                Directory.CreateDirectory(downloadPath);
            }
            loadFileCache();
        }

        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set { m_errorMessage = value; }
        }

        public WebProxy Proxy
        {
            get { return m_proxy; }
            set { m_proxy = value; }
        }

        private bool m_forceCRLDownload;
        public bool ForceCRLDownload
        {
            get { return m_forceCRLDownload; }
            set { m_forceCRLDownload = value; }
        }



        /// <summary>
        /// Uses exactly one source, in priority order: a non-empty filename, else a non-null URL,
        /// else a directory name, else the certificate's distribution points; later arguments are
        /// ignored once an earlier one is present. Returns null when all four are null or the
        /// chosen source yields nothing. Example: crlFilename "" with a URL set skips the empty
        /// string and takes the URL path.
        /// </summary>
        public X509Crl GetCrl(string crlFilename, string crlUrl, X509Name dnAddress, X509Certificate cert)
        {
            if (crlFilename != null && crlFilename.Length > 0)
            {
                EventLog.Write("CRL filename provided.  Checking memory cache...", LogId);
                X509Crl memoryCrl = getFilenameFromMemoryCache(crlFilename);
                if (memoryCrl == null)
                {
                    EventLog.Write("Not present in memory cache getting CRL from file.", LogId);
                    return getFilenameFromFileCache(crlFilename);
                }
                return memoryCrl;
            }
            
            // Unlike the filename, an empty URL string is still used as a key here.
            if (crlUrl != null)
            {
                EventLog.Write("CRL URL provided.  Checking memory cache...", LogId);
                X509Crl memoryCrl = getUrlFromMemoryCache(crlUrl);
                if (memoryCrl == null)
                {
                    EventLog.Write("Not present in memory cache getting CRL from URL.", LogId);
                    return getUrlFromFileCache(crlUrl);
                }
                return memoryCrl;
            }

            if (dnAddress != null)
            {
                EventLog.Write("CRL Directory Address provided.  Checking memory cache...", LogId);
                X509Crl memoryCrl = getDNFromMemoryCache(dnAddress);
                if (memoryCrl == null)
                {
                    EventLog.Write("Not present in memory cache getting CRL from Directory.", LogId);
                    return getDNFromFileCache(dnAddress);
                }
                return memoryCrl;
            }

            // CDP lookups go through the URL caches, so their results are cached under the
            // distribution-point URL.
            if (cert != null)
            {
                EventLog.Write("No CRL details provided.  Getting information from CDP.", LogId);
                return getCrlFromCDP(cert);
            }
            return null;
        }

        /// <summary>
        /// Directory names are matched with X509Name.Equivalent rather than by string; entries with
        /// no DN, which are keyed by another source type, are skipped.
        /// </summary>
        private X509Crl getDNFromMemoryCache(X509Name dnName)
        {
            foreach (CRLMemoryCacheEntry entry in m_memoryCache)
            {
                if (entry.DnAddress == null)
                    continue;
                if (entry.DnAddress.Equivalent(dnName))
                {
                    return checkCrlFromMemoryCacheIsTimeValid(entry);
                }
            }
            return null;
        }

        /// <summary>
        /// Matches with string.CompareTo, which applies the current culture's comparison rules, and
        /// returns on the first entry whose filename compares equal.
        /// </summary>
        private X509Crl getFilenameFromMemoryCache(string filename)
        {
            foreach (CRLMemoryCacheEntry entry in m_memoryCache)
            {
                if (entry.Filename == null)
                    continue;
                if (entry.Filename.CompareTo(filename) == 0)
                {
                    return checkCrlFromMemoryCacheIsTimeValid(entry);
                }
            }
            return null;
        }

        private X509Crl getUrlFromMemoryCache(string url)
        {
            foreach (CRLMemoryCacheEntry entry in m_memoryCache)
            {
                if (entry.Url == null)
                    continue;
                if (entry.Url.CompareTo(url) == 0)
                {
                    return checkCrlFromMemoryCacheIsTimeValid(entry);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the cached CRL while it is inside its validity window; otherwise removes the
        /// entry so the caller's lookup falls through to the file cache. Callers return straight
        /// after this, so the removal never lets their foreach over m_memoryCache continue.
        /// </summary>
        private X509Crl checkCrlFromMemoryCacheIsTimeValid(CRLMemoryCacheEntry entry)
        {
            //VERIFY IF THE CRL IS EXPIRED


            if (crlIsTimeValid(entry.Crl))
            {
                return entry.Crl;
            }
            else
            {
                m_memoryCache.Remove(entry);
                return null;
            }

        }

        /// <summary>
        /// Same check for a CRL read from a file-cache entry: a stale entry is dropped from the
        /// index and the index is rewritten at once. The saved .crl file is left on disk.
        /// </summary>
        private X509Crl checkCrlFromFileCacheIsTimeValid(X509Crl crl, CRLFileCacheEntry entry)
        {
            if (crlIsTimeValid(crl))
            {
                return crl;
            }
            else
            {
                m_fileCache.Remove(entry);
                saveFileCache();
                return null;
            }
        }

        /// <summary>
        /// Reads the whole file in one call; a missing or unreadable file throws, and the exception
        /// passes up through getCrlFromFilename to GetCrl's caller.
        /// </summary>
        public byte[] readFileToByteArray(string filename)
        {
            byte[] data = null;

            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            data = br.ReadBytes((int)fs.Length);
            fs.Flush();
            br.Close();
            fs.Close();

            return data;
        }

        /// <summary>
        /// Parse errors from X509CrlParser propagate to the caller as well.
        /// </summary>
        private X509Crl getCrlFromFilename(string filename)
        {
            byte[] data = readFileToByteArray(filename);
            X509CrlParser crlParser = new X509CrlParser();
            return crlParser.ReadCrl(data);
        }

        /// <summary>
        /// Installed only when IgnoreSSLErrors is set; returning true accepts the server
        /// certificate whatever policy errors were reported.
        /// </summary>
        private bool ValidateRemoteCertificate(Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, X509Chain chain, SslPolicyErrors policyErrors)
        {
            return true;
        }

        /// <summary>
        /// WebRequest.Create picks the handler from the URL scheme, and the whole response body is
        /// buffered in memory and returned. Failed connections and error statuses surface as
        /// exceptions, which getCrlFromUrl turns into a null result.
        /// </summary>
        private byte[] downloadData(string url)
        {
            WebRequest request = WebRequest.Create(url);

            if (m_proxy != null)
            {
                request.Proxy = m_proxy;
            }

            // The callback can only be set on HTTP(S) requests; for other schemes the cast gives
            // null and the flag has no effect.
            HttpWebRequest httpRequest = request as HttpWebRequest;
            if (m_ignoreSSLErrors && httpRequest != null)
            {
                //This download may use an HTTPS server with an invalid certificate (or none at all)
                httpRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
            }

            // The nested using blocks dispose the stream and response even when copying throws.
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Download and parse sit in separate try blocks so ErrorMessage tells a network failure
        /// apart from corrupt data; either way the method logs and returns null instead of
        /// throwing.
        /// </summary>
        private X509Crl getCrlFromUrl(string url)
        {
            byte[] data = null;
            try
            {
                EventLog.Write("[TIMESTAMP] Start download of CRL from URL", LogId);
                data = downloadData(url);
                EventLog.Write("[TIMESTAMP] Completed download of CRL from URL", LogId);
            }
            catch (Exception e)
            {
                EventLog.Write("There was an error downloading the CRL from the url.  Exception: " + e.Message, LogId);
                m_errorMessage = "There was an error downloading the CRL from the url: " + url;
                return null;
            }

            X509CrlParser crlParser = new X509CrlParser();
            X509Crl crl = null;
            try
            {
                crl = crlParser.ReadCrl(data);
            }
            catch (Exception)
            {
                EventLog.Write("There was an error generating the CRL from the downloaded information.  The CRL data may be corrupt.", LogId);
                m_errorMessage = "There was an error generating the CRL from the downloaded information.  The CRL data may be corrupt.";
                return null;
            }
            return crl;
        }


        

        private X509Crl getCrlFromDnAddress(X509Name address)
        {
            return null;
        }

        /// <summary>
        /// Walks the file index for an entry whose DN is equivalent; a valid cached copy is re-read
        /// from its local file and promoted to the memory cache. A stale match is removed and the
        /// loop stops, falling through to getCrlFromDnAddress; any CRL it returns is saved to disk
        /// and to memory.
        /// </summary>
        private X509Crl getDNFromFileCache(X509Name dnName)
        {
            foreach (CRLFileCacheEntry entry in m_fileCache)
            {
                if (entry.DnAddress != null && entry.DnAddress.Equivalent(dnName))
                {
                    X509Crl crl = getCrlFromFilename(entry.CacheFilename);
                    crl = checkCrlFromFileCacheIsTimeValid(crl, entry);
                    // Breaking right after checkCrlFromFileCacheIsTimeValid removed the entry
                    // keeps the foreach from stepping through the changed list.
                    if (crl == null)
                        break;

                    addToMemoryCache(crl, CRLCacheEntry.CRL_LOCATION_DIRECTORY, entry.DnAddress, null, null);
                    return crl;
                }
            }

            X509Crl newCrl = getCrlFromDnAddress(dnName);
            if (newCrl == null)
                return null;
            addToFileCache(newCrl, CRLCacheEntry.CRL_LOCATION_DIRECTORY, dnName, null, null);
            addToMemoryCache(newCrl, CRLCacheEntry.CRL_LOCATION_DIRECTORY, dnName, null, null);



            return newCrl;
        }

        //Returns null if the file was saved, else the error
        public string saveDataAsBinary(byte[] data, string filename)
        {
            // FileMode.Create truncates any existing file of that name; every exception, including
            // one from opening the file, is caught.
            try
            {
                FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
                BinaryWriter writer = new BinaryWriter(fs);
                writer.Write(data);
                writer.Flush();
                fs.Flush();
                writer.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                return "There was an error saving the data: " + e.Message;
            }
            return null;
        }

        /// <summary>
        /// Writes the CRL's DER encoding (GetEncoded) to a fresh numbered file, then records the
        /// entry and rewrites the XML index. If the write fails, the method returns before adding
        /// anything, so index entries point only at files that were written. Callers pass just one
        /// of dnAddress, filename and url as non-null, and that one becomes the lookup key.
        /// </summary>
        private void addToFileCache(X509Crl crl, int location, X509Name dnAddress, string filename, string url)
        {
            byte[] bytes = crl.GetEncoded();

            string diskFilename = getNextCacheFilename();
            if (saveDataAsBinary(bytes, diskFilename) != null)
                return;


            CRLFileCacheEntry entry = new CRLFileCacheEntry();
            entry.CrlLocation = location;
            entry.CacheFilename = diskFilename;
            entry.DnAddress = dnAddress;
            entry.Url = url;
            entry.Filename = filename;

            m_fileCache.Add(entry);

            saveFileCache();
        }

        /// <summary>
        /// Returns the first unused path of the form prefix + lastFileID + ".crl", then moves
        /// lastFileID past it and saves the settings so the counter lasts across runs. Example:
        /// lastFileID 7 with crl7.crl present gives crl8.crl and leaves lastFileID at 9.
        /// </summary>
        private string getNextCacheFilename()
        {
            string filename = cacheFilename + Settings.Default.lastFileID + ".crl";
            while (File.Exists(filename))
            {
                Settings.Default.lastFileID = Settings.Default.lastFileID + 1;
                filename = cacheFilename + Settings.Default.lastFileID + ".crl";
            }
            Settings.Default.lastFileID = Settings.Default.lastFileID + 1;
            Properties.Settings.Default.Save();

            return filename;
        }

        /// <summary>
        /// For a local-file key, uses a valid cached copy if there is one, otherwise reads the
        /// source file itself. What is read from the source is copied into a new cache file and
        /// into memory; the time check applies to copies found in the caches, and a read or parse
        /// failure propagates.
        /// </summary>
        private X509Crl getFilenameFromFileCache(string filename)
        {
            foreach (CRLFileCacheEntry entry in m_fileCache)
            {
                if (entry.Filename != null && entry.Filename.CompareTo(filename) == 0)
                {
                    EventLog.Write("Found CRL in file cache", LogId);
                    X509Crl crl = getCrlFromFilename(entry.CacheFilename);
                    crl = checkCrlFromFileCacheIsTimeValid(crl, entry);
                    if (crl == null)
                    {
                        EventLog.Write("CRL cached has expired", LogId);
                        break;
                    }
                    EventLog.Write("Adding file cached CRL to memory cache", LogId);
                    addToMemoryCache(crl, CRLCacheEntry.CRL_LOCATION_FILE, null, entry.Filename, null);
                    return crl;
                }
            }
            EventLog.Write("CRL not in any cache.  Loading from file", LogId);
            X509Crl newCrl = getCrlFromFilename(filename);
            EventLog.Write("Adding loaded CRL to file and memory caches", LogId);
            addToFileCache(newCrl, CRLCacheEntry.CRL_LOCATION_FILE, null, filename, null);
            addToMemoryCache(newCrl, CRLCacheEntry.CRL_LOCATION_FILE, null, filename, null);
            return newCrl;
        }

        /// <summary>
        /// Same flow for a URL key, except the fallback is a download; a failed download or parse
        /// returns null, leaves both caches unchanged and puts the reason in ErrorMessage.
        /// </summary>
        private X509Crl getUrlFromFileCache(string url)
        {
            foreach (CRLFileCacheEntry entry in m_fileCache)
            {
                if (entry.Url != null && entry.Url.CompareTo(url) == 0)
                {
                    EventLog.Write("Found CRL in file cache", LogId);
                    X509Crl crl = getCrlFromFilename(entry.CacheFilename);
                    crl = checkCrlFromFileCacheIsTimeValid(crl, entry);
                    if (crl == null)
                    {
                        EventLog.Write("CRL cached has expired", LogId);
                        break;
                    }
                    EventLog.Write("Adding file cached CRL to memory cache", LogId);
                    addToMemoryCache(crl, CRLCacheEntry.CRL_LOCATION_URL, null, null, entry.Url);
                    return crl;
                }
            }
            EventLog.Write("CRL not in any cache.  Downloading from URL", LogId);
            X509Crl newCrl = getCrlFromUrl(url);
            if (newCrl == null)
                return null;
            EventLog.Write("Adding downloaded CRL to file and memory caches", LogId);
            addToFileCache(newCrl, CRLCacheEntry.CRL_LOCATION_URL, null, null, url);
            addToMemoryCache(newCrl, CRLCacheEntry.CRL_LOCATION_URL, null, null, url);
            return newCrl;
        }

        /// <summary>
        /// CRLMemoryCacheEntry sets CrlLocation from whichever of dnAddress, filename and url is
        /// non-null. Entries are appended without a duplicate check, and lookups return the first
        /// match.
        /// </summary>
        private void addToMemoryCache(X509Crl crl, int location, X509Name dnAddress, string filename, string url)
        {
            CRLMemoryCacheEntry entry = new CRLMemoryCacheEntry(crl, dnAddress, filename, url);

            m_memoryCache.Add(entry);
        }


        /// <summary>
        /// Runs from the constructor while LogId is still empty, so its messages go to the shared
        /// log. Any read or XML error is swallowed and leaves the empty list from the field
        /// initializer, so a corrupt index starts the cache afresh.
        /// </summary>
        private void loadFileCache()
        {
            if (File.Exists(fileCacheFilename))
            {
                EventLog.WriteLn();
                EventLog.Write("Loading file cache", LogId);
                try
                {
                    using (FileStream fs = new FileStream(fileCacheFilename, FileMode.Open, FileAccess.Read))
                    {
                        // The extra types let XmlSerializer handle the ArrayList's elements;
                        // saveFileCache must use the same type list or a saved index will not
                        // load.
                        XmlSerializer mySerializer = new XmlSerializer(typeof(ArrayList), new Type[] { typeof(CRLFileCacheEntry), typeof(CRLCacheEntry) });
                        m_fileCache = (ArrayList)mySerializer.Deserialize(fs);
                    }
                }
                catch (Exception)
                {

                }
            }

            // Covers a deserialized null, so later foreach loops never see a null list.
            if (m_fileCache == null)
                m_fileCache = new ArrayList();
        }

        /// <summary>
        /// Rewrites the whole index on each change; errors are swallowed, so a failed save only
        /// shows as an index missing its newer entries when next loaded.
        /// </summary>
        private void saveFileCache()
        {
            try
            {
                EventLog.Write("Saving file cache", LogId);
                using (FileStream fs = new FileStream(fileCacheFilename, FileMode.Create, FileAccess.Write))
                {
                    XmlSerializer mySerializer = new XmlSerializer(typeof(ArrayList), new Type[] { typeof(CRLFileCacheEntry), typeof(CRLCacheEntry) });
                    mySerializer.Serialize(fs, m_fileCache);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Uses only URI-form distribution point names; other forms such as directory names are
        /// skipped. Each URL is tried in order through the memory cache and then
        /// getUrlFromFileCache, which downloads on a miss, and the first CRL obtained is returned.
        /// If every URL fails, null comes back and ErrorMessage holds the last failure.
        /// </summary>
        private X509Crl getCrlFromCDP(X509Certificate cert)
        {
            //Get the CDPs from the cert
            GeneralName[] cdps = getCdps(cert);


            if (cdps == null)
            {
                EventLog.Write("No CDP included in certificate", LogId);
                return null;
            }

            X509Crl crl = null;
            //Try each one in order
            foreach (GeneralName name in cdps)
            {
                if (name.TagNo == GeneralName.UniformResourceIdentifier)
                {
                    EventLog.Write("URL found in CDP: " + name.Name.ToString(), LogId);
                    crl = getUrlFromMemoryCache(name.Name.ToString());
                    if (crl == null)
                    {
                        EventLog.Write("CRL not in memory cache.  Checking file cache...", LogId);
                        crl = getUrlFromFileCache(name.Name.ToString());
                        if (crl != null)
                            return crl;
                    }
                    else
                    {
                        EventLog.Write("Found CRL in memory cache.", LogId);
                        return crl;
                    }
                }
            }


            return null;
        }



        /// <summary>
        /// The extension value is an OCTET STRING wrapping the DER sequence, so its octets are
        /// parsed again before CrlDistPoint reads them. Returns null when the certificate lacks the
        /// extension; otherwise all general names of all distribution points, in extension order,
        /// flattened into one array.
        /// </summary>
        private GeneralName[] getCdps(X509Certificate cert)
        {
            Asn1OctetString pt = cert.GetExtensionValue(X509Extensions.CrlDistributionPoints);
            if (pt == null)
            {
                return null;
            }

            Asn1Sequence seq = Asn1Sequence.GetInstance(Asn1Object.FromByteArray(pt.GetOctets()));

            if (seq == null)
            {
                return null;
            }


            CrlDistPoint distP = CrlDistPoint.GetInstance(seq);
            if (distP == null)
            {
                return null;
            }

            DistributionPoint[] pts = distP.GetDistributionPoints();
            if (pts == null)
            {
                return null;
            }


            // The names of every distribution point, so that each one can be tried in turn.
            ArrayList names = new ArrayList();
            foreach (DistributionPoint pt2 in pts)
            {
                // Each point may carry several alternative names, for example an HTTP and an LDAP
                // URI, and all of them are kept.
                GeneralNames gnames = GeneralNames.GetInstance(pt2.DistributionPointName.Name);
                GeneralName[] n = gnames.GetNames();
                names.AddRange(n);
            }
            return (GeneralName[])names.ToArray(typeof(GeneralName));
        }


        /// <summary>
        /// A CRL counts as current only strictly between thisUpdate and nextUpdate, compared
        /// against DateTime.UtcNow; one without nextUpdate never expires by time. Example:
        /// thisUpdate 10:00 and nextUpdate 18:00 with now at 12:00 gives true, while now at exactly
        /// 18:00 gives false.
        /// </summary>
        private bool crlIsTimeValid(X509Crl crl)
        {
            DateTime thisUpdate = crl.ThisUpdate;
            DateTime nextUpdate = crl.NextUpdate == null ? DateTime.MaxValue : crl.NextUpdate.Value;
            DateTime now = DateTime.UtcNow;
            if (thisUpdate.CompareTo(now) < 0 && nextUpdate.CompareTo(now) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
