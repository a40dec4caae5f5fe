/*
 * Request naming a PhaId and a pay-scale rank id, together with the list of rank ids to store as
 * that rank's equivalents.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class SavePayscaleRankEquivalentDetailsRequest
    {
        [DataMember]
        public string PhaId { get; set; }
        [DataMember]
        public string PayscaleRankId { get; set; }
        [DataMember]
        public List<string> EquivalentRankIds { get; set; }
    }
}
