/*
 * Site info types; TPA is the only member, so it is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum SiteInfoTypes
    {
        TPA,
    }
}
