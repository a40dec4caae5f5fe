/*
 * Carries one auxiliary code record: an AuxId with its CodeType, ShortCode, Description and Notes,
 * plus an Active flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselGeneralAuxiliaryMain
    {
        /// <summary>
        /// Active is a nullable byte rather than a bool, so readers compare numbers and must handle
        /// null.
        /// </summary>
        [DataMember]
        public byte? Active { get; set; }
        [DataMember]
        public string AuxId { get; set; }
        [DataMember]
        public string CodeType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
    }
}
