/*
 * Wraps user task response data as an integer type id plus a UserTaskDataTypeDetails payload, a
 * type that declares no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UTResponseData
    {
        [DataMember]
        public int ResponseDataTypeId { get; set; }
        [DataMember]
        public UserTaskDataTypeDetails Details { get; set; }
    }
}
