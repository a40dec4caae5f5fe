/*
 * Describes one synopsis entry of a sea passage noon report, tied to SpaId, SpnId and PosId, with
 * a type and a significant current each given as id plus name. The numeric readings and the date
 * range are nullable, so missing values stay null. IsDeleted is a plain bool and reads false when
 * absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Navigation
{
    [DataContract]
    public class SeaPassageNoonSynopsisDetail
    {
        [DataMember]
        public decimal? AvgSpeed { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public decimal? Effect { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string PlkIdSignificantCurrent { get; set; }
        [DataMember]
        public string PlkIdType { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string SignificantCurrent { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string SpnId { get; set; }
        [DataMember]
        public decimal? TimeDifference { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
