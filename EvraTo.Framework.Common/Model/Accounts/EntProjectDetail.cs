/*
 * A serializable project record for a CoyId, holding its description, code and status, optional
 * start and end dates, several related ids and two flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class EntProjectDetail
    {
        [DataMember]
        public string ProjectDesc { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        /// <summary>
        /// Not nullable, so an absent value deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectStatus { get; set; }
        /// <summary>
        /// StartDate and EndDate are nullable and independent, and this contract does not check
        /// their order.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string ManagerId { get; set; }
        [DataMember]
        public string ProjectTypeId { get; set; }
        [DataMember]
        public string ProjectStageId { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public bool CopyToAux { get; set; }
    }
}
