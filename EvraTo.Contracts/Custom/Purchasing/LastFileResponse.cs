/*
 * Name and date of the last file; the date is nullable, so a missing one stays null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class LastFileResponse
    {
        [DataMember]
        public string LastFilename { get; set; }
        [DataMember]
        public DateTime? LastFileDate { get; set; }
    }
}
