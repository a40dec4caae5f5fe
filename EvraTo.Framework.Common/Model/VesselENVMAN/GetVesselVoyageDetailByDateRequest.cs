/*
 * Pairs a vessel ID with a CurrentDate that is DateTime.MinValue unless the sender sets it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselENVMAN
{
    [DataContract]
    public class GetVesselVoyageDetailByDateRequest
    {
        [DataMember]
        public DateTime CurrentDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
