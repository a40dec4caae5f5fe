/*
 * Environment category types, valued 0 to 16 by declaration order; Ods (3) and ODS (14) differ
 * only by letter case and are separate members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum EnvironmentCategoriesType
    {
        AnnexI,
        Garbage,
        Cargo,
        Ods,
        OdsEquipMake,
        Type,
        AnnexSix,
        ApplicableforSparePart,
        Category,
        Discharge,
        EnvCategoryAnnex5,
        EnvironmentPollution,
        EquipmentContainingODS,
        MARPOL_ANNEX_VI,
        ODS,
        ODSOZoneDepletingSubstant,
        OdsGas,
    }
}
