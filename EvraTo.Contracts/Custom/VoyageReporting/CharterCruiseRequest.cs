/*
 * Asks for the charters of VesId between StartDate and EndDate. Both dates are non-nullable, so an
 * unset one arrives as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class CharterCruiseRequest
    {
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
