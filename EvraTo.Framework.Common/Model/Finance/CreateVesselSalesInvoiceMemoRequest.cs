/*
 * Pairs a VesselInvoiceHeaderMemoMain to save with a VesselSalesInvoiceMemoDetail request object.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CreateVesselSalesInvoiceMemoRequest
    {
        [DataMember]
        public VesselInvoiceHeaderMemoMain InvoiceMemoToSave { get; set; }
        [DataMember]
        public VesselSalesInvoiceMemoDetail Request { get; set; }
    }
}
