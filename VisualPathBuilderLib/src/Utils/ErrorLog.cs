/*
 * Appends timestamped lines to a fixed log file under the common application data folder, each
 * stamped with UTC time followed by the long date.
 */
using System;
using System.IO;

namespace VisualPathBuilderLib.Utils
{
	public class ErrorLog
	{
		static private string LogFilename
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Teltalin\\OCSPMonitor\\") + "PathBuilderLog.txt";
			}
		}
		private static string LogTime
		{
			get {return DateTime.UtcNow.ToLongTimeString() + " " + DateTime.UtcNow.ToLongDateString();}
		}

		/// <summary>
		/// FileUtils reports failure by returning an error string, which these writers discard, so
		/// a missing log folder makes logging quietly do nothing.
		/// </summary>
		public static void Write(string error)
		{
            FileUtils.AppendDataAsText(LogTime +  "  " + error + "\r\n", LogFilename);	
		}
		public static void Write(Exception e)
		{
            FileUtils.AppendDataAsText(LogTime +  "  " + e.Message + "\r\n", LogFilename);
		}
		public static void Write(string error, Exception e)
		{
			FileUtils.AppendDataAsText(LogTime +  "  " + error + ".  Exception: " + e.Message + "\r\n", LogFilename);
		}
	}
}
