namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Each key is a short office code and is not derived from the display name or the value.
    /// </summary>
    public enum GlobalSiteCompanyType : int
    {
        [DataAttributes.EnumValueData(Name = "Crew Management Offices", KeyValue = "CRWOFF")]
        CrewManagementOffices = 0,

        [DataAttributes.EnumValueData(Name = "Ship Management Offices", KeyValue = "MANOFF")]
        ShipManagementOffices = 1,

        [DataAttributes.EnumValueData(Name = "Third Party Agent", KeyValue = "TPAOFF")]
        ThirdPartyAgent = 2,
    }
}
