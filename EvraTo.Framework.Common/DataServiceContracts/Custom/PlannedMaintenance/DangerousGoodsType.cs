/*
 * Data contract for one dangerous goods entry: its DglId, a parent DglId, a classification and a
 * description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DangerousGoodsType
    {
        [DataMember]
        public string DglParentId { get; set; }
        [DataMember]
        public string DglId { get; set; }
        [DataMember]
        public string DglClassification { get; set; }
        [DataMember]
        public string DglDescription { get; set; }
    }
}
