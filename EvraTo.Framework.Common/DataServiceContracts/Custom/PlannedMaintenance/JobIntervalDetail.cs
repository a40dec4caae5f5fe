/*
 * Pairs a job's mapped component ids with its interval values. The value type is written in full
 * because no using directive imports its namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobIntervalDetail
    {
        [DataMember]
        public IEnumerable<string> MappedComponentIds { get; set; }
        [DataMember]
        public List<EvraTo.Contracts.Custom.PlannedMaintenance.JobIntervalValue> JobIntervalValue { get; set; }
    }
}
