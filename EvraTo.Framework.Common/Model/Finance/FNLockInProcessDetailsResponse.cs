/*
 * Describes one lock-in-process detail keyed by RowGuid. It names a company, a module and an
 * FK_MatchId, and holds a remark and creation timestamps in local and UTC form.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FNLockInProcessDetailsResponse
    {
        /// <summary>
        /// Underscored names such as LPD_CreatedOn and FK_MatchId become the serialized member
        /// names exactly as written.
        /// </summary>
        [DataMember]
        public DateTime LPD_CreatedOn { get; set; }
        [DataMember]
        public DateTime LPD_CreatedOnUTC { get; set; }
        [DataMember]
        public Guid RowGuid { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string FK_MatchId { get; set; }
        [DataMember]
        public string ModuleId { get; set; }
        [DataMember]
        public string LPD_Remark { get; set; }
    }
}
