/*
 * Asks for crew counts for a pay id over a period and a list of vessel ids, and the list is null
 * unless set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewCountRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public DateTime PeriodEndDate { get; set; }
        [DataMember]
        public DateTime PeriodStartDate { get; set; }
        [DataMember]
        public List<string> VesselId { get; set; }
    }
}
