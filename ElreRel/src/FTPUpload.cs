/*
 * Uploads data to an FTP server. A string is first encoded as UTF-8 and a local file is read
 * whole, and both then go through the byte-array overload. That overload opens an upload request
 * with the given credentials, writes every byte to the request stream, closes it, then fetches and
 * closes the server's response.
 */
using System.Text;
using System.Net;
using System.IO;

namespace ElreRel
{
    public class FTPUpload
    {
        public void uploadFileData(string ftpServer, string username, string password, string fileContentsStr)
        {
            uploadFileData(ftpServer, username, password, Encoding.UTF8.GetBytes(fileContentsStr));
        }

        public void uploadFileData(string ftpServer, string username, string password, byte[] fileBytes)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpServer);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(username, password);

            request.ContentLength = fileBytes.Length;

            // The content length set above must equal the number of bytes written here; the
            // response is requested only after the stream is closed, so it reflects the finished
            // upload.
            Stream stream = request.GetRequestStream();
            stream.Write(fileBytes, 0, fileBytes.Length);
            stream.Close();

            request.GetResponse().Close();
        }

        public void uploadFile(string ftpServer, string username, string password, string filename)
        {
            // The file's bytes are uploaded as they are.
            uploadFileData(ftpServer, username, password, File.ReadAllBytes(filename));
        }
    }
}
