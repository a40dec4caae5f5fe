/*
 * Serializable record linking a company id and an FKMatchId string to a LockProcessModule value,
 * with a free-text remark.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ProcessingRecordDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string FKMatchId { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset ModuleId reads as the enum value 0.
        /// </summary>
        [DataMember]
        public LockProcessModule ModuleId { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
}
