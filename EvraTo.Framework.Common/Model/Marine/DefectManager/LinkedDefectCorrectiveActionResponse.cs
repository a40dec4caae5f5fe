/*
 * Data contract for one linked row that mixes defect fields (number, name, status and its short
 * code, category, due date) with the link ids VmaId, VmaSourcePkId and VmaRelatedPkId, plus MacId
 * and ActionTitle.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class LinkedDefectCorrectiveActionResponse
    {
        [DataMember]
        public string Category { get; set; }
        /// <summary>
        /// Nullable, so a row without a due date serializes as nil rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DefectDueDate { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string DefectStatus { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string PlannedFor { get; set; }
        /// <summary>
        /// Status text and its short code arrive as separate strings; nothing here keeps them in
        /// step.
        /// </summary>
        [DataMember]
        public string DefectStatusShortCode { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string VmaSourcePkId { get; set; }
        [DataMember]
        public string VmaRelatedPkId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string MacId { get; set; }
        [DataMember]
        public string ActionTitle { get; set; }
    }
}
