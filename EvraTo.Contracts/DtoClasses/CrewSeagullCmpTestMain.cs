/*
 * Carries one test record as a data contract, with SctId and several other ids held as strings.
 * The Ask fields are nullable ints rather than text, SctScore is a nullable decimal and
 * SctCancelled is a nullable bool, so each can be absent. SctDate is non-nullable and defaults to
 * DateTime.MinValue when unset. RankDescription is a separate display value that sits beside
 * RnkId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewSeagullCmpTestMain
    {
        [DataMember]
        public int? AskChartWork { get; set; }
        [DataMember]
        public string AskLocation { get; set; }
        [DataMember]
        public int? AskMandQuestion { get; set; }
        [DataMember]
        public int? AskPurTest { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string JtpId { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string SccId { get; set; }
        [DataMember]
        public bool? SctCancelled { get; set; }
        [DataMember]
        public string SctComments { get; set; }
        [DataMember]
        public DateTime SctDate { get; set; }
        [DataMember]
        public string SctId { get; set; }
        [DataMember]
        public decimal? SctScore { get; set; }
        [DataMember]
        public string StyId { get; set; }
        [DataMember]
        public string TestType { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
    }
}
