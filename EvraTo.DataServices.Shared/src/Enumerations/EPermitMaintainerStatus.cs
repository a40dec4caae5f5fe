/*
 * E-permit maintainer statuses; Open is the only member, so it is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum EPermitMaintainerStatus
    {
        Open,
    }
}
