/*
 * Serializable holder for three global integers: log level, log size in megabytes (default 10) and
 * permitted time skew (default 0). None of them is range-checked.
 */
using System;

namespace OCSPMonDataLib.Config
{
    [Serializable]
    public class GlobalSettings
    {
        private int m_logSizeMb = 10;
        private int m_permittedTimeSkew;
        private int m_logLevel;

        public int LogLevel {
            get { return m_logLevel; }
            set { m_logLevel = value; }
        }
        public int LogSizeMb {
            get { return m_logSizeMb; }
            set { m_logSizeMb = value; }
        }
        public int PermittedTimeSkew {
            get {      return m_permittedTimeSkew;    }
            set {      m_permittedTimeSkew = value;   }
        }
    }
}
