/*
 * EUMRV states 0 to 3; an unset value reads as Completed (0).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum EUMRVStatus
    {
        Completed,
        Pending,
        Review,
        Submitted,
    }
}
