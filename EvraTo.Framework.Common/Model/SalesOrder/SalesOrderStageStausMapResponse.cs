/*
 * Pairs a StageId with a StatusId as one entry of a stage-to-status mapping.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderStageStausMapResponse
    {
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}
