/*
 * Bundles one piece of extra data for a user task, with a numeric type id and one slot for each
 * payload kind.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.UserTask.DataTypes
{
    [DataContract]
    public class UTAdditionalData
    {
        [DataMember]
        public string UTAdditionalDataId { get; set; }
        /// <summary>
        /// Nothing here ties this id to which payload slot is filled. Every slot may be null, or
        /// several may be set at once. The id reads 0 when omitted.
        /// </summary>
        [DataMember]
        public int AdditionalDataTypeId { get; set; }
        [DataMember]
        public Information Information { get; set; }
        [DataMember]
        public Appointment Appointment { get; set; }
        [DataMember]
        public ContactDetails ContactDetails { get; set; }
        [DataMember]
        public Document Document { get; set; }
        /// <summary>
        /// Wire names follow the property names, so this member travels as SignContract and the
        /// link below as Link, not under their type names.
        /// </summary>
        [DataMember]
        public HelloSignContract SignContract { get; set; }
        [DataMember]
        public SystemLink Link { get; set; }
        [DataMember]
        public AcceptReject AcceptReject { get; set; }
        [DataMember]
        public string TaskId { get; set; }
        [DataMember]
        public bool IsForDelete { get; set; }
    }
}
