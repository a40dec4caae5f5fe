/*
 * Request naming an accounting company, a component and an EntPurchInventoryId, all strings, for a
 * component-part check.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntComponentPartCheckRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string EntPurchInventoryId { get; set; }
    }
}
