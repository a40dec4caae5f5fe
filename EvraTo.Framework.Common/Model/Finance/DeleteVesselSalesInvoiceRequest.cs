/*
 * Carries the ids of the vessel sales invoices to delete as one serialized list of strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DeleteVesselSalesInvoiceRequest
    {
        [DataMember]
        public List<string> InvoiceIds { get; set; }
    }
}
