/*
 * Holds one row of a crew member's on-board service report, describing the vessel, the period, the
 * rank held and the company.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Output
{
    [DataContract]
    public class CrewOnBoardDetailsResponse
    {
        [DataMember]
        public string Vessel { get; set; }

        /// <summary>
        /// Tonnage, horse power, service days, months and built year are all strings. Formatting is
        /// decided by whoever fills the row, and any arithmetic on them needs parsing first.
        /// </summary>
        [DataMember]
        public string VesselDeadWeightTonnage { get; set; }

        [DataMember]
        public string VesselType { get; set; }

        /// <summary>
        /// Both dates are nullable, so a row can omit either one.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public string Reason { get; set; }

        [DataMember]
        public string Rank { get; set; }

        [DataMember]
        public string BreakHorsePower { get; set; }

        [DataMember]
        public string SeaServiceDays { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string VesselEngine { get; set; }

        [DataMember]
        public string Months { get; set; }

        [DataMember]
        public string VesselBuiltYear { get; set; }

        [DataMember]
        public string GrossTonnage { get; set; }

        [DataMember]
        public string VesselFlag { get; set; }

        [DataMember]
        public string Client { get; set; }

        [DataMember]
        public string VesselManagementType { get; set; }

        [DataMember]
        public string RankBudgeted { get; set; }
    }
}
