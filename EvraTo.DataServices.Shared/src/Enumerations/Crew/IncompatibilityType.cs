/*
 * Incompatibility types 0 to 15, declared without an explicit base type, so the underlying type is
 * the default int. Members 0 to 8 carry VSHP keys numbered one above their value, e.g. Owner is 2
 * with VSHP00000003. Members 9 to 15 have no attribute.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum IncompatibilityType
    {
        [DataAttributes.EnumValueData(Name = "Seafarer", KeyValue = "VSHP00000001")]
        Seafarer = 0,

        /// <summary>
        /// The display name uses a slash where the member name says Or.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Superintendent/Office", KeyValue = "VSHP00000002")]
        SuperintendentOrOffice = 1,

        [DataAttributes.EnumValueData(Name = "Owner", KeyValue = "VSHP00000003")]
        Owner = 2,

        [DataAttributes.EnumValueData(Name = "Charterer", KeyValue = "VSHP00000004")]
        Charterer = 3,

        [DataAttributes.EnumValueData(Name = "VesselType", KeyValue = "VSHP00000005")]
        VesselType = 4,

        [DataAttributes.EnumValueData(Name = "Vessel", KeyValue = "VSHP00000006")]
        Vessel = 5,

        [DataAttributes.EnumValueData(Name = "PairedSeafarer", KeyValue = "VSHP00000007")]
        PairedSeafarer = 6,

        [DataAttributes.EnumValueData(Name = "Office", KeyValue = "VSHP00000008")]
        Office = 7,

        [DataAttributes.EnumValueData(Name = "B2B", KeyValue = "VSHP00000009")]
        B2B = 8,
        /// <summary>
        /// B2BCompatibility (9) is a value of its own, separate from B2B (8), and has no key.
        /// </summary>
        B2BCompatibility = 9,
        IncompatibilityWithCompany = 10,
        IncompatibilityWithCrew = 11,
        IncompatibilityWithCrewExperience = 12,
        IncompatibilityWithOffice = 13,
        IncompatibilityWithUser = 14,
        IncompatibilityWithVessel = 15,
    }
}
