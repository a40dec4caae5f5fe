/*
 * Carries one comment on a cloud file as a data contract, with ids, author and vessel fields,
 * acceptance and deletion flags, and an UpdatedOn time. UpdatedOn is non-nullable and defaults to
 * DateTime.MinValue when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class DocManCloudFileComments
    {
        [DataMember]
        public string AcceptedBy { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Both nested user objects have no data members, so they carry no values on the wire; only
        /// the id strings identify users.
        /// </summary>
        [DataMember]
        public DocManCloudFileCommentsTypes.UserDetail UserDetail { get; set; }
        [DataMember]
        public DocManCloudFileCommentsTypes.UserDetail1 UserDetail1 { get; set; }
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool IsAccepted { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
