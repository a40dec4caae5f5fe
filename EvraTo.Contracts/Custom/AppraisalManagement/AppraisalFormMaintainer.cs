/*
 * Carries one appraisal form's header data with its rating scale; as a data contract, each
 * property is serialized under its own name, so renaming one changes the wire format.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalFormMaintainer
    {
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string VMSUrlLink { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false when the default or active state is not
        /// supplied.
        /// </summary>
        [DataMember]
        public bool? IsDefault { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string SubmittedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public DateTime? SubmittedOn { get; set; }
        [DataMember]
        public bool IsClientMapped { get; set; }
        /// <summary>
        /// Null rather than an empty list when the sender omits it.
        /// </summary>
        [DataMember]
        public List<AppraisalScaleFactor> AppraisalScaleFactor { get; set; }
    }
}
