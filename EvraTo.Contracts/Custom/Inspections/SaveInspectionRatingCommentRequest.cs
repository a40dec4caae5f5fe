/*
 * Request that attaches a free-text comment to a rating, identified by its id string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class SaveInspectionRatingCommentRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string RatingId { get; set; }
    }
}
