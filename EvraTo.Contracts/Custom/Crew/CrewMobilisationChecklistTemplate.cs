/*
 * Describes a checklist template as a data contract. The three flags are plain bools, so any flag
 * missing from an incoming message reads as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMobilisationChecklistTemplate
    {
        [DataMember]
        public string MctId { get; set; }
        [DataMember]
        public string HtmId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
        /// <summary>
        /// The nationality ids and their description are two separate strings, and nothing here
        /// keeps them in step.
        /// </summary>
        [DataMember]
        public string Nationalities { get; set; }
        [DataMember]
        public string NationalitiesDesc { get; set; }
    }
}
