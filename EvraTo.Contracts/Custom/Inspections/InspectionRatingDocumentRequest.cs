/*
 * Data contract of rating document filters: VesselId, VstId, VisId, an attribute id, two flags and
 * a list of rating ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionRatingDocumentRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public bool IsVesselView { get; set; }
        /// <summary>
        /// Nullable bool, so it has three states: true, false and not sent. IsVesselView above has
        /// only two.
        /// </summary>
        [DataMember]
        public bool? GetChildSectionAttachments { get; set; }
        [DataMember]
        public string InspectionReportAttributeId { get; set; }
        [DataMember]
        public string VisId { get; set; }
        /// <summary>
        /// Despite the singular name this member is a list, and it is null unless set.
        /// </summary>
        [DataMember]
        public List<string> RatingId { get; set; }
    }
}
