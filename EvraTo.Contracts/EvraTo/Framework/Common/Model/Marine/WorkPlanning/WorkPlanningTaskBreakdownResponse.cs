/*
 * One step of a work planning task breakdown with the person responsible, as a data contract.
 * Names come in two sets: the ResponsiblePerson* fields, and FirstName, MiddleName, LastName and
 * FullName. Nothing here builds FullName from the parts or keeps the two sets in step.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningTaskBreakdownResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string ResponsiblePersonForename { get; set; }
        [DataMember]
        public string ResponsiblePersonSurname { get; set; }
        /// <summary>
        /// SeqNo is an int, so steps sort numerically, with 2 before 10, unlike ordering on a
        /// string.
        /// </summary>
        [DataMember]
        public int SeqNo { get; set; }
        [DataMember]
        public string StepDescription { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        [DataMember]
        public string WtbId { get; set; }
        [DataMember]
        public string ResponsiblePersonMiddlename { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string CrewTempId { get; set; }
        [DataMember]
        public string FullName { get; set; }
    }
}
