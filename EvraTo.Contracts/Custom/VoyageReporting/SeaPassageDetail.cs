/*
 * Wraps one sea-passage entry for serialization: a FaopDetail entity, its EventXMLDetails, two
 * status flags and a free-text correction reason.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class SeaPassageDetail
    {
        [DataMember]
        public FaopDetail PosSeaPassageEntity { get; set; }
        [DataMember]
        public EventXMLDetails EventDetails { get; set; }
        [DataMember]
        public bool IsAcknowledged { get; set; }
        [DataMember]
        public bool IsDataCorrected { get; set; }
        /// <summary>
        /// Nothing ties ReasonForDataCorrection to IsDataCorrected; either can be set without the
        /// other.
        /// </summary>
        [DataMember]
        public string ReasonForDataCorrection { get; set; }
    }
}
