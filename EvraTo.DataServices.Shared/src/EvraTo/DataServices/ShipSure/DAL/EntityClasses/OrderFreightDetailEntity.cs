/*
 * An LLBLGen Pro entity for a freight detail row: airway bill numbers, notes, piece count, total
 * CBM, weight, updater and update time, a row Guid, and links to its freight header and transport
 * mode entities.
 */
using System;
using System.Runtime.Serialization;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    [DataContract]
    public class OrderFreightDetailEntity : EntityBase2
    {
        [DataMember]
        public string OfhId { get; set; }
        [DataMember]
        public string OtdHouseAwb { get; set; }
        [DataMember]
        public string OtdId { get; set; }
        [DataMember]
        public string OtdMasterAwb { get; set; }
        [DataMember]
        public string OtdNotes { get; set; }
        [DataMember]
        public int? OtdPieces { get; set; }
        [DataMember]
        public decimal? OtdTotalCbm { get; set; }
        [DataMember]
        public string OtdUpdatedBy { get; set; }
        [DataMember]
        public DateTime OtdUpdatedOn { get; set; }
        [DataMember]
        public decimal? OtdWeight { get; set; }
        [DataMember]
        public Guid Rowguid { get; set; }
        [DataMember]
        public string TmdId { get; set; }
        /// <summary>
        /// Related entity objects that sit beside the OfhId and TmdId strings; nothing in this
        /// class keeps them in step.
        /// </summary>
        [DataMember]
        public OrderFreightHeaderEntity OrderFreightHeader { get; set; }
        [DataMember]
        public TransportModeEntity TransportMode { get; set; }
        /// <summary>
        /// Plain bool flag, false unless set.
        /// </summary>
        [DataMember]
        public bool ByPassAutoAuditing { get; set; }
    }
}
