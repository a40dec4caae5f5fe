/*
 * Holds one file's fields as a serializable data contract with no behaviour of its own. Every
 * property is a [DataMember] with no explicit Name or Order, so its wire name is the property
 * name, and renaming any property changes the contract that both ends must share.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerFileDetailRequest
    {
        /// <summary>
        /// Null unless the sender sets it; each item is a DocManCloudFileTagRequest.
        /// </summary>
        [DataMember]
        public List<DocManCloudFileTagRequest> FileTags { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// Nullable, so it has three states: true, false, or null when the sender leaves it out.
        /// </summary>
        [DataMember]
        public bool? DMFApplicableForAllVessels { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string DmfDocRefNo { get; set; }
        [DataMember]
        public string DmfFileName { get; set; }
        [DataMember]
        public int? DmfFileProperties { get; set; }
        [DataMember]
        public string DmfFileType { get; set; }
        /// <summary>
        /// DmfIsDeleted, DmfIsRequested and DmfIsVesselSensitive are plain bools that default to
        /// false, so a missing flag reads the same as an explicit false.
        /// </summary>
        [DataMember]
        public bool DmfIsDeleted { get; set; }
        [DataMember]
        public bool DmfIsRequested { get; set; }
        [DataMember]
        public bool DmfIsVesselSensitive { get; set; }
        [DataMember]
        public string DmfNotes { get; set; }
        [DataMember]
        public DateTime? DmfRequestedTransferDate { get; set; }
        [DataMember]
        public string DmfTemplateId { get; set; }
        [DataMember]
        public string DmfTemplateName { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOnUTC { get; set; }
        [DataMember]
        public string VlkIdCriticality { get; set; }
        [DataMember]
        public string VlkIdStatus { get; set; }
        [DataMember]
        public string VlkIdVesselMappingType { get; set; }
    }
}
