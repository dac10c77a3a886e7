namespace KRevocationChecker
{
    /// <summary>
    /// ANY presumably leaves the choice of mechanism open; this checker always reports CRL.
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
