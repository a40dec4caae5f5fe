/*
 * Request data contract with maker, model and category ids, an IsActive flag defaulting to false
 * and an UpdatedBy string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewMstmainEnginesRequest
    {
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
    }
}
