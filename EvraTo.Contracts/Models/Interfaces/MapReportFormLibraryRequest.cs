/*
 * Request that carries a single PgrId, which is null if the sender omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Models.Interfaces
{
    [DataContract]
    public class MapReportFormLibraryRequest
    {
        [DataMember]
        public string PgrId { get; set; }
    }
}
