/*
 * Pair of string ids, CrwId and WktId, both null when absent from the message.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class SaveCrewWorkingListDetails
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string WktId { get; set; }
    }
}
