/*
 * Serializable row for one grade's supply in a report: grade name, GradeTbnValue and category,
 * unit, supply quantity, an LorId, an order line count and the LubeOilGradeConsumptionRobDetail
 * rows of the supply in GradeSupplyData.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class LubeOilGradeSupplyDetail
    {
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string GradeName { get; set; }
        [DataMember]
        public decimal? GradeTbnValue { get; set; }
        [DataMember]
        public string VlkIdGradeCategory { get; set; }
        [DataMember]
        public string GradeCategory { get; set; }
        [DataMember]
        public string UnitId { get; set; }
        [DataMember]
        public string UnitDescription { get; set; }
        [DataMember]
        public decimal? Supply { get; set; }
        [DataMember]
        public string LorId { get; set; }
        /// <summary>
        /// OrderLinesCount is nullable, so a null count can be told apart from 0.
        /// </summary>
        [DataMember]
        public int? OrderLinesCount { get; set; }
        /// <summary>
        /// Null unless assigned.
        /// </summary>
        [DataMember]
        public List<LubeOilGradeConsumptionRobDetail> GradeSupplyData { get; set; }
    }
}
