/*
 * Holds the filter for a crew validation query: lists of client, department, rank category,
 * validation type and vessel ids, plus a from and to date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewValidationRequest
    {
        /// <summary>
        /// None of the lists has an initializer, so an omitted filter arrives as null, not as an
        /// empty list.
        /// </summary>
        [DataMember]
        public List<string> CliIds { get; set; }
        [DataMember]
        public List<string> DepartmentIds { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public List<string> RankCategoryIds { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public List<string> ValidationTypeIds { get; set; }
        [DataMember]
        public List<string> VesIds { get; set; }
    }
}
