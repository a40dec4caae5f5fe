/*
 * Request contract carrying AccountingCompanyId and OrderNumber as strings, both null if omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class OrderMemoDetailRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
