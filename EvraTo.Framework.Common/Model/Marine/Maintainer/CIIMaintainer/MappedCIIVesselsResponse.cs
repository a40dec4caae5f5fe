/*
 * Data contract for one mapped vessel row with name, type, required CII and activity count.
 * RequiredCII is a non-nullable decimal, so a missing value reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer
{
    [DataContract]
    public class MappedCIIVesselsResponse
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string VesTypeID { get; set; }
        [DataMember]
        public string VesTypeDescription { get; set; }
        [DataMember]
        public decimal RequiredCII { get; set; }
        [DataMember]
        public int MappedActivitiesCount { get; set; }
    }
}
