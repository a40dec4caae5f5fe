/*
 * Row for one pending action on a report. It sends the report's actual and potential severity,
 * category and type each as an id and as display text, together with the office the report belongs
 * to.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccPendingActionResponse
    {
        [DataMember]
        public string ActionToBeTaken { get; set; }
        [DataMember]
        public string ActionType { get; set; }
        [DataMember]
        public string ActualSeverity { get; set; }
        [DataMember]
        public string ActualSeverityId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Both dates in this type are nullable, so any ordering by them has to place null values
        /// explicitly.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string IaeId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// The property name is the serialized member name, so correcting the spelling of
        /// OccurenceDate would break compatibility with existing senders and receivers.
        /// </summary>
        [DataMember]
        public DateTime? OccurenceDate { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string OfficeType { get; set; }
        [DataMember]
        public string PotentialSeverity { get; set; }
        [DataMember]
        public string PotentialSeverityId { get; set; }
        [DataMember]
        public string ShipRefNo { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}
