/*
 * Describes one emission source on a vessel: name, identification number, type, technical
 * description, rated power, Sfoc and installation year, the uncertainty level and its source,
 * monitoring methods, possible fuel types and the measuring equipment linked to it. It also
 * carries IsChecked, BitValue, PropertyChanged and IsExistingRecord beside a deletion flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class EmissionSourceDetails
    {
        [DataMember]
        public List<MeasuringEquipmentSource> MeasuringEquipment { get; set; }
        [DataMember]
        public string SourceName { get; set; }
        [DataMember]
        public string IdentificationNumber { get; set; }
        [DataMember]
        public string LevelOfUncertainitySource { get; set; }
        /// <summary>
        /// The uncertainty level is split into a nullable value and a source, given both as text
        /// and as LevelOfUncertainitySourceId.
        /// </summary>
        [DataMember]
        public decimal? LevelOfUncertainityValue { get; set; }
        /// <summary>
        /// MonitoringMethods and PotentialFuleTypes each have a matching nullable int factor member
        /// below; nothing in this class keeps a list and its factor consistent.
        /// </summary>
        [DataMember]
        public List<string> MonitoringMethods { get; set; }
        [DataMember]
        public List<string> PotentialFuleTypes { get; set; }
        [DataMember]
        public decimal? RatingPower { get; set; }
        [DataMember]
        public decimal? Sfoc { get; set; }
        [DataMember]
        public string SourceTypeDescription { get; set; }
        [DataMember]
        public string TechnicalDescription { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string EasId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string LevelOfUncertainitySourceId { get; set; }
        [DataMember]
        public int? MonitoringMethodsFactor { get; set; }
        [DataMember]
        public int? PotentialFuleTypeFactor { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public int? YearOfInstallation { get; set; }
        [DataMember]
        public bool IsChecked { get; set; }
        [DataMember]
        public decimal? BitValue { get; set; }
        [DataMember]
        public string PropertyChanged { get; set; }
        [DataMember]
        public bool IsExistingRecord { get; set; }
    }
}
