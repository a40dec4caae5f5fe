/*
 * Site or company types 0 to 20. Only the first three carry keys: the office codes CRWOFF, MANOFF
 * and TPAOFF. The remaining eighteen members have no attribute. Several names overlap, such as
 * CrewOffice and CrewingOffice or Global and GlobalSite, but each holds its own value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum GlobalSiteCompanyType : int
    {
        [DataAttributes.EnumValueData(Name = "Crew Management Offices", KeyValue = "CRWOFF")]
        CrewManagementOffices = 0,

        [DataAttributes.EnumValueData(Name = "Ship Management Offices", KeyValue = "MANOFF")]
        ShipManagementOffices = 1,

        [DataAttributes.EnumValueData(Name = "Third Party Agent", KeyValue = "TPAOFF")]
        ThirdPartyAgent = 2,
        CSRC = 3,
        CrewOffice = 4,
        CrewingOffice = 5,
        Global = 6,
        GlobalSite = 7,
        HOB = 8,
        HQ = 9,
        Managed = 10,
        ManagementOffice = 11,
        Manager = 12,
        OperatedManaged = 13,
        Owner = 14,
        RC = 15,
        SFC = 16,
        SIFC = 17,
        Technical = 18,
        USERS = 19,
        WELFARE = 20,
    }
}
