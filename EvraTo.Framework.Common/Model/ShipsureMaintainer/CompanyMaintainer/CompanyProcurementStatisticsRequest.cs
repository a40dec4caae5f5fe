/*
 * Asks for a company's procurement statistics between FromDate and ToDate. Both dates are
 * non-nullable, so omitted ones arrive as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyProcurementStatisticsRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
