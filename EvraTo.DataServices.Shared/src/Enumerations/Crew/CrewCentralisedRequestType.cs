/*
 * Centralised request types numbered 1 to 4, each tagged with a display Name and a KeyValue code.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// No member is 0, so an unset field of this type holds a value with no name.
    /// </summary>
    public enum CrewCentralisedRequestType
    {
        [EnumValueData(Name = "Flag State", KeyValue = "GLAS00000001")]
        FlagState = 1,
        [EnumValueData(Name = "Medical", KeyValue = "GLAS00000002")]
        Medical = 2,
        [EnumValueData(Name = "Visa", KeyValue = "GLAS00000003")]
        Visa = 3,
        [EnumValueData(Name = "Training", KeyValue = "GLAS00000004")]
        Training = 4
    }
}
