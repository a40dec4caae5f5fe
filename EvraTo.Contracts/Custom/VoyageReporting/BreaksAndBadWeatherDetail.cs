/*
 * Bundles the breaks recorded on one sea passage, identified by SpaId, with that passage's maximum
 * and charter wind force and swell length. Wind force is carried as text and as a scale number,
 * and swell length as a value and as a description.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class BreaksAndBadWeatherDetail
    {
        [DataMember]
        public string CharterSeaPassageSwellLengthDescription { get; set; }
        /// <summary>
        /// ListOfBreaks stays null unless it is set, so consumers must handle a null list as well
        /// as an empty one.
        /// </summary>
        [DataMember]
        public List<VoyageActivityDelay> ListOfBreaks { get; set; }
        [DataMember]
        public string MaxSeaPassageSwellLengthDescription { get; set; }
        [DataMember]
        public int? MaxSeaPassageWindForceScale { get; set; }
        [DataMember]
        public int? CharterSeaPassageWindForceScale { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string MaxSeaPassageWindForce { get; set; }
        [DataMember]
        public string MaxSeaPassageSwellLength { get; set; }
        [DataMember]
        public string CharterSeaPassageWindForce { get; set; }
        [DataMember]
        public string CharterSeaPassageSwellLength { get; set; }
    }
}
