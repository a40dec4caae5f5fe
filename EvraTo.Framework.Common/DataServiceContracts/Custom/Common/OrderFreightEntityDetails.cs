/*
 * A serializable data contract for one freight detail row: air waybills, notes, piece count,
 * volume, weight, ids and update stamp.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Common
{
    [DataContract]
    public class OrderFreightEntityDetails
    {
        [DataMember]
        public string OtdHouseAwb { get; set; }
        [DataMember]
        public string OtdMasterAwb { get; set; }
        [DataMember]
        public string OtdNotes { get; set; }
        /// <summary>
        /// Pieces, total CBM and weight are non-nullable, so omitted values arrive as 0.
        /// </summary>
        [DataMember]
        public int OtdPieces { get; set; }
        [DataMember]
        public decimal OtdTotalCbm { get; set; }
        [DataMember]
        public decimal OtdWeight { get; set; }
        [DataMember]
        public string TmdId { get; set; }
        [DataMember]
        public string OfhId { get; set; }
        [DataMember]
        public string OtdId { get; set; }
        [DataMember]
        public string OtdUpdatedBy { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so an unset value is sent as DateTime.MinValue rather
        /// than nil.
        /// </summary>
        [DataMember]
        public DateTime OtdUpdatedOn { get; set; }
        /// <summary>
        /// This plain bool is false unless the sender sets it.
        /// </summary>
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
