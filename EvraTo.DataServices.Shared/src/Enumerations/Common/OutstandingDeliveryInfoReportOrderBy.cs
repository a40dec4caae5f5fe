/*
 * Lists the orderings available for the outstanding delivery report. Each member has a spaced
 * display name and a KeyValue equal to its own identifier.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum OutstandingDeliveryInfoReportOrderBy
    {
        [EnumValueData(Name = "Delivery Company", KeyValue = "DeliveryCompany")]
        DeliveryCompany,

        [EnumValueData(Name = "Port Name", KeyValue = "PortName")]
        PortName,

        [EnumValueData(Name = "Order Status", KeyValue = "OrderStatus")]
        OrderStatus,

        [EnumValueData(Name = "Supplier Name", KeyValue = "SupplierName")]
        SupplierName,

        [EnumValueData(Name = "Delivery Date", KeyValue = "DeliveryDate")]
        DeliveryDate,
        /// <summary>
        /// It is set to 5, the value it would get anyway after DeliveryDate at 4. Unlike the other
        /// members, it has no EnumValueData attribute.
        /// </summary>
        ExpextedDeliveryDate = 5,
    }
}
