/*
 * One component row for lube oil setup. It gives component, system area, model, maker and designer
 * fields with their ids, plus a count of mapped grades and a system oil capacity.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class LubeOilComponentDetailResponse
    {
        /// <summary>
        /// Nullable, so a count that is not supplied is null rather than 0.
        /// </summary>
        [DataMember]
        public int? MappedGradesCount { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PptId { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string ManufacturerId { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string EdtId { get; set; }
        [DataMember]
        public string Designer { get; set; }
        /// <summary>
        /// Nullable decimal with no unit stated here.
        /// </summary>
        [DataMember]
        public decimal? SystemOilCapacity { get; set; }
    }
}
