/*
 * Carries a GrdId with nullable ObrandId and OilGradeId numbers and OilManufacturer, Grade and
 * OilBrand text as one serializable row; a missing id is null, not 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSSpares
{
    [DataContract]
    public class ConsumableGradeDetail
    {
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public int? ObrandId { get; set; }
        [DataMember]
        public int? OilGradeId { get; set; }
        [DataMember]
        public string OilManufacturer { get; set; }
        [DataMember]
        public string Grade { get; set; }
        [DataMember]
        public string OilBrand { get; set; }
    }
}
