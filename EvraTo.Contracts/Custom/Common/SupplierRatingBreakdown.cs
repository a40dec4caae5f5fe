/*
 * Counts of one- to four-star ratings next to a total order count; all are ints defaulting to 0,
 * with no check that they sum to TotalOrders.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class SupplierRatingBreakdown
    {
        [DataMember]
        public int FourStar { get; set; }
        [DataMember]
        public int OneStar { get; set; }
        [DataMember]
        public int ThreeStar { get; set; }
        [DataMember]
        public int TwoStar { get; set; }
        [DataMember]
        public int TotalOrders { get; set; }
    }
}
