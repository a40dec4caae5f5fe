/*
 * Names an application by ApplicationId and ApplicationName. It also has an
 * IsCheckVersionForDownload flag, which reads false when the sender omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request
{
    [DataContract]
    public class ApplicationDetails
    {
        [DataMember]
        public string ApplicationId { get; set; }
        [DataMember]
        public string ApplicationName { get; set; }
        [DataMember]
        public bool IsCheckVersionForDownload { get; set; }
    }
}
