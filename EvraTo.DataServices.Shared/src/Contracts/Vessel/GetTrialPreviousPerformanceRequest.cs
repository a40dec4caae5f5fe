/*
 * Asks for earlier performance for one trial and engine, with a list of engine parameter strings.
 * An omitted list is null, not empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class GetTrialPreviousPerformanceRequest
    {
        [DataMember]
        public string TrialId { get; set; }
        [DataMember]
        public string EngineId { get; set; }
        [DataMember]
        public List<string> EngineParameter { get; set; }
    }
}
