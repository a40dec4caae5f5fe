/*
 * Describes one budget line joined with budget or vessel details. It holds an account code, actual
 * and budget amounts each with its own currency, further nullable amounts, ids and names, vessel
 * attributes, a date range, and a year and month. Built and the amounts may be null. DeadWeight,
 * RCDays, ReportHeaderDate and Year always carry a value and default to 0 or DateTime.MinValue
 * when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class OperationalBudgetDetail
    {
        [DataMember]
        public string AccountCode { get; set; }
        /// <summary>
        /// ActualAmount and BudgetAmount each have their own currency member and no conversion
        /// happens here, so the two currencies must be checked before the amounts are compared.
        /// </summary>
        [DataMember]
        public decimal? ActualAmount { get; set; }
        [DataMember]
        public string ActualCurrency { get; set; }
        [DataMember]
        public decimal? AldaVanAmount { get; set; }
        [DataMember]
        public decimal? BCGAmount { get; set; }
        [DataMember]
        public string BGH_Id { get; set; }
        [DataMember]
        public string BidRequestOrIMONumber { get; set; }
        [DataMember]
        public decimal? BudgetAmount { get; set; }
        [DataMember]
        public string BudgetCurrency { get; set; }
        [DataMember]
        public string BudgetOffice { get; set; }
        [DataMember]
        public string BudgetOrVesselId { get; set; }
        [DataMember]
        public string BudgetOrVesselName { get; set; }
        [DataMember]
        public int? Built { get; set; }
        [DataMember]
        public string COY_Id { get; set; }
        [DataMember]
        public string ChartHeaderDescription { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public double DeadWeight { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Month is a nullable decimal while Year is a non-nullable int, so a row can have a year
        /// without a month but can never have a null year.
        /// </summary>
        [DataMember]
        public decimal? Month { get; set; }
        [DataMember]
        public int RCDays { get; set; }
        /// <summary>
        /// ReportHeaderDate is non-nullable, unlike StartDate and EndDate, so it reads as
        /// DateTime.MinValue when it is not sent.
        /// </summary>
        [DataMember]
        public DateTime ReportHeaderDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesselSubType { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public int Year { get; set; }
    }
}
