/*
 * Passed to EntityFieldFactory.Create, AccId yields field AccId on entity
 * GeneralLedgerTransaction.
 */
namespace EvraTo.DataServices.ShipSure.DAL
{
    public enum GeneralLedgerTransactionFieldIndex
    {
        AccId,
    }
}
