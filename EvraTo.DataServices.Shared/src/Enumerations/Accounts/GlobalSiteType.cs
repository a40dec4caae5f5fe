/*
 * Kinds of site, numbered 0 to 5 in declaration order.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum GlobalSiteType
    {
        OnLand,
        Marine,
        OffShore,
        Offshore_Onland,
        Repair,
        Site,
    }
}
