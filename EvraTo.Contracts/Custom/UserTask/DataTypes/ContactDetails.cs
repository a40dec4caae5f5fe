/*
 * Holds a person's first name, surname, address, email and phone numbers. It is nested in
 * Appointment and also used directly in UTAdditionalData.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.UserTask.DataTypes
{
    [DataContract]
    public class ContactDetails
    {
        [DataMember]
        public string Address { get; set; }
        /// <summary>
        /// Both phone numbers are strings, so leading zeros and plus signs survive as sent.
        /// </summary>
        [DataMember]
        public string AlternateNumber { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string Firstname { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string Text { get; set; }
    }
}
