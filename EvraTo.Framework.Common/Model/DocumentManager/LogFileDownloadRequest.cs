/*
 * Carries three string ids, DmcId, VesselId and DmfId, as a data contract; none of them is checked
 * or required here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class LogFileDownloadRequest
    {
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DmfId { get; set; }
    }
}
