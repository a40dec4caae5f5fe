/*
 * Describes one landing form returned for an order: its reference, port and country, type, status
 * id, description and short code, item and package counts, and an optional landing date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class LandingFormsByOrderResponse
    {
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Nullable, so a form without a landing date deserializes as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LandingDate { get; set; }
        [DataMember]
        public string LandingFormReferenceNumber { get; set; }
        /// <summary>
        /// LandingItemCount and TotalPackages are non-nullable ints. A missing value arrives as 0
        /// and cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public int LandingItemCount { get; set; }
        [DataMember]
        public string LandingPortId { get; set; }
        [DataMember]
        public string LandingPortName { get; set; }
        [DataMember]
        public string LandingType { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string MlaIdType { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public int TotalPackages { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
