/*
 * Extra reference-sheet columns numbered from 2, so 0 and 1 match no member; only PtsComments has
 * a name and key.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum ReferencesheetExtraColumn
    {
        [EnumValueData(Name = "PtsComments", KeyValue = "PtsComments")]
        PtsComments = 2,
        CrewComments = 3,
    }
}
