/*
 * Searches voyages for one vessel by voyage number and an optional date range; both dates are
 * nullable, so either bound may be left out.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class VoyageSearchRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsAdvancePortPlanning { get; set; }
        [DataMember]
        public string ShipVoyageNumber { get; set; }
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
    }
}
