/*
 * Four restriction measures whose Names carry a unit where one applies; their KeyValue strings
 * also appear in CertificateImpact and TechnicalDocumentCategory, so a key only has meaning
 * together with its enum type.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum CertificateRestrictionType
    {
        #region Certificate restriction types 

        [EnumValueData(Name = "Date of Construction", KeyValue = "GLAS00000001")]
        DateofConstruction = 0,

        [EnumValueData(Name = "Gross Tonnage (mt)", KeyValue = "GLAS00000002")]
        GrossTonnage = 1,

        [EnumValueData(Name = "Length (m)", KeyValue = "GLAS00000003")]
        Length = 2,

        [EnumValueData(Name = "Passengers", KeyValue = "GLAS00000004")]
        Passengers = 3

        #endregion
    }
}
