/*
 * Data contract returned after a defect's COC and flag details are updated. It carries nullable
 * flags and dates, status ids, three counts and a list of linked module details.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    /// <summary>
    /// Only members marked DataMember are serialized. Each goes on the wire under its property
    /// name, so renaming a property changes the contract for existing clients.
    /// </summary>
    [DataContract]
    public class UpdateDefectCOCDetailsResponse
    {
        [DataMember]
        public string DWC_ID { get; set; }
        [DataMember]
        public DateTime? COCExpiryDate { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public DateTime? FlagExpiryDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// The nullable flags let a receiver tell a value that was never set (null) apart from an
        /// explicit false.
        /// </summary>
        [DataMember]
        public bool? IsFlagApprovalRequired { get; set; }
        [DataMember]
        public bool? HasInformedVesselFlag { get; set; }
        [DataMember]
        public bool? IsCOEIssued { get; set; }
        [DataMember]
        public bool? IsClassApprovalRequired { get; set; }
        [DataMember]
        public bool? HasInformedClassSociety { get; set; }
        [DataMember]
        public bool? IsCOCIssued { get; set; }
        [DataMember]
        public bool? IsRelevantClassStatusChanged { get; set; }
        [DataMember]
        public string COCStatusId { get; set; }
        [DataMember]
        public bool? IsFlagDispensationRequired { get; set; }
        [DataMember]
        public string FlagStatusId { get; set; }
        [DataMember]
        public bool? IsConditionOfClassRequired { get; set; }
        /// <summary>
        /// The counts are plain ints, so a count left out of the message deserializes as zero, not
        /// null.
        /// </summary>
        [DataMember]
        public int LinkFindingCount { get; set; }
        [DataMember]
        public int LinkCertificateCount { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        /// <summary>
        /// Nothing initializes this list, so it can be null when none is sent.
        /// </summary>
        [DataMember]
        public List<VesModuleAssociationDetail> LinkDetailList { get; set; }
    }
}
