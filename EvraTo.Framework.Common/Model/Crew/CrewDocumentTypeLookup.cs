/*
 * Data contract for a document type lookup entry with an expiry length, its unit and a
 * forced-expiry flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewDocumentTypeLookup
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string DocExpiryLengthUnit { get; set; }
        /// <summary>
        /// A double, so fractional lengths such as 1.5 fit; DocExpiryLengthUnit is free text and
        /// nothing here checks it against the length.
        /// </summary>
        [DataMember]
        public double DocExpiryLength { get; set; }
        [DataMember]
        public bool IsForceExpiry { get; set; }
    }
}
