/*
 * One restriction on a vessel certificate: a restriction type name, an operator string, optional
 * units and date, and vessel general type and type descriptions.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselCertificateRestrictions
    {
        [DataMember]
        public decimal? Units { get; set; }
        [DataMember]
        public DateTime? RestrictionDate { get; set; }
        [DataMember]
        public string VesselGeneralTypeDescription { get; set; }
        [DataMember]
        public string VesselTypeDescription { get; set; }
        [DataMember]
        public string Operator { get; set; }
        [DataMember]
        public string RestrictionTypeName { get; set; }
    }
}
