/*
 * Lists the status options for vessel sales templates. The KeyValue strings "0" to "3" match the
 * implicit enum values in declaration order, so Both has KeyValue "2" and integer value 2.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public enum VesselSalesTemplateStatus
    {
        [EnumValueData(Name = "Active", KeyValue = "0")]
        Active, 
        [EnumValueData(Name = "Inactive", KeyValue = "1")]
        InActive,
        [EnumValueData(Name = "Both", KeyValue = "2")]
        Both,
        [EnumValueData(Name = "None", KeyValue = "3")]
        None
    }
}
