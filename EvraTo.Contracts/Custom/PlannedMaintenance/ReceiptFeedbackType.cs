/*
 * Describes one kind of receipt feedback by id and label, with flags saying whether it takes free
 * user input and whether it is a rating.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReceiptFeedbackType
    {
        [DataMember]
        public bool AcceptUserInput { get; set; }
        [DataMember]
        public string FeedbackType { get; set; }
        [DataMember]
        public string FeedbackTypeId { get; set; }
        [DataMember]
        public bool IsRating { get; set; }
    }
}
