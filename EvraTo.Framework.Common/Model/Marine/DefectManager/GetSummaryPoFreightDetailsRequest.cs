/*
 * Request contract with two string keys, AccountingCompanyId and OrderNo, sent together in one
 * message.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class GetSummaryPoFreightDetailsRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
    }
}
