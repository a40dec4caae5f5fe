/*
 * Records acceptance of a mobilisation for a service: when the crew is ready, who mobilised them,
 * and an ExtId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class SaveMobilisationAcceptanceRequest
    {
        /// <summary>
        /// Nullable, so the ready date can be left out.
        /// </summary>
        [DataMember]
        public DateTime? CrewReadyOn { get; set; }
        [DataMember]
        public string ExtId { get; set; }
        [DataMember]
        public string MobilisedById { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
