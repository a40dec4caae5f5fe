/*
 * Describes one ODS gas landing event for a vessel at a port as serialisable data. It nests the
 * landed inventory items in LandedItemDetail and the per-part breakdown, as
 * ODSGasSupplytoShipDetail entries, in PartDetail.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class ODSGasLandingLogDetail
    {
        [DataMember]
        public string DischargeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string Berth { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string EntId { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset value reads as the enum's zero member and not as missing.
        /// </summary>
        [DataMember]
        public DischargeMethod DischargeMethod { get; set; }
        [DataMember]
        public bool CreateEventUsingLandingForm { get; set; }
        [DataMember]
        public int EntCode { get; set; }
        /// <summary>
        /// Stays null unless it is assigned. Readers must check for null before they iterate.
        /// </summary>
        [DataMember]
        public List<LandedInventoryItemForODSResponse> LandedItemDetail { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        /// <summary>
        /// Uses the same part detail type as the supply log, so a part's serial number records take
        /// the same form on landing and on supply.
        /// </summary>
        [DataMember]
        public List<ODSGasSupplytoShipDetail> PartDetail { get; set; }
    }
}
