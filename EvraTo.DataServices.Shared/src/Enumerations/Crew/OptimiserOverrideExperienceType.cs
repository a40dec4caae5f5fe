/*
 * Lists how the optimiser treats experience overrides. Only the first four carry a display name
 * and stored key.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The underlying type defaults to int. Each key equals its value, so Default is "0".
    /// </summary>
    public enum OptimiserOverrideExperienceType
    {
        [DataAttributes.EnumValueData(Name = "Default", KeyValue = "0")]
        Default = 0,

        [DataAttributes.EnumValueData(Name = "Override Empty", KeyValue = "1")]
        OverrideEmpty = 1,

        [DataAttributes.EnumValueData(Name = "Override Configured", KeyValue = "2")]
        OverrideConfigured = 2,

        [DataAttributes.EnumValueData(Name = "Override All", KeyValue = "3")]
        OverrideAll = 3,
        /// <summary>
        /// Members from Client on declare no attribute, so OverrideAll = 3 is the last keyed
        /// member. NoDefault and NotOverride have values separate from Default and OverrideAll.
        /// </summary>
        Client = 4,
        MandatoryForJoin = 5,
        MandatoryForJoinAndRelief = 6,
        MandatoryForRelief = 7,
        NoDefault = 8,
        NotOverride = 9,
        OverrideMinCompMatrixTime = 10,
        Vessel = 11,
        VesselType = 12,
    }
}
