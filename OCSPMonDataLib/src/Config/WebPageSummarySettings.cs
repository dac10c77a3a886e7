/*
 * Holds the settings for publishing a summary web page: whether to publish, how often in seconds,
 * the page title, and whether the files go to a local filename or to an FTP server with
 * credentials. Publishing is off by default, and the default frequency is 60 seconds.
 */
using System;

namespace OCSPMonDataLib.Config
{
	[Serializable]
	public class WebPageSummarySettings
	{
		private int m_freqInSeconds = 60;

		private bool m_publish = false;
		/// <summary>
		/// These string fields have no initializer, so they are null, not empty, until set.
		/// </summary>
		private String m_localFilename;
		private String m_pageTitle;
		private String m_ftpServer;
		private String m_ftpUsername;
		private String m_ftpPassword;
		private FilesLocation m_webFilesLocation = FilesLocation.LOCAL;

		public string FtpPassword { get => m_ftpPassword; set => m_ftpPassword = value; }
		public string FtpUsername { get => m_ftpUsername; set => m_ftpUsername = value; }
		public string FtpServer { get => m_ftpServer; set => m_ftpServer = value; }
		public FilesLocation WebFilesLocation { get => m_webFilesLocation; set => m_webFilesLocation = value; }
		public string PageTitle { get => m_pageTitle; set => m_pageTitle = value; }
		public bool Publish { get => m_publish; set => m_publish = value; }
		public string LocalFilename { get => m_localFilename; set => m_localFilename = value; }
		public int FreqInSeconds { get => m_freqInSeconds; set => m_freqInSeconds = value; }

		public WebPageSummarySettings()
		{
		}
	}
}
