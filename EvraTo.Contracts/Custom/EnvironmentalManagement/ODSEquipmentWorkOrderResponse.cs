/*
 * Describes one work order row for ODS equipment as serialisable data. It joins job, schedule
 * interval, responsibility and one component attribute value.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class ODSEquipmentWorkOrderResponse
    {
        [DataMember]
        public string PsaId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string WOTypeShortCode { get; set; }
        [DataMember]
        public string WOTypeDescription { get; set; }
        /// <summary>
        /// Nullable, so a work order can be returned without a due date.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 when unset. Read it together with IntervalName.
        /// </summary>
        [DataMember]
        public int IntervalValue { get; set; }
        [DataMember]
        public string IntervalName { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
        [DataMember]
        public string ResponsibilityDescription { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MlaIdAttribute { get; set; }
        /// <summary>
        /// Held as a string whatever DataType says. Callers use DataType to decide how to read it.
        /// </summary>
        [DataMember]
        public string AttributeValue { get; set; }
        /// <summary>
        /// Nullable enum, so null means that no data type was supplied for the attribute.
        /// </summary>
        [DataMember]
        public ComponentParameterDataType? DataType { get; set; }
    }
}
