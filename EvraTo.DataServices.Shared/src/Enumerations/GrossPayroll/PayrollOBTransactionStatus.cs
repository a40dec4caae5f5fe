/*
 * Statuses of an OB transaction; only Imported and PendingImport carry a name and key, and
 * PendingImport's key drops the space that its display name has.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PayrollOBTransactionStatus
    {
        [EnumValueData(Name = "Imported", KeyValue = "Imported")]
        Imported = 0,
        [EnumValueData(Name = "Pending Import", KeyValue = "PendingImport")]
        PendingImport = 1,
        APPROVED = 2,
        SavedToPayroll = 3,
        ToBeSaved = 4,
    }
}
