/*
 * Describes one item for reschedule approval with vessel and record ids, title, group, due dates,
 * interval value and short code, a reason and a status id.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class RescheduleDCDetailForApproval
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VdrId { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// Despite its name, CategoryName holds a nullable DrillCampaignCategory enum value, not
        /// text; null means no category was given.
        /// </summary>
        [DataMember]
        public DrillCampaignCategory? CategoryName { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        /// <summary>
        /// Duedate and NextDueDate are both nullable. The lower-case d in Duedate is kept in the
        /// serialized name.
        /// </summary>
        [DataMember]
        public DateTime? Duedate { get; set; }
        [DataMember]
        public string RefNo { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string IntervalShortcode { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string DclIdStatus { get; set; }
    }
}
