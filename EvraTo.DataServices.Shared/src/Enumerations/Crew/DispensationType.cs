/*
 * A single dispensation type at value 0 whose key is 1, not 0.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum DispensationType : int
    {
        [DataAttributes.EnumValueData(Name = "Documents & Certificates", KeyValue = "1")]
        DocumentsAndCertificates = 0,
    }
}
