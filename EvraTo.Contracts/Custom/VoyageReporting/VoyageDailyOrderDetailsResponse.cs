/*
 * Returns one daily order for serialization: a StartDate and EndDate span, OrderedSpeed and
 * OrderedRPM as decimal, a list of VoyageDailyOrderFuelConsResponse and a PlkIdReason string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageDailyOrderDetailsResponse
    {
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public decimal? OrderedSpeed { get; set; }
        [DataMember]
        public decimal? OrderedRPM { get; set; }
        /// <summary>
        /// FuelConsumptionDetails is null until assigned, so callers need to check it before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.VoyageReporting.VoyageDailyOrderFuelConsResponse> FuelConsumptionDetails { get; set; }
        [DataMember]
        public string PlkIdReason { get; set; }
    }
}
