/*
 * Links one user to a fund request contact record: the FrcId, FctId and FlnId, each id with a
 * description where one exists, the FltId, and the user's name and email.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundRequestContactDetails
    {
        [DataMember]
        public string FrcId { get; set; }
        [DataMember]
        public string FctId { get; set; }
        [DataMember]
        public string FctDescription { get; set; }
        /// <summary>
        /// UsrId and UserId are two separate members, each serialized under its own name.
        /// </summary>
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserEmail { get; set; }
        /// <summary>
        /// Plain bool, so it reads false when it is absent from a payload.
        /// </summary>
        [DataMember]
        public bool IsFrcDeleted { get; set; }
        [DataMember]
        public string FlnId { get; set; }
        [DataMember]
        public string FlnDescription { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
