namespace EvraTo.DataServices.Shared.Enumerations
{
    /// <summary>
    /// The people an owner's claim on a damage report records, beside InsuranceClaimDamageRptUserType:
    /// who the report was received from in the insurance department, and who received it in OPD.
    /// </summary>
    public enum InsuranceClaimDamageRptReportUser
    {
        ReceivedFromInstDept,
        ReceivedOPD,
    }
}
