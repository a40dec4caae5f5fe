/*
 * Charter details: contact fields of the charter company plus the vessel, type, number and voyage
 * fields. Every member is serialized under its own name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortCharterDetail
    {
        [DataMember]
        public string CharterId { get; set; }
        [DataMember]
        public string CharterAddress { get; set; }
        [DataMember]
        public string CharterTelephoneNo { get; set; }
        [DataMember]
        public string CharterEmail { get; set; }
        [DataMember]
        public string CharterWebsite { get; set; }
        [DataMember]
        public string CharterCompanyCode { get; set; }
        [DataMember]
        public string CharterCompanyName { get; set; }
        [DataMember]
        public string CharterVesselId { get; set; }
        [DataMember]
        public string CharterVessel { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public string CharterNumber { get; set; }
        /// <summary>
        /// CharterVoyage is a nullable int and CharterVoyageCode a separate string; this type does
        /// not derive one from the other, so the two can disagree.
        /// </summary>
        [DataMember]
        public int? CharterVoyage { get; set; }
        [DataMember]
        public string CharterVoyageCode { get; set; }
    }
}
