/*
 * Holds GrdId, VivId, PartName, MunId and MunDesc, all strings that may be null, as one
 * serializable row; it shares only GrdId with ConsumableGradeDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSSpares
{
    [DataContract]
    public class GradeConsumableDetail
    {
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string MunDesc { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string MunId { get; set; }
    }
}
