namespace EvraTo.DataServices.Shared.Enumerations.Vessel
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
