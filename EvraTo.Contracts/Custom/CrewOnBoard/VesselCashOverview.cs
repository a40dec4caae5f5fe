/*
 * Carries one vessel cash total as a non-nullable decimal.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class VesselCashOverview
    {
        [DataMember]
        public decimal TotalAmount { get; set; }
    }
}
