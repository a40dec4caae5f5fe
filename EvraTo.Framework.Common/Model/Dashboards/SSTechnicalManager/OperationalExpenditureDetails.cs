/*
 * Holds one vessel's operational expenditure row: client, office, fleet cell, budget, spending and
 * variance.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.SSTechnicalManager
{
    [DataContract]
    public class OperationalExpenditureDetails
    {
        [DataMember]
        public string ClientName { get; set; }
        /// <summary>
        /// CurrentBudget, CurrentSpending and Variance are ints, so they hold whole numbers only.
        /// Variance is sent as given and is not computed from the other two in this type.
        /// </summary>
        [DataMember]
        public int CurrentBudget { get; set; }
        [DataMember]
        public int CurrentSpending { get; set; }
        [DataMember]
        public string FleetCellDesc { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public int Variance { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
