/*
 * Links a parent table field to a child table field by their ids and names. It also carries the
 * relationship id and the active and checked flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class FieldRelationshipsDetail
    {
        [DataMember]
        public int ChildTableId { get; set; }
        [DataMember]
        public string ChildFieldName { get; set; }
        [DataMember]
        public string ChildTableName { get; set; }
        [DataMember]
        public string ParentFieldName { get; set; }
        [DataMember]
        public int ParentTableId { get; set; }
        [DataMember]
        public string ParentTableName { get; set; }
        [DataMember]
        public int FieldRealationShipID { get; set; }
        [DataMember]
        public int ParentFieldId { get; set; }
        [DataMember]
        public int ChildFieldId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// IsChecked and IsActive are plain bools, so an omitted flag reads as false.
        /// </summary>
        [DataMember]
        public bool IsChecked { get; set; }
    }
}
