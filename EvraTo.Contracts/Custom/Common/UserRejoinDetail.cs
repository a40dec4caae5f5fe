/*
 * Carries a user id, identity document numbers and a date of birth alongside a new password
 * string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class UserRejoinDetail
    {
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string PCNNumber { get; set; }
        /// <summary>
        /// Nullable, so the date can be left out.
        /// </summary>
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string SeamanBookNumber { get; set; }
        [DataMember]
        public string PassportNumber { get; set; }
        [DataMember]
        public string NewPassword { get; set; }
    }
}
