/*
 * Environmental conditions for the entry identified by ImrId. Each condition is stored as an id
 * string, and free-text comments go alongside.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazoccEnvironmentDetail
    {
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// Every condition is an id rather than a value, so a consumer needs the matching lookup
        /// data to display it.
        /// </summary>
        [DataMember]
        public string WindDirectionId { get; set; }
        [DataMember]
        public string WindForceId { get; set; }
        [DataMember]
        public string WavesId { get; set; }
        [DataMember]
        public string SwellDirectionId { get; set; }
        [DataMember]
        public string SwellLengthId { get; set; }
        [DataMember]
        public string SwellHeightId { get; set; }
        [DataMember]
        public string WeatherId { get; set; }
        [DataMember]
        public string ShipsMotionId { get; set; }
        [DataMember]
        public string LightingAndNoiseId { get; set; }
        [DataMember]
        public string DeckSurfaceId { get; set; }
        [DataMember]
        public string AccessId { get; set; }
        /// <summary>
        /// Spelled VentilationtId. The property name is the serialized member name, so renaming it
        /// changes the contract seen by senders.
        /// </summary>
        [DataMember]
        public string VentilationtId { get; set; }
        [DataMember]
        public string HouseKeepingId { get; set; }
        [DataMember]
        public string PitchAndRollId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string VesselStabilizerId { get; set; }
    }
}
