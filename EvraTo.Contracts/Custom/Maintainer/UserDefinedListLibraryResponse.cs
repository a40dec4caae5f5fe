/*
 * Describes one user-defined list or one of its values, nesting values in ListValues, which reuses
 * this same type. Each node has ids, a sequence, color, usage counts and flags for findings,
 * attachments, comments and risk rating, plus extra detail held in a framework type. Most flags
 * are nullable, while IsDeleted, IsUsedInQuestion and IsActive default to false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class UserDefinedListLibraryResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ListName { get; set; }
        /// <summary>
        /// The element type is this class, so values are child instances of the same shape; the
        /// list may be null.
        /// </summary>
        [DataMember]
        public List<UserDefinedListLibraryResponse> ListValues { get; set; }
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string QalIdParent { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
        [DataMember]
        public int? Sequence { get; set; }
        [DataMember]
        public bool? IsFindingRequired { get; set; }
        [DataMember]
        public string ColorId { get; set; }
        [DataMember]
        public string ColorDescription { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsUsedInQuestion { get; set; }
        [DataMember]
        public int? TotalQuestionsMapped { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// IsCaptureRiskRating and RiskRating are both nullable and kept apart, and the class does
        /// not require a rating when the flag is set.
        /// </summary>
        [DataMember]
        public bool? IsCaptureRiskRating { get; set; }
        [DataMember]
        public decimal? RiskRating { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        [DataMember]
        public bool? IsAttachmentRequired { get; set; }
        [DataMember]
        public bool? IsCommentRequired { get; set; }
        /// <summary>
        /// A nested object from the framework contracts, named by its full namespace; it may be
        /// null.
        /// </summary>
        [DataMember]
        public EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer.AnswerListAdditionalDetails ListValueAdditionalDetails { get; set; }
    }
}
