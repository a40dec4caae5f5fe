/*
 * Serializable fleet entry carrying a FltId and its Description, both strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine
{
    [DataContract]
    public class FleetDetailResponse
    {
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
