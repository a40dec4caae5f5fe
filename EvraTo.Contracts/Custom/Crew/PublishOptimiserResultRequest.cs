/*
 * Requests publication of an optimiser result, identified by RequestId and narrowed to lists of
 * vessel ids and planning cell ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PublishOptimiserResultRequest
    {
        [DataMember]
        public string RequestId { get; set; }
        /// <summary>
        /// Neither list has an initializer, so each is null unless it is set.
        /// </summary>
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public List<string> PlanningCellIds { get; set; }
        [DataMember]
        public bool IsCalledForPublish { get; set; }
    }
}
