/*
 * Static logger with two paths: messages with an empty log id are timestamped and written straight
 * to a shared KRCLog.txt under common application data, while messages with an id are buffered in
 * one LogInstance per id until Flush(logId) writes them to that id's own file. The shared file is
 * opened lazily and rotated by renaming once it exceeds LogSizeMb megabytes. LoggingOn, driven by
 * LogLevel, silences both paths, and I/O errors inside the write paths are swallowed.
 */
using System;
using System.IO;
using System.Collections;

namespace KRevocationChecker.Log
{
	public class EventLog
	{
        public static int LOG_LEVEL_FULL = 0;
        public static int LOG_LEVEL_MIN = 1;
        public static int LOG_LEVEL_NONE = 2;

        /// <summary>
        /// Writer for the id-less path; null until first use, after a failed open or during
        /// rotation.
        /// </summary>
        private static FileStream fs1 = null;
        private static StreamWriter sw = null;
        public static bool LoggingOn = true;
        /// <summary>
        /// Maps each log id to its LogInstance buffer; entries wait there until Flush.
        /// </summary>
        private static Hashtable m_logs = new Hashtable();
        private static int m_logLevel = LOG_LEVEL_FULL; //0 = Full, 1 = Low, 2 = None


        private static string m_logFile
        {
            get
            {
                string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                specialFolder = System.IO.Path.Combine(specialFolder, "Teltalin\\OCSPMonitor\\");
                string name = specialFolder + "KRCLog.txt";
                return name;
            }
        }

        private static void openLogFile()
        {
            try
            {
                fs1 = new FileStream(m_logFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                sw = new StreamWriter(fs1);
            }
            catch (Exception)
            {
                fs1 = null;
                sw = null;
            }
        }
		
		/// <summary>
		/// If the file cannot be opened, sw stays null and the resulting exception is caught, so
		/// the line break is dropped.
		/// </summary>
		public static void WriteLn()
		{
            if (!LoggingOn)
                return;
			try
			{
				if (sw == null)
				{
					openLogFile();
				}
				
				sw.Write("\r\n");
				sw.Flush();
			}
			catch (Exception)
			{
				
			}
		}


        //This is when a log id is used
        public static void WriteLnCached(string logId)
        {
            try
            {
                if (!LoggingOn)
                    return;

                LogInstance logInstance = null;
                if (!m_logs.ContainsKey(logId))
                {
                    logInstance = new LogInstance(logId);
                    m_logs.Add(logId, logInstance);
                }
                else
                {
                    logInstance = (LogInstance)m_logs[logId];
                }
                logInstance.addEntry("\r\n");
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// logId must not be null, since its Length is read outside any try; an empty id selects
        /// the shared file.
        /// </summary>
        public static void Write(string message, string logId)
        {
            if (logId.Length > 0)
            {
                WriteCachedEntry(message, logId);
            }
            else
            {
                Write(message);
            }
        }

        public static void WriteCachedEntry(string message, string logId)
        {
            try
            {
                if (!LoggingOn)
                    return;

                // UTC timestamp in yyyyMMdd HH:mm.ss.ff form; the time 14:05:09.37 appears as
                // 14:05.09.37 after the date part.
                DateTime now = DateTime.UtcNow;
                string nowStr = now.ToString("yyyyMMdd HH:mm.ss.ff");

                LogInstance logInstance = null;
                if (!m_logs.ContainsKey(logId))
                {
                    logInstance = new LogInstance(logId);
                    m_logs.Add(logId, logInstance);
                }
                else
                {
                    logInstance = (LogInstance)m_logs[logId];
                }
                logInstance.addEntry("GMT " + nowStr + "  " + message + "\r\n");
            }
            catch (Exception)
            {

            }
        }


        //this is for when no log id is present
        public static void Write(string message)
        {
            if (!LoggingOn)
                return;
            DateTime now = DateTime.UtcNow;
            string nowStr = now.ToString("yyyyMMdd HH:mm.ss.ff");

            try
            {
                if (sw == null)
                {
                    openLogFile();
                }
                sw.Write("GMT " + nowStr + "  " + message + "\r\n");
                sw.Flush();
                checkFileSize();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Rotates once the file exceeds LogSizeMb MiB (10 gives 10485760 bytes): closes the
        /// writer, renames the file with a UTC yyyyMMdd_HHmmss prefix and opens a new one. Write
        /// calls this inside its try, so a failed rename is swallowed; the writer is then null and
        /// the next Write reopens the original name.
        /// </summary>
        private static void checkFileSize()
        {
            //Get the length of the log file
            FileInfo fi = new FileInfo(m_logFile);
            if (fi.Length > m_logSizeMb * 1024 * 1024)
            {
                sw.Close();
                fs1.Close();

                sw = null;
                fs1 = null;


                //need to rename the log file and then open / create a new one

                //concat the timestamp to the start of the filename
                DateTime now = DateTime.UtcNow;
                string nowStr = now.ToString("yyyyMMdd_HHmmss");
                string newFilename = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                newFilename = System.IO.Path.Combine(newFilename, "Teltalin\\OCSPMonitor\\");
                newFilename = newFilename + nowStr + "_KRCLog.txt";

                File.Move(m_logFile, newFilename);

                openLogFile();

            }
        }

        /// <summary>
        /// Hashtable returns null for an unknown id, so flushing an id that never logged does
        /// nothing; LoggingOn is not checked here.
        /// </summary>
        public static void Flush(string logId)
        {
            LogInstance logInstance = (LogInstance)m_logs[logId];
            if (logInstance != null)
            {
                logInstance.flush(m_logSizeMb);
            }
        }

        private static int m_logSizeMb = 10;
        public static int LogSizeMb
        {
            get
			{ 
				return m_logSizeMb; 
			}
            set { m_logSizeMb = value; }
        }


        /// <summary>
        /// Only LOG_LEVEL_NONE turns logging off; any other value turns it back on.
        /// </summary>
        public static int LogLevel
        {
            get { return m_logLevel; }
            set
            {
                m_logLevel = value;
                if (m_logLevel == LOG_LEVEL_NONE)
                {
                    LoggingOn = false;
                }
                else
                {
                    LoggingOn = true;
                }
            }
        }
    }
}
