/*
 * Defines one attribute type within a group: its data type, input mask, field size, default value,
 * validation rule, nullability and multiplicity, contact visibility, active state, last update and
 * a list of lookup values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class AttributeTypeDetail
    {
        [DataMember]
        public string AttributeTypeId { get; set; }
        [DataMember]
        public string AttributeGroupId { get; set; }
        [DataMember]
        public string AttributeGroupDesc { get; set; }
        [DataMember]
        public string AttributeTypeDesc { get; set; }
        /// <summary>
        /// The data type is carried twice, as an int id and as a description string; this class
        /// does not keep the two in step.
        /// </summary>
        [DataMember]
        public int AttributeTypeDataTypeId { get; set; }
        [DataMember]
        public string AttributeTypeDataTypeDesc { get; set; }
        [DataMember]
        public string AttributeTypeInputMask { get; set; }
        /// <summary>
        /// Nullable, so null means no size is given, which is distinct from a size of zero.
        /// </summary>
        [DataMember]
        public int? AttributeTypeFieldSize { get; set; }
        [DataMember]
        public bool IsNullable { get; set; }
        [DataMember]
        public bool IsMultiple { get; set; }
        [DataMember]
        public string AttributeTypeDefaultValue { get; set; }
        [DataMember]
        public string AttributeTypeValidationRule { get; set; }
        [DataMember]
        public bool IsShowOnContact { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedById { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// Stays null unless assigned; each entry is a crew attribute lookup detail for this type.
        /// </summary>
        [DataMember]
        public List<CrewAttributeLookupDetail> AttributeLookupList { get; set; }
    }
}
