/*
 * Request for a work order's documents; IsVesselView defaults to false when the payload omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetDocumentsByPwoIdRequest
    {
        [DataMember]
        public bool IsVesselView { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
