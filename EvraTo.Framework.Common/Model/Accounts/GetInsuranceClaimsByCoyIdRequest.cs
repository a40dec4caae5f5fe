/*
 * Pairs an accounting company id with an AuxiliarySearchRequestForLookUp in one serializable
 * request; both are null when absent from the message.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetInsuranceClaimsByCoyIdRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public AuxiliarySearchRequestForLookUp SearchRequest { get; set; }
    }
}
