/*
 * Holds only FromDate; being non-nullable, an unset value arrives as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselCertificateFilter
    {
        [DataMember]
        public DateTime FromDate { get; set; }
    }
}
