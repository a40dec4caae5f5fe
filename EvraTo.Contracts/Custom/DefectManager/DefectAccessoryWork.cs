/*
 * Holds DalId, DawId and DwoId strings with a specific value and a deletion flag, as a
 * serializable contract. The flag defaults to false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectAccessoryWork
    {
        [DataMember]
        public string DalId { get; set; }
        [DataMember]
        public string SpecificValue { get; set; }
        [DataMember]
        public string DawId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
