/*
 * Carries one row of position-list data as a data contract: agent, charter, vessel, voyage and
 * position ids, route ports, people and cargo figures, and two pairs of date values. Only members
 * marked DataMember are serialized, and each travels under its property name unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PoslistDetails
    {
        [DataMember]
        public string PosAgent1 { get; set; }
        [DataMember]
        public string PosAgent2 { get; set; }
        [DataMember]
        public string PosAgent3V { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PosPortFrom { get; set; }
        [DataMember]
        public string PosPortTo { get; set; }
        /// <summary>
        /// PosPax, PosCrew and PosSupernumeraries are nullable decimals, so null means no value was
        /// sent, which is distinct from zero.
        /// </summary>
        [DataMember]
        public decimal? PosPax { get; set; }
        [DataMember]
        public decimal? PosCrew { get; set; }
        [DataMember]
        public string PosCargo { get; set; }
        [DataMember]
        public decimal? PosSupernumeraries { get; set; }
        [DataMember]
        public decimal? PosTotalCargoOnVessel { get; set; }
        [DataMember]
        public DateTime? PosDate2 { get; set; }
        [DataMember]
        public DateTime? PosDate3 { get; set; }
        /// <summary>
        /// The Gmtdate fields are decimals, not DateTime, so comparing them with PosDate2 or
        /// PosDate3 needs an explicit conversion.
        /// </summary>
        [DataMember]
        public decimal? PosGmtdate2 { get; set; }
        [DataMember]
        public decimal? PosGmtdate3 { get; set; }
    }
}
