/*
 * Holds a verifier's name, postal address, accreditation and statement for one vessel as string
 * data members, and is nested in VerifierAndMonitoringMethods as VerifierDetails.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class VerifierInformation
    {
        [DataMember]
        public string EviId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VerifierName { get; set; }
        [DataMember]
        public string AddressLine1 { get; set; }
        [DataMember]
        public string AddressLine2 { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string State { get; set; }
        /// <summary>
        /// CountryCode and Country are independent strings; nothing here derives one from the
        /// other, so callers set both.
        /// </summary>
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string Accreditation { get; set; }
        [DataMember]
        public string VerifierStatement { get; set; }
    }
}
