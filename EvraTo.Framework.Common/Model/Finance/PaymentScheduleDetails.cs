/*
 * Serializable schedule entry holding a nullable amount, day count and percent, an FRPId string
 * and an IsDeleted flag defaulting to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class PaymentScheduleDetails
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public int? Days { get; set; }
        [DataMember]
        public string FRPId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public decimal? Percent { get; set; }
    }
}
