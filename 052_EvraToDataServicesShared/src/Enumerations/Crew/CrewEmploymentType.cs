namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewEmploymentType
    {
        BareBoat,
        DOCEmployment,
        ThirdPartyEmployment,
    }
}
