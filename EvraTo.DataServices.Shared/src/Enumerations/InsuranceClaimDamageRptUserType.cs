/*
 * Damage report user types: OwnerClaim is 0, Survey 1, VesselAttributes 2.
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum InsuranceClaimDamageRptUserType
    {
        OwnerClaim,
        Survey,
        VesselAttributes,
    }
}
