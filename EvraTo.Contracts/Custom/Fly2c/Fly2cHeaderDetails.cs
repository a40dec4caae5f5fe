/*
 * Header data for a Fly2c request about one vessel and lineup. It holds the vessel name and flag,
 * the change airport and airport id and name, nullable arrival and departure dates, and the port
 * with its country. The flag and the port country each come as an id or code, an Iso2 value and a
 * description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Fly2c
{
    [DataContract]
    public class Fly2cHeaderDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string Fly2cVesselName { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public string VesselFlagIso2 { get; set; }
        [DataMember]
        public string VesselFlagDesc { get; set; }
        [DataMember]
        public string ChangeAirport { get; set; }
        [DataMember]
        public DateTime? ArrivalDate { get; set; }
        [DataMember]
        public DateTime? DepartureDate { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortDesc { get; set; }
        [DataMember]
        public string PortCountryId { get; set; }
        [DataMember]
        public string PortCountryIso2 { get; set; }
        [DataMember]
        public string PortCountryDesc { get; set; }
        /// <summary>
        /// An error text carried in the same object as the data, so a header result can hold a
        /// message alongside, or in place of, its values.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public string AirportId { get; set; }
        [DataMember]
        public string AirportName { get; set; }
    }
}
