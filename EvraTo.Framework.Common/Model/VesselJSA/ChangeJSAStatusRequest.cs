/*
 * Serializable request setting one job to a JSAStatus with a remark; an unset Status serializes as
 * the enum's zero value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.VesselJSA
{
    [DataContract]
    public class ChangeJSAStatusRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public JSAStatus Status { get; set; }
    }
}
