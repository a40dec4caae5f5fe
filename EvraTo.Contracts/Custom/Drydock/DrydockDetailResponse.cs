/*
 * Returns one drydock record: country, port and yard, each as an id with its name, estimated and
 * actual start and end dates, remarks and two state flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Drydock
{
    [DataContract]
    public class DrydockDetailResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VdiId { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string YardId { get; set; }
        [DataMember]
        public string Yard { get; set; }
        /// <summary>
        /// All four start and end dates are nullable, so the actual dates can stay null while the
        /// estimates are set.
        /// </summary>
        [DataMember]
        public DateTime? EstimatedStartDate { get; set; }
        [DataMember]
        public DateTime? EstimatedEndDate { get; set; }
        [DataMember]
        public DateTime? ActualStartDate { get; set; }
        [DataMember]
        public DateTime? ActualEndDate { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// IsActive is a nullable bool and can be null. IsDeleted, by contrast, is a plain bool
        /// that defaults to false.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
    }
}
