/*
 * Wraps a single EngineLogbookId string as a serializable response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes
{
    [DataContract]
    public class EngineLogbookLogDateResponse
    {
        [DataMember]
        public string EngineLogbookId { get; set; }
    }
}
