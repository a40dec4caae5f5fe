/*
 * Describes one voyage found by a search: its id, number and description, its begin and end dates,
 * its start and end ports with their country codes, and status values.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class VoyageSearchResponse
    {
        [DataMember]
        public string ShipVoyageNumber { get; set; }
        [DataMember]
        public DateTime? VoyageBeginning { get; set; }
        [DataMember]
        public DateTime? VoyageEnd { get; set; }
        [DataMember]
        public string VoyageId { get; set; }
        [DataMember]
        public string EndPortName { get; set; }
        [DataMember]
        public string StartPortName { get; set; }
        [DataMember]
        public string VoyageDescription { get; set; }
        [DataMember]
        public string EndPortCountryCode { get; set; }
        [DataMember]
        public string StartPortCountryCode { get; set; }
        [DataMember]
        public string VoyagePortBeginning { get; set; }
        [DataMember]
        public string VoyagePortEnd { get; set; }
        /// <summary>
        /// Only IsVoyageOrderApplicable is a bool; the closed, charter and completed values below
        /// are strings, so readers compare text rather than test a flag.
        /// </summary>
        [DataMember]
        public bool IsVoyageOrderApplicable { get; set; }
        [DataMember]
        public string VoyageClosed { get; set; }
        [DataMember]
        public string VoyageCharter { get; set; }
        [DataMember]
        public string VoyageCompleted { get; set; }
    }
}
