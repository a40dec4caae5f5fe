/*
 * Data contract carrying a single primary key id as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewServiceOnBoardTypes
{
    [DataContract]
    public class PrimaryKeyGuidMapper
    {
        [DataMember]
        public string PrimaryKeyId { get; set; }
    }
}
