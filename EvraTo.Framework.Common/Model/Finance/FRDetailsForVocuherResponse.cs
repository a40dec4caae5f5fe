using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRDetailsForVocuherResponse
    {
        [DataMember]
        public int? DebitAccount { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public int? CreditAccount { get; set; }
        [DataMember]
        public DateTime FundRequestDate { get; set; }
        [DataMember]
        public string RefNumber { get; set; }
    }
}
