/*
 * One menu entry as sent in a role mapping request, with a HasAccess flag per entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class MenuDetailsForMapping
    {
        [DataMember]
        public string ParentSMNId { get; set; }
        [DataMember]
        public string SMNId { get; set; }
        [DataMember]
        public bool HasAccess { get; set; }
        [DataMember]
        public bool IsVesselView { get; set; }
        [DataMember]
        public string MenuName { get; set; }
        [DataMember]
        public decimal? MenuSequence { get; set; }
        [DataMember]
        public bool IsQuickLink { get; set; }
        /// <summary>
        /// Non-nullable, unlike MenuSequence, so a missing value deserializes as zero rather than
        /// null.
        /// </summary>
        [DataMember]
        public decimal MenuSequenceDec { get; set; }
    }
}
