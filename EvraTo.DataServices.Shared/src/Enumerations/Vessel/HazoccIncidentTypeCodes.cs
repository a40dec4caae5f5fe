using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The incident report types the hazardous occurrence dashboard counts: the environmental
    /// incident tiles (Collision, Equipment, Grounding/Strandings, Other) and the open accident,
    /// illness and injury counts. Without a KeyValue, GetKeyValue gives the member name.
    /// </summary>
    public enum HazoccIncidentTypeCodes
    {
        Accident,
        Incident,
        Illness,
        Collision,
        Equipment,
        [EnumValueData(Name = "Grounding/Strandings")]
        GroundingStrandings,
        Other,
        ThirdPartyILoss,
        PassengerLoss,
        IllnessLoss,
        IllnessCount,
        PassengerInjuryCount,
        ThirdPartyInjuryCount,
    }
}
