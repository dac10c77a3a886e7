using System.Collections;

namespace VisualPathBuilderLib.Results
{
	/// <summary>
	/// The outcome of building and validating a certificate path: Result is 1 when a path was
	/// built, 0 when not, and Errors holds a PathBuildError for each problem found.
	/// </summary>
	public class PathBuildResult
	{
		private int			m_result;
		private ArrayList	m_errors = new ArrayList();

		public int Result
		{
			get {return m_result;}
			set {m_result = value;}
		}

		public ArrayList Errors
		{
			get {return m_errors;}
		}

		public void AddError(string errorMsg)
		{
			m_errors.Add(new PathBuildError(errorMsg, null));
		}
	}

	public class PathBuildError
	{
		private string			m_errorMsg;
		private VPCertificate	m_errorCert;

		public PathBuildError(string errorMsg, VPCertificate errorCert)
		{
			m_errorMsg = errorMsg;
			m_errorCert = errorCert;
		}

		public string ErrorMsg
		{
			get {return m_errorMsg;}
		}

		public VPCertificate ErrorCert
		{
			get {return m_errorCert;}
		}
	}

	public class PathBuildReturnCodes
	{
		public const int NoPathFound = 0;
	}
}
