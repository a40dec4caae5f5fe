/*
 * Bid request record holding engine data, a budget period, client and management details, vessel
 * figures, crew complement and a list of crew options. Measurements use double?, money uses
 * decimal?, and counts and years use int?, so each of them can be absent. Crew options are nested
 * as BidRequestsCrewOption items, and each item repeats the BidRequestId string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.BidRequestMainTypes
{
    [DataContract]
    public class BidRequestMain
    {
        [DataMember]
        public string AuxiliaryEngineMaker { get; set; }
        [DataMember]
        public double? AuxiliaryEngineMcr { get; set; }
        [DataMember]
        public string AuxiliaryEngineModel { get; set; }
        [DataMember]
        public bool? BidCba { get; set; }
        [DataMember]
        public DateTime? BidDueDate { get; set; }
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string BidRequestNumber { get; set; }
        [DataMember]
        public string BidSfownerName { get; set; }
        [DataMember]
        public string BrtId { get; set; }
        [DataMember]
        public string BtaId { get; set; }
        /// <summary>
        /// BudgetFrom and BudgetTo are dates, BudgetMonth is decimal? and BudgetYear is int?.
        /// Nothing here checks that they agree, for example that BudgetFrom is not after BudgetTo.
        /// </summary>
        [DataMember]
        public DateTime? BudgetFrom { get; set; }
        [DataMember]
        public decimal? BudgetMonth { get; set; }
        [DataMember]
        public DateTime? BudgetTo { get; set; }
        [DataMember]
        public int? BudgetYear { get; set; }
        [DataMember]
        public int? BuiltYear { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public int? CrewComplement { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public double? DeadWeight { get; set; }
        [DataMember]
        public double? HullValue { get; set; }
        [DataMember]
        public string Imonumber { get; set; }
        [DataMember]
        public bool? IsDirectEmployment { get; set; }
        [DataMember]
        public string MainEngineMaker { get; set; }
        [DataMember]
        public double? MainEngineMcr { get; set; }
        [DataMember]
        public string MainEngineModel { get; set; }
        /// <summary>
        /// decimal keeps base-10 amounts exact, so a fee of 0.1 stays 0.1, unlike the double fields
        /// used for engine and hull figures.
        /// </summary>
        [DataMember]
        public decimal? ManagementFees { get; set; }
        [DataMember]
        public string ManagementTypeId { get; set; }
        [DataMember]
        public string MarineOperationsTechnicalOffice { get; set; }
        [DataMember]
        public int? NoOfVessels { get; set; }
        [DataMember]
        public string VesselGroupTypeId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string WatDescription { get; set; }
        [DataMember]
        public string WatId { get; set; }
        /// <summary>
        /// Null when absent from the payload. The items' BidRequestId values are not checked
        /// against this object's BidRequestId.
        /// </summary>
        [DataMember]
        public List<BidRequestsCrewOption> BidRequestsCrewOptions { get; set; }
    }
}
