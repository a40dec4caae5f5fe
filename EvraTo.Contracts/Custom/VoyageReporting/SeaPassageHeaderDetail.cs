/*
 * Holds a sea-passage header for serialization: PositionListId, VesId and four optional dates,
 * with no check that StartDate comes before EndDate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class SeaPassageHeaderDetail
    {
        [DataMember]
        public string PositionListId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? LastUpdatedEventDate { get; set; }
        [DataMember]
        public DateTime? EventDateForValidation { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
