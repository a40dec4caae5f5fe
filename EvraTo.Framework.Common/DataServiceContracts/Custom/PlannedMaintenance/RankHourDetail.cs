/*
 * Serializable contract carrying a single crew rank identifier as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RankHourDetail
    {
        [DataMember]
        public string CrewRankId { get; set; }
    }
}
