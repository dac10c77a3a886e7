using System.Text;
using System.Net;
using System.IO;

namespace ElreRel
{
    public class FTPUpload
    {
        public void uploadFileData(string ftpServer, string username, string password, string fileContentsStr)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpServer);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(username, password);

            // Text is always uploaded as UTF-8, and ContentLength is the byte count, not the
            // character count.
            byte[] fileBytes = Encoding.UTF8.GetBytes(fileContentsStr);
            request.ContentLength = fileBytes.Length;

            Stream stream = request.GetRequestStream();
            stream.Write(fileBytes, 0, fileBytes.Length);
            stream.Close();

            // Fetching the response completes the FTP transfer, and server errors surface here as
            // exceptions.
            FtpWebResponse response = (FtpWebResponse)request.GetResponse();
            response.Close();
        }

        public void uploadFile(string ftpServer, string username, string password, string filename)
        {
            // The whole file is read as text and uploaded again as UTF-8, so binary content does
            // not survive the round trip.
            StreamReader fileStreamReader = new StreamReader(filename);
            string fileContents = fileStreamReader.ReadToEnd();
            uploadFileData(ftpServer, username, password, fileContents);
        }
    }
}
