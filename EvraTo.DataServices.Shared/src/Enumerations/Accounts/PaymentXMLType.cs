/*
 * Payment transfer kinds, BookTransfer (0) to SepaTransfer (3). Each Name and KeyValue is the same
 * spaced text, such as Cross Border for CrossBorder.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum PaymentXMLType
    {
        [EnumValueData(Name = "Book Transfer", KeyValue = "Book Transfer")]
        BookTransfer,
        [EnumValueData(Name = "Cross Border", KeyValue = "Cross Border")]
        CrossBorder,
        [EnumValueData(Name = "Domestic Transfer", KeyValue = "Domestic Transfer")]
        DomesticTransfer,
        [EnumValueData(Name = "Sepa Transfer", KeyValue = "Sepa Transfer")]
        SepaTransfer
    }
}
