/*
 * Single work-and-rest error: a description and short code, the HalfHour, TimeSpan and HourCount
 * values, a week-level flag, and WetId and WktId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class CrewErrors
    {
        [DataMember]
        public string ErrorDescription { get; set; }
        [DataMember]
        public int HalfHour { get; set; }
        /// <summary>
        /// The property is named TimeSpan and has type TimeSpan. DataContractSerializer writes it
        /// as an XML duration string.
        /// </summary>
        [DataMember]
        public TimeSpan TimeSpan { get; set; }
        [DataMember]
        public string ErrorShortCode { get; set; }
        [DataMember]
        public bool IsWeekError { get; set; }
        [DataMember]
        public string WetId { get; set; }
        [DataMember]
        public string WktId { get; set; }
        [DataMember]
        public int HourCount { get; set; }
    }
}
