/*
 * Holds two serializable settings records: the path and parameters of an external program, and the
 * fields of an event-log entry (source, entry type, event ID and message template). Each record
 * has plain get/set properties and one setter method that replaces every field in a single call.
 * Neither class checks or changes what it stores.
 */
using System;
using OCSPMonDataLib;

namespace OCSPMonDataLib.Config {
    #region AppCallSettings
    [Serializable]
    class AppCallSettings {
        private string m_appPath = "";
        public string AppPath {
            get { return m_appPath; }
            set { m_appPath = value; }
        }
        private string m_appParams = "";
        public string AppParams {
            get { return m_appParams; }
            set { m_appParams = value; }
        }

        public void setAppSettings(string pathName, string appParams) {
            m_appPath = pathName;
            m_appParams = appParams;
        }        
    }
    #endregion

    #region EventLogSettings
    [Serializable]
    class EventLogSettings {
        private string m_sourceName = "Teltalin";
        public string SourceName {
            get { return m_sourceName; }
            set { m_sourceName = value; }
        }

        /// <summary>
        /// Stored as a plain int. Nothing here maps it to an event type or checks its range.
        /// </summary>
        private int m_entryType = 2;  // WARNING, ERROR, INFORMATION etc
        public int EntryType {
            get { return m_entryType; }
            set { m_entryType = value; }
        }

        private long m_eventID = 110;
        public long EventID {
            get { return m_eventID; }
            set { m_eventID = value; }
        }

        /// <summary>
        /// This is a template with %TESTCASE%, %URL%, %ERRORMSG% and %LOGFILE% placeholders. This
        /// class stores it as written and replaces none of them.
        /// </summary>
        private string m_message = "%TESTCASE% for OCSP URL %URL% failed with error %ERRORMSG%.  See %LOGFILE% for detailed information.";
        public string Message {
            get { return m_message; }
            set { m_message = value; }
        }

        public void setEventLogSettings (string sourceName, int entryType, long eventID, string message) {
            m_sourceName = sourceName;
            m_entryType = entryType;
            m_eventID = eventID;
            m_message = message;
        }        
    }
    #endregion
}
