/*
 * Holds one folder's settings as a serializable data contract with no logic, and each [DataMember]
 * goes on the wire under its property name. Most flags are plain bool and read false when unset,
 * so only the two nullable members can tell an absent value from false or zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerFolderDetailsResponse
    {
        [DataMember]
        public bool? IsApplicableForAllOfficeUsers { get; set; }
        [DataMember]
        public int? DmLabelTypeId { get; set; }
        [DataMember]
        public string FolderId { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public bool IsSeniorOfficersOnly { get; set; }
        [DataMember]
        public bool IsAutoSubscribe { get; set; }
        [DataMember]
        public bool IsAutoDownload { get; set; }
        [DataMember]
        public bool IsOfficeOnly { get; set; }
        [DataMember]
        public string BreadCrumb { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DmSiteId { get; set; }
        [DataMember]
        public string ParentFolderId { get; set; }
        [DataMember]
        public bool IsApplicableToAllVessels { get; set; }
        [DataMember]
        public bool InheritParentFolderSettings { get; set; }
        [DataMember]
        public bool InheritVesselMapping { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 both when the count is zero and when the sender leaves it
        /// out.
        /// </summary>
        [DataMember]
        public int MappedOfficeUsersCount { get; set; }
        [DataMember]
        public bool ChangesAffectInSubFolders { get; set; }
        [DataMember]
        public bool HasChildFolders { get; set; }
        [DataMember]
        public bool IsControlledFolder { get; set; }
    }
}
