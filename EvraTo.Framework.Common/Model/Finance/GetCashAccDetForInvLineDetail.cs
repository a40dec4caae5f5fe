using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    /// <summary>
    /// One account line of a vessel cash account an invoice is drafted from.
    /// </summary>
    [DataContract]
    public class GetCashAccDetForInvLineDetail
    {
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public bool? IsSplitTransaction { get; set; }
    }
}
