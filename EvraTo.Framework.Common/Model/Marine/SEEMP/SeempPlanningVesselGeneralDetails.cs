/*
 * Holds a vessel's general particulars for SEEMP planning: ids and names, type, IMO and official
 * numbers, call sign, flag, port of registry, YearBuilt and YearBuiltAt, class society, number and
 * notation, ice class and EEDI.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.SEEMP
{
    [DataContract]
    public class SeempPlanningVesselGeneralDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string IMONumber { get; set; }
        [DataMember]
        public string OfficialNumber { get; set; }
        [DataMember]
        public string CallSign { get; set; }
        [DataMember]
        public string Flag { get; set; }
        [DataMember]
        public string PortOfRegistry { get; set; }
        /// <summary>
        /// YearBuilt is a string, so it is not range-checked and must be parsed before any
        /// arithmetic, such as working out vessel age.
        /// </summary>
        [DataMember]
        public string YearBuilt { get; set; }
        [DataMember]
        public string YearBuiltAt { get; set; }
        [DataMember]
        public string CurrentClassSociety { get; set; }
        [DataMember]
        public string CurrentClassNumber { get; set; }
        [DataMember]
        public string CurrentClassNotation { get; set; }
        [DataMember]
        public decimal? EEDI { get; set; }
        [DataMember]
        public string IceClass { get; set; }
    }
}
