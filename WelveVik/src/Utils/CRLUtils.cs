/*
 * Loads an X.509 CRL from a local file, an HTTP URL or an LDAP directory entry and parses it with
 * BouncyCastle's X509CrlParser. Each public loader wraps failures in a plain Exception whose
 * message names the source and suggests what to check. Files are opened through a retry helper
 * that tolerates a file being briefly locked. LDAP addresses are first rewritten into an absolute
 * LDAP path, using the current forest's first domain when no host is given. The class keeps no
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;

using Org.BouncyCastle.X509;

using OCSPMonDataLib;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices;
using Org.BouncyCastle.Security.Certificates;
using Org.BouncyCastle.Crypto.Digests;

namespace WelveVik.Utils
{
    class CRLUtils
    {

        /// <summary>
        /// Tries up to ten times to open the file and read one byte, sleeping 50 ms after each
        /// IOException, so a file held by another process can be read once it is released. The
        /// worst case is about half a second of sleeping. Exceptions other than IOException are not
        /// caught and leave at once. After the last failure, only the most recent IOException
        /// message is thrown.
        /// </summary>
        private static FileStream WaitForFile(string fullPath, FileMode mode, FileAccess access)
        {
            int tries = 10;

            string err = "";

            for (int i = 0; i < tries; i++)
            {
                FileStream fs = null;
                try
                {
                    fs = new FileStream(fullPath, mode, access);
                    // Reading a byte proves the file can actually be read, not just opened; the
                    // seek then rewinds so the caller gets the whole content.
                    fs.ReadByte();
                    // Came this far, file accessible.
                    fs.Seek(0, SeekOrigin.Begin);
                    return fs;
                }
                catch (IOException ex)
                {
                    if (fs != null)
                    {
                        // Stream open ok but error on read, close the stream.
                        fs.Dispose();
                    }
                    System.Threading.Thread.Sleep(50);
                    err = ex.Message;
                    continue;
                }
            }
            throw new Exception(err);
        }

        public static X509Crl GetCrlFromFile(string crlFilename)
        {
            // This check sits outside the try below, so its message reaches the caller without the
            // "could not be read" wrapping.
            if (!System.IO.File.Exists(crlFilename))
                throw new Exception("The CRL filename specified: " + crlFilename + " does not exist.");

            X509CrlParser crlParser = new X509CrlParser();

            try
            {
                byte[] crlBytes = null;
                FileStream crlFileStream = WaitForFile(crlFilename, FileMode.Open, FileAccess.Read);
                BinaryReader crlBinaryReader = new BinaryReader(crlFileStream);
                crlBytes = crlBinaryReader.ReadBytes((Int32)crlFileStream.Length);
                crlFileStream.Flush();
                crlBinaryReader.Close();
                crlFileStream.Close();

                return crlParser.ReadCrl(crlBytes);
            }
            catch (Exception ex)
            {
                throw new Exception("The CRL " + crlFilename + " exists but could not be read.  Exception: " + ex.Message);
            }
        }

        public static X509Crl GetCrlFromHttp(string httpUrl)
        {
            X509CrlParser crlParser = new X509CrlParser();

            byte[] crlBytes = null;

            // Download and parse are in separate try blocks so the message tells a network failure
            // apart from data that is not a CRL.
            try
            {
                // Get the file from the www
                WebClient webClient = new WebClient();

                crlBytes = webClient.DownloadData(httpUrl);
            }
            catch (Exception ex)
            {
                throw new Exception("A CRL could not be downloaded from " + httpUrl + ". Check the location is correct and the url is available from this service.  Exception: " + ex.Message);
            }

            try
            {
                return crlParser.ReadCrl(crlBytes);
            }
            catch (Exception ex)
            {
                throw new Exception("Data was downloaded from " + httpUrl + " OK but the data was not a valid CRL. Check the location is correct and is referencing a valid CRL.  Exception: " + ex.Message);
            }
        }

        private static string getLocalDomainName()
        {
            try
            {
                // Only the first domain of the current forest is used. An empty collection makes
                // the indexer throw, and that exception is caught below and rewrapped with the
                // "Unable to get local domain" prefix, as are the two explicit throws.
                DomainCollection domains = Forest.GetCurrentForest().Domains;

                if (domains != null)
                {
                    Domain domain = domains[0];
                    if (domain != null)
                        return domain.Name;
                    else
                        throw new Exception("If you are attempting to access a remote domain (or this machine is not domain connected), use ldap://[ldapserver] (two slashes) for the URI");
                }
                else
                    throw new Exception("If you are attempting to access a remote domain (or this machine is not domain connected), use ldap://[ldapserver] (two slashes) for the URI");
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to get local domain. " + ex.Message);
            }
        }

        private static string getAbsoluteLdapUri(string crlLdapAddress)
        {
            Uri uri;
            string absoluteLdapUrl;
            try
            {
                if (crlLdapAddress.ToUpper().StartsWith("LDAP:///"))
                {
                    uri = new Uri(crlLdapAddress);

                    absoluteLdapUrl = ("LDAP://" + getLocalDomainName() + uri.AbsolutePath).Replace("%20", " "); // convert %20 to " "
                }
                else
                {
                    uri = new Uri(crlLdapAddress);
                    absoluteLdapUrl = "LDAP://" + uri.Authority + uri.AbsolutePath.Replace("%20", " "); // convert %20 to " "
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to create a valid CRL URI from the provided URI: " + crlLdapAddress + " - " + ex.Message);
            }

            return absoluteLdapUrl;
        }

        public static X509Crl GetCrlFromLdap(string crlLdapAddress)
        {
            DirectoryEntry entry = new DirectoryEntry(getAbsoluteLdapUri(crlLdapAddress));

            PropertyValueCollection results = entry.Properties["certificateRevocationList"];

            // Only the first non-null value of certificateRevocationList is used; if it fails to
            // parse, the method throws rather than trying later values.
            for (IEnumerator enumerator = results.GetEnumerator(); enumerator.MoveNext();)
            {
                if (enumerator.Current != null)
                {
                    X509CrlParser crlParser = new X509CrlParser();
                    try
                    {
                        return crlParser.ReadCrl((byte[])enumerator.Current);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Data was downloaded from " + crlLdapAddress + " OK but the data was not a valid CRL. Check the location is correct and is referencing a valid CRL.  Exception: " + ex.Message);
                    }
                }
            }

            // Reached only when the attribute holds no non-null value.
            entry.Close();
            entry.Dispose();

            throw new Exception("No CRL was found at " + crlLdapAddress + ". Check the location is correct");
        }
    }



}
