/*
 * Two review states for incoming data, FAILED (0) and NOT_REVIEWED (1).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum ReviewDataIn
    {
        FAILED,
        NOT_REVIEWED,
    }
}
