/*
 * Schedule-of-rate flags numbered 0 to 7 by position, so moving a member changes its number.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum InvScheduleOfRateAttribute
    {
        IsActive,
        HasNoChild,
        Internal,
        External,
        IsScheduleOfRate,
        ChargesPadding,
        InternalHandlingFee,
        InvoiceRechargeAndPrecoding,
    }
}
