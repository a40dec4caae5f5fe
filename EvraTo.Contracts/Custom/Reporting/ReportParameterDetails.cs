/*
 * Full definition of one report parameter as exchanged over the data contract. It holds the
 * parameter's identifiers, control name, fetch and filter implementations, dependency, default
 * value, visibility and nullability flags, and its position in the sequence.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportParameterDetails
    {
        /// <summary>
        /// TempParameterId sits beside ParameterId as a separate plain string, and no relation
        /// between the two is enforced here.
        /// </summary>
        [DataMember]
        public string TempParameterId { get; set; }
        [DataMember]
        public string ControlName { get; set; }
        [DataMember]
        public string ParameterId { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string FetchImplementation { get; set; }
        [DataMember]
        public string FilterImplementation { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsSPParameter { get; set; }
        [DataMember]
        public string DefaultValue { get; set; }
        [DataMember]
        public string DependentOn { get; set; }
        [DataMember]
        public string DependentOnPropertyName { get; set; }
        [DataMember]
        public bool IsHidden { get; set; }
        [DataMember]
        public bool IsNullable { get; set; }
        [DataMember]
        public string ParameterReportId { get; set; }
        [DataMember]
        public string ParameterTitle { get; set; }
        [DataMember]
        public string ReportParameterTypeId { get; set; }
        /// <summary>
        /// SequenceNumber is a plain int, so an unset value arrives as 0, while SPIndex is
        /// nullable, which keeps null apart from index 0.
        /// </summary>
        [DataMember]
        public int SequenceNumber { get; set; }
        [DataMember]
        public int? SPIndex { get; set; }
    }
}
