/*
 * Carries one charter's cruise details for serialization: StartDate and EndDate beside a separate
 * CPStartDate and CPEndDate pair, head counts for passengers, crew and project crew, attachment
 * and order counts, and charter identifier strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageCharterCruiseDetail
    {
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public int? NumberOfPassengers { get; set; }
        [DataMember]
        public int? NumberOfCrew { get; set; }
        /// <summary>
        /// The counts are int?, so null means not provided and is distinct from 0; nothing here
        /// keeps them non-negative.
        /// </summary>
        [DataMember]
        public int? AttachmentCount { get; set; }
        [DataMember]
        public int? OrderCount { get; set; }
        [DataMember]
        public int? NumberOfProjectCrew { get; set; }
        [DataMember]
        public DateTime? CPEndDate { get; set; }
        [DataMember]
        public DateTime? CPStartDate { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string ChtChartererRef { get; set; }
        [DataMember]
        public string CharterType { get; set; }
    }
}
