/*
 * Describes one event log entry from a vessel. It holds the entry's text, comment, source
 * application, functionality, parameters, running page or procedure and stack trace, plus its log,
 * received, initial and review dates and its reviewer.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class EventLogDetail
    {
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string EventApplication { get; set; }
        /// <summary>
        /// EventLogId is a long, matching the List&lt;long&gt; of ids in EventLogsCommentRequest.
        /// </summary>
        [DataMember]
        public long EventLogId { get; set; }
        [DataMember]
        public string Functionality { get; set; }
        [DataMember]
        public string Parameter { get; set; }
        [DataMember]
        public string RunningPageOrProc { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public string StackTrace { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? ReceivedOn { get; set; }
        /// <summary>
        /// IsReviewed defaults to false when omitted, whereas ReviewedBy and ReviewedOn may be
        /// null.
        /// </summary>
        [DataMember]
        public bool IsReviewed { get; set; }
        [DataMember]
        public DateTime? InitialDate { get; set; }
        [DataMember]
        public string EventLogType { get; set; }
        [DataMember]
        public string ReviewedBy { get; set; }
        [DataMember]
        public DateTime? ReviewedOn { get; set; }
    }
}
