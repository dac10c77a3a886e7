using System;
using System.IO;

namespace OCSPMonDataLib.Log
{
    public class ErrorLog
    {
        #region Properties
        //logfile - also used by service so that it can write to the same log file.
        public static string LogFilename {
            // Evaluated on every access. It builds the path under the common application data
            // folder and creates the directory if it is missing.
            get {
                string storeFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                storeFolderPath = System.IO.Path.Combine(storeFolderPath, @"Teltalin\OCSPMonitor\");
                //Ensure that the directory exists
                if (!System.IO.Directory.Exists(storeFolderPath)) {
                    System.IO.Directory.CreateDirectory(storeFolderPath);
                }
                return storeFolderPath + "error.txt";
            }
        }
        #endregion

        #region Methods
        // as there are potentially two applications running, namely the control and the monitor, we should open the file for every write, so that everything is synchronous
        public static void Write(string message) {
            try {
                // Append mode creates the file if needed. ReadWrite sharing lets the other process
                // keep the log open while this one writes.
                FileStream fileStream = new FileStream(LogFilename, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                // Timestamps are written in UTC, not local time.
                streamWriter.WriteLine(System.DateTime.UtcNow.ToString("yyyyMMdd HH:mm:ss.fff - ") + message);
                streamWriter.Close();
                streamWriter.Dispose();
                fileStream.Close();
                fileStream.Dispose();
            }
            catch (Exception ) {
                // if we cannot write to the log file, just skip it - although this is a bit naughty, missing a log line is not a showstopper
            }
        }
        #endregion
    }
}
