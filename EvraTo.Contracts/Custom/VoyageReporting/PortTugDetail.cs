/*
 * Tug detail contract: from and to dates, an optional deletion flag, the last updated event date
 * and a FaopOrMaxEventDate. Every member is nullable, so a new instance serializes all nulls.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortTugDetail
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public DateTime? LastUpdatedEventDate { get; set; }
        [DataMember]
        public DateTime? FaopOrMaxEventDate { get; set; }
    }
}
