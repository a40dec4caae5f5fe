/*
 * Environment document categories 0 to 3; an unset value reads as SammisBilgeDischargeForm.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum EnvironmentDocumentCategory
    {
        SammisBilgeDischargeForm,
        BallastWaterDischargeForm,
        EndorsementByTheAdministration,
        OilOilyMixtureAndNoxiousLiquidSubstanceForm,
    }
}
