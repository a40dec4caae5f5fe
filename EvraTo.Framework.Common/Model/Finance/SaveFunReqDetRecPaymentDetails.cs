/*
 * Pairs one FrdId with one FunReqDetRecPaymentDetails object, so each request saves payment
 * details for a single id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SaveFunReqDetRecPaymentDetails
    {
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public FunReqDetRecPaymentDetails RecPaymentDetails { get; set; }
    }
}
