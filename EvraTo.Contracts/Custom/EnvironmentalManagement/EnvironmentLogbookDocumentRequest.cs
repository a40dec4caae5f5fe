/*
 * Asks for logbook documents of one vessel and logbook type, narrowed by annexure, SsmId and
 * EtxId, over an optional FromDate to ToDate range whose ends are null when not given.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentLogbookDocumentRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LogbookTypeId { get; set; }
        [DataMember]
        public string AnnexureId { get; set; }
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
