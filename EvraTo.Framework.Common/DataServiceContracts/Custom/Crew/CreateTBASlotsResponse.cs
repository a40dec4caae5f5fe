/*
 * A serializable response row describing one slot for a rank in a department. It includes the
 * contract length and unit, the rotation count, the overlap days and the slot's start, end and
 * last dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class CreateTBASlotsResponse
    {
        [DataMember]
        public string BerthId { get; set; }
        /// <summary>
        /// The length is a nullable int, with its unit as text in ContractLengthUnit.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public DateTime? LastTBADate { get; set; }
        /// <summary>
        /// Rotation count and overlap days are nullable ints, so either may be unset rather than 0.
        /// </summary>
        [DataMember]
        public int? NumberOfRotations { get; set; }
        [DataMember]
        public int? OverlapDays { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        /// <summary>
        /// All three dates are nullable, so a slot can be sent without them.
        /// </summary>
        [DataMember]
        public DateTime? TBAEndDate { get; set; }
        [DataMember]
        public DateTime? TBAStartDate { get; set; }
    }
}
