/*
 * Lists attribute definition table names. The first six carry EnumValueData whose key repeats the
 * name, and members 6 to 12 have no attribute.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Attribute definition table names, used as lookup keys. Each name must match its table name
    /// exactly, including case.
    /// </summary>
    public enum PrlAttributeDefTableName
    {
        [EnumValueData(Name = "CRWPayScaleItemNamesEARN", KeyValue = "CRWPayScaleItemNamesEARN")]
        CRWPayScaleItemNamesEARN = 0,
        [EnumValueData(Name = "PayPeriodClosureBehaviour", KeyValue = "PayPeriodClosureBehaviour")]
        PayPeriodClosureBehaviour = 1,
        [EnumValueData(Name = "PayslipReport", KeyValue = "PayslipReport")]
        PayslipReport = 2,
        [EnumValueData(Name = "CRWPayScaleItemNamesAvlbl", KeyValue = "CRWPayScaleItemNamesAvlbl")]
        CRWPayScaleItemNamesAvlbl = 3,
        [EnumValueData(Name = "AllotmentFileOption", KeyValue = "AllotmentFileOption")]
        AllotmentFileOption = 4,
        /// <summary>
        /// The member name drops the underscore, but the name and key keep it as
        /// ZENNOZA_FlightType, so the member's ToString is not the key.
        /// </summary>
        [EnumValueData(Name = "ZENNOZA_FlightType", KeyValue = "ZENNOZA_FlightType")]
        ZENNOZAFlightType = 5,
        /// <summary>
        /// ALLOTMENT_FILE_OPTIONS is its own value, 6, separate from AllotmentFileOption at 4.
        /// </summary>
        ALLOTMENT_FILE_OPTIONS = 6,
        CURRENT_GROSS_PAYROLL_PERIOD = 7,
        PAYSCALE = 8,
        PAYSLIP_FORMAT = 9,
        PaySacleType = 10,
        PayScaleItemAvailableAttributes = 11,
        PaySlipFormat = 12,
    }
}
