/*
 * ROB summary contract, with every member a decimal?. It holds EOSP, initial, final and Faop ROB,
 * and inbound, outbound and port consumption in both reported and Calculated forms. It also holds
 * bunkered and debunkered quantities and a capacity.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortRobSummary
    {
        [DataMember]
        public decimal? EospRob { get; set; }
        [DataMember]
        public decimal? InitialRob { get; set; }
        [DataMember]
        public decimal? FinalRob { get; set; }
        [DataMember]
        public decimal? FaopRob { get; set; }
        [DataMember]
        public decimal? InboundConumption { get; set; }
        [DataMember]
        public decimal? OutBoundConsumption { get; set; }
        [DataMember]
        public decimal? PortConsumption { get; set; }
        [DataMember]
        public decimal? BunkeredQty { get; set; }
        [DataMember]
        public decimal? Capacity { get; set; }
        [DataMember]
        public decimal? DeBunkeredQty { get; set; }
        /// <summary>
        /// The Calculated members sit beside the reported ones, but this class computes neither
        /// set. The two sets agree only as far as the filling code makes them.
        /// </summary>
        [DataMember]
        public decimal? CalculatedInboundConumption { get; set; }
        [DataMember]
        public decimal? CalculatedOutBoundConsumption { get; set; }
        [DataMember]
        public decimal? CalculatedPortConsumption { get; set; }
    }
}
