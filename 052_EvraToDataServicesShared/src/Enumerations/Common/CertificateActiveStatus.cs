namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum CertificateActiveStatus
    {
        EXPIRED,
        EXPIRING,
        EXTENDED,
        VALID,
        CertAboutToExpire,
        CertAboutToExpirePartialSync,
        Expired,
        Inactive,
        Valid,
    }
}
