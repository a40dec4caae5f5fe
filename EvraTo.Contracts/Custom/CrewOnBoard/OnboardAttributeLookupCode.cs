/*
 * Names two lookup kinds with implicit values, so AccountType is 0 and TransactionType 1, and
 * reordering them changes those values.
 */
namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    public enum OnboardAttributeLookupCode
    {
        AccountType,
        TransactionType,
    }
}
