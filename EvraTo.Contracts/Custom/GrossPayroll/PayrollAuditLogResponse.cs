/*
 * Carries one audit log entry with event, description, updater and role, plus three timestamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollAuditLogResponse
    {
        /// <summary>
        /// All three DateTime members are non-nullable, so an unset one serializes as
        /// DateTime.MinValue; LogDateUTC is a separate value, and nothing here converts between
        /// them.
        /// </summary>
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string LogDescription { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string UpdatorRole { get; set; }
        [DataMember]
        public string PalStatusId { get; set; }
        [DataMember]
        public DateTime LogDateUTC { get; set; }
        [DataMember]
        public DateTime LogUpdatedDate { get; set; }
    }
}
