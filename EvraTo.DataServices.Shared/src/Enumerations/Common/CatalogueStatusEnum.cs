/*
 * Two catalogue states, Pending then Submitted, each tagged with a display name and key value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum CatalogueStatusEnum
    {
        [DataAttributes.EnumValueData(Name = "Pending", KeyValue = ("SYST00000048"))]
        Pending = 0,

        [DataAttributes.EnumValueData(Name = "Submitted", KeyValue = ("SYST00000049"))]
        Submitted = 1
    }
}
