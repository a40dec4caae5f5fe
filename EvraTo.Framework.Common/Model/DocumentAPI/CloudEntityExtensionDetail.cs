/*
 * Groups an extension string with DetName, DetGroupName, an EtxId and an int CteMaxUploadSize for
 * one entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudEntityExtensionDetail
    {
        [DataMember]
        public string DetExtension { get; set; }
        [DataMember]
        public string DetName { get; set; }
        /// <summary>
        /// Not nullable, so an unset size reads as zero.
        /// </summary>
        [DataMember]
        public int CteMaxUploadSize { get; set; }
        [DataMember]
        public string DetGroupName { get; set; }
        [DataMember]
        public string EtxId { get; set; }
    }
}
