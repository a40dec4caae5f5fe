/*
 * Queries finance batches by process type and id over an optional date range. A null FromDate or
 * ToDate leaves that bound unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FinanceBatchRequest
    {
        [DataMember]
        public string BatchProcessType { get; set; }
        [DataMember]
        public string BatchProcessId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
