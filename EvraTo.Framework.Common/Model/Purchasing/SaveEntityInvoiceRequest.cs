/*
 * Carries only a supplier reference number string, which is null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveEntityInvoiceRequest
    {
        [DataMember]
        public string SupplierReferenceNumber { get; set; }
    }
}
