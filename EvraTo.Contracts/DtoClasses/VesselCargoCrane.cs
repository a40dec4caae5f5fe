/*
 * Describes a cargo crane: name, maker, model and designer strings, ids for the crane, the vessel
 * and two discharge holds, two nullable safe working loads and an IsDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselCargoCrane
    {
        [DataMember]
        public string CraneName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public decimal? SafeWorkingLoadPerCrane { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string EdtId { get; set; }
        /// <summary>
        /// Plain bool, so an omitted value reads false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string PptId { get; set; }
        [DataMember]
        public decimal? SafeWorkingLoadPerGrab { get; set; }
        [DataMember]
        public string VccId { get; set; }
        /// <summary>
        /// Two separate hold id strings that nothing here checks against each other or against any
        /// hold record.
        /// </summary>
        [DataMember]
        public string VchIdDischargeHold1 { get; set; }
        [DataMember]
        public string VchIdDischargeHold2 { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
    }
}
