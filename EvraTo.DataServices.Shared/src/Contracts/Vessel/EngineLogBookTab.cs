/*
 * One tab of an engine log book with its structure id, id, name and CompletionStatus.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class EngineLogBookTab
    {
        [DataMember]
        public string TabStructureId { get; set; }
        [DataMember]
        public string TabId { get; set; }
        [DataMember]
        public string TabName { get; set; }
        /// <summary>
        /// Non-nullable enum; an omitted status reads as its zero value.
        /// </summary>
        [DataMember]
        public CompletionStatus TabCompletionStatus { get; set; }
    }
}
