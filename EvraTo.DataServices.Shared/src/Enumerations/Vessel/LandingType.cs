using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Lists landing kinds numbered 0 to 7, and only the first three carry EnumValueData.
    /// </summary>
    public enum LandingType
    {
        [EnumValueData(Name = "Landing", KeyValue = "SYST00000203")]
        Landing = 0,
        [EnumValueData(Name = "Received", KeyValue = "SYST00000204")]
        Received = 1,
        [EnumValueData(Name = "ODS Landing", KeyValue = "SYST00000244")]
        ODSLanding = 2,
        /// <summary>
        /// From Normal through Supply, members have no attribute, so they have no caption or key
        /// value.
        /// </summary>
        Normal = 3,
        OtherDepartmentInspection = 4,
        PMItems = 5,
        POS = 6,
        Supply = 7,
    }
}
