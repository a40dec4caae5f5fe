/*
 * Holds first-aid and condition answers for a passenger report: four yes/no flags, and the person
 * who gave first aid as an identifier, a CrwIdTp value and a forename and surname.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class PassengerDoctorsReport
    {
        /// <summary>
        /// Plain bools, so an omitted answer deserializes as false and cannot be told apart from a
        /// real no.
        /// </summary>
        [DataMember]
        public bool IsFirstAidAdministered { get; set; }
        [DataMember]
        public string FirstAidAdministeredBy { get; set; }
        [DataMember]
        public string FirstAidAdministeredByCrwIdTp { get; set; }
        [DataMember]
        public string FirstAidAdministeredByForename { get; set; }
        [DataMember]
        public string FirstAidAdministeredBySurname { get; set; }
        [DataMember]
        public bool IsResuscitationEquipmentAvailable { get; set; }
        [DataMember]
        public bool HasConsumedDrugOrAlcohol { get; set; }
        [DataMember]
        public bool HasSpectacle { get; set; }
    }
}
