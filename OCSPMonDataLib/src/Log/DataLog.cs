using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace OCSPMonDataLib.Log {
    /// <summary>
    /// Keeps one results file per test case per day in AppDirectory and appends one serialized
    /// entry per test run.
    /// </summary>
    public class DataLog : SerialBase {
        #region Methods        
        private string getFilename(string testCaseName, DateTime time) {
            // Name is an 8-digit date, then the test case name, then ".results". For a case named
            // "Web1" the file name is 8 + 4 + 8 = 20 characters long.
            return AppDirectory + time.ToString("yyyyMMdd") + testCaseName + ".results";
        }
        public void addEntry(LogEntry le) {
            StreamWriter w = null;
            bool open = false;
            int failure = 0;
            // The file is chosen by the current UTC day, which matches LogEntry.Time because that
            // is also set from UtcNow.
            string filename = getFilename(le.TestCaseName, DateTime.UtcNow);

            // Another process may hold the file open, so opening is retried after a random 1 to 19
            // ms pause. After 11 failures the entry is dropped silently.
            while (!open) {
                try {
                    w = new StreamWriter(filename, true);
                    open = true;
                }
                catch (Exception) {
                    if (w != null) {
                        w.Close();
                        w.Dispose();
                        w = null;
                    }
                    Thread.Sleep(new System.Random().Next(1, 20));
                    failure ++;
                    if (failure > 10) {
                        // cannot open data logs for some reason.  Probably file names
                        // cannot be created, like in an invalid path.  Quit. Logs will just be
                        // missing.
                        return;
                    }
                }
            }

            serializeObject(w, le);

            w.Close();
            w.Dispose();
            w = null;
        }

        public void addEntry(bool testPassed, string testCaseName, string url, string expectedResult, string receivedResult, string message, string errors) {
            LogEntry le = new LogEntry (testPassed, testCaseName, url, expectedResult, 
                receivedResult, message, errors);
            addEntry(le);
        }

        /// <summary>
        /// Adds entries whose Time falls between from and to inclusive. A missing file adds
        /// nothing.
        /// </summary>
        private void getEntriesFromFile (string filename, ArrayList entries, DateTime from, DateTime to) {
            if (!File.Exists(filename)) {
                return;
            }
            StreamReader r = null;
            bool open = false;
            int failure = 0;

            while (!open) {
                try {
                    r = new StreamReader(filename);
                    open = true;
                }
                catch (Exception) {
                    if (r != null) {
                        r.Close();
                        r.Dispose();
                    }
                    Thread.Sleep(new System.Random().Next(1, 20));
                    failure ++;
                    if (failure > 10) {
                        // cannot open data logs for some reason.  Probably file names
                        // cannot be created, like in an invalid path.  Quit. Logs will just be
                        // missing.
                        return;
                    }
                }
            }

            LogEntry le = null;
            // Reading stops at the first null from deserializeObject, which is taken as the end of
            // the file.
            while ((le = (LogEntry) deserializeObject(r)) != null){
                if (le.Time.CompareTo(from) >= 0) {
                    if (le.Time.CompareTo(to) <= 0) {
                        entries.Add (le);
                    }
                }
            }
            r.Close();
            r.Dispose();
            r = null;
        }
        public ArrayList getEntries(string testCaseName, DateTime from, DateTime to) {
           /*
            * if a date range covers the new year, then we need to read in from the correct files.
            * Step through the day range one by one and read from the required files.  As it happens
            * if the files do not exist, then getEntriesFromFile() will not open any files at all.
            */

            ArrayList entries = new ArrayList();

            // first read in the "from" date.
            getEntriesFromFile(getFilename(testCaseName, from), entries, from, to);

            // Reads one day past each step. For example, from day 1 08:00 to day 2 12:00 reads the
            // files for days 1, 2 and 3. Extra files are harmless because every entry is filtered
            // by time. File names use the date part of from and to, so both should be UTC. If to
            // is before from, only the from file is read and no entries match.
            DateTime date = from;

            while (date.CompareTo(to) <= 0) {
                date = date.AddDays(1);
                getEntriesFromFile(getFilename(testCaseName, date), entries, from, to);
            }

            return entries;
        }
        // clears a data log file of all entries
        public void clearDataLogs(string testCaseName) {
            // Any exception ends the loop, so later files are not checked, and the error goes to
            // ErrorLog.
            try {
                string[] files = Directory.GetFiles(AppDirectory);
                foreach (string f in files) {
                    String ext = Path.GetExtension(f);
                    if (ext.CompareTo (".results") == 0) {
                        string fileName = Path.GetFileName(f);
                        // Strips the 8-digit date prefix and the 8-character ".results" suffix. A
                        // 20-character name yields a 4-character test case name.
                        String testCase = fileName.Substring (8, fileName.Length-16);
                        if (testCase.CompareTo(testCaseName) == 0) {
                            File.Delete(f);
                        }
                    }
                }
            }
            catch (Exception ex) {
                ErrorLog.Write ("[MC] There was an error deleting the data file.  " + ex.Message);
            }
        }
        // renames the data files in case the test case is renamed
        public void renameDataLogs(string testCaseName, string newTestCaseName) {
            try {
                string[] files = Directory.GetFiles(AppDirectory);
                foreach (string f in files) {
                    String ext = Path.GetExtension(f);
                    if (ext.CompareTo (".results") == 0) {
                        string fileName = Path.GetFileName(f);
                        String testCase = fileName.Substring (8, fileName.Length-16);
                        if (testCase.CompareTo(testCaseName) == 0) {
                            String date = fileName.Substring (0, 8);
                            // Keeps the original date prefix so the renamed files stay readable by
                            // getEntries.
                            String newFilename = Path.GetDirectoryName(f) + "\\" + date + newTestCaseName + ".results";
                            File.Move(f, newFilename);
                        }
                    }
                }
            }
            catch (Exception ex) {
                ErrorLog.Write ("[MC] There was an error renaming the data file from " + 
                                testCaseName + " to " + newTestCaseName + " " + ex.Message);
            }
        }
        #endregion
    }
}
