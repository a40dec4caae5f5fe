/*
 * Describes one crew rank as a data contract: ids, descriptions, the neighbouring ranks up and
 * down, a list of industry type mappings and several capability flags. Each neighbour appears
 * twice, once as an id string (RnkIdOneUp, RnkIdOneDown) and once as a nested object carrying only
 * a description. Nothing in this type keeps the two in step.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.CrewRankTypes;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewRank
    {
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RnkEquivalentRank { get; set; }
        [DataMember]
        public string CrewCategoryId { get; set; }
        /// <summary>
        /// The list is left null after deserialization if the sender omitted it, so it needs a null
        /// check before iteration.
        /// </summary>
        [DataMember]
        public List<CrwrankIndustryTypesMapping> CrwrankIndustryTypesMappings { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string CrsId { get; set; }
        /// <summary>
        /// IsActive is a byte while the other flags are bool, so it can carry values beyond 0 and
        /// 1.
        /// </summary>
        [DataMember]
        public byte IsActive { get; set; }
        [DataMember]
        public CrewRankCategory CrewRankCategory { get; set; }
        [DataMember]
        public CrewRankOneDown CrewRankOneDown { get; set; }
        [DataMember]
        public CrewRankOneUp CrewRankOneUp { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string RnkIdOneDown { get; set; }
        [DataMember]
        public string RnkIdOneUp { get; set; }
        [DataMember]
        public string AliId { get; set; }
        [DataMember]
        public string AliDescription { get; set; }
        [DataMember]
        public bool IsFamily { get; set; }
        [DataMember]
        public bool IsTrainee { get; set; }
        [DataMember]
        public bool IsValidApplicant { get; set; }
        [DataMember]
        public bool IsValidAppraiser { get; set; }
        [DataMember]
        public bool IsValidSupernumerary { get; set; }
        [DataMember]
        public bool IsWatchKeeping { get; set; }
        /// <summary>
        /// SequenceNumber is a non-nullable long, so an unset value arrives as 0.
        /// </summary>
        [DataMember]
        public long SequenceNumber { get; set; }
    }
}
