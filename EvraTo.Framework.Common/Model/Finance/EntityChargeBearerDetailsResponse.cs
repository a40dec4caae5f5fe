/*
 * Describes one entity charge bearer record, with company identifiers and name, the bearer value,
 * an isDeleted flag and created and updated audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntityChargeBearerDetailsResponse
    {
        /// <summary>
        /// These lower camel case property names are the serialized member names as written, so
        /// renaming any of them changes the wire contract.
        /// </summary>
        [DataMember]
        public int ccId { get; set; }
        [DataMember]
        public string cmpId { get; set; }
        [DataMember]
        public string cmpName { get; set; }
        [DataMember]
        public string coyId { get; set; }
        [DataMember]
        public string createdBy { get; set; }
        /// <summary>
        /// The created and updated timestamps are non-nullable. Only their names say UTC; nothing
        /// here enforces the DateTime kind.
        /// </summary>
        [DataMember]
        public DateTime createdOnUTC { get; set; }
        [DataMember]
        public string entChargeBearer { get; set; }
        [DataMember]
        public bool isDeleted { get; set; }
        [DataMember]
        public string updatedBy { get; set; }
        [DataMember]
        public DateTime updatedOnUTC { get; set; }
    }
}
