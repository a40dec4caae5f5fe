/*
 * Data contract for one travel-cost header row. It holds origin and destination countries and
 * airports with their states, a cost and currency, a validity start, deleted and archived flags,
 * and audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class TravelCostHeaderResponse
    {
        [DataMember]
        public string CntIdFrom { get; set; }
        [DataMember]
        public string CntIdTo { get; set; }
        [DataMember]
        public string AicIdFrom { get; set; }
        [DataMember]
        public string AicIdTo { get; set; }
        [DataMember]
        public string AirportFrom { get; set; }
        [DataMember]
        public string AirportTo { get; set; }
        /// <summary>
        /// TrcId has no DataMember attribute, so the data contract serializer leaves it out and a
        /// deserialized copy holds null here.
        /// </summary>
        public string TrcId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Cost is a double?, while the pay-scale amounts in these contracts use decimal?.
        /// </summary>
        [DataMember]
        public double? Cost { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// ValidFrom is nullable, and null means no start date was supplied.
        /// </summary>
        [DataMember]
        public DateTime? ValidFrom { get; set; }
        [DataMember]
        public string AirportFromState { get; set; }
        [DataMember]
        public string AirportToState { get; set; }
        [DataMember]
        public bool IsArchived { get; set; }
    }
}
