/*
 * Request contract that names one purchase order by accounting company id and purchase order
 * number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetTechnicalDocumentsByPurchOrderRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string PurchaseOrderNumber { get; set; }
    }
}
