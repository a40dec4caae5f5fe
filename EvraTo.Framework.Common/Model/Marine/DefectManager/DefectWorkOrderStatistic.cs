/*
 * Data contract with the same Count, Statistic and Id members as DefectOverviewHeaderStatistic;
 * with no Order set they serialize alphabetically, whatever the declaration order.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectWorkOrderStatistic
    {
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public string Statistic { get; set; }
        [DataMember]
        public string Id { get; set; }
    }
}
