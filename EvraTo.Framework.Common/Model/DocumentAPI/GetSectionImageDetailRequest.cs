/*
 * Request keyed by a rating id and a section id, both optional strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class GetSectionImageDetailRequest
    {
        [DataMember]
        public string RatingId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
    }
}
