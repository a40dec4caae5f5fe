/*
 * Combines a CurrentDate with a UserMenuItem value in one request; CurrentDate is
 * DateTime.MinValue unless the sender sets it.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetVoyageLandingPageDetailRequest
    {
        [DataMember]
        public DateTime CurrentDate { get; set; }
        [DataMember]
        public UserMenuItem ItemType { get; set; }
    }
}
