/*
 * Describes one upcoming port activity for serialization: the ETA, port, country and vessel
 * identifiers, activity, charter and voyage fields, and an IsEditable flag. Apart from IsEditable,
 * every value-type member is nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class UpcomingPortActivityDetails
    {
        [DataMember]
        public DateTime? ETA { get; set; }
        /// <summary>
        /// CharterVoyageNumber is an int? while CharterNo and the other charter fields are strings,
        /// so it is the only numeric charter field.
        /// </summary>
        [DataMember]
        public int? CharterVoyageNumber { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CharterId { get; set; }
        [DataMember]
        public string CharterVessel { get; set; }
        [DataMember]
        public string CharterCompanyCode { get; set; }
        /// <summary>
        /// IsEditable is a plain bool and defaults to false, so a row whose sender never sets it
        /// arrives with the flag false.
        /// </summary>
        [DataMember]
        public bool IsEditable { get; set; }
        [DataMember]
        public string CharterNo { get; set; }
        [DataMember]
        public string CharterName { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string VoyCode { get; set; }
    }
}
