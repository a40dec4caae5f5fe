/*
 * Data contract with a list of inspection ids plus PtrId and SectionId, the same two ids
 * HistoricalInspectionReportRequest carries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class HistoricalRatingsRequest
    {
        /// <summary>
        /// Not initialized, so it is null unless the sender sets it.
        /// </summary>
        [DataMember]
        public List<string> InspectionIds { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
    }
}
