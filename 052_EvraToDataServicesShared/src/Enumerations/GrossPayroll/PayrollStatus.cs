namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Payroll lifecycle statuses. The numeric values are not in the order declared here, for
    /// example PartialProcessed is 5 and PayrollClosed is 8. Anything persisted or compared by
    /// number must use the explicit value, not the position.
    /// </summary>
    public enum PayrollStatus
    {
        [EnumValueData(Name = "Open Payroll", KeyValue = "GLAS00000010")]
        OpenPayroll = 1,
        [EnumValueData(Name = "OB TXN Submitted", KeyValue = "GLAS00000011")]
        OnboardTxsSubmitted = 2,
        [EnumValueData(Name = "In Processed", KeyValue = "GLAS00000013")]
        InProcessed = 3,
        [EnumValueData(Name = "Validation Error", KeyValue = "GLAS00000014")]
        ValidationError = 4,
        [EnumValueData(Name = "Payroll Processed", KeyValue = "GLAS00000015")]
        PayrollProcessed = 6,
        [EnumValueData(Name = "Portage Submitted", KeyValue = "GLAS00000016")]
        PortageSentToMaster = 7,
        [EnumValueData(Name = "Payslip Generated", KeyValue = "GLAS00000017")]
        PayslipGenerated = 9,
        [EnumValueData(Name = "Payroll Closed", KeyValue = "GLAS00000018")]
        PayrollClosed = 8,
        [EnumValueData(Name = "Partial Processed", KeyValue = "GLAS00000023")]
        PartialProcessed = 5,
        [EnumValueData(Name = "Adjustment Added", KeyValue = "GLAS00000024")]
        AdjustmentAdded = 10,
        [EnumValueData(Name = "Allotment Submitted", KeyValue = "GLAS00000025")]
        AllotmentSubmitted = 11,
        [EnumValueData(Name = "Post To Account", KeyValue = "GLAS00000028")]
        PostToAccount = 12,
        /// <summary>
        /// This uses the same GLAS code as the AllotmentDeleted audit event, but the two belong to
        /// different enums.
        /// </summary>
        [EnumValueData(Name = "Allotment Deleted", KeyValue = "GLAS00000044")]
        AllotmentDeleted = 13,
    }
}
