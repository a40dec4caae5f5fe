/*
 * Holds the header fields for an unplanned work order's component: code, name, position, maker,
 * model, designer, an alternative number with its type, and an optional warranty date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class UnplannedWorkOrderHeaderDetail
    {
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Designer { get; set; }
        /// <summary>
        /// The alternative number's type and its value travel as two separate strings.
        /// </summary>
        [DataMember]
        public string AlternativeNumberType { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
    }
}
