/*
 * Describes one measuring device on a vessel: its name, technical description, the sources it
 * applies to, an other-source text and a deletion flag. AppliedToSource is a list with a separate
 * nullable AppliedToFactor int, and IsChecked, AttributeName, BitValue, PropertyChanged and
 * IsExistingRecord travel as further flags and markers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class MeasuringEquipment
    {
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string TechnicalDescription { get; set; }
        [DataMember]
        public List<string> AppliedToSource { get; set; }
        [DataMember]
        public string OtherAppliedToSource { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public int? AppliedToFactor { get; set; }
        [DataMember]
        public string EmeId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsChecked { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public decimal? BitValue { get; set; }
        [DataMember]
        public string PropertyChanged { get; set; }
        [DataMember]
        public bool IsExistingRecord { get; set; }
    }
}
