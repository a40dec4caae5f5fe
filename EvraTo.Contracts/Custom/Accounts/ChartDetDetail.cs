/*
 * Mirrors one chart detail record through its Chd-prefixed fields. It holds the account id, owning
 * ChhId, description, currency, a group of auxiliary settings and a set of single-byte indicators.
 * It also records who last updated the record and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartDetDetail
    {
        [DataMember]
        public string AccId { get; set; }
        /// <summary>
        /// Indicators are bytes rather than bools. ChdAux, ChdAuxgen2 and ChdVesSubAcc are
        /// non-nullable and read 0 when unset, while the other auxiliary bytes are nullable and can
        /// be absent.
        /// </summary>
        [DataMember]
        public byte ChdAux { get; set; }
        [DataMember]
        public byte? ChdAuxClaims { get; set; }
        [DataMember]
        public byte? ChdAuxGen1 { get; set; }
        [DataMember]
        public byte? ChdAuxNationality { get; set; }
        [DataMember]
        public byte? ChdAuxRank { get; set; }
        [DataMember]
        public byte? ChdAuxSeasonal { get; set; }
        [DataMember]
        public byte? ChdAuxVessel { get; set; }
        [DataMember]
        public byte ChdAuxgen2 { get; set; }
        /// <summary>
        /// Casing differs from ChdAuxGen1. The property names are the serialized names, so they
        /// must stay as written to match the other side.
        /// </summary>
        [DataMember]
        public byte? ChdAuxgen3 { get; set; }
        [DataMember]
        public byte ChdVesSubAcc { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string ChdId { get; set; }
        [DataMember]
        public string ChdDesc { get; set; }
        [DataMember]
        public byte ChdInactive { get; set; }
        [DataMember]
        public byte ChdPo { get; set; }
        [DataMember]
        public byte ChtalteFen { get; set; }
        [DataMember]
        public byte ChdRevalEx { get; set; }
        [DataMember]
        public byte ChdBudget { get; set; }
        [DataMember]
        public byte ChdCrewAcc { get; set; }
        [DataMember]
        public byte ChdSpare3 { get; set; }
        [DataMember]
        public byte ChdBank { get; set; }
        [DataMember]
        public byte ChdTcharter { get; set; }
        [DataMember]
        public byte ChdFixedAsset { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ChdUpdatedOn { get; set; }
        [DataMember]
        public string ChdUpdatedBy { get; set; }
        [DataMember]
        public byte ChdRechargeable { get; set; }
        [DataMember]
        public string BdpId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string ChdDeprecType { get; set; }
    }
}
