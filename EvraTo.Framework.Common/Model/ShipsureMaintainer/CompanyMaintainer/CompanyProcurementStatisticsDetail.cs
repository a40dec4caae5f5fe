/*
 * Holds one count; CompanyProcurementStatisticsResponse groups these into lists.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyProcurementStatisticsDetail
    {
        [DataMember]
        public int Count { get; set; }
    }
}
