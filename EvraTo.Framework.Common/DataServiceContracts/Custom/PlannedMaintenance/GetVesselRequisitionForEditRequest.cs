/*
 * Request to load a vessel requisition for editing, identified by CoyId and OrderNumber as
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetVesselRequisitionForEditRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
