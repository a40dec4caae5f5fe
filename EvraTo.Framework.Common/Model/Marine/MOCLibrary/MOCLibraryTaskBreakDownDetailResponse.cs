/*
 * Data contract for one task in a MOC library task breakdown, forming a tree through ChildDetail,
 * which holds rows of this same type. Each task carries ordering fields, staff type, crew or
 * third-party person details, responsibility, status and completion data, and child lists of
 * document checklist items and permits. Readers walking a breakdown must recurse into ChildDetail
 * at every level.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.MOCLibrary
{
    [DataContract]
    public class MOCLibraryTaskBreakDownDetailResponse
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public string MtdIdParent { get; set; }
        [DataMember]
        public string StaffType { get; set; }
        [DataMember]
        public string StaffTypeId { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        /// <summary>
        /// Ordering here is a nullable decimal, while TaskSequenceNumber is text, and sorting on
        /// the string puts "10" before "2".
        /// </summary>
        [DataMember]
        public decimal? TaskOrderSequence { get; set; }
        [DataMember]
        public string TaskSequenceNumber { get; set; }
        [DataMember]
        public List<MOCLibraryTaskDocumentChecklistResponse> TaskDocumentChecklist { get; set; }
        [DataMember]
        public List<MOCLibraryTaskPermitResponse> TaskPermits { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string StepDescription { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string TempCrewId { get; set; }
        /// <summary>
        /// Forename and Surname are separate members from CrewForeName and CrewLastName, and the
        /// contract does not tie one pair to the other.
        /// </summary>
        [DataMember]
        public string Forename { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string ThirdPartyRankDescription { get; set; }
        [DataMember]
        public string VrtId { get; set; }
        [DataMember]
        public string VrtDescription { get; set; }
        /// <summary>
        /// Nullable Guid, so a row can arrive without any identifier.
        /// </summary>
        [DataMember]
        public Guid? RowIdentifier { get; set; }
        [DataMember]
        public string UserIdResponsibility { get; set; }
        [DataMember]
        public bool PermitsAvailable { get; set; }
        [DataMember]
        public bool ActionsAvailable { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public DateTime? CompletedOn { get; set; }
        [DataMember]
        public string CompletionDescription { get; set; }
        [DataMember]
        public string CompletedBy { get; set; }
        [DataMember]
        public string EtdId { get; set; }
        [DataMember]
        public string MedId { get; set; }
        [DataMember]
        public bool IsTaskWithExpiredPermit { get; set; }
        /// <summary>
        /// The contract does not set IsReference, so the object graph must remain a tree. A row
        /// that is reachable from itself makes DataContractSerializer fail.
        /// </summary>
        [DataMember]
        public List<MOCLibraryTaskBreakDownDetailResponse> ChildDetail { get; set; }
    }
}
