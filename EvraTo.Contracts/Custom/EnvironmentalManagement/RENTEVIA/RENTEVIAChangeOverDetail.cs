/*
 * Describes the change-over state of one vessel's RENTEVIA entry: lat/long stages, tank detail,
 * and whether another change-over is needed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIAChangeOverDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RENTEVIADetailID { get; set; }
        [DataMember]
        public bool? IsFromChangeOver { get; set; }
        /// <summary>
        /// Plain bool that reads false when unset, while the nullable flags here can also be null.
        /// </summary>
        [DataMember]
        public bool IsExitChangeOverStageDataExists { get; set; }
        /// <summary>
        /// Stays null unless it is assigned.
        /// </summary>
        [DataMember]
        public List<RENTEVIALatitudeLongitudeDetail> ListOfRENTEVIALatitudeLongitudeDetail { get; set; }
        [DataMember]
        public RENTEVIATankDetail RENTEVIATankDetail { get; set; }
        [DataMember]
        public string AnotherChangeOverRemark { get; set; }
        /// <summary>
        /// Three states. AnotherChangeOverRemark carries the text that goes with it.
        /// </summary>
        [DataMember]
        public bool? IsAnotherChangeOverRequired { get; set; }
        [DataMember]
        public string EdlVoyageNo { get; set; }
        [DataMember]
        public DateTime? RenteviaEntyDate { get; set; }
        [DataMember]
        public string RenteviaRegionId { get; set; }
    }
}
