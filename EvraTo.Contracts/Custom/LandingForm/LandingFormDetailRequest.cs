/*
 * Filters a vessel's landing forms by status and type id lists, description and a date range, with
 * two nullable switches for forms with or without a port. FromDate and ToDate are not nullable, so
 * omitted dates arrive as DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class LandingFormDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool? GetLandingFormWithPort { get; set; }
        [DataMember]
        public bool? GetLandingFormWithoutPort { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public List<string> TypeIds { get; set; }
    }
}
