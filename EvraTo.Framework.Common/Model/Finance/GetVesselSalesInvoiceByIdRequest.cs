/*
 * Looks up a vessel sales invoice by its header id; ExcludeAux stays false unless the sender sets
 * it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetVesselSalesInvoiceByIdRequest
    {
        [DataMember]
        public bool ExcludeAux { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
    }
}
