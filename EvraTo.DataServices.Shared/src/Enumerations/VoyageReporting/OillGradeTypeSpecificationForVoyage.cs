/*
 * Numbered grade type slots for voyages; implicit values run 0 to 4, so GradeType3 is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum OillGradeTypeSpecificationForVoyage
    {
        GradeType1,
        GradeType3,
        GradeType4,
        GradeType5,
        GradeType6,
    }
}
