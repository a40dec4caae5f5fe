/*
 * Describes one acknowledgement entry tied to an AldId. Rank, department and category each appear
 * as an id plus a display string. IsAcknowledged and IsDeleted are plain bools that default to
 * false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.AlertMaintainer
{
    [DataContract]
    public class AlertAcknowledgementRankResponse
    {
        [DataMember]
        public bool IsAcknowledged { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string AarId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string AldId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string CcaId { get; set; }
        [DataMember]
        public string Category { get; set; }
    }
}
