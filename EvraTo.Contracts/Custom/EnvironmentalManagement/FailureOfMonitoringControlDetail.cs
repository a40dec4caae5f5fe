/*
 * Bundles what belongs to a failure of monitoring control: the waste discharge detail, an oil
 * record, defects and defect links, additional details, discharge type and approval flag, and a
 * linked event.
 */
using EvraTo.Framework.Common.Model.Marine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class FailureOfMonitoringControlDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        /// <summary>
        /// This property has the containing class's own type, so events can nest. Under default
        /// data contract settings the serializer rejects an object graph that loops back on itself,
        /// so the chain must end in null.
        /// </summary>
        [DataMember]
        public FailureOfMonitoringControlDetail LinkedEventDetail { get; set; }
        [DataMember]
        public List<EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResponse> DefectDetail { get; set; }
        [DataMember]
        public OilRecord OilRecord { get; set; }
        [DataMember]
        public string DischargeTypeId { get; set; }
        [DataMember]
        public bool IsAutoApproved { get; set; }
        [DataMember]
        public DischargeType? DischargeType { get; set; }
        [DataMember]
        public List<VesModuleAssociationDetail> DefectLinkingDetail { get; set; }
        [DataMember]
        public List<EnvironmentAdditionalDetailEventMappingResponse> AdditionalDetails { get; set; }
    }
}
