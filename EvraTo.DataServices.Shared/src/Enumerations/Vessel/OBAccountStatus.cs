/*
 * OBAccount states 0 to 7; Open (3) and Opened (7) are distinct.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum OBAccountStatus
    {
        NotStarted,
        Saved,
        Locked,
        Open,
        IA,
        NG,
        New,
        Opened,
    }
}
