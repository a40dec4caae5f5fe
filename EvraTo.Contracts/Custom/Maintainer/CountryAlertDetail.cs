/*
 * One alert tied to a country: PatId, CountryId, PrtId and PrtName, title, description, and active
 * and deleted flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class CountryAlertDetail
    {
        [DataMember]
        public string PatId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// A non-nullable Guid here, unlike the nullable RowIdentifier on CountryDetail, so it
        /// cannot use null to signal that no value was sent.
        /// </summary>
        [DataMember]
        public Guid RowIdentifier { get; set; }
        [DataMember]
        public string PrtName { get; set; }
    }
}
