/*
 * Lists closure approval counts under several spellings. Values number from 0 in declaration
 * order, so reordering them changes the numbers.
 */
namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    public enum HazoccRequiredNumberOfClosureApproval
    {
        Single,
        SingleApproval,
        TwoApprovals,
        Double,
        Multiple,
        One,
        OneApproval,
        SINGLE_APPROVAL,
        TWO_APPROVAL,
        Two,
        TwoApproval,
    }
}
