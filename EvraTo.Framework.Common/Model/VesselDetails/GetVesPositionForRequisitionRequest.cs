/*
 * Sends a vessel ID and a non-nullable ExpectedDelieveryDate, which arrives as DateTime.MinValue
 * if the sender omits it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetVesPositionForRequisitionRequest
    {
        [DataMember]
        public DateTime ExpectedDelieveryDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
