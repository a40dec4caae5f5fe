/*
 * One feedback entry on an order: a comment, an optional rating, a feedback type id and text,
 * order and OrrId ids, and an IsRating flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GoodReceiptsFeedback
    {
        [DataMember]
        public string OrderComment { get; set; }
        /// <summary>
        /// Nullable int; no range is enforced here.
        /// </summary>
        [DataMember]
        public int? OrderRating { get; set; }
        [DataMember]
        public string FeedbackTypeId { get; set; }
        [DataMember]
        public string FeedbackType { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrrId { get; set; }
        [DataMember]
        public bool IsRating { get; set; }
    }
}
