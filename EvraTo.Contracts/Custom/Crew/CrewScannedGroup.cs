/*
 * Pairs a document category type with a scanned-group id as a serializable record.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewScannedGroup
    {
        [DataMember]
        public string DocumentCategoryType { get; set; }
        [DataMember]
        public string DocumentScannedGroupId { get; set; }
    }
}
