/*
 * Reply carrying a success flag, a payment-card details id and an error message string, which are
 * set independently of one another.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class SaveCrewPaymentCardDetailsResponse
    {
        [DataMember]
        public bool OperationSuccess { get; set; }
        [DataMember]
        public string CrewPaymentCardDetailsId { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
