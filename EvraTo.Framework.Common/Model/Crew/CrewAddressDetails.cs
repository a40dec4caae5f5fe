/*
 * Data contract for one address record, serialized member by member under each property name. It
 * nests a list of CrewAddresses and the Country and CountrySubDivisionISOCode objects beside the
 * flat identifiers CntId and SdcId, and nothing here keeps the nested objects and the identifiers
 * in step. No member sets Order, so DataContractSerializer writes members alphabetically, not in
 * declaration order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewAddressDetails
    {
        /// <summary>
        /// No initializer, so the list is null on a new instance and after deserializing a payload
        /// that omits it; iterating it without a null check throws NullReferenceException.
        /// </summary>
        [DataMember]
        public List<CrewAddresses> CrewAddresses { get; set; }
        /// <summary>
        /// Several address fields have a twin whose name ends in N, such as AddAddLine2 and
        /// AddAddLine2N; each twin is its own member and is set and serialized independently.
        /// </summary>
        [DataMember]
        public string AddAddLine1N { get; set; }
        [DataMember]
        public string AddAddLine2 { get; set; }
        [DataMember]
        public string AddAddLine2N { get; set; }
        [DataMember]
        public string AddAddLine3 { get; set; }
        [DataMember]
        public string AddAddLine3N { get; set; }
        /// <summary>
        /// The wire name is taken as written, AddAddline1 with a lowercase l, while its twin is
        /// AddAddLine1N; data contract member names are case sensitive.
        /// </summary>
        [DataMember]
        public string AddAddline1 { get; set; }
        [DataMember]
        public string AddCommentsN { get; set; }
        [DataMember]
        public string AddCountry { get; set; }
        [DataMember]
        public string AddPhoneNoN { get; set; }
        [DataMember]
        public string AddPostCode { get; set; }
        [DataMember]
        public string AddPostCodeN { get; set; }
        [DataMember]
        public string AddRegion { get; set; }
        [DataMember]
        public string AddRegionN { get; set; }
        [DataMember]
        public string AddTown { get; set; }
        [DataMember]
        public string AddTownN { get; set; }
        [DataMember]
        public bool? AddCancelled { get; set; }
        [DataMember]
        public string AddComments { get; set; }
        [DataMember]
        public string AddId { get; set; }
        [DataMember]
        public string AddPhoneNo { get; set; }
        [DataMember]
        public string AddUpdatedBy { get; set; }
        [DataMember]
        public DateTime? AddUpdatedOn { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public CountryDetails Country { get; set; }
        [DataMember]
        public CountrySubDivisionISOCodeDetails CountrySubDivisionISOCode { get; set; }
        [DataMember]
        public bool? IsFromPersonalDetailsLocal { get; set; }
        [DataMember]
        public string SdcId { get; set; }
        /// <summary>
        /// CadCancelled, CadPrimaryAddress, CrwId and LanId repeat names from CrewAddresses at this
        /// level, apart from the entries held in the CrewAddresses list.
        /// </summary>
        [DataMember]
        public bool CadCancelled { get; set; }
        /// <summary>
        /// A string here, whereas the CrewAddresses member of the same name is a bool, so values
        /// cannot be assigned between the two without a conversion.
        /// </summary>
        [DataMember]
        public string CadPrimaryAddress { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string LanId { get; set; }
    }
}
