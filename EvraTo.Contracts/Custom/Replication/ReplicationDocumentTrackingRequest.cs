/*
 * Filter for document tracking by status, date range, primary key and vessel; the dates are
 * nullable, but DocumentStatusId, IsImportRequest and VesselId are plain ints that are 0 when
 * omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationDocumentTrackingRequest
    {
        [DataMember]
        public int DocumentStatusId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public int IsImportRequest { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string PrimaryKeyValue { get; set; }
        [DataMember]
        public int VesselId { get; set; }
    }
}
