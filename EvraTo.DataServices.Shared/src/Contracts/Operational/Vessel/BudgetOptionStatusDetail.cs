/*
 * Records one status entry for a budget option: who created it and when, its status id and display
 * colours, a remark and an action.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Operational.Vessel
{
    [DataContract]
    public class BudgetOptionStatusDetail
    {
        [DataMember]
        public string BudgetOptionId { get; set; }
        /// <summary>
        /// CreatedOn, UtcCreatedOn and LocalCreatedOn are three independent nullable timestamps,
        /// and none is converted from another here.
        /// </summary>
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public DateTime? UtcCreatedOn { get; set; }
        [DataMember]
        public DateTime? LocalCreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string BudgetOptionStatusId { get; set; }
        /// <summary>
        /// The back and fore colours are plain strings sent next to BudgetOptionStatusId.
        /// </summary>
        [DataMember]
        public string BudgetOptionStatusBackColor { get; set; }
        [DataMember]
        public string BudgetOptionStatusForeColor { get; set; }
        [DataMember]
        public string BudHistoryRemark { get; set; }
        [DataMember]
        public string BudgetStatusAction { get; set; }
        /// <summary>
        /// BudgetStatus is a non-nullable enum, so when omitted it takes the enum's zero value
        /// rather than null.
        /// </summary>
        [DataMember]
        public BudgetOptionStatus BudgetStatus { get; set; }
    }
}
