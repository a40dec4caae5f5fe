/*
 * Returns one log entry: the event and description, the old and new values, and the user, role and
 * rank behind the change, time-stamped in both local time and UTC.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentLogResponse
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Event { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable, so a missing one arrives as DateTime.MinValue;
        /// LogDateLocal and LogDateUTC are set separately and not converted here.
        /// </summary>
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        [DataMember]
        public DateTime LogDateUTC { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string SvlId { get; set; }
    }
}
