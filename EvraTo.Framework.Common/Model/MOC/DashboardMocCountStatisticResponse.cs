/*
 * Returns three nullable dashboard counts for MOC items. The members keep camelCase names, and
 * each is serialized under its name as it stands.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.MOC
{
    [DataContract]
    public class DashboardMocCountStatisticResponse
    {
        [DataMember]
        public int? approvalPendingCount { get; set; }
        [DataMember]
        public int? finalApprovalPending { get; set; }
        [DataMember]
        public int? requestForChangeCount { get; set; }
    }
}
