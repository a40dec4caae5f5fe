/*
 * Carries one event for an external integration: identifiers, dates, raw EventJsonData, and typed
 * details in FaopEventDetail, NoonReportDetail and EospEventDetail.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class ExternalIntegrationResponse
    {
        [DataMember]
        public DateTime? LastUpdatedDate { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselReferenceId { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string EventId { get; set; }
        [DataMember]
        public string EventJsonData { get; set; }
        [DataMember]
        public SeaPassageDetail FaopEventDetail { get; set; }
        [DataMember]
        public NoonReportDetails NoonReportDetail { get; set; }
        [DataMember]
        public NoonReportDetails EospEventDetail { get; set; }
        /// <summary>
        /// PreviousEventDetails nests the previous event as another instance of this type. The
        /// chain ends at null, and because IsReference is not set, each level is written out in
        /// full.
        /// </summary>
        [DataMember]
        public ExternalIntegrationResponse PreviousEventDetails { get; set; }
    }
}
