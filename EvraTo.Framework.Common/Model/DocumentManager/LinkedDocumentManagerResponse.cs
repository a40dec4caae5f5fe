/*
 * Holds one row of file, vessel, source and related ids, with who updated it and a nullable update
 * time, as a data contract with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class LinkedDocumentManagerResponse
    {
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string VmaSourcePkId { get; set; }
        [DataMember]
        public string VmaRelatedPkId { get; set; }
    }
}
