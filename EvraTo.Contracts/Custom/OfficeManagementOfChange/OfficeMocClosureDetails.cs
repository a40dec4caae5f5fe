/*
 * Carries the data for closing a change record: its id, remarks, a type id and an optional next
 * review date that may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMocClosureDetails
    {
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public DateTime? NextReviewDate { get; set; }
    }
}
