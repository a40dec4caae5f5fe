/*
 * Carries one row of linked detail for a crew response. It holds ids and descriptions for the Rcc,
 * request, crew, berth, vessel, rank and requirement status, plus contract length, dates, manager,
 * critical flag, nationalities and planning cell.
 */
using System;

namespace EvraTo.DataServices.ShipSure.DAL
{
    public class LinkedRRDetailForCrewResponse
    {
        public string RccId { get; set; }
        public string RequestId { get; set; }
        public string CrewId { get; set; }
        public string BerthId { get; set; }
        public string VesselId { get; set; }
        public string VesselName { get; set; }
        public string RankId { get; set; }
        public string RankDescription { get; set; }
        public string RankShortCode { get; set; }
        public string RequirementStatusId { get; set; }
        public string RequirementStatusDesc { get; set; }
        /// <summary>
        /// A bare number; ContractLengthUnit holds its unit as text, so both are needed to read it.
        /// </summary>
        public int? ContractLength { get; set; }
        public string ContractLengthUnit { get; set; }
        public DateTime? RequirementRaisedDate { get; set; }
        public string RequirementManger { get; set; }
        public DateTime? RequirementStartDate { get; set; }
        public bool? IsRequirementCritical { get; set; }
        public string Nationalities { get; set; }
        public string PlanningCell { get; set; }
    }
}
