/*
 * Grade type key enumeration with one member, PlkId.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum GradeType
    {
        PlkId,
    }
}
