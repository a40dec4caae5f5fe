/*
 * DischargeType is nullable, so it can be left out. Method is a plain enum and falls back to its
 * zero value when unset.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetCargoWasteTypeRequest
    {
        [DataMember]
        public DischargeType? DischargeType { get; set; }
        [DataMember]
        public DischargeMethod Method { get; set; }
    }
}
