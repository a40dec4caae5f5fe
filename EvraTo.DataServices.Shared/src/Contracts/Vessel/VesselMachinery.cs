/*
 * Flat row describing one machinery component on a vessel: type, maker, designer, position, area
 * and details, plus a KeyPar, ValueName and Value triple, a run of short ids, a SeqOrder and a
 * Critical flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselMachinery
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PtrName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Maker { get; set; }
        /// <summary>
        /// Key, name and value are all strings, whatever kind of data they describe.
        /// </summary>
        [DataMember]
        public string KeyPar { get; set; }
        [DataMember]
        public string ValueName { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PpsId { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string Details { get; set; }
        [DataMember]
        public string Area { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string PtrManufacturerId { get; set; }
        [DataMember]
        public string EdtId { get; set; }
        [DataMember]
        public string PptId { get; set; }
        /// <summary>
        /// Plain int, so rows sent without an order all read 0.
        /// </summary>
        [DataMember]
        public int SeqOrder { get; set; }
        /// <summary>
        /// Defaults to false when the sender leaves it out.
        /// </summary>
        [DataMember]
        public bool Critical { get; set; }
    }
}
