/*
 * Response data contract returning a maker id and model id pair.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewMstmainEnginesResponse
    {
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
    }
}
