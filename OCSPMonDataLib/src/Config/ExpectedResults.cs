/*
 * Enumerations for expected responder results, publish locations, interval units, log severities,
 * request methods and test case kinds.
 */
namespace OCSPMonDataLib.Config
{
	public enum ExpectedResults
	{
		SUCCESS_GOOD,
		SUCCESS_REVOKED,
		SUCCESS_UNKNOWN,
		ERROR_TRY_LATER,
		ERROR_SIGNATURE_REQUIRED,
		ERROR_UNAUTHORIZED,
		ERROR_INTERNAL_ERROR,
		ERROR_MALFORMED_REQUEST
	}

	public enum FilesLocation { LOCAL, FTP }

	public enum IntervalType { SECONDS, MINUTES, HOURS, DAYS }

	public enum EventLogEntryType { INFORMATION, WARNING, ERROR }

	/// <summary>
	/// Numbering starts at 1, so the default value 0 of this type matches no named member.
	/// </summary>
	public enum HttpReqMethod { POST = 1, GET = 2 }

	public enum TestCaseType { OCSP = 1, CRL = 2 }
}
