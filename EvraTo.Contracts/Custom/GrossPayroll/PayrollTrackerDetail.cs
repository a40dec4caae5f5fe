/*
 * Describes one payroll tracker step: its PalIdStatus, whether it is completed, an optional
 * PalTrackerDate and a SortOrderNumber for ordering steps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollTrackerDetail
    {
        [DataMember]
        public string PalIdStatus { get; set; }
        [DataMember]
        public bool IsCompleted { get; set; }
        [DataMember]
        public DateTime? PalTrackerDate { get; set; }
        [DataMember]
        public int SortOrderNumber { get; set; }
    }
}
