namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Each key is the member's number as text. Vessel is the crew objectives preview's name for
    /// VesselCrew and carries its key "0".
    /// </summary>
    public enum ApparisalSourceType
    {
        [DataAttributes.EnumValueData(KeyValue = "0")]
        VesselCrew,
        [DataAttributes.EnumValueData(KeyValue = "1")]
        OfficeCrew,
        [DataAttributes.EnumValueData(KeyValue = "0")]
        Vessel,
    }
}
