/*
 * One ROB reading for a daughter craft launch or return, linked by PdlId: an attribute, ROB type,
 * value, tank and grade, with their display names and the tank capacity.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DaughterLaunchReturnFuelROBDetailsRequest
    {
        [DataMember]
        public string PdrId { get; set; }
        [DataMember]
        public string PdlId { get; set; }
        [DataMember]
        public string AttributeId { get; set; }
        [DataMember]
        public string RobType { get; set; }
        /// <summary>
        /// Value and TankCapacity are nullable decimals. Nothing here compares Value with
        /// TankCapacity, so a reading above capacity is carried as given.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string GradeId { get; set; }
        /// <summary>
        /// A plain bool, so it reads as false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string DaughterVesselId { get; set; }
        [DataMember]
        public string MotherVesselId { get; set; }
        [DataMember]
        public string FuelTypeName { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public decimal? TankCapacity { get; set; }
        [DataMember]
        public string GradeName { get; set; }
    }
}
