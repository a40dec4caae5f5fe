/*
 * Returns the recharge company's code and type together with the customer company's name and id
 * for a recharge line.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class RechargeLineDetailResponse
    {
        [DataMember]
        public string RechargeCompanyCode { get; set; }
        [DataMember]
        public string RechargeCompanyType { get; set; }
        [DataMember]
        public string CustomerCompany { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
    }
}
