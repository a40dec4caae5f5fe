/*
 * Describes one combined-experience requirement in a template, with its experience type and matrix
 * ids and a list of rank mappings, as a serializable record.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewReqCombinedExperienceDet
    {
        /// <summary>
        /// Nullable; null means no amount is required, as distinct from 0.
        /// </summary>
        [DataMember]
        public int? ExperienceRequired { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string CombinedExperienceDetId { get; set; }
        [DataMember]
        public string CRWExperienceTypeId { get; set; }
        [DataMember]
        public string CRWExperienceMatrixTypeId { get; set; }
        [DataMember]
        public bool IsCombindExpDetDeleted { get; set; }
        /// <summary>
        /// The list is not created here, so it stays null until the producer assigns one; readers
        /// must check before iterating.
        /// </summary>
        [DataMember]
        public List<CrewRankCombinedExperienceMapping> CrewRankCombinedExperienceMappingList { get; set; }
    }
}
