/*
 * Holds one component row for import onto a vessel: its parent, name, position, department,
 * designer, maker and model as id and name pairs, its alternate identifiers, its class data and
 * its warranty.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ImportComponentDetail
    {
        /// <summary>
        /// IdentityNumber is a plain int, so an unset value reads 0.
        /// </summary>
        [DataMember]
        public int IdentityNumber { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// ParentPtrId names a parent row, and null leaves the row with no parent set.
        /// </summary>
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string Department { get; set; }
        /// <summary>
        /// Designer, maker, model, department and alternate type each come as an id plus a name.
        /// Nothing here keeps each pair consistent, so an importer may receive only one of them.
        /// </summary>
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string AlternateName { get; set; }
        [DataMember]
        public string AlternateTypeId { get; set; }
        [DataMember]
        public string AlternateType { get; set; }
        [DataMember]
        public string AlternateNumber { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ClassSociety { get; set; }
        [DataMember]
        public string EquipmentClassName { get; set; }
        /// <summary>
        /// Warranty and WarrantyDate are set independently, so a true flag can arrive with a null
        /// date, and a date can arrive with a false flag.
        /// </summary>
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        [DataMember]
        public bool Warranty { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Identifier { get; set; }
    }
}
