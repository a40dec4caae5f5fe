/*
 * Filters RENTEVIA entries by charter, port, vessel, active flag and a date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIADetailRequest
    {
        [DataMember]
        public string CharterName { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset bound reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
