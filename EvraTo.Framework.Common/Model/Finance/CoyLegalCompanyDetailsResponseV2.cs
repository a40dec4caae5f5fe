/*
 * One legal company link row that also carries audit and version fields: creator, updater, two UTC
 * timestamps, customer and schema ids, a version id and an active-version flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CoyLegalCompanyDetailsResponseV2
    {
        /// <summary>
        /// Here ccId is nullable, whereas CoyCompanyDetailsV2 declares it as a plain int.
        /// </summary>
        [DataMember]
        public int? ccId { get; set; }
        [DataMember]
        public string cmpId { get; set; }
        [DataMember]
        public string custCmpName { get; set; }
        [DataMember]
        public string legalCmpId { get; set; }
        [DataMember]
        public string coyId { get; set; }
        [DataMember]
        public bool isDeleted { get; set; }
        [DataMember]
        public bool activeVersion { get; set; }
        [DataMember]
        public string createdBy { get; set; }
        /// <summary>
        /// createdOnUTC and updatedOnUTC are non-nullable, so an unset time arrives as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime createdOnUTC { get; set; }
        [DataMember]
        public int customerId { get; set; }
        [DataMember]
        public int schemaId { get; set; }
        [DataMember]
        public string updatedBy { get; set; }
        [DataMember]
        public DateTime updatedOnUTC { get; set; }
        [DataMember]
        public int versionId { get; set; }
    }
}
