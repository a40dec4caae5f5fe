/*
 * Looks up a crew member's payment card by CrewId and CrewPaymentCardDetailsId, with a flag to
 * skip the expense bank details check.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ManageActivity
{
    [DataContract]
    public class CrewExpenseBankPaymentCardSearchRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPaymentCardDetailsId { get; set; }
        [DataMember]
        public bool SkipExpenseBankDetailsCheck { get; set; }
    }
}
