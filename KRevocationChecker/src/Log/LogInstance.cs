/*
 * Buffers log lines for one log id in memory and writes them to KRCLog<id>.txt only when flush is
 * called, renaming that file aside once it passes the size limit handed in. EventLog creates one
 * instance per id and calls addEntry and flush on it.
 */
using System;
using System.IO;
using System.Collections;

namespace KRevocationChecker.Log
{
    public class LogInstance
    {
        private FileStream m_fs = null;
        private StreamWriter m_sw = null;
        private string m_logId;
        /// <summary>
        /// Pending lines in arrival order; emptied only after a write and flush succeed.
        /// </summary>
        private ArrayList m_logEntries = new ArrayList();

        public LogInstance(string logId)
        {
            m_logId = logId;
        }

        private string LogFilename
        {
            get
            {
                string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                specialFolder = System.IO.Path.Combine(specialFolder, "Teltalin\\OCSPMonitor\\");
                string name = specialFolder + "KRCLog" + m_logId + ".txt";
                return name;
            }
        }


        private void openLogFile()
        {
            try
            {
                m_fs = new FileStream(LogFilename, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                m_sw = new StreamWriter(m_fs);
            }
            catch (Exception)
            {
                m_fs = null;
                m_sw = null;
            }
        }


        public void addEntry(string entry)
        {
            m_logEntries.Add(entry);
        }

        /// <summary>
        /// If the file cannot be opened, m_sw is null, the write throws and is caught, and the
        /// entries stay buffered for the next flush. The size check runs after the buffer is
        /// cleared, so a rotation failure never writes entries twice.
        /// </summary>
        public void flush(int logSizeMb)
        {
            if (m_sw == null)
            {
                openLogFile();
            }

            try
            {
                foreach (string logEntry in m_logEntries)
                {
                    m_sw.Write(logEntry);
                }
                m_sw.Flush();
                m_logEntries.Clear();
                checkFileSize(logSizeMb);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same rotation as EventLog.checkFileSize, with the log id kept in the renamed file's
        /// name; a failed rename leaves m_sw null so the next flush reopens the current name.
        /// </summary>
        private void checkFileSize(int logSizeMb)
        {
            //Get the length of the log file
            FileInfo fi = new FileInfo(LogFilename);
            if (fi.Length > logSizeMb * 1024 * 1024)
            {
                m_sw.Close();
                m_fs.Close();

                m_sw = null;
                m_fs = null;


                //need to rename the log file and then open / create a new one

                //concat the timestamp to the start of the filename
                DateTime now = DateTime.UtcNow;
                string nowStr = now.ToString("yyyyMMdd_HHmmss");
                string newFilename = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                newFilename = System.IO.Path.Combine(newFilename, "Teltalin\\OCSPMonitor\\");
                newFilename = newFilename + nowStr + "_KRCLog" + m_logId + ".txt";

                File.Move(LogFilename, newFilename);

                openLogFile();

            }
        }

    }

    
}
