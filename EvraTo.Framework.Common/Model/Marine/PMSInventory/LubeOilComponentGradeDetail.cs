/*
 * One oil grade mapped to a component, with grade, brand and manufacturer details, a category, and
 * a list of GradeConsumableDetail items from the spares model. Its fields overlap
 * LubeOilGradeDetailsResponse, but the two are separate contracts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class LubeOilComponentGradeDetail
    {
        [DataMember]
        public string Grade { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public List<GradeConsumableDetail> MappedConsumables { get; set; }
        [DataMember]
        public int? ObrandId { get; set; }
        [DataMember]
        public string OilBrand { get; set; }
        [DataMember]
        public int? OilGradeId { get; set; }
        [DataMember]
        public string OilManufacturer { get; set; }
        [DataMember]
        public string LubeOilCategory { get; set; }
    }
}
