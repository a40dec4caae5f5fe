/*
 * Summarises one recruitment assessment test as a data contract, mostly as display strings.
 * TestScore is a nullable decimal, so an unscored test is null rather than 0. TestDate is a
 * non-nullable DateTime and defaults to DateTime.MinValue when not set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewRankTypes
{
    [DataContract]
    public class CrewRecruitmentAssessmentSummary
    {
        [DataMember]
        public string TestId { get; set; }
        [DataMember]
        public string TestType { get; set; }
        [DataMember]
        public decimal? TestScore { get; set; }
        [DataMember]
        public string Categorisation { get; set; }
        [DataMember]
        public string ChartWork { get; set; }
        [DataMember]
        public string MandatoryQuestion { get; set; }
        [DataMember]
        public string RankTested { get; set; }
        [DataMember]
        public string TestPurpose { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string TestComments { get; set; }
        [DataMember]
        public DateTime TestDate { get; set; }
    }
}
