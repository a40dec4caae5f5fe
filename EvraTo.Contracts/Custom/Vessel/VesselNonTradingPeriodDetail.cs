/*
 * Describes one period for a vessel as a data contract: estimated start and end dates, a maximum
 * postponement in days, port and country, remarks, a last-update stamp, and active and deleted
 * flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselNonTradingPeriodDetail
    {
        [DataMember]
        public DateTime? EstimatedEndDate { get; set; }
        [DataMember]
        public DateTime? EstimatedStartDate { get; set; }
        /// <summary>
        /// MaxPostponementDays is a nullable day count, and this class applies it to neither
        /// estimated date.
        /// </summary>
        [DataMember]
        public int? MaxPostponementDays { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string VdiId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// IsActive and IsDeleted are independent plain bools and default to false; nothing here
        /// stops both being true.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
