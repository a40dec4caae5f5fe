/*
 * Holds the result of that check: an optional date, a WorkAndRestStatus, and normal and overtime
 * hour counts, each nullable so absent values serialize as null.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OffSignersWorkAndRestCheckResponse
    {
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public WorkAndRestStatus? Status { get; set; }
        [DataMember]
        public decimal? NormalHourCount { get; set; }
        [DataMember]
        public decimal? OvertimeHourCount { get; set; }
    }
}
