/*
 * Pairs a comment text with the HDW_ID key; both serialize under exactly these names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMWorkorderCommentMApping
    {
        [DataMember]
        public string HDW_ID { get; set; }
        [DataMember]
        public string Comment { get; set; }
    }
}
