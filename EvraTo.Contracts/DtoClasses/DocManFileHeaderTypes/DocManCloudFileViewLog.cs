/*
 * Contract holding only a vessel id string for a file view log.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.DocManFileHeaderTypes
{
    [DataContract]
    public class DocManCloudFileViewLog
    {
        [DataMember]
        public string VesId { get; set; }
    }
}
