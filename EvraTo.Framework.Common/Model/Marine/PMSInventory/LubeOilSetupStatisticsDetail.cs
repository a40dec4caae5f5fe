/*
 * Three plain int counts for the lube oil setup summary, each 0 when absent. Nothing here requires
 * mapped plus pending to equal the total.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class LubeOilSetupStatisticsDetail
    {
        [DataMember]
        public int TotalRecordsCount { get; set; }
        [DataMember]
        public int MappedGradeCount { get; set; }
        [DataMember]
        public int PendingGradeCount { get; set; }
    }
}
