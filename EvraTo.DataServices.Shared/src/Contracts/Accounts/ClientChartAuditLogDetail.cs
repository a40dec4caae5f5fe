/*
 * Records one audit log entry for a client chart header as a data contract: the event, a message,
 * who made the change and in which role, and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class ClientChartAuditLogDetail
    {
        [DataMember]
        public string ClientChartHeaderId { get; set; }

        [DataMember]
        public string ActionMessage { get; set; }

        [DataMember]
        public string Event { get; set; }

        [DataMember]
        public string UpdatedBy { get; set; }

        [DataMember]
        public string UpdatorRole { get; set; }

        /// <summary>
        /// LogDate and LogDateUTC are two separate nullable timestamps. Either may be null, and the
        /// class does not derive one from the other.
        /// </summary>
        [DataMember]
        public DateTime? LogDate { get; set; }

        [DataMember]
        public DateTime? LogDateUTC { get; set; }
    }
}
