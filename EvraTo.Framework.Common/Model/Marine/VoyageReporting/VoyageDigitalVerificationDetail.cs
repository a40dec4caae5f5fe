/*
 * Groups the data for digital verification: attribute values as
 * VoyageEventAttributeDetailsResponse rows, plus activity and event lists that share the
 * VoyageDigitalVerificationResponse shape.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Charter;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageDigitalVerificationDetail
    {
        [DataMember]
        public List<VoyageEventAttributeDetailsResponse> AttributeDetails { get; set; }
        [DataMember]
        public List<VoyageDigitalVerificationResponse> ActivityDetails { get; set; }
        [DataMember]
        public List<VoyageDigitalVerificationResponse> EventDetails { get; set; }
    }
}
