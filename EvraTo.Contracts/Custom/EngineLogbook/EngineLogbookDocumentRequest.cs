/*
 * Requests documents by vessel id, SsmId and EtxId, with nullable FromDate and ToDate so that
 * either bound may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EngineLogbook
{
    [DataContract]
    public class EngineLogbookDocumentRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
