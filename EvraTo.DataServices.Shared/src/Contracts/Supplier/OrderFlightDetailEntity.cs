/*
 * Serialisable shape of an order flight detail. It holds the flight number, the from and to places
 * with their codes, arrival and departure dates, update stamps, and a nested
 * OrderFreightDetailEntity.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

namespace EvraTo.DataServices.Shared.Contracts.Supplier
{
    [DataContract]
    public class OrderFlightDetailEntity
    {
        [DataMember]
        public string OfdFlightNo { get; set; }
        [DataMember]
        public string OfdFrom { get; set; }
        [DataMember]
        public string OfdFromCode { get; set; }
        [DataMember]
        public string OfdId { get; set; }
        [DataMember]
        public string OfdTo { get; set; }
        [DataMember]
        public string OfdToCode { get; set; }
        [DataMember]
        public string OfdUpdatedBy { get; set; }
        [DataMember]
        public string OtdId { get; set; }
        /// <summary>
        /// Nested freight detail that stays null unless the payload includes it.
        /// </summary>
        [DataMember]
        public OrderFreightDetailEntity OrderFreightDetail { get; set; }
        [DataMember]
        public bool IsValid { get; set; }
        [DataMember]
        public bool IsProcessing { get; set; }
        /// <summary>
        /// The non-nullable dates read as DateTime.MinValue when omitted.
        /// </summary>
        [DataMember]
        public DateTime OfdDateArv { get; set; }
        [DataMember]
        public DateTime OfdDateDep { get; set; }
        [DataMember]
        public DateTime OfdUpdatedOn { get; set; }
        /// <summary>
        /// An omitted Rowguid reads as Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid Rowguid { get; set; }
        [DataMember]
        public bool ByPassAutoAuditing { get; set; }
    }
}
