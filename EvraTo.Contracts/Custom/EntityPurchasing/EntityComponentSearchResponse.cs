/*
 * Describes one component row returned by a search as a DataContract in which every property is a
 * DataMember. No member sets Name or Order, so each is serialized under its property name and in
 * default alphabetical order, and renaming a property changes the wire format.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityComponentSearchResponse
    {
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentNotes { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public string DesignType { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        /// <summary>
        /// As a plain bool this cannot carry an unknown value, and if it is absent from incoming
        /// data it stays false.
        /// </summary>
        [DataMember]
        public bool IsCriticalComponent { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ParentEppId { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public bool IsActiveComponent { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
    }
}
