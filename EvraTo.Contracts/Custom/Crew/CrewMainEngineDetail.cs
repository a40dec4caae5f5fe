/*
 * Data contract describing a vessel's main engine by id and a design type description, with
 * particular-type and engine-category ids, each paired with its description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMainEngineDetail
    {
        [DataMember]
        public string MainEngineId { get; set; }
        [DataMember]
        public string VeselPartDesignTypeDescription { get; set; }
        [DataMember]
        public string ParticularTypeId { get; set; }
        [DataMember]
        public string ParticularTypeDescription { get; set; }
        [DataMember]
        public string EngineCategoryId { get; set; }
        [DataMember]
        public string EngineCategoryDescription { get; set; }
    }
}
