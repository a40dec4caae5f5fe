/*
 * One stored preference entry: its id, name and string parameter value, tied to a user id and to
 * vessel, office and country ids, with a nullable creation date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class UserPreferenceCategoryDetailReposne
    {
        [DataMember]
        public string PcdId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ParameterValue { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
    }
}
