/*
 * Lists certificate states whose names differ only by case yet are separate values, for example
 * EXPIRED is 0 while Expired is 6.
 */
namespace EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel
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
