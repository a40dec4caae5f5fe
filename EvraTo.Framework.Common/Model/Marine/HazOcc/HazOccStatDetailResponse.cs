/*
 * Response contract for one lookup entry: its LookupCode, IadId, IdaParent and short and long
 * descriptions, all carried as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class HazOccStatDetailResponse
    {
        [DataMember]
        public string IdaParent { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string IadId { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
