/*
 * Returns two lists of counts, one under IssuedRQF and one under IssuedPO; a list left out of the
 * response stays null rather than empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyProcurementStatisticsResponse
    {
        [DataMember]
        public List<CompanyProcurementStatisticsDetail> IssuedRQF { get; set; }
        [DataMember]
        public List<CompanyProcurementStatisticsDetail> IssuedPO { get; set; }
    }
}
