/*
 * Describes a payroll period: its PayId, name and PalIdStatus, start and end dates, current year,
 * pay days and an IsEditInitialBalance flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPeriodHeader
    {
        /// <summary>
        /// Both period dates are non-nullable, so an unset header carries DateTime.MinValue for
        /// each rather than null.
        /// </summary>
        [DataMember]
        public DateTime PayPeriodEndDate { get; set; }
        [DataMember]
        public DateTime PayPeriodStartDate { get; set; }
        [DataMember]
        public string PalIdStatus { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string PayName { get; set; }
        [DataMember]
        public string Avp_Id { get; set; }
        [DataMember]
        public string APSPeriodEttId { get; set; }
        [DataMember]
        public int PayCurrentYear { get; set; }
        [DataMember]
        public int PayDays { get; set; }
        [DataMember]
        public bool IsEditInitialBalance { get; set; }
    }
}
