/*
 * Holds an appointment payload: contact details, sender, subject, text, a URL, and start and end
 * times.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.UserTask.DataTypes
{
    [DataContract]
    public class Appointment
    {
        [DataMember]
        public ContactDetails ContactDetails { get; set; }
        /// <summary>
        /// UTC appears only in the names. DateTime? does not force a Kind, and nothing here
        /// converts the value.
        /// </summary>
        [DataMember]
        public DateTime? EndDateUTC { get; set; }
        [DataMember]
        public DateTime? StartDateUTC { get; set; }
        [DataMember]
        public string Sender { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public string Url { get; set; }
    }
}
