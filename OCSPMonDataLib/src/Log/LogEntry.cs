/*
 * Serializable record of one test result, stamped with the UTC time at which it was built. DataLog
 * writes these records to per-day results files and reads them back. getListViewItem turns an
 * entry into a Windows Forms list row that points back to the entry through its Tag.
 */
using System;
using System.Windows.Forms;

namespace OCSPMonDataLib.Log
{
    [Serializable]
    public class LogEntry
    {
        private System.DateTime m_time;
        private string m_testCaseName;
        private string m_expectedResult;
        private bool m_testPassed;
        private string m_message;
        private string m_receivedResult;
        private string m_error; // can be BAD_STATUS, BAD_URL, BAD_DATA etc.
        private string m_url;
        public string Url {
            get { return m_url; }
            set { m_url = value; }
        }
        public string Error {
            get { return m_error; }
            set { m_error = value; }
        }
        public string ReceivedResult {
            get { return m_receivedResult; }
            set { m_receivedResult = value; }
        }
        public string Message {
            get { return m_message; }
            set { m_message = value; }
        }
        public string ExpectedResult {
            get { return m_expectedResult; }
            set { m_expectedResult = value; }
        }
        public string TestCaseName {
            get { return m_testCaseName; }
            set { m_testCaseName = value; }
        }
        public bool TestPassed {
            get { return m_testPassed; }
            set { m_testPassed = value; }
        }
        public System.DateTime Time {
            get { return m_time; }
            set { m_time = value; }
        }

        public LogEntry (bool testPassed, string testCaseName, string url, string expectedResult, 
                        string receivedResult, string message, string errors) {
            // The time comes from the clock, not from a parameter. DataLog.getEntries filters
            // entries by this value when reading them back.
            m_time = System.DateTime.UtcNow;
            m_testPassed = testPassed;
            m_testCaseName = testCaseName;
            m_expectedResult = expectedResult;
            m_receivedResult = receivedResult;
            m_message = message;
            m_error = errors;
            m_url = url;
        }

        #region getListViewItem
        public ListViewItem getListViewItem(int imageIndex) {
            // The first column is ToShortDateString (current culture) followed by " HH:mm:ss". The
            // value is UTC and is not converted to local time.
            ListViewItem lvi = new ListViewItem(m_time.ToShortDateString() + 
                m_time.ToString(" HH:mm:ss"),
                imageIndex);
            
            // Columns follow in this order: received result, expected result, message. The test
            // case name, URL and error are not shown.
            lvi.SubItems.Add (m_receivedResult);
            lvi.SubItems.Add (m_expectedResult);
            lvi.SubItems.Add (m_message);
            // Lets a selected row be mapped back to its LogEntry.
            lvi.Tag = this;
            return lvi;
        }
        #endregion
    }
}
