/*
 * Carries the details of one office voyage number: delivery and redelivery dates, charterer and
 * charter id. The explicit DataMember Order values make DataContractSerializer write the five
 * members in order 1 to 5, not in alphabetical order.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class VoyageNumberDetails
    {
        [DataMember(Order = 1)]
        public string OfficeVoyageNumber { get; set; }

        /// <summary>
        /// DeliveryDate and RedeliveryDate are non-nullable, so they always hold a value.
        /// </summary>
        [DataMember(Order = 2)]
        public DateTime DeliveryDate { get; set; }

        [DataMember(Order = 3)]
        public DateTime RedeliveryDate { get; set; }

        [DataMember(Order = 4)]
        public string Charterer { get; set; }

        [DataMember(Order = 5)]
        public string CharterId { get; set; }
    }
}
