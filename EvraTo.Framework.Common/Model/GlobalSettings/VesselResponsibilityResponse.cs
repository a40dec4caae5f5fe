/*
 * Data contract returning the id of a user responsible for a vessel.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GlobalSettings
{
    [DataContract]
    public class VesselResponsibilityResponse
    {
        [DataMember]
        public string UserId { get; set; }
    }
}
