/*
 * Returns vessel counts for VOI ratings 1 to 5, with one int member per rating, each 0 when not
 * set. Adding a rating means adding a member, since the counts are not held in a list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectDashboardVOIRatingVesselCountDetailResponse
    {
        [DataMember]
        public int VOIRating1VesselsCount { get; set; }
        [DataMember]
        public int VOIRating2VesselsCount { get; set; }
        [DataMember]
        public int VOIRating3VesselsCount { get; set; }
        [DataMember]
        public int VOIRating4VesselsCount { get; set; }
        [DataMember]
        public int VOIRating5VesselsCount { get; set; }
    }
}
