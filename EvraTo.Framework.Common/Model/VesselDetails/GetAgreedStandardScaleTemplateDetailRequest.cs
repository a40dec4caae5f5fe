/*
 * Carries an IssId and a VesselId as the two string keys of one request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetAgreedStandardScaleTemplateDetailRequest
    {
        [DataMember]
        public string IssId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
