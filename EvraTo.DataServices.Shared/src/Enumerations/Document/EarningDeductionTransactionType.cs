/*
 * Earning and deduction transaction types; Earning is the only member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum EarningDeductionTransactionType
    {
        Earning,
    }
}
