/*
 * Serializable attribute row for lube oil: names an attribute by MlaIdAttribute with a source
 * type, grade, component, unit and LosId, holds its value as a nullable decimal or as text, and
 * adds a reason pair and a reading date. It is the element type of the grade lists in the save and
 * approve requests and in the grade consumption and supply details.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class LubeOilGradeConsumptionRobDetail
    {
        [DataMember]
        public string MlaIdSourceType { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string MlaIdAttribute { get; set; }
        /// <summary>
        /// Numeric and text values sit side by side; this class does not enforce that only one of
        /// them is filled.
        /// </summary>
        [DataMember]
        public decimal? AttributeNumericValue { get; set; }
        [DataMember]
        public string UnitId { get; set; }
        [DataMember]
        public string LosId { get; set; }
        [DataMember]
        public DateTime? ReadingDate { get; set; }
        [DataMember]
        public string LorId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string AttributeTextValue { get; set; }
        [DataMember]
        public string MlaIdReason { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string UnitDescription { get; set; }
    }
}
