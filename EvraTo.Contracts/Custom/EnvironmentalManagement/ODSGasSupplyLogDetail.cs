/*
 * Describes one ODS gas supply to a vessel as serialisable data. It carries the port, berth,
 * remarks and discharge method, and nests the purchase order links and the per-part supply lines,
 * each with its own serial number detail.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class ODSGasSupplyLogDetail
    {
        /// <summary>
        /// Purchase order associations for the supply. The list stays null unless it is assigned.
        /// </summary>
        [DataMember]
        public List<VesModuleAssociationDetail> PurchaseOrderLinkingDetail { get; set; }
        [DataMember]
        public List<ODSGasSupplytoShipDetail> SupplyToShipDetail { get; set; }
        [DataMember]
        public string DischargeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// Named PrtId here, where the landing log uses PortId. Mapping code must use each class's
        /// own name.
        /// </summary>
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string BerthName { get; set; }
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset value reads as the enum's zero member.
        /// </summary>
        [DataMember]
        public DischargeMethod DischargeMethod { get; set; }
        [DataMember]
        public int EntCode { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
    }
}
