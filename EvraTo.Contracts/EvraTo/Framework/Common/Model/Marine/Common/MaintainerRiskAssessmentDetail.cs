/*
 * Carries one risk assessment and its hazards as a serializable data contract. The summary fields
 * beside HazardList (MaxRiskCount, AverageRiskCount and their descriptions) are stored values;
 * nothing here derives them from the list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class MaintainerRiskAssessmentDetail
    {
        /// <summary>
        /// This list is null unless set, because there is no initializer.
        /// </summary>
        [DataMember]
        public List<MaintainerHazardDetail> HazardList { get; set; }
        [DataMember]
        public string MraId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int MaxRiskCount { get; set; }
        [DataMember]
        public string MaxRiskFactorDescription { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public string RagId { get; set; }
        [DataMember]
        public int RefNumber { get; set; }
        [DataMember]
        public string SystemAreaDescription { get; set; }
        [DataMember]
        public string WorkActivityDescription { get; set; }
        /// <summary>
        /// This is a double, unlike the int MaxRiskCount, so a fractional value such as 7.5 keeps
        /// its fraction.
        /// </summary>
        [DataMember]
        public double AverageRiskCount { get; set; }
        [DataMember]
        public string AverageRiskFactorDescription { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
        [DataMember]
        public string WorkActivityId { get; set; }
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public string SourceId { get; set; }
    }
}
