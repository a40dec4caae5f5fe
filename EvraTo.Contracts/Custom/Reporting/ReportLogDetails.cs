/*
 * Serializable report log entry recording who acted, in what role, with what description, and
 * when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportLogDetails
    {
        /// <summary>
        /// Local and UTC times are separate nullable fields, so either may be absent, and nothing
        /// here ties one to the other.
        /// </summary>
        [DataMember]
        public DateTime? LocalDateTime { get; set; }
        [DataMember]
        public DateTime? UTCDateTime { get; set; }
        [DataMember]
        public string LogId { get; set; }
        [DataMember]
        public string ReportId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string User { get; set; }
        [DataMember]
        public string UserRole { get; set; }
    }
}
