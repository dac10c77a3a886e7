namespace KRevocationChecker
{
    /// <summary>
    /// ANY checks by OCSP first and falls back to CRL when the OCSP check fails.
    /// </summary>
    public enum CheckMechanism
    {
        ANY,
        OCSP,
        CRL,
    }

    public enum ResponseStatus
    {
        SUCCESSFUL,
        INTERNAL_ERROR,
        MALFORMED_REQUEST,
        SIGNATURE_REQUIRED,
        TRY_LATER,
        UNAUTHORIZED,
    }

    /// <summary>
    /// UNKNOWN is never set by the CRL checker, which reports only GOOD or REVOKED.
    /// </summary>
    public enum RevocationStatus
    {
        GOOD,
        REVOKED,
        UNKNOWN,
    }

}
