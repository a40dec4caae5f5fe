/*
 * Carries one recharge or repair log entry for equipment: activity, voyage, discharge method,
 * dates, port and berth, component name, and a list of part supply details.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EquipmentRechargeRepairLogDetail
    {
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string DischargeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// This enum is non-nullable, so a missing value arrives as the enum's zero value.
        /// </summary>
        [DataMember]
        public DischargeMethod DischargeMethod { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string BerthName { get; set; }
        [DataMember]
        public string EntId { get; set; }
        /// <summary>
        /// This is a plain int alongside the string EntId; it defaults to 0.
        /// </summary>
        [DataMember]
        public int EntCode { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Activity { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        /// <summary>
        /// This list is null until assigned; each element is an ODSGasSupplytoShipDetail that is
        /// serialized as part of this entry.
        /// </summary>
        [DataMember]
        public List<ODSGasSupplytoShipDetail> PartDetail { get; set; }
    }
}
