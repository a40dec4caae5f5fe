/*
 * Carries the inputs for an external document download: attribute path, bookmark name, EtxId,
 * OwnerPassword, record date, vessel id and name, and a VesselReport in ReportDetails.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Document;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class DownloadExternalDocumentImplementationRequest
    {
        [DataMember]
        public string AttributePath { get; set; }
        [DataMember]
        public string BookmarkName { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public string OwnerPassword { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted RecordDate arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime RecordDate { get; set; }
        [DataMember]
        public VesselReport ReportDetails { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
