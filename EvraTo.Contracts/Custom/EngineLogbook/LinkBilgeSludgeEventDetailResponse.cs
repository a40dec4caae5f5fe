/*
 * Describes one event with its ids, start and end positions and dates, port, tank, quantities and
 * status, in a form the data-contract serializer can carry.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EngineLogbook
{
    [DataContract]
    public class LinkBilgeSludgeEventDetailResponse
    {
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public string EnhId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Each position is split into a degree decimal, a minute decimal and a direction string,
        /// for both the start and end latitude and longitude. All the numbers are nullable, so a
        /// partial position can arrive with some parts null.
        /// </summary>
        [DataMember]
        public decimal? StartLatitudeDeg { get; set; }
        [DataMember]
        public decimal? StartLatitudeMin { get; set; }
        [DataMember]
        public string StartLatDirection { get; set; }
        [DataMember]
        public decimal? EndLatitudeDeg { get; set; }
        [DataMember]
        public decimal? EndLatitudeMin { get; set; }
        [DataMember]
        public string EndLatDirection { get; set; }
        [DataMember]
        public decimal? StartLongitudeDeg { get; set; }
        [DataMember]
        public decimal? StartLongitudeMin { get; set; }
        [DataMember]
        public string StartLongDirection { get; set; }
        [DataMember]
        public decimal? EndLongitudeDeg { get; set; }
        [DataMember]
        public decimal? EndLongitudeMin { get; set; }
        [DataMember]
        public string EndLongDirection { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string TankName { get; set; }
        /// <summary>
        /// InitialQuantity, FinalQuantity and Quantity are three independent nullable decimals.
        /// Nothing in this type derives Quantity from the other two.
        /// </summary>
        [DataMember]
        public decimal? InitialQuantity { get; set; }
        [DataMember]
        public decimal? FinalQuantity { get; set; }
        [DataMember]
        public decimal? Quantity { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        /// <summary>
        /// EntCode is a plain int and IsAtSea a plain bool, so they read 0 and false when absent,
        /// unlike the nullable members above.
        /// </summary>
        [DataMember]
        public int EntCode { get; set; }
        [DataMember]
        public bool IsAtSea { get; set; }
    }
}
