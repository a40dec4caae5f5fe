/*
 * Carries one break record and its list of fuel consumption attribute rows as a data contract.
 * Every property is a [DataMember], so each is written under its own property name, and renaming
 * one changes the serialized name. Most value fields are nullable, so a null stands for no value
 * given rather than zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    [DataContract]
    public class POSPortBreak
    {
        [DataMember]
        public string ActivityTypeName { get; set; }
        [DataMember]
        public string ActivityTypeNameId { get; set; }
        [DataMember]
        public string ActivityTypeNameType { get; set; }
        [DataMember]
        public decimal? ApprovedHrs { get; set; }
        [DataMember]
        public Guid BreakGuid { get; set; }
        /// <summary>
        /// BreakTime is stored on its own and is not derived from From and To.
        /// </summary>
        [DataMember]
        public TimeSpan? BreakTime { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public DateTime? From { get; set; }
        /// <summary>
        /// Each POSPortBreakAttributeData item also carries its own PpbId and VesId; nothing here
        /// checks that they match this break's values.
        /// </summary>
        [DataMember]
        public List<POSPortBreakAttributeData> FuelConsumptionsAttribute { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public byte? IsOutOfService { get; set; }
        [DataMember]
        public float? OutDistance { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string PlkIdBreakInPassageType { get; set; }
        [DataMember]
        public string PlkIdOffHireType { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PpbId { get; set; }
        [DataMember]
        public string PpbOutServ { get; set; }
        [DataMember]
        public string PpbSource { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string RecId { get; set; }
        [DataMember]
        public DateTime? To { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
