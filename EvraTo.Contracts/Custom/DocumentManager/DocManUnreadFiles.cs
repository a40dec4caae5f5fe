/*
 * Data contract for one document-manager file read record: file and folder names, vessel, office
 * and fleet, the reader, and the upload and read dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DocumentManager
{
    [DataContract]
    public class DocManUnreadFiles
    {
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string ReadBy { get; set; }
        [DataMember]
        public DateTime UploadedDate { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset ReadDate or UploadedDate deserializes as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ReadDate { get; set; }
    }
}
