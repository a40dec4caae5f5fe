/*
 * Describes one contact linked to a fleet record, with the contact's email, name and id, a contact
 * type id and description, and an IsDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRExternalAndClientContactDetails
    {
        [DataMember]
        public string FccEmail { get; set; }
        [DataMember]
        public string FccId { get; set; }
        [DataMember]
        public string FccName { get; set; }
        [DataMember]
        public string FctDescription { get; set; }
        [DataMember]
        public string FctId { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
