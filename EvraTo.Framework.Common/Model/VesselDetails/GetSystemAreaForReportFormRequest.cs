/*
 * Carries a form ID and a vessel ID as strings in one serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetSystemAreaForReportFormRequest
    {
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
