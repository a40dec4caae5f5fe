/*
 * Request that bundles a ReportLight with a vessel id, an optional AttributeType, a bookmark name,
 * an EtxId and a record date.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class ExternalDocumentImplementationRequest
    {
        [DataMember]
        public ReportLight ReportRequest { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public decimal? AttributeType { get; set; }
        [DataMember]
        public string BookmarkName { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        /// <summary>
        /// Not nullable, so when omitted it deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime RecordDate { get; set; }
    }
}
