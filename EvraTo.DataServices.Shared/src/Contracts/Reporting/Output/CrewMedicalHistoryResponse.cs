/*
 * Holds one row of a crew medical history report: description, date, expiry date, place, country
 * and vessel name, with both dates nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Output
{
    [DataContract]
    public class CrewMedicalHistoryResponse
    {
        [DataMember]
        public string MedicalDescription { get; set; }

        [DataMember]
        public DateTime? MedicalDate { get; set; }

        [DataMember]
        public DateTime? MedicalExpiryDate { get; set; }

        [DataMember]
        public string MedicalPlace { get; set; }

        [DataMember]
        public string MedicalCountry { get; set; }

        [DataMember]
        public string VesselName { get; set; }
    }
}
