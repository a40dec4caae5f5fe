/*
 * Lists the allotment types, values 0 to 8, each tagged with a display name and a key value.
 * Display names spell out the underscored member names with spaces; for example, Balance_Of_Wage
 * shows as "Balance Of Wage".
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum ApsAllotmentType
    {
        [EnumValueData(Name = "Fixed", KeyValue = "SYST00000222")]
        Fixed,
        [EnumValueData(Name = "Extra", KeyValue = "SYST00000223")]
        Extra,
        [EnumValueData(Name = "Crew AR", KeyValue = "SYST00000015")]
        CrewAR,
        [EnumValueData(Name = "Medical Repatriation", KeyValue = "SYST00000225")]
        Medical_Repatriation,
        [EnumValueData(Name = "MPO", KeyValue = "SYST00000227")]
        MPO,
        [EnumValueData(Name = "Balance Of Wage", KeyValue = "SYST00000228")]
        Balance_Of_Wage,
        [EnumValueData(Name = "Special Remittance", KeyValue = "SYST00000262")]
        Special_Remittance,
        [EnumValueData(Name = "Final Wage", KeyValue = "SYST00000226")]
        Final_Wage,
        /// <summary>
        /// Its key has a different prefix from the others, so keys here cannot be assumed to follow
        /// one pattern.
        /// </summary>
        [EnumValueData(Name = "Urgent MPO", KeyValue = "MANI00000025")]
        Urgent_MPO
    }
}
