/*
 * Transaction states; an unset value reads as Approved (0), not Active.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum OBTransactionStatus
    {
        Approved,
        Submitted,
        Active,
    }
}
