/*
 * Returns one dry-dock search row. It carries the vessel, yard, port, country and office names, a
 * date window, the status, remarks, size, and counts of deliveries, defects and work orders.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class DrydockSearchResponse
    {
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        /// <summary>
        /// DeadWeight and the counts below are nullable ints, so null means not supplied and
        /// differs from 0.
        /// </summary>
        [DataMember]
        public int? DeadWeight { get; set; }
        [DataMember]
        public string DrydockId { get; set; }
        [DataMember]
        public int? ExpectedDeliveries { get; set; }
        /// <summary>
        /// FromDate and ToDate are separate nullable dates, and either one may be missing.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public int? NoOfDefects { get; set; }
        [DataMember]
        public int? NoOfWorkOrders { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// Held as text, not as a number.
        /// </summary>
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string TechnicalFleetName { get; set; }
        [DataMember]
        public string TechnicalOfficeName { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Yard holds text, while YardCmpId and YardId are separate id strings.
        /// </summary>
        [DataMember]
        public string Yard { get; set; }
        [DataMember]
        public string YardCmpId { get; set; }
        [DataMember]
        public string YardId { get; set; }
    }
}
