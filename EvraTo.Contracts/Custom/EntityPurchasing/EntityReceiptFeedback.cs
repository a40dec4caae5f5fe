/*
 * Carries feedback on a received order: a feedback type, the company and order it belongs to, and
 * an optional rating and comment.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityReceiptFeedback
    {
        [DataMember]
        public string FeedbackTypeId { get; set; }
        [DataMember]
        public string FeedbackType { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// Nullable, so feedback without a rating leaves it null. IsRating is a separate flag that
        /// is set independently.
        /// </summary>
        [DataMember]
        public int? OrderRating { get; set; }
        [DataMember]
        public string OrderComment { get; set; }
        [DataMember]
        public string OfrId { get; set; }
        [DataMember]
        public bool IsRating { get; set; }
    }
}
