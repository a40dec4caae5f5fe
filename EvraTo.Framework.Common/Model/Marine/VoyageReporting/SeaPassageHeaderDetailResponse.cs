/*
 * Response contract for sea-passage header data: vessel, position, voyage and charter ids and
 * names, plus charter and activity date ranges. All the dates are nullable, so an open or unknown
 * range stays null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class SeaPassageHeaderDetailResponse
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string VoyNumber { get; set; }
        [DataMember]
        public string CharterName { get; set; }
        [DataMember]
        public string CharterCruiseNo { get; set; }
        [DataMember]
        public DateTime? CharterFromDate { get; set; }
        [DataMember]
        public DateTime? CharterToDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// IsVesselLoadedFlag is bool? here, while VerificationAwtSignOffResponse has a plain bool
        /// isVesselLoadedFlag. Because the names differ in case, the two contracts do not share
        /// this member on the wire.
        /// </summary>
        [DataMember]
        public bool? IsVesselLoadedFlag { get; set; }
    }
}
