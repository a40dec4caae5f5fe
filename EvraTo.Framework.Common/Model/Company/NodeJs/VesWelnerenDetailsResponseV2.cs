/*
 * Links a vessel id to a WelnerenId, an auxiliary code, a CoyId and a VmoId, with two date ranges:
 * management start and end, and purchasing start and end.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class VesWelnerenDetailsResponseV2
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public string AuxCode { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// Every date here is nullable, so either end of a range may be null; this class does not
        /// check that a start precedes its end.
        /// </summary>
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? VesselManagementPurchasingDateEnd { get; set; }
        [DataMember]
        public DateTime? VesselManagementPurchasingDateStart { get; set; }
        [DataMember]
        public string VmoId { get; set; }
    }
}
