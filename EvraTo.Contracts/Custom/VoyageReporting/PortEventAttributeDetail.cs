/*
 * Serializable attribute row for a port event. It holds ROB type, attribute and grade ids with
 * names, an optional value and reason, a tank id, name and capacity, an event date, several other
 * ids, a SortIndex, and new, deleted, read-only and view-only flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortEventAttributeDetail
    {
        [DataMember]
        public string RobTypeId { get; set; }
        [DataMember]
        public string FuelTypeName { get; set; }
        [DataMember]
        public string AttributeId { get; set; }
        /// <summary>
        /// Value is decimal? and TankCapacity is float?. C# converts neither type implicitly to the
        /// other, so comparing them needs an explicit cast.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string GradeName { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsReadOnly { get; set; }
        [DataMember]
        public bool IsViewOnly { get; set; }
        [DataMember]
        public string PpeId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public int SortIndex { get; set; }
        [DataMember]
        public float? TankCapacity { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public bool IsNew { get; set; }
    }
}
