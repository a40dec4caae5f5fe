/*
 * Holds the header details of one fund request: credit account, budget type, currency, fleet,
 * requested period, references, status, requested total and vessel counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRHeaderDetailsResponse
    {
        [DataMember]
        public string CrAccDesc { get; set; }
        [DataMember]
        public string CrAccId { get; set; }
        [DataMember]
        public string BudgetType { get; set; }
        [DataMember]
        public string BudgetTypeID { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// StartPeriod and EndPeriod are nullable, so an unset period arrives as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? EndPeriod { get; set; }
        /// <summary>
        /// ExcludedVesCount and VesselCount are separate nullable counts; nothing here relates one
        /// to the other.
        /// </summary>
        [DataMember]
        public int? ExcludedVesCount { get; set; }
        /// <summary>
        /// FRReference and ReferenceNo are two distinct string members, and both are serialized.
        /// </summary>
        [DataMember]
        public string FRReference { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public string ReferenceNo { get; set; }
        [DataMember]
        public DateTime? StartPeriod { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public decimal? TotalFundReq { get; set; }
        [DataMember]
        public int? VesselCount { get; set; }
    }
}
